/*
 * Scalar helpers for remapping values between ranges and for measuring and wrapping angles in
 * degrees.
 */
using UnityEngine;

public static class MyMathf
{
    /// <summary>
    /// Maps input through two linear pieces that meet at (defValue, defOutput). Above it,
    /// defValue..maxInput maps onto defOutput..maxOutput; below it, minInput..defValue maps onto
    /// minOutput..defOutput. With outputs 0/0.5/1 on inputs -1/0/1, input 0.5 gives 0.75.
    /// Mathf.Lerp clamps t, so inputs beyond the range give the end outputs.
    /// </summary>
    public static float Normalize(float defOutput, float minOutput, float maxOutput, float defValue, float minInput, float maxInput, float input)
    {
        if (input == defValue) return defOutput;

        if (input > defValue)
        {
            minInput = defValue;
            minOutput = defOutput;
        }
        else
        {
            maxInput = defValue;
            maxOutput = defOutput;
        }

        return Mathf.Lerp(minOutput, maxOutput, (input - minInput) / (maxInput - minInput));
    }
    /// <summary>
    /// A single clamped linear remap: with 0..10 mapped onto 0..1, input 15 gives 1.
    /// </summary>
    public static float Normalize(float minOutput, float maxOutput, float minInput, float maxInput, float input)
    {
        return Mathf.Lerp(minOutput, maxOutput, (input - minInput) / (maxInput - minInput));
    }

    public static float ClampAngle(float angle, float min, float max)
    {
        // C# % keeps the sign, so -370 becomes -10 before clamping.
        angle = angle % 360;

        return (Mathf.Clamp(angle, min, max));
    }

    public static float Angle180(Vector2 center, Vector2 target)
    {
        Vector2 d = target - center;
        // Vector2.Angle is unsigned (0 to 180), so the sign comes from whether the target lies
        // above or below the center.
        float angle = Vector2.Angle(Vector2.right, d);
        if (center.y > target.y)
        {
            angle *= -1;
        }
        return angle;
    }

    public static float Angle360(Vector2 center, Vector2 target)
    {
        Vector2 d = target - center;
        float angle = Vector2.Angle(Vector2.right, d);
        // Below the center the angle is reflected: straight down measures 90 and becomes 270.
        if (center.y > target.y) angle = 360 - angle;
        return angle;
    }

    /// <summary>
    /// Returns the shortest signed turn from prevAngle to curAngle: from 350 to 10, the raw -340
    /// becomes +20.
    /// </summary>
    public static float DeltaAngle(float prevAngle, float curAngle)
    {
        float delta = curAngle - prevAngle;

        if (delta > 180) delta -= 360;
        else if (delta < -180) delta += 360;

        return delta;
    }
}
