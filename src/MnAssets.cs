/*
 * Holds scene-wide asset references and prefab databases that other singletons read, such as the
 * map weights used by SelectMap and the member icons that the menu indexes by premium level.
 * LoadSaves passes loading on to the AssetSave object, and SelectMap picks a level index for a
 * multiplayer race.
 */
using UnityEngine;

public class MnAssets : Singleton<MnAssets> 
{
	//================================================== 
	// SET IN INSPECTOR 
	//================================================== 
	
	//================================================== 
	// PUBLIC VARIABLES 
	//================================================== 
	//Game Objects
	public GameObject baseMotor;
	public GameObject mainCam;
	public GameObject missColliders;
	public GameObject botDriver;
	public GameObject	floatingUI;
	
	//Databases
	public AssetSave assetSave;
	
	public DBM0		dbBodies;
	public DBM0		dbRiders;
	public DBM0		dbLights;
	public DBM0		dbExhaust;
	
	public GameObject		audioSources;
	public DBM0		dbEngineSounds;
	
	public DBM0		dbTraffic;
	
	public Sprite[]	memberIcons;
	
	//custom Stream set
	public byte mapMin;
	
	public byte[]	levels;
	
	public Sprite defaultSprite;
	
	public Texture2D defaultTexture;
	//================================================== 
	// PRIVATE VARIABLES 
	//================================================== 
	
	//================================================== 
	// UNITY FUNCTIONS 
	//================================================== 
	private void Awake()
	{
		base.Awake();
	}
	//================================================== 
	// CALLED FROM OUTSIDE 
	//================================================== 
	public void LoadSaves()
	{
		assetSave.Load();
	}
	//-------------------------------------------------- 
	public byte SelectMap()
	{
		// One roll in 0..99 is shared by up to five random picks from [mapMin, levels.Length). A
		// pick wins when its weight in levels is above the roll. For example, with roll 40, a pick
		// whose weight is 60 is returned at once, while a weight of 30 leads to another pick. If
		// all five picks fail, mapMin is returned.
		int roll = UnityEngine.Random.Range(0,100);
		byte index = mapMin;
		for(byte i=0; i<5; i++)
		{
			index = (byte)UnityEngine.Random.Range(mapMin ,levels.Length);
			if(roll < levels[index])
			{
				return index;
			}
		}
		return mapMin;
	}
}
