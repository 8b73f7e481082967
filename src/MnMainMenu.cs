/*
 * Runs the main menu screen. At startup it checks store type, premium expiry and the daily reward,
 * then saves and starts a one-second refresh loop. It also schedules automatic logins, first for
 * the game service and then for Facebook. UpdateAll rebuilds the labels, icons and social buttons
 * from MnPlayer and the login state. Each frame, OfferTimer drives a special-offer countdown
 * stored in the save as a binary DateTime. It also has restore-purchase handling that swaps
 * MnPurchase's callback lists for this screen's own handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//##################################################
public class MnMainMenu : Singleton<MnMainMenu>
{
	//================================================== 
	// SET IN INSPECTOR 
	//================================================== 
	
	//================================================== 
	// PUBLIC VARIABLES 
	//================================================== 
	
	//Labels
	public UILabel 				moneyLabel;
	public UILabel 				playerName;
	//Sprites
	public UI2DSprite 			memberSprite;
	public UI2DSprite 			avatarIcon;
	
	//Game objects
	public GameObject 			fbConnect;
	public GameObject 			gConnect;
	public GameObject 			rankboard;
	public GameObject			spOffer;
	public UILabel				spOfferTimer;
	public GameObject 			premPanel;
	public GameObject			googlePlayButton;
	
	public UILabel 				rankLabel;
	public UILabel 				scoreLabel;
	
	public GameObject			shopButton;
	public GameObject			shopWindow;
	
	//================================================== 
	// PRIVATE VARIABLES 
	//================================================== 
	private DateTime offerT;
	private TimeSpan offerR;
	//================================================== 
	// UNITY FUNCTIONS 
	//================================================== 
	private void Start()
	{
		IsAmazon();
		CheckPremium();
		CheckDaily();
		Singleton<MnPlayer>.ins.Save();
		UpdateInterval();
		// The social login is scheduled before the Facebook login so the game-service login starts
		// first.
		Invoke("AutoLoginSocial", 0.5f);
		
		Invoke("AutoLoginFacebook", 1.5f);
	}
	
	private void IsAmazon()
	{
		if(MnPurchase.isAmazon)
		{
			// Amazon builds hide both the Google Play button and the shop button.
			googlePlayButton.SetActive(false);
			shopButton.SetActive(false);
		}
	}
	//-------------------------------------------------- 
	private void Update() 
	{
		OfferTimer();
	}
	//-------------------------------------------------- 
	private void OnDestroy()
	{
		// These are static events, so they must be unsubscribed here or they would still reference
		// this destroyed menu.
		UM_GameServiceManager.OnPlayerConnected -= OnPlayerConnected;
		UM_GameServiceManager.OnPlayerDisconnected -= OnPlayerDisconnected;
	}
	
	//=============================================== 
	// SP UPDATE
	//=============================================== 
	private void UpdateInterval()
	{
		UpdateAll();
		// Invoke reschedules this method every second, so the menu keeps refreshing for as long as
		// this object stays active.
		Invoke("UpdateInterval", 1f);
	}

	public void GarageButton()
	{
		Singleton<MnLoader>.ins.LoadLevel(3, true);
	}
	//-------------------------------------------------- 
	/// <summary>
	/// Update menu infos.
	/// </summary> 
	public void UpdateAll()
	{
		moneyLabel.text =  "$" + Singleton<MnPlayer>.ins.playerSave.money.ToString();
		playerName.text = Singleton<MnPlayer>.ins.playerSave.pName;
		avatarIcon.sprite2D = Singleton<MnPlayer>.ins.profile.pPicS;
		// The premium level is used directly as an index, so it must be within the memberIcons
		// array.
		memberSprite.sprite2D = Singleton<MnAssets>.ins.memberIcons[Singleton<MnPlayer>.ins.playerSave.premium];

		//Update socials
		fbConnect.SetActive(!SA_Singleton<SPFacebook>.instance.IsLoggedIn);

		bool socialLog = (SA_Singleton<UM_GameServiceManager>.instance.ConnectionSate == UM_ConnectionState.CONNECTED);
		gConnect.SetActive(!socialLog);
		rankboard.SetActive(socialLog);
		
		CheckScores();		
	}
	
	#region // Login
	//=============================================== 
	// LOGIN
	//=============================================== 
	private IEnumerator AutoLogin()
	{
		// Runs the same two-step sequence as the Invoke calls in Start: a social login after 0.5 s
		// when the flag is 1, then a Facebook login 1 s later when its flag is 1.
		yield return new WaitForSeconds(0.5f);
		//We must call google before the facebook login, because GPGmanager call facebook too.
		int social = PlayerPrefs.GetInt("SocialLogin");
		if(social == 1)
		{
			SocialLogin();
		}
		
		yield return new WaitForSeconds(1f);
		//Login with FB
		int fb = PlayerPrefs.GetInt("FacebookLogin");
		if(fb == 1)
		{
			FacebookLogin();
		}
	}

	private void AutoLoginSocial()
	{
        int social = PlayerPrefs.GetInt("SocialLogin");
        if (social == 1)
        {
            SocialLogin();
        }
	}
	
	private void AutoLoginFacebook()
	{
		//Login with FB
		int fb = PlayerPrefs.GetInt("FacebookLogin");
		if(fb == 1)
		{
			FacebookLogin();
		}
	}
	//-------------------------------------------------- 
	public void FacebookLogin()
	{
        Singleton<MnDebug>.ins.Log("FacebookLogin");
		Singleton<MnFacebook>.ins.Login();
	}
	//-------------------------------------------------- 
	public void SocialLogin()
	{
        Singleton<MnDebug>.ins.Log("SocialLogin");
		// Handlers are removed before they are added, so calling this more than once leaves
		// exactly one subscription for each event.
		UM_GameServiceManager.OnPlayerConnected -= OnPlayerConnected;
		UM_GameServiceManager.OnPlayerDisconnected -= OnPlayerDisconnected;
		UM_GameServiceManager.OnPlayerConnected += OnPlayerConnected;
		UM_GameServiceManager.OnPlayerDisconnected += OnPlayerDisconnected;
		SA_Singleton<UM_GameServiceManager>.instance.Connect();
	}
	//-------------------------------------------------- 
	void OnPlayerConnected() 
	{
		Debug.Log("Player Connected");	
		PlayerPrefs.SetInt("SocialLogin", 1);
		CheckScores();

		//Social account is secondary
		if(PlayerPrefs.GetInt("FacebookLogin") == 0)
		{
			Singleton<MnPlayer>.ins.playerSave.pName = SA_Singleton<UM_GameServiceManager>.instance.player.Name;
			Singleton<MnPlayer>.ins.profile.SetProfilePicture(SA_Singleton<UM_GameServiceManager>.instance.player.Avatar);
		}
		
		Singleton<MnPlayer>.ins.Save();
		//------------
		UpdateAll();
	}
	//-------------------------------------------------- 
	void OnPlayerDisconnected() 
	{
		Debug.Log("Player Disconnected");	
		PlayerPrefs.SetInt("SocialLogin", 0);
		UpdateAll();
	}
	//-------------------------------------------------- 
	private void CheckScores()
	{
		if(SA_Singleton<UM_GameServiceManager>.instance.ConnectionSate == UM_ConnectionState.CONNECTED)
		{
			// The leaderboard score is rounded up, and the local total only rises to meet it,
			// never falls. For example, a local 120 and a remote 150.2 give 151.
			int newScore = Mathf.CeilToInt(SA_Singleton<UM_GameServiceManager>.Instance.GetCurrentPlayerScore("leaderboardWorldScore"));
			
			//Live score
			if(Singleton<MnPlayer>.ins.playerSave.tScore < newScore)
			{
				Singleton<MnPlayer>.ins.playerSave.tScore = newScore;
			}
			
			//Update new scores
			Singleton<MnPlayer>.ins.AddScore(0);
			
			//Update
			rankLabel.text = SA_Singleton<UM_GameServiceManager>.Instance.GetCurrentPlayerRank("leaderboardWorldScore").ToString();
			// When the service reports a rank of -1, the label shows 1.
			if(rankLabel.text == "-1")
			{
				rankLabel.text = "1";
			}
			
			scoreLabel.text = Singleton<MnPlayer>.ins.playerSave.tScore.ToString();
			
		}
	}
    //-------------------------------------------------- 
	public void CheckLeaderBoard()
	{
		if(SA_Singleton<UM_GameServiceManager>.instance.ConnectionSate == UM_ConnectionState.CONNECTED)
		{
			// When not connected, the button starts a social login instead of showing the
			// leaderboard.
			SA_Singleton<UM_GameServiceManager>.Instance.ShowLeaderBoardUI("leaderboardWorldScore");
		}
		else
		{
			SocialLogin();
		}
	}
	#endregion
	
	//----------------------------------------------
	private void CheckPremium()
	{
		if(Singleton<MnPlayer>.ins.playerSave.premium > 0)
		{
			// pTime holds the premium expiry as a binary DateTime, and the remaining time is
			// measured against UnbiasedTime.
			DateTime saveTime =  DateTime.FromBinary(Singleton<MnPlayer>.ins.playerSave.pTime);
			TimeSpan remainingTime = saveTime - UnbiasedTime.Instance.Now();
			// TimeSpan.Days truncates toward zero, so the reset only happens once the expiry is at
			// least one full day past. Expired by 12 h gives Days 0 and keeps premium; expired by
			// 30 h gives Days -1 and resets it.
			if(remainingTime.Days < 0)
			{
				Singleton<MnPlayer>.ins.playerSave.premium = 0;
				
				Singleton<MnPopup>.ins.Show("premiumEnded", null);
			}
			else
			{
			}
		}
	}
	//-------------------------------------------------- 
	public void CheckDaily()
	{
		if(Singleton<MnPlayer>.ins.playerSave.premium > 0)
		{
			// dailyT is the earliest time the next daily reward may be granted.
			DateTime saveTime =  DateTime.FromBinary(Singleton<MnPlayer>.ins.playerSave.dailyT);
			TimeSpan remainingTime = saveTime - UnbiasedTime.Instance.Now();

			Singleton<MnDebug>.ins.Log("DailyHours: " + remainingTime.Hours);
			if(remainingTime.TotalHours <= 0)
			{
				Singleton<MnDebug>.ins.Log("DailyReward");
				// The reward sets fRace to 20 rather than adding to it, and the next reward
				// becomes due 22 hours later.
				Singleton<MnPlayer>.ins.playerSave.fRace = 20;
				Singleton<MnPlayer>.ins.playerSave.dailyT = UnbiasedTime.Instance.Now().AddHours(22d).ToBinary(); //22 saat
			}
			else
			{
			}
		}
		
		// This runs for every player, premium or not, so the offer deadline is always loaded at
		// startup and after purchases.
		OfferRefresh();
	}
	//-------------------------------------------------- 
	public void WatchVideo()
	{
		Singleton<MnUnity>.ins.TryShowRewarded();
		UpdateAll();
	}

	private void OfferTimer()
	{
        if (MnPurchase.isAmazon)
        {
            spOffer.SetActive(false);
            return;
        }

        if (Singleton<MnPlayer>.ins.playerSave.uCars)
        {
            spOffer.SetActive(false);
            return;
        }
		
		// OfferRefresh places offerT 40 hours ahead. The offer is shown only while more than 35
		// hours remain, which is the first 5 hours of each cycle.
		offerR = offerT - UnbiasedTime.Instance.Now();
		if(offerR.TotalHours > 35d)
		{
			// The countdown runs to the point 35 hours before offerT. For example, with 38 h left
			// it starts at 3:0:0. Minutes and seconds are not zero-padded.
			offerR = offerT.AddHours(-35d) - UnbiasedTime.Instance.Now();
			spOffer.SetActive(true);
            spOfferTimer.text = (int)offerR.TotalHours + ":" + offerR.Minutes + ":" + offerR.Seconds;
		}
		else
		{
			spOffer.SetActive(false);
			// Once the whole 40-hour cycle has passed, the deadline is renewed.
			if(offerR.TotalSeconds < 0)
			{
				OfferRefresh();
			}
		}
	}

	private void OfferRefresh()
	{
		if(Singleton<MnPlayer>.ins.playerSave.uCars)
		{
			spOffer.SetActive(false);
			return;
		}
		
		// offerT is always re-read from the save. After a renewal the field still holds the old
		// past value, so the next OfferTimer frame sees negative time, calls this method again,
		// and picks up the saved deadline.
		offerT = DateTime.FromBinary(Singleton<MnPlayer>.ins.playerSave.offerT);
		offerR = offerT - UnbiasedTime.Instance.Now();
		if(offerR.TotalSeconds < 0)
		{
			Singleton<MnDebug>.ins.Log("OfferRefresh");
			Singleton<MnPlayer>.ins.playerSave.offerT = UnbiasedTime.Instance.Now().AddHours(40d).ToBinary();
			Singleton<MnPlayer>.ins.Save();
		}
	}
	
	public void uCarsSuccess()
	{
		Singleton<MnPlayer>.ins.playerSave.uCars = true;
		Singleton<MnPlayer>.ins.Save();
		// CheckDaily ends in OfferRefresh, which hides the offer now that uCars is set.
		CheckDaily();
	}
	
	public void RestorePurchase()
	{
		//Set success and fail callbacks
		Singleton<MnPurchase>.ins.onRestoreSuccess.Clear();
		List<EventDelegate> list1 = new List<EventDelegate>();
		EventDelegate.Set(list1 , delegate() {RestoreSuccess();});
		Singleton<MnPurchase>.ins.onRestoreSuccess = list1;
		
		Singleton<MnPurchase>.ins.onRestoreFail.Clear();
		List<EventDelegate> list2 = new List<EventDelegate>();
		EventDelegate.Set(list2 , delegate() {RestoreFailed();});
		Singleton<MnPurchase>.ins.onRestoreFail = list2;
		
		Singleton<MnPurchase>.ins.RestorePuchases();
		Singleton<MnPopup>.ins.Show("waiting", null);
	}
	
	//-------------------------------------------------- 
	private void RestoreSuccess()
	{
		// The unlock follows the store's ownership of the open_allcar product, so it can be set or
		// cleared here.
		Singleton<MnPlayer>.ins.playerSave.uCars =SA_Singleton<UM_InAppPurchaseManager>.instance.IsProductPurchased("open_allcar");
		Singleton<MnPopup>.ins.Show("PURCHASES RESTORED", null);
	}
	
	private void RestoreFailed()
	{
		Singleton<MnPopup>.ins.Show("RESTORE FAILED", null);
	}
}
