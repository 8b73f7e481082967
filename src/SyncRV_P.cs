/*
 * Smooths a remote rigidbody's velocity and angular velocity. The owner sends its current values
 * with the stored delta terms added, scaled by deltaTime. Receivers store the difference from
 * their own values and add approachTime-scaled shares of it on each FixedUpdate while timeLeft
 * lasts.
 */
using UnityEngine;

public class SyncRV_P : SyncApproch_P {
	
	private Vector3 deltaVel;
	private Vector3 deltaAngVel;
	private Vector3 lastVel;
	private Vector3 lastAngVel;

	void FixedUpdate()
	{
		Approach();
	}
	void Approach()
	{
		if(!GetComponent<Rigidbody>().isKinematic && (timeLeft >= 0))
		{
			// In FixedUpdate, Time.deltaTime is the fixed step, so a 0.02 s step with approachTime
			// 1 adds 2% of the difference per step.
			float rLerpRate = Mathf.Clamp01(Time.deltaTime / approachTime);
			timeLeft -= Time.deltaTime;

			GetComponent<Rigidbody>().velocity += deltaVel * rLerpRate;
			
			GetComponent<Rigidbody>().angularVelocity +=  deltaAngVel * rLerpRate;
		}
	}
	public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		if(stream.isWriting)
		{
			deltaVel = GetComponent<Rigidbody>().velocity + deltaVel * deltaTime;
			deltaAngVel = GetComponent<Rigidbody>().angularVelocity + deltaAngVel * deltaTime;
			stream.Serialize(ref deltaVel);
			stream.Serialize(ref deltaAngVel);
		}
		else
		{
			stream.Serialize(ref deltaVel);
			deltaVel -= GetComponent<Rigidbody>().velocity;
			
			stream.Serialize(ref deltaAngVel);
			deltaAngVel -= GetComponent<Rigidbody>().angularVelocity;

			timeLeft = approachTime;
		}
	}
	public void DeltaVelocity()
	{
		// This turns the change since the last call into a per-second rate: for example, velocity
		// rising by 0.1 over 0.02 s gives deltaVel 5. A zero Time.deltaTime makes the factor
		// infinite.
		float inverseDeltaTime = 1f / Time.deltaTime;
		deltaVel = GetComponent<Rigidbody>().velocity - lastVel;
		deltaVel *= inverseDeltaTime;
		deltaAngVel = GetComponent<Rigidbody>().angularVelocity - lastAngVel;
		deltaAngVel *= inverseDeltaTime;
		
		// Saving the current values makes the next call measure from this point.
		lastVel = GetComponent<Rigidbody>().velocity;
		lastAngVel = GetComponent<Rigidbody>().angularVelocity;
	}
}
