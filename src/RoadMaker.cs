/*
 * Asks MnRoad for the next road piece when a RoadBorder collider enters this trigger.
 */
using UnityEngine;

public class RoadMaker : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
		if (other.name == "RoadBorder")
		{
			Singleton<MnRoad>.ins.SpawnNewRoad();
		}
	}
}
