/*
 * Holds the chosen room and runs entry into a race. TryEnterRoom checks the fee, then either
 * starts a single race offline or connects through MnPhoton and schedules BotMode after waitTime
 * seconds. GameFound cancels that timer and charges either a free race or the price. BotMode
 * instead picks a random bot name with the default avatar and goes offline. The opponent's name
 * and avatar are kept here, and BotRaceReady builds the bot's car.
 */
using UnityEngine;

public class MnRoom : Singleton<MnRoom>
{
	//================================================== 
	// PUBLIC VARIABLES 
	//================================================== 
	public byte roomID;
	public byte premiumLevel;
	public int price;
	public byte raceMode;
	public Sprite roomSprite;

	public string opponentName;
	public Sprite opponentAvatarS;

	//Seconds to wait for an opponent online before a bot takes the place.
	public float waitTime = 10f;
	public string[] botNames;

	//================================================== 
	// ROOM ENTRY
	//================================================== 
	public void SetupRoom(byte id, byte premium, int roomPrice, byte mode, Sprite sprite)
	{
		roomID = id;
		premiumLevel = premium;
		price = roomPrice;
		raceMode = mode;
		roomSprite = sprite;
	}
	//-------------------------------------------------- 
	/// <summary>
	/// Members at or above the room's premium level enter free while they have free races.
	/// </summary>
	private bool IsFree()
	{
		PlayerSave save = Singleton<MnPlayer>.ins.playerSave;
		return save.premium >= premiumLevel && save.fRace > 0;
	}
	//-------------------------------------------------- 
	public bool TryEnterRoom()
	{
		// With price 500 and 200 money, entry is refused unless premium is at least premiumLevel
		// and fRace is above 0.
		if(!IsFree() && Singleton<MnPlayer>.ins.playerSave.money < price)
		{
			Singleton<MnPopup>.ins.Show("notEnoughMoney", null);
			return false;
		}

		// Only Single skips the network: any other value, Bot included, is taken as an online try
		// and set to Multi.
		if(raceMode == Mode.Single)
		{
			SingleMode();
			return true;
		}

		raceMode = Mode.Multi;
		// The join waits for the master-server callback, and a new delegate is added to that list
		// on each attempt.
		EventDelegate.Add(Singleton<MnPhoton>.ins.onConnectedToMasterOnline, delegate() { JoinOrCreate(false); });
		Singleton<MnPhoton>.ins.Connect();
		// BotMode is called by name after waitTime seconds unless GameFound or CancelWaiting
		// cancels it first.
		Invoke("BotMode", waitTime);
		return true;
	}
	//-------------------------------------------------- 
	public void JoinOrCreate(bool create)
	{
		Singleton<MnPhoton>.ins.JoinOrCreateRoom(create, roomID, premiumLevel);
	}
	//-------------------------------------------------- 
	/// <summary>
	/// The race is on: the fee is taken (a free race when free) and the room is closed.
	/// </summary>
	public void GameFound()
	{
		CancelInvoke("BotMode");

		// IsFree is checked again here, so the state at match time decides. If it holds, a free
		// race is used up. Otherwise AddMoney(-price) runs, and it refuses with a popup if money
		// is now below the price.
		if(IsFree())
		{
			Singleton<MnPlayer>.ins.playerSave.fRace--;
			Singleton<MnPlayer>.ins.Save();
		}
		else
		{
			Singleton<MnPlayer>.ins.AddMoney(-price);
		}

		Singleton<MnPhoton>.ins.LockRoom();
	}
	//-------------------------------------------------- 
	public void CancelWaiting()
	{
		CancelInvoke("BotMode");
		Singleton<MnPhoton>.ins.Disconnect();
	}
	//================================================== 
	// MODES
	//================================================== 
	public void SingleMode()
	{
		raceMode = Mode.Single;
		// In a single race the player's own name and picture fill the opponent slot.
		opponentName = Singleton<MnPlayer>.ins.playerSave.pName;
		opponentAvatarS = Singleton<MnPlayer>.ins.profile.pPicS;

		Singleton<MnPhoton>.ins.OfflineMode();
		SingletonP<MnClient>.ins.AllConnected();
	}
	//-------------------------------------------------- 
	private void BotMode()
	{
		raceMode = Mode.Bot;
		// Integer Random.Range excludes the max, so any index of botNames can be picked; an empty
		// array throws.
		opponentName = botNames[Random.Range(0, botNames.Length)];
		opponentAvatarS = Singleton<MnAssets>.ins.defaultSprite;
		Singleton<RoomSelection>.ins.SetOpponentInfo(opponentName, opponentAvatarS, 0);

		Singleton<MnPhoton>.ins.OfflineMode();
		SingletonP<MnClient>.ins.AllConnected();
	}
	//-------------------------------------------------- 
	/// <summary>
	/// Called in the race scene: the bot gets car 1, a random body and rider and a driver.
	/// </summary>
	public void BotRaceReady()
	{
		GameObject botCar = Singleton<MnRace>.ins.SpawnCar(1);

		BuilderData builderData = new BuilderData();
		builderData.body = byte.MaxValue;
		builderData.rider = byte.MaxValue;
		Singleton<MnRace>.ins.BuildCar(1, builderData);

		GameObject driver = Instantiate(Singleton<MnAssets>.ins.botDriver);
		driver.transform.parent = botCar.transform;
		driver.transform.Reset();

		SingletonP<MnClient>.ins.AllReady();
	}
	//-------------------------------------------------- 
	public void SetOpponentInfo(string opName, byte[] opPicture, int premType)
	{
		// The 2x2 size is only a start: LoadImage resizes the texture to the decoded image.
		Texture2D texture = new Texture2D(2, 2);
		texture.LoadImage(opPicture);

		opponentName = opName;
		// The sprite covers the whole decoded image with its pivot at the center.
		opponentAvatarS = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		Singleton<RoomSelection>.ins.SetOpponentInfo(opName, opponentAvatarS, premType);
	}
}
