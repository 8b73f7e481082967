/*
 * Manages the Photon connection, room matchmaking and Photon callbacks for the race. Start sets
 * the network send rates and records the matching update intervals for other code. Rooms carry
 * roomID and tier properties that are exposed to the lobby, so a random join only matches rooms
 * with the same values, and a failed join falls back to MnRoom creating a room. Room-level events
 * are passed to MnClient, and leaving a room resets MnClient's player and ready counters. Pausing
 * or quitting while online disconnects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MnPhoton : Singleton<MnPhoton> 
{
	//================================================== 
	// SET IN INSPECTOR 
	//================================================== 
	public byte maxPlayers;
	
	//================================================== 
	// PRIVATE VARIABLES 
	//================================================== 
	[HideInInspector]
	public float updateInterval;
	[HideInInspector]
	public float updateIntervalOnSerialize;
	
	//================================================== 
	// PUBLIC VARIABLES 
	//================================================== 
	public List<EventDelegate> onConnectedToMasterOnline;
	
	//================================================== 
	//non static
	private string networkVersion = "M105";

	//================================================== 
	// UNITY FUNCTIONS 
	//================================================== 
	private void Start()
	{
		Init();
	}
	//================================================== 
	private void Init()
	{
		PhotonNetwork.InstantiateInRoomOnly = true;
		PhotonNetwork.autoJoinLobby = false;
		PhotonNetwork.sendRate = 20;
		PhotonNetwork.sendRateOnSerialize = 10;
		// With rates of 20 and 10 per second, these intervals come to 0.05 s and 0.1 s.
		updateInterval = 1.0f/PhotonNetwork.sendRate;
		updateIntervalOnSerialize = 1.0f/PhotonNetwork.sendRateOnSerialize;
	}
	
	//================================================== 
	// CONNECTION
	//================================================== 
	//-------------------------------------------------- 
	private void OnApplicationPause(bool value)
	{
		Singleton<MnDebug>.ins.Log("OnApplicationPause: "+ value);
		// Only pausing (value true) while online disconnects. Resuming does not reconnect here.
		if(!PhotonNetwork.offlineMode && value)
		{
			Disconnect();
		}
	}

	private void OnApplicationQuit()
	{
		Disconnect();
	}
	
	//-------------------------------------------------- 
	public void Connect()
	{
		if(!PhotonNetwork.connected)
		{
			Singleton<MnDebug>.ins.Log("Connect");
			PhotonNetwork.offlineMode = false;
			// Photon only matches clients that connect with the same version string, so changing
			// networkVersion separates them from older builds.
			PhotonNetwork.ConnectUsingSettings(networkVersion);
		}
	}
	//--------------------------------------------------
	public void Disconnect()
	{
		Singleton<MnDebug>.ins.Log("Disconnect");
		LeaveRoom();
		PhotonNetwork.Disconnect();
	}
	//--------------------------------------------------
	public void OfflineMode()
	{
		Singleton<MnDebug>.ins.Log("OfflineMode");
		Disconnect();
		
		PhotonNetwork.offlineMode = true;
		
		// Offline play creates a local room with roomID 0 and tier 0.
		JoinOrCreateRoom(true, 0, 0);
	}
	//================================================== 
	// EVENTS
	//================================================== 
	//-------------------------------------------------- 
	/// <summary>
	/// Called when connected online.
	/// </summary>
	public void OnConnectedToMaster()
	{
		Singleton<MnDebug>.ins.Log("OnConnectedToMaster");
		if(!PhotonNetwork.offlineMode)
		{
			// Queued callbacks run only for online connections, but the list is cleared in either
			// case, so each registration fires at most once.
			EventDelegate.Execute(onConnectedToMasterOnline);
		}
		onConnectedToMasterOnline.Clear();
	}
	//-------------------------------------------------- 
	/// <summary>
	/// Joins or create a room.
	/// </summary>
	/// <param name='create'>
	/// If true it will create a room if it can't find.
	/// </param>
	/// <param name='roomID'>
	/// Only compatible room IDs
	/// </param>
	public void JoinOrCreateRoom(bool create, byte roomID, byte tier)
	{
		Singleton<MnDebug>.ins.Log("JoinOrCreateRoom ID: "+ roomID);
		//Check conditions
		if(!PhotonNetwork.connectedAndReady)
		{
			Singleton<MnDebug>.ins.Log("Not Connected!");
			return;
		}
		
		if(PhotonNetwork.inRoom)
		{
			Singleton<MnDebug>.ins.Log("Already In a Room!!");
			return;
		}
		
		//Set room options
		RoomOptions newOptions = new RoomOptions();
		newOptions.maxPlayers = maxPlayers;
		
		//Set privates
		newOptions.customRoomProperties = new ExitGames.Client.Photon.Hashtable();
		newOptions.customRoomProperties.Add("roomID", roomID);
		newOptions.customRoomProperties.Add("tier", tier);
		// Only properties listed for the lobby can be used as filters by JoinRandomRoom.
		newOptions.customRoomPropertiesForLobby = new string[]{"roomID", "tier"};

		//Join Room
		if(create)
		{
			// A null room name lets the server generate one.
			PhotonNetwork.CreateRoom(null, newOptions, TypedLobby.Default);
		}
		else
		{
			// An expected max player count of 0 means the join doesn't filter on room size, only
			// on roomID and tier.
			PhotonNetwork.JoinRandomRoom(newOptions.customRoomProperties, 0);
		}
	}
	//--------------------------------------------------
	public void OnPhotonRandomJoinFailed()
	{
		Singleton<MnDebug>.ins.Log("OnPhotonRandomJoinFailed");
		// When no matching room exists, MnRoom is asked to join or create with create set to true.
		Singleton<MnRoom>.ins.JoinOrCreate(true);
	}
	//--------------------------------------------------
	public void OnJoinedRoom()
	{
		Singleton<MnDebug>.ins.Log("OnJoinedRoom");
		SingletonP<MnClient>.ins.PlayerConnected();
	}
	//--------------------------------------------------
	public void OnCreatedRoom()
	{
		Singleton<MnDebug>.ins.Log("OnCreatedRoom");
	}
	//--------------------------------------------------
	private void OnPhotonPlayerConnected(PhotonPlayer photonPlayer)
	{
		Singleton<MnDebug>.ins.Log("OnPhotonPlayerConnected");
		SingletonP<MnClient>.ins.PlayerConnected();
	}
	//--------------------------------------------------
	private void OnPhotonPlayerDisconnected(PhotonPlayer photonPlayer)
	{
		Singleton<MnDebug>.ins.Log("OnPhotonPlayerDisconnected");
		// Photon's player ID is passed to MnClient.DestroyAvatar, which treats the leaver as the
		// loser.
		SingletonP<MnClient>.ins.DestroyAvatar(photonPlayer.ID);
	}
	//--------------------------------------------------
	public void LockRoom()
	{
		if(PhotonNetwork.offlineMode) 
		{
			return;
		}
		if(PhotonNetwork.isMasterClient)
		{
			// Hiding and closing the room stops new players from finding or joining it. Only the
			// master client may change these settings.
			PhotonNetwork.room.visible = false;
			PhotonNetwork.room.open = false;
		}
	}
	//--------------------------------------------------
	public void LeaveRoom()
	{
		if(PhotonNetwork.isMasterClient)
		{
			// The master client removes every networked object before leaving.
			PhotonNetwork.DestroyAll();
		}
		if(PhotonNetwork.inRoom)
		{
			PhotonNetwork.LeaveRoom();
		}
		
		SingletonP<MnClient>.ins.playerCount = 0;
		SingletonP<MnClient>.ins.readyCount = 0;
	}
}
