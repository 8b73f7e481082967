/*
 * Counts TrafficCar colliders inside this trigger, so spawners skip occupied points. spawnChance
 * is this point's percentage chance.
 */
using UnityEngine;

public class TrafficSpawnPoint : MonoBehaviour
{
	public int count;
	public int spawnChance = 100;

	void OnTriggerEnter(Collider other)
	{
		if (other.name == "TrafficCar")
		{
			count ++;
		}
	}
	void OnTriggerExit(Collider other)
	{
		if (other.name == "TrafficCar")
		{
			count --;
		}
	}
}
