/*
 * Smooths a remote transform's local pose. The owner writes its local position and rotation on
 * each serialize, and receivers store them as targets that Update eases toward.
 */
using UnityEngine;

public class SyncT_P : SyncLerp_P {

	Vector3 pos;
	Quaternion rot;
	void Awake()
	{
		// Until the first update arrives, the copy holds its own pose.
		pos = transform.localPosition; rot = transform.localRotation;
	}
	void Update()
	{
		// The factor is lerpRatio × deltaTime, for example 10 × 1/60 ≈ 0.17 of the remaining gap
		// per frame; Lerp clamps factors above 1, which snaps to the target.
		transform.localPosition = Vector3.Lerp(transform.localPosition , pos , lerpRatio * Time.deltaTime);
		transform.localRotation = Quaternion.Slerp(transform.localRotation , rot , lerpRatio * Time.deltaTime);
	}
	public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info){
		if(stream.isWriting)
		{
			pos = transform.localPosition; rot = transform.localRotation;
			stream.Serialize( ref pos);
			stream.Serialize( ref rot);
		}
		else
		{
			stream.Serialize(ref pos);
			stream.Serialize(ref rot);
		}
	}
}
