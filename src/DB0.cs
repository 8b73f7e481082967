/*
 * Scriptable asset list of AssetMain entries that remembers a current selection. Callers can fetch
 * an entry by id or by position, step to the next or previous entry, or pick one at random.
 * GetByID turns an id into a position and passes it to GetByIndex, which treats -1 as a request
 * for a random entry. All reads go through ArrayEx.Get, so a position past the end yields a new,
 * empty AssetMain.
 */
using System;
using UnityEngine;

[Serializable]
public class AssetMain
{
    public byte id = 0;

    public string assetName;
}

[Serializable]
public class DB0 : ScriptableObject
{
    /// <summary>
    /// Position of the last entry returned; GetByOrder steps from it.
    /// </summary>
    int curSelection = 0;

    #region << FEATURES >>
    public AssetMain[] assets = null;
    #endregion

    #region << CONSTRUCTOR >>
    public AssetMain GetByID(byte id)
    {
        // With a null list the previous selection is reused as it is.
        if (assets != null)
        {
            // The id byte.MaxValue (255) means "any entry": setting -1 makes GetByIndex pick one
            // at random.
            if (id == byte.MaxValue) curSelection = -1;
            else if (assets.Length > 0)
            {
                curSelection = -1;

                try
                {
                    curSelection = ArrayEx.FindIndex(assets, delegate(AssetMain asset)
                    {
                        return asset.id == id;
                    });
                }
                catch (Exception err)
                {
                    Debug.Log(err);
                }

                // An unknown id, or a lookup that threw (for example on a null entry), falls back
                // to the first entry.
                if (curSelection == -1) curSelection = 0;
            }
            else curSelection = 0;
        }

        return GetByIndex(curSelection);
    }
    public AssetMain GetByIndex(int index)
    {
        // Random.Range with ints excludes the upper bound, so the pick is 0 to Length - 1.
        if (index == -1) index = UnityEngine.Random.Range(0, assets.Length);

        curSelection = index;

        return assets.Get(curSelection);
    }
    public AssetMain GetByOrder(int value)
    {
        curSelection += value;

        // Wraps a step that lands exactly one past either end. With 3 entries at position 2, +1
        // gives 0; at position 0, -1 gives 2.
        if (curSelection == assets.Length) curSelection = 0;
        else if (curSelection == -1) curSelection = assets.Length - 1;

        return assets.Get(curSelection);
    }
    public AssetMain GetRandom()
    {
        curSelection = UnityEngine.Random.Range(0, assets.Length);

        return assets.Get(curSelection);
    }
    #endregion
}
