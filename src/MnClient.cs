/*
 * Drives a two-player Photon race through a fixed sequence of RPCs. When the room is full, each
 * client sends its profile to the others and the master client picks a map. Each client then
 * reports ready, and the race countdown starts once readyCount reaches playerCount. Avatars are
 * spawned with network view IDs allocated by their owners and then built from serialized asset
 * data. Win and lose RPCs compare the sender's ID with myID to decide which result panel this
 * client shows. playerCount and readyCount are shared with MnPhoton, which resets them to zero
 * when the room is left.
 */
using UnityEngine;

public class MnClient : SingletonP<MnClient> 
{
	//================================================== 
	// SET IN INSPECTOR 
	//================================================== 
	public int 		myID;
	public int		myIndex;
	
	//================================================== 
	// PUBLIC VARIABLES 
	//================================================== 
	public int 		playerCount;
	
	public int		readyCount;
	
	//================================================== 
	// PLAYER CONNECTED 
	//================================================== 
	public void PlayerConnected()
	{
		Singleton<MnDebug>.ins.Log("PlayerConnected");
		playerCount = PhotonNetwork.playerList.Length;
		// Both MnPhoton.OnJoinedRoom and OnPhotonPlayerConnected call this method, so the
		// full-room check runs on this client's own join and on each later arrival.
		if(playerCount == Singleton<MnPhoton>.ins.maxPlayers)
		{
			AllConnected();
		}
	}
	//==================================================
	// RACE INIT
	//==================================================
	public void AllConnected()
	{
		Singleton<MnDebug>.ins.Log("AllConnected");
		readyCount = 0;
		if(PhotonNetwork.inRoom)
		{
			// The avatar is sent as JPG bytes because a texture can't travel as an RPC parameter.
			// The receiver gets it in OpInfo.
			photonView.RPC("OpInfo", PhotonTargets.Others, Singleton<MnPlayer>.ins.playerSave.pName, Singleton<MnPlayer>.ins.profile.pPic.EncodeToJPG(), Singleton<MnPlayer>.ins.playerSave.premium);
		}
		Singleton<MnRoom>.ins.GameFound();
		// Only the master client picks the map, so every client loads the same level index.
		if(PhotonNetwork.isMasterClient)
		{
			photonView.RPC("LoadLevel", PhotonTargets.All, Singleton<MnAssets>.ins.SelectMap());
		}
	}
	//--------------------------------------------------
	public void ClientReady()
	{
		Singleton<MnDebug>.ins.Log("ClientReady");
		// AllBuffered also runs ReadyCall on this client and replays it to clients that join
		// later, so each client counts its own ready call as well.
		photonView.RPC("ReadyCall", PhotonTargets.AllBuffered);
	}
	//--------------------------------------------------
	[PunRPC]
	private void ReadyCall()
	{
		// Ready calls are ignored outside multiplayer mode, so readyCount only grows during a
		// multi race.
		if(Singleton<MnRoom>.ins.raceMode == Mode.Multi)
		{
			Singleton<MnDebug>.ins.Log("ReadyCall");
			readyCount++;
			if(readyCount == playerCount)
			{
				AllReady();
			}
		}
	}
	//--------------------------------------------------
	public void AllReady()
	{
		Singleton<MnDebug>.ins.Log("AllReady");
		
		//Set on new resource
		if(PhotonNetwork.isMasterClient)
		{
			// The master client picks the road effect once and buffers the choice, so every client
			// applies the same effect.
			photonView.RPC("SetEffect", PhotonTargets.AllBuffered, Singleton<MnRoad>.ins.SelectEffect());
		}
		
		//Set start count down
		Singleton<MnRace>.ins.StartCounter();
	}
	
