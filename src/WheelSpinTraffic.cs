/*
 * Rotates this object by speed every frame, but only during a race and at quality levels above 1;
 * otherwise Awake disables it.
 */
using UnityEngine;

public class WheelSpinTraffic : MonoBehaviour {
	public Vector3 speed;

	private void Awake() {
        if (Singleton<MnRace>.ins == null) {
		    enabled = false;
        }

        if (QualitySettings.GetQualityLevel() <= 1) {
            enabled = false;
        }
	}

	private void Update () {
		transform.Rotate (speed);
	}
}
