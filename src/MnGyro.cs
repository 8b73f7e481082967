/*
 * Global tilt source like Gyro, but its output is normalized to unit length, and it can read the
 * input axes instead of the accelerometer. FixedUpdate either smooths accelerometer data relative
 * to the calibrated zero or, when simulate is on, copies the Horizontal and Vertical axes into
 * curAc.
 */
using System;
using UnityEngine;

public class MnGyro : Singleton<MnGyro>
{
    public bool autoCalibrate;

    public Vector3 curAc;
    Vector3 zeroAc = new Vector3();
    Vector3 smtAc = new Vector3();

    public bool simulate = true;
    public float sens = 1f, lerpSpeed = 10f;

    #region << CONSTRUCTOR >>
    void Start()
    {
        ResetAxes(false);

        // Start turns simulation off, so the axis path runs only if simulate is set again
        // afterwards.
        simulate = false;
    }
    #endregion

    void OnLevelWasLoaded(int level) { ResetAxes(false); }

    public void ResetAxes(bool forceCalib)
    {
        if (autoCalibrate || forceCalib)
        {
            zeroAc = Input.acceleration;
            smtAc = Vector3.zero;
        }
    }

    void FixedUpdate()
    {
        if (!simulate) Gyro();
        else Simulate();
    }

    void Gyro()
    {
        smtAc = Vector3.Lerp(smtAc, Input.acceleration - zeroAc, Time.deltaTime * lerpSpeed);

        // The dead zone compares squared length, so tilts shorter than about 0.07 read as zero.
        if (smtAc.sqrMagnitude < 0.005f) smtAc = Vector3.zero;

        curAc = smtAc * sens;
        // After Normalize only the direction remains. Any positive sens gives the same result, and
        // a vector inside the dead zone stays zero.
        curAc.Normalize();
    }
    void Simulate()
    {
        // Simulation leaves curAc.z as it was.
        curAc.x = Input.GetAxis("Horizontal");
        curAc.y = Input.GetAxis("Vertical");
    }

    void OnDisable() { curAc = Vector3.zero; }

    /// <summary>
    /// The value holds only until the next FixedUpdate writes x again.
    /// </summary>
    public void SetHorizontal(float val)
    {
        curAc.x = val;
    }
}
