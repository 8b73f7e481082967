using UnityEngine;

public class MnPlayer : Singleton<MnPlayer>
{
	public PlayerSave playerSave;
	public Profile profile;

	//================================================== 
	// UNITY FUNCTIONS 
	//================================================== 
	private void Awake()
	{
		base.Awake();

		// SettingsWindow.ResetNow asks for the wipe and reloads this scene.
		if(PlayerPrefs.GetInt("ResetGame") == 1)
		{
			StPlayerPrefs.DeleteAll();
			PlayerPrefs.DeleteAll();
		}

		Load();
		Singleton<MnAssets>.ins.LoadSaves();
	}
	//================================================== 
	// CALLED FROM OUTSIDE 
	//================================================== 
	private void Load()
	{
		byte[] data = StPlayerPrefs.Get("PlayerSave");
		playerSave = (data != null) ? (PlayerSave)StSerializer.DeserializeObj(data) : new PlayerSave();

		profile.pPic = Singleton<MnAssets>.ins.defaultTexture;
		profile.pPicS = Singleton<MnAssets>.ins.defaultSprite;
	}
	//-------------------------------------------------- 
	/// <summary>
	/// The garage's choices in MnAssets.assetSave are saved with the player.
	/// </summary>
	public void Save()
	{
		StPlayerPrefs.Set("PlayerSave", StSerializer.SerializeObj(playerSave));
		Singleton<MnAssets>.ins.assetSave.Save();
	}
	//-------------------------------------------------- 
	/// <summary>
	/// A negative amount is a payment. It is refused, with a popup, when money would go below 0.
	/// </summary>
	public bool AddMoney(int amount)
	{
		if(playerSave.money + amount < 0)
		{
			Singleton<MnPopup>.ins.Show("notEnoughMoney", null);
			return false;
		}

		playerSave.money += amount;
		Save();
		return true;
	}
	//-------------------------------------------------- 
	public void AddScore(int amount)
	{
		playerSave.tScore += amount;
		Save();

		if(SA_Singleton<UM_GameServiceManager>.instance.ConnectionSate == UM_ConnectionState.CONNECTED)
		{
			SA_Singleton<UM_GameServiceManager>.instance.SubmitScore("leaderboardWorldScore", playerSave.tScore);
		}
	}
}
