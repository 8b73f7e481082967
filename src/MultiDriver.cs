/*
 * Syncs the racing body's gas and velocity over Photon. The same Serialize calls write when this
 * client owns the view and read otherwise, so their order must match on both ends.
 */
using UnityEngine;

public class MultiDriver : Photon.MonoBehaviour {
	private RacingBody racingCar;

	private void Awake() {
		racingCar = GetComponent <RacingBody> ();
	}

	public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {
		stream.Serialize (ref racingCar.gas);
		stream.Serialize (ref racingCar.velocity);
	}
}
