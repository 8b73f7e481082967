/*
 * Switches a body's lights: slot 0 is the spot light, and slots 1 and 2 are set opposite to each
 * other, so exactly one of them is on depending on braking. Start registers with the parent
 * PlayerEffects and turns the spot light on. Each physics step then shows the brake state whenever
 * the body's gas is negative.
 */
using UnityEngine;
using System.Collections;

public class EffectsLight : MonoBehaviour {
    public GameObject[] lights;
    private RacingBody racingCar;


    void Start () {
        racingCar = GetComponentInParent<RacingBody> ();
        if (!racingCar) {
            enabled = false;
            return;
        }

        PlayerEffects playerEffects = GetComponentInParent<PlayerEffects> ();
        playerEffects.effectsLight = this;

        LightsSpot (true);
	}

    private void FixedUpdate() {
        if (racingCar.gas < 0) {
            LightsBrake(true);
        } else {
            LightsBrake(false);
        }
    }

    public void LightsSpot(bool value) {
        lights [0].SetActive (value);
    }

    public void LightsBrake(bool value) {
        lights [1].SetActive (!value);
        lights [2].SetActive (value);
    }

    /// <summary>
    /// Makes four toggles 0.4 s apart, as the timer reaches 0.4, 0.8, 1.2 and 1.6; since the count
    /// is even, the spot light ends in the state it started in.
    /// </summary>
    public IEnumerator LightsSpotSignal() {
        float signalT = 0.4f;
        float timer = 0;
        while (timer < signalT * 4) {
            timer += signalT;
            lights [0].SetActive (!lights [0].activeSelf);
            yield return new WaitForSeconds (signalT);
        }
        yield return null;
    }
}
