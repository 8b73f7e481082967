using UnityEngine;

public class DBM1 : ScriptableObject
{
    public string name;

    #region << FEATURES >>
    public DBM0[] db0;
    #endregion

    #region << CONSTRUCTOR >>
    /// <summary>
    /// type1 picks the DBM0 catalogue. Each catalogue keeps its own selection, so GetByOrder steps
    /// from that catalogue's last pick.
    /// </summary>
    public AssetMainM GetByID(byte type1, byte id)
    {
        var db = db0.Get(type1);
        var ob = db.GetByID(id);
        return ob;
    }
    public AssetMainM GetByIndex(byte type1, byte index)
    {
        var db = db0.Get(type1);
        var ob = db.GetByIndex(index);
        return ob;
    }
    public AssetMainM GetByOrder(byte type1, int value)
    {
        var db = db0.Get(type1);
        var ob = db.GetByOrder(value);
        return ob;
    }
    #endregion
}
