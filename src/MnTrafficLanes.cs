/*
 * Singleton holding the lanes that TrafficSpawner resets and parents traffic to.
 */
using UnityEngine;

public class MnTrafficLanes : Singleton<MnTrafficLanes> 
{
	public TrafficLane[]lanes;
}
