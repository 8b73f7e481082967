/*
 * On each physics step, moves to the z position of the car at rank followOrder in racingCars.
 */
using UnityEngine;

public class FollowElement : MonoBehaviour
{
	public int followOrder;
	
	void FixedUpdate()
	{
		transform.position = new Vector3(0, 0, Singleton<MnRace>.ins.racingCars[followOrder].transform.position.z);
	}
}
