using UnityEngine;

public class SyncRV_P : SyncApproch_P {
	
	private Vector3 deltaVel;
	private Vector3 deltaAngVel;
	private Vector3 lastVel;
	private Vector3 lastAngVel;

	/// <summary>
	/// In FixedUpdate, Time.deltaTime equals the fixed timestep.
	/// </summary>
	void FixedUpdate()
	{
		Approach();
	}
	void Approach()
	{
		// Kinematic bodies ignore velocity, so the correction waits. timeLeft is reset only by
		// received data.
		if(!rigidbody.isKinematic && (timeLeft >= 0))
		{
			float rLerpRate = Mathf.Clamp01(Time.deltaTime / approachTime);
			timeLeft -= Time.deltaTime;

			rigidbody.velocity += deltaVel * rLerpRate;
			
			rigidbody.angularVelocity +=  deltaAngVel * rLerpRate;
		}
	}
	public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		if(stream.isWriting)
		{
			deltaVel = rigidbody.velocity + deltaVel * deltaTime;
			deltaAngVel = rigidbody.angularVelocity + deltaAngVel * deltaTime;
			stream.Serialize(ref deltaVel);
			stream.Serialize(ref deltaAngVel);
		}
		else
		{
			stream.Serialize(ref deltaVel);
			// Stored as the difference from local velocity. Approach adds it back in fractions
			// over approachTime.
			deltaVel -= rigidbody.velocity;
			
			stream.Serialize(ref deltaAngVel);
			deltaAngVel -= rigidbody.angularVelocity;

			timeLeft = approachTime;
		}
	}
	public void DeltaVelocity()
	{
		// Finite difference. For example, a velocity change of 0.2 over 0.02 s gives an
		// acceleration of 10.
		float inverseDeltaTime = 1f / Time.deltaTime;
		deltaVel = rigidbody.velocity - lastVel;
		deltaVel *= inverseDeltaTime;
		deltaAngVel = rigidbody.angularVelocity - lastAngVel;
		deltaAngVel *= inverseDeltaTime;
		
		// Kept for the next call's difference.
		lastVel = rigidbody.velocity;
		lastAngVel = rigidbody.angularVelocity;
	}
}
