/*
 * On Start, registers with the parent RacingBody, or disables itself if there is none. It holds
 * the inner camera transform and the exhaust builders that BuilderExhaust components write in by
 * type.
 */
using UnityEngine;

public class EffectsBody : MonoBehaviour {
    public Transform innerCam;

    private RacingBody racingCar;

    public BuilderExhaust[] builderExhaust;

    private void Start() {
        racingCar = GetComponentInParent<RacingBody> ();
        if (!racingCar) {
            enabled = false;
            return;
        }

        racingCar.effectsBody = this;
    }

    private void Update() {
    }
}
