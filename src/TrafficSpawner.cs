/*
 * Spawns traffic cars, run from the master client only. Periodically it decides whether to spawn,
 * then uses buffered Photon RPCs so every client instantiates the chosen car at the chosen point.
 * Attempts come faster as the leading car speeds up. Outside Single mode, a spawned car's
 * TrafficCar is disabled and the car is frozen and parented to its lane, so the lane's movement
 * carries it.
 */
using UnityEngine;
using System.Collections;

public class TrafficSpawner : MonoBehaviour
{
	public TrafficSpawnPoint[] spawnPoints;
	float minTime = 0.2f, maxTime = 1.2f;
	int spawnChance = 100;
	byte lane;
	AssetTrafficCar trafficCar;
	PhotonView photonView;
	
	void Start()
	{		
		photonView = GetComponent<PhotonView>();
		if(PhotonNetwork.isMasterClient)
		{
			// The overall spawn percentage falls between 70 and 89.
			spawnChance = Random.Range(70, 90);
			Singleton<MnDebug>.ins.Log("TrafficSpawnChance: " + spawnChance);
			
			StartCoroutine(SpawnInvoke());
		}
	}
	
	IEnumerator SpawnInvoke()
	{
		yield return new WaitForSeconds(3);
		// Buffered through the server, so clients that join later also get the lane reset.
		photonView.RPC("ResetPos", PhotonTargets.AllBufferedViaServer);
		
		float invokeTime = 2f;
        while(!Singleton<MnRace>.ins.isEnded)
		{	
			yield return new WaitForFixedUpdate();
			Flow();
			
			// The interval shrinks with the leader's speed. A velocity.z of 25 gives t = 0.5 and
			// 0.7 s between attempts, and 50 or more gives 0.2 s.
			invokeTime = Mathf.Lerp(maxTime, minTime, Mathf.Clamp01(Singleton<MnRace>.ins.racingCars[0].velocity.z / 50));
			
			yield return new WaitForSeconds(invokeTime);
        }
		yield return null;
    }
	void Flow()
	{
		// Every check must pass in turn: the overall chance, an empty random point, that point's
		// chance, and then the car's spawnRate.
		if(!GeneralChance())return;
		if(!RandomLane()) return;
		if(!LaneChance())return;
		if(!RandomCar())return;
		photonView.RPC("SpawnTraffic", PhotonTargets.AllBufferedViaServer, trafficCar.id, lane);
	}
	bool GeneralChance()
	{
		return Random.Range(0, 100) < spawnChance;
	}
	bool RandomLane()
	{
		lane = (byte)Random.Range(0, spawnPoints.Length);
		// Only a point with no traffic car inside is accepted, and a failed lane is not retried
		// this round.
		if(spawnPoints[lane].count == 0)
			return true;
		return false;
	}
	bool LaneChance()
	{
		if(Random.Range(0, 100) < spawnPoints[lane].spawnChance)
			return true;
		return false;
	}
	bool RandomCar()
	{
		trafficCar = (AssetTrafficCar)Singleton<MnAssets>.ins.dbTraffic.GetRandom();
		if(Random.Range(0, 100) < trafficCar.spawnRate)
			return true;
		return false;
	}
	
	[PunRPC]
	void ResetPos()
	{
		foreach(TrafficLane temp in Singleton<MnTrafficLanes>.ins.lanes)
		{
			Vector3 tempV3 = temp.transform.localPosition;
			tempV3.z = 0;
			temp.transform.localPosition = tempV3;
		}
	}
	[PunRPC]
	void SpawnTraffic(byte _id, byte _lane)
	{
		AssetMainM asset = Singleton<MnAssets>.ins.dbTraffic.GetByID(_id);
		
		GameObject tempTraffic = (GameObject)
				Instantiate(asset.gameObject, spawnPoints[_lane].transform.position, spawnPoints[_lane].transform.rotation);

		// In Single mode the car keeps its own TrafficCar movement.
		if(Singleton<MnRoom>.ins.raceMode != Mode.Single)
		{
			tempTraffic.GetComponent<TrafficCar>().enabled = false;
			tempTraffic.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ|
					RigidbodyConstraints.FreezePositionX|
					RigidbodyConstraints.FreezePositionY|
					RigidbodyConstraints.FreezeRotation;
			tempTraffic.transform.SetParent(Singleton<MnTrafficLanes>.ins.lanes[_lane].transform);
			tempTraffic.transform.localEulerAngles = Vector3.zero;
		}
	}
	[PunRPC]
	void Reverse()
	{
		Singleton<MnTrafficLanes>.ins.lanes[0].Reverse();
		Singleton<MnTrafficLanes>.ins.lanes[1].Reverse();
	}
}
