/*
 * Smooths a remote rigidbody's position. The owner sends its position pushed ahead by velocity
 * over one update interval. Each receiver stores the offset from its own position and moves
 * through it over approachTime.
 */
using UnityEngine;

public class SyncRT_P : SyncApproch_P {

	private Vector3 deltaPos;
	private Quaternion deltaRot;
	void Update()
	{
		Approach();
	}
	void Approach()
	{
		if(timeLeft >= 0 )
		{
			// For example, with approachTime 1 s and 0.02 s frames, the body moves 2% of the
			// stored offset each frame for about one second.
			float rLerpRate = Mathf.Clamp01(Time.deltaTime / approachTime);
			timeLeft -= Time.deltaTime;

			GetComponent<Rigidbody>().MovePosition(GetComponent<Rigidbody>().position + deltaPos * rLerpRate);
		}
	}
	public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		if(stream.isWriting)
		{
			//なめらかに動くように、移動量を考えておく
			deltaPos = GetComponent<Rigidbody>().position + GetComponent<Rigidbody>().velocity * deltaTime;

			stream.Serialize(ref deltaPos);
		}
		else
		{
			//更新データを受け取って、管理するデータを更新
			stream.Serialize(ref deltaPos);

			//現在から指定座標までの移動量を算出
			deltaPos -= GetComponent<Rigidbody>().position;

			//補間時間
			timeLeft = approachTime;
		}
	}
}
