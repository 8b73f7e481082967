// Stand-in for Photon PUN's networking: the plain server of one player (no other player ever joins).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class PhotonNetwork
{
	static bool mOffline, mConnected, mInRoom;
	static Room mRoom;
	static int lastViewID, generation;
	static readonly PhotonPlayer local = new PhotonPlayer(1);

	public static int sendRate, sendRateOnSerialize;
	public static bool InstantiateInRoomOnly, autoJoinLobby, isMessageQueueRunning;

	static PhotonNetwork()
	{
		Clear();
		EngineHost.OnReset += Clear;
	}

	static void Clear()
	{
		mOffline = mConnected = mInRoom = false;
		mRoom = null;
		lastViewID = 1000;
		generation++;
		sendRate = 20;
		sendRateOnSerialize = 10;
		InstantiateInRoomOnly = true;
		autoJoinLobby = true;
		isMessageQueueRunning = true;
	}

	// Sends a Photon callback to every MonoBehaviour next frame, unless the connection changed meanwhile.
	static void Later(params string[] methods)
	{
		int gen = generation;
		EngineHost.Later(() => {
			foreach (string m in methods)
				if (gen == generation) EngineHost.SendToAll(m);
		});
	}

	public static bool offlineMode
	{
		get { return mOffline; }
		set
		{
			// Turning offline mode on sends no OnConnectedToMaster here and is allowed while
			// connected, unlike PUN, which sends that callback at once and refuses while
			// connected.
			if (value) { mOffline = true; mConnected = true; return; }
			if (!mOffline) return;
			Disconnect();
			mOffline = false;
		}
	}

	public static bool connected { get { return mConnected; } }
	public static bool connectedAndReady { get { return mConnected; } }
	public static bool inRoom { get { return mInRoom; } }
	public static bool isMasterClient { get { return mInRoom; } }
	public static Room room { get { return mRoom; } }
	public static PhotonPlayer[] playerList { get { return mInRoom ? new[] { local } : new PhotonPlayer[0]; } }

	public static bool ConnectUsingSettings(string gameVersion)
	{
		mConnected = true;
		Later("OnConnectedToMaster");
		return true;
	}

	public static bool JoinRandomRoom(ExitGames.Client.Photon.Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers)
	{
		if (!mConnected || mInRoom) return false;
		// Always fails a frame later here, since no other room exists; PUN searches the server for
		// an open room.
		Later("OnPhotonRandomJoinFailed");
		return true;
	}

	public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		if (!mConnected || mInRoom) return false;
		mInRoom = true;
		mRoom = new Room();
		Later("OnCreatedRoom", "OnJoinedRoom");
		return true;
	}

	public static bool LeaveRoom()
	{
		if (!mInRoom) return false;
		mInRoom = false;
		mRoom = null;
		generation++;
		return true;
	}

	public static void Disconnect()
	{
		LeaveRoom();
		mConnected = false;
		generation++;
	}

	/// <summary>
	/// Does nothing here; PUN destroys every networked object in the room.
	/// </summary>
	public static void DestroyAll() { }

	public static int AllocateViewID() { return ++lastViewID; }

	public static void UnAllocateViewID(int viewID) { }
}

public class Room
{
	public bool visible = true, open = true;
}

public class RoomOptions
{
	public byte maxPlayers;
	public ExitGames.Client.Photon.Hashtable customRoomProperties;
	public string[] customRoomPropertiesForLobby;
}

public class TypedLobby
{
	public static readonly TypedLobby Default = new TypedLobby();
}

public class PhotonPlayer
{
	public readonly int ID;
	public PhotonPlayer(int id) { ID = id; }
}

public enum PhotonTargets { All, Others, AllBuffered, OthersBuffered, AllViaServer, AllBufferedViaServer }

public struct PhotonMessageInfo { }

namespace ExitGames.Client.Photon
{
	public class Hashtable : Dictionary<object, object> { }
}
