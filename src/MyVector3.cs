/*
 * Per-axis angle versions of Lerp and SmoothDamp for Euler-angle vectors, so each component turns
 * the short way around 360.
 */
using System.Linq;
using UnityEngine;

public static class MyVector3
{
    public static Vector3 LerpAngle(Vector3 from, Vector3 to, float t)
    {
        from.x = Mathf.LerpAngle(from.x, to.x, t);
        from.y = Mathf.LerpAngle(from.y, to.y, t);
        from.z = Mathf.LerpAngle(from.z, to.z, t);

        return from;
    }

    /// <summary>
    /// vel carries each axis's speed between calls, so the caller must keep it and pass it back
    /// every frame. t is the smoothing time.
    /// </summary>
    public static Vector3 SmoothDampAngle(Vector3 current, Vector3 target, ref Vector3 vel, float t)
    {
        current.x = Mathf.SmoothDampAngle(current.x, target.x, ref vel.x, t);
        current.y = Mathf.SmoothDampAngle(current.y, target.y, ref vel.y, t);
        current.z = Mathf.SmoothDampAngle(current.z, target.z, ref vel.z, t);

        return current;
    }
}
