/*
 * Lays road pieces end to end. Each spawn picks a random prefab at lastPos and advances lastPos by
 * that piece's length. It also picks effect indexes weighted by effectsRatio.
 */
using UnityEngine;

public class MnRoad : Singleton<MnRoad>
{
	public GameObject[]prefabs;
	public int[]effectsRatio;
	
	/// <summary>
	/// The first piece starts 100 units behind the origin.
	/// </summary>
	Vector3 lastPos = new Vector3(0, 0, -100);
	
	void Awake()
	{
		base.Awake();
		
		SetScene();
	}
	void SetScene()
	{
		SpawnNewRoad();
	}
	public void SpawnNewRoad()
	{
		GameObject temp = prefabs[Random.Range(0, prefabs.Length)];
		Instantiate(temp, lastPos, Quaternion.identity);
		lastPos.z += temp.GetComponent<Road>().lenght;
	}
	
	public byte SelectEffect()
	{
		// One roll is reused for up to five random index tries. An index is chosen if the roll is
		// below its ratio, and 0 is the fallback.
		int roll = Random.Range(0, 100);
		
		byte index = 0;
		for(byte tryCount = 0; tryCount < 5; tryCount++)
		{
			index = (byte)Random.Range(0, effectsRatio.Length);
			if(roll < effectsRatio[index])return index;
		}
		
		return 0;
	}
}
