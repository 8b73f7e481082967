using UnityEngine;

public class DB1 : ScriptableObject
{
    public string name;

    #region << FEATURES >>
    public DB0[] db0;
    #endregion

    #region << CONSTRUCTOR >>
    /// <summary>
    /// type1 picks the DB0 catalogue. Each catalogue keeps its own selection, so GetByOrder steps
    /// from that catalogue's last pick.
    /// </summary>
    public AssetMain GetByID(byte type1, byte id)
    {
        var db = db0.Get(type1);
        var ob = db.GetByID(id);
        return ob;
    }
    public AssetMain GetByIndex(byte type1, byte index)
    {
        var db = db0.Get(type1);
        var ob = db.GetByIndex(index);
        return ob;
    }
    public AssetMain GetByOrder(byte type1, int value)
    {
        var db = db0.Get(type1);
        var ob = db.GetByOrder(value);
        return ob;
    }
    #endregion
}
