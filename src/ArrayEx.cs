/*
 * Helpers for reading, growing and filling generic arrays that tolerate null. A read past the end
 * returns a new T instead of throwing, and a write grows the array to fit. Set calls
 * IncreseLenght, which builds a larger array, copies the old items in through MergeArray, and can
 * then fill null slots with Initalize. FindIndex returns the first matching position, and DB0 and
 * DBM0 use it to look entries up by id.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public static class ArrayEx
{
    #region << ARRAY GET/SET >>
    /// <summary>
    /// Returns new T() when the array is null or the index is at or past its end, e.g. index 5 on a
    /// 3-item array.
    /// </summary>
    public static T Get<T>(this T[] source, int index) where T : new()
    {
        //Check array
        if (source == null) return new T();
        //Check index
        if (index >= source.Length) return new T();

        return source[index];
    }
    /// <summary>
    /// When setNull is true, the slot is first overwritten with a fresh new T(), growing the array
    /// if needed. The value returned is then that new instance, not what was stored before.
    /// </summary>
    public static T Get<T>(ref T[] source, int index, bool setNull = true, bool initilize = false) where T : new()
    {
        if (setNull) Set(ref source, index, new T(), initilize);

        return Get(source, index);
    }
    #endregion

    #region << ARRAY MUTATE >>
    /// <summary>
    /// When index doesn't fit, grows target to exactly index + 1 items, keeping the old items at
    /// the front. For example, index 4 on a 2-item array gives 5 items. A negative index does
    /// nothing.
    /// </summary>
    public static void IncreseLenght<T>(ref T[] target, int index, bool initialize = false) where T : new()
    {
        if (index < 0) return;

        if (target == null) target = new T[index + 1];
        if (index >= target.Length)
        {
            T[] newTarget = new T[index + 1];
            MergeArray(ref newTarget, target);
            target = newTarget;
        }

        if (initialize) Initalize(ref target);
    }
    public static void Initalize<T>(ref T[] target) where T : new()
    {
        if (target == null) target = new T[0];

        for (int i = 0; i < target.Length;i++ )
        {
            // Only null slots get a new T(). Value types are never null, so for them the loop
            // changes nothing.
            if (target[i] == null) target[i] = new T();
        }
    }
    public static void Set<T>(ref T[] target, int index, [Optional] T obj, bool initialize = false) where T : new()
    {
        if (index < 0) return;

        IncreseLenght(ref target, index, initialize);

        // A null obj, including an omitted one, is stored as new T().
        if (obj == null) obj = new T();

        target[index] = obj;
    }
    /// <summary>
    /// When target is long enough, source is copied into its front and target's tail is left
    /// untouched. Otherwise target is replaced by a copy of source. A null source leaves target as
    /// it is.
    /// </summary>
    public static void MergeArray<T>(ref T[] target, T[] source) where T : new()
    {
        if (target == null) target = new T[0];

        if (source != null)
        {
            if (target.Length >= source.Length)
            {
                source.CopyTo(target, 0);
            }
            else target = (T[])source.Clone();
        }
    }
    #endregion

    public static int FindIndex<T>(this T[] items, Func<T, bool> predicate)
    {
        if (items == null) return -1;
        if (predicate == null) return -1;

        // The counter starts at -1 and is raised before each test, so it always equals the
        // position of the current item.
        int i = -1;

        if (items.Length > 0)
        {
            foreach (T item in items)
            {
                i++;

                if (predicate(item)) return i;
            }
        }

        return -1;
    }
}
