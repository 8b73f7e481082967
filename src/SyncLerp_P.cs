/*
 * Base for lerp-based Photon sync. Start keeps the component enabled only on remote copies that
 * are connected, ready and in a room.
 */
using UnityEngine;

public class SyncLerp_P : Photon.MonoBehaviour {

	public float lerpRatio = 10f;
	public void Start()
	{
		if (PhotonNetwork.connectedAndReady)
		{
			if (!PhotonNetwork.inRoom) this.enabled = false;
			if(photonView.isMine) this.enabled = false;
		}
		else this.enabled = false;
	}
}
