/*
 * Groups several DBM0 lists and forwards each lookup to the one at position type1, so one call
 * picks both the list and the component.
 */
using UnityEngine;

public class DBM1 : ScriptableObject
{
    public string name;

    #region << FEATURES >>
    public DBM0[] db0;
    #endregion

    #region << CONSTRUCTOR >>
    public AssetMainM GetByID(byte type1, byte id)
    {
        return db0.Get(type1).GetByID(id);
    }
    /// <summary>
    /// A byte index cannot be -1, so DBM0's random fallback is not reachable from here.
    /// </summary>
    public AssetMainM GetByIndex(byte type1, byte index)
    {
        return db0.Get(type1).GetByIndex(index);
    }
    public AssetMainM GetByOrder(byte type1, int value)
    {
        return db0.Get(type1).GetByOrder(value);
    }
    #endregion
}
