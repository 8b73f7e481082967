/*
 * Feeds the input singleton's vertical and horizontal values into the local racing body each
 * physics step, and passes horn and NOS requests on to PlayerEffects, which sends them to every
 * client.
 */
using UnityEngine;

public class PlayerDriver : Singleton<PlayerDriver> {
	private RacingBody racingCar;
    private PlayerEffects playerEffects;

    private void Awake() {
        base.Awake();

        racingCar = GetComponent<RacingBody> ();
        playerEffects = GetComponent<PlayerEffects>();
    }

	private void FixedUpdate() {
		racingCar.gas = Singleton<MnInput>.ins.vertical;
		racingCar.dir = Singleton<MnInput>.ins.horizontal;
	}

    public void Horn() {
        playerEffects.Horn();
    }

    public void NOS(bool value) {
        playerEffects.NOS(value);
    }
}
