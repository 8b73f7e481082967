/*
 * Turns the device accelerometer into a smoothed tilt value, curAc, measured from a calibrated
 * rest pose on every physics step. ResetAxes takes the current reading as zero when
 * auto-calibration is on or forced; it runs at start and after each level load. MnInput reads
 * curAc.x.
 */
using UnityEngine;

public class Gyro : MonoBehaviour
{
    public bool autoCalibrate;

    public Vector3 curAc;
    Vector3 zeroAc = new Vector3();
    Vector3 smtAc = new Vector3();

    public float sens = 1f;
    public float lerpSpeed = 10f;
    public float deadZone = 0.005f;

    void Start() { ResetAxes(false); }

    void OnLevelWasLoaded(int level) { ResetAxes(false); }

    public void ResetAxes(bool forceCalib)
    {
        if (autoCalibrate || forceCalib)
        {
            zeroAc = Input.acceleration;
            smtAc = Vector3.zero;
        }
    }

    void FixedUpdate() { Gyros(); }

    void Gyros()
    {
        // Inside FixedUpdate, Time.deltaTime is the fixed step. With a step of 0.02 and lerpSpeed
        // 10, each step closes 20% of the gap to the new reading.
        smtAc = Vector3.Lerp(smtAc, Input.acceleration - zeroAc, Time.deltaTime * lerpSpeed);

        // The dead zone compares squared length, so 0.005 ignores tilts shorter than about 0.07.
        if (smtAc.sqrMagnitude < deadZone) smtAc = Vector3.zero;

        curAc = smtAc * sens;
        // Each axis is clamped on its own after scaling by sens, so a large sens saturates at ±1.
        curAc.x = Mathf.Clamp(curAc.x, -1f, 1f);
        curAc.y = Mathf.Clamp(curAc.y, -1f, 1f);
        curAc.z = Mathf.Clamp(curAc.z, -1f, 1f);
    }

    void OnDisable() { curAc = Vector3.zero; }
}
