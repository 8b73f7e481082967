/*
 * Tilts the body model from the racing body's motion. Each physics step it derives a target pitch
 * from gas and a target roll from sideways velocity. After each frame's updates it eases the body
 * toward that target and gives the pivot a roll of -4 times the eased z value.
 */
using UnityEngine;

public class EffectsTilt : MonoBehaviour {
    private RacingBody racingCar;

    private Vector3 speedEuler;

	public Transform body;

    private Vector3 curPivotEuler;
    private Vector3 curBodyEuler;

	private void Start() {
        racingCar = GetComponentInParent<RacingBody> ();
		if (!racingCar) {
			enabled = false;
			return;
		}
	}

    private void FixedUpdate() {
        TargetEuler();
    }

    private void LateUpdate() {
        BodyEuler();
    }

    private void TargetEuler() {
        // Example at time scale 1: gas 1 and sideways speed 2 give x -4 and z 1, then halved to -2
        // and 0.5.
        speedEuler.x = racingCar.gas * -4f; 
        speedEuler.z = racingCar.velocity.x * Time.timeScale * 0.5f;

        if (Time.timeScale != 1) {
            speedEuler.z *= 1.5f;
        }

        speedEuler *= 0.5f;
    }

    private void BodyEuler() {
        // While the time scale is 0 the last tilt is kept.
        if (Time.timeScale > 0) {
            curBodyEuler = Vector3.Lerp(curBodyEuler, speedEuler, 10f * Time.deltaTime);
            body.localEulerAngles = curBodyEuler;
            transform.localEulerAngles = new Vector3(0f, curBodyEuler.z * 0, curBodyEuler.z * -4f);
        }
    }
}
