/*
 * Adds Reset to Transform, setting local position and rotation to zero and scale to one.
 */
using UnityEngine;

public static class TransformExtensions
{
    public static void Reset(this Transform trans)
    {
        trans.localPosition = Vector3.zero;
        trans.localEulerAngles = Vector3.zero;
        trans.localScale = Vector3.one;
    }
}
