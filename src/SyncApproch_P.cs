/*
 * Base for Photon smoothing on remote copies. Start disables the component unless it is connected,
 * in a room and not locally owned, and then copies the manager's update interval into deltaTime.
 */
using UnityEngine;

public class SyncApproch_P : Photon.MonoBehaviour {

	protected float timeLeft;
	protected float deltaTime;
	public float approachTime = 1f;
	public void Start()
	{
		if (PhotonNetwork.connected)
		{
			if (!PhotonNetwork.inRoom) this.enabled = false;
			if(photonView.isMine) this.enabled = false;
		}
		else this.enabled = false;

		deltaTime = Singleton<MnPhoton>.ins.updateInterval;
	}
}
