/*
 * Each frame, moves a lane, and any traffic parented to it, along its local axis. Pausing disables
 * it, and Reverse turns it 180 degrees.
 */
using UnityEngine;

public class TrafficLane : MonoBehaviour
{
	public Vector3 speed = new Vector3(0, 0, 25);

	void Update()
	{
		Move();
	}
	
	void Move()
	{
		transform.Translate(speed * Time.deltaTime);
	}
	public void OnGamePause(object value)
	{
		bool status = (bool)value;
		enabled = !status;
	}
	
	public void Reverse()
	{
		transform.localEulerAngles = new Vector3(0, 180, 0);
	}
}