	public void SpawnAvatar()
	{
		// Slot 0 belongs to the master client and slot 1 to the other client, which matches a
		// two-seat race.
		myIndex = 0;
		if(!PhotonNetwork.isMasterClient)
		{
			myIndex = 1;
		}
		
		myID = PhotonNetwork.AllocateViewID();
		photonView.RPC("SpawnAvatar", PhotonTargets.AllBuffered, myIndex, myID);
	}
	//--------------------------------------------------
	[PunRPC]
	private void SpawnAvatar(int index, int playerID)
	{
		Singleton<MnDebug>.ins.Log("SpawnAvatar: "+ playerID + "_index: "+ index);
		
		GameObject newCar = Singleton<MnRace>.ins.SpawnCar(index);
		
		PhotonView photonV = newCar.GetComponent<PhotonView>();
		// The car's own view ID is released and replaced with the owner's allocated ID, so the
		// same avatar has the same view ID on every client.
		PhotonNetwork.UnAllocateViewID(photonV.viewID);
		photonV.viewID = playerID;
	}
	//--------------------------------------------------
	public void AvatarBuilder()
	{
		BuilderData buildData = new BuilderData(Singleton<MnAssets>.ins.assetSave);
		// The player's build choices come from AssetSave and are serialized to bytes so they can
		// be sent as one RPC argument. AvatarBuilder on the receiver deserializes them and builds
		// the car in the sender's slot.
		photonView.RPC("AvatarBuilder", PhotonTargets.AllBuffered, myIndex, StSerializer.SerializeObj(buildData));
	}
	//--------------------------------------------------
	[PunRPC]
	private void AvatarBuilder(int index, byte[] data)
	{
		BuilderData buildData = (BuilderData)StSerializer.DeserializeObj(data);
		
		Singleton<MnRace>.ins.BuildCar(index, buildData);
	}
	//--------------------------------------------------
	public void DestroyAvatar(int ID)
	{
		// LoseCall runs locally with the leaving player's ID, so unless that ID equals myID, this
		// client is shown as the winner before the opponent's car is removed.
		LoseCall(ID);
		Singleton<MnDebug>.ins.Log("Destroy ID: " + ID);
		Singleton<MnRace>.ins.DestroyOpponent();
	}
	//==================================================
	// RACE END 
	//==================================================
	public void ClientWin()
	{
		photonView.RPC("WinCall", PhotonTargets.All, myID);
	}
	
	public void ClientLose()
	{
		photonView.RPC("LoseCall", PhotonTargets.All, myID);
	}
	
	public void ClientCrash()
	{
		Singleton<MnScorePanel>.ins.CrashEnd();
	}
	//--------------------------------------------------
	[PunRPC]
	public void WinCall(int ID = -1)
	{
		Singleton<MnDebug>.ins.Log("WinCall ID: " + ID);
		// Once the race has ended, later win or lose calls do nothing, so the first result to
		// arrive decides the panel.
		if(Singleton<MnRace>.ins.isEnded == false)
		{
			if(ID == myID)	//Winner 
			{
				Singleton<MnDebug>.ins.Log("WIN");
				Singleton<MnScorePanel>.ins.Status(true);
			}
			else	//Loser
			{
				Singleton<MnDebug>.ins.Log("LOSE");
				Singleton<MnScorePanel>.ins.Status(false);
			}
		}
	}
	//--------------------------------------------------
	[PunRPC]
	private void LoseCall(int ID = -1)
	{
		Singleton<MnDebug>.ins.Log("LoseCall ID: " + ID);
		if(Singleton<MnRace>.ins.isEnded == false)
		{
			// The logic is the reverse of WinCall: any ID other than myID means the other side
			// lost, so this client wins.
			if(ID != myID)	//Winner
			{
				Singleton<MnDebug>.ins.Log("WIN");
				Singleton<MnScorePanel>.ins.Status(true);
			}
			else	//Loser
			{
				Singleton<MnDebug>.ins.Log("LOSE");
				Singleton<MnScorePanel>.ins.Status(false);
			}
		}
	}
	//================================================== 
	// MISC STUFFS
	//================================================== 
	//--------------------------------------------------
	[PunRPC]
	private void OpInfo(string opName, byte[] opSprite, int premType)
	{
		Singleton<MnRoom>.ins.SetOpponentInfo(opName, opSprite, premType);
	}
	//-------------------------------------------------- 
	[PunRPC]
	private void LoadLevel(byte levelNo)
	{
		StartCoroutine(Singleton<RoomSelection>.ins.StartLoad(levelNo));
	}
	//-------------------------------------------------- 
	[PunRPC]
	private void SetEffect(byte efNo)
	{
		Singleton<MnMainCam>.ins.SetEffect(efNo);
	}
}
