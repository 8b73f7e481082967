/*
 * Component that remaps an incoming value from the input range onto the output range and keeps the
 * result, clamped to that range, in output.
 */
using System;
using UnityEngine;

public class NormalizeValue : MonoBehaviour
{
    public float minIn;
    public float maxIn;
    public float minOut;
    public float maxOut;
    public float output;

    #region << FUNC >>
    public void LerpTo(float value)
    {
        // With input 0..10 and output 0..1, a value of 5 gives 0.5 and 20 gives 1.
        output = MyMathf.Normalize(minOut, maxOut, minIn, maxIn, value);
    }
    #endregion
}
