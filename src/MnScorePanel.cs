/*
 * Runs the end-of-race results panel. Status tells MnRace the race is over and fills in the
 * header. The SetupValues coroutine then counts each statistic up one after another, credits the
 * reward and score, and may show an ad. It then disconnects Photon and fades in the buttons. The
 * buttons leave for the menu or garage, or start another race. In single mode that means going
 * back to room selection; otherwise it enters a room and waits.
 */
using UnityEngine;
using System.Collections;

public class MnScorePanel : Singleton<MnScorePanel> {
	public GameObject panel;
	public Color winColor, winOut, loseColor, loseOut;
	public GameObject playerObject, opponentObject;
	public UI2DSprite playerSprite, opponentSprite;
	public UILabel playerName, opponentName, playerStatus, opponentStatus;
	public UILocalize playerStatusLocalize;
	public UILocalize opponentStatusLocalize;
	public UI2DSprite roomSprite;
	public GameObject vsObject;
	public Sprite loseWindow;
	public UI2DSprite windowPlayer, windowOpp;
	public UILabel distance, topSpeed, nearMiss, score, totalReward;
	public AudioSource coinsAudio;
	public TweenAlpha playerAlpha, oppAlpha;
	/// <summary>
	/// Limits TryShowAd to one ad for each panel instance.
	/// </summary>
	bool adShown;
	public TweenAlpha buttonAlpha;
	public GameObject roomSelectionRoot;

	public void Status (bool win) {
		Singleton<MnRace>.ins.RaceEnded (win);
		roomSprite.sprite2D = Singleton<MnRoom>.ins.roomSprite;
		roomSprite.MakePixelPerfect ();
		playerSprite.sprite2D = Singleton<MnPlayer>.ins.profile.pPicS;
		playerName.text = Singleton<MnPlayer>.ins.playerSave.pName;
		opponentSprite.sprite2D = Singleton<MnRoom>.ins.opponentAvatarS;
		opponentName.text = Singleton<MnRoom>.ins.opponentName;
		// A room price of 0 hides both player cards and the "vs" marker. Otherwise the winner and
		// loser get matching colours and the loser's window gets loseWindow.
		if ( Singleton<MnRoom>.ins.price != 0 ) {
			opponentObject.SetActive (true);
			Singleton<MnDebug>.ins.Log("Status" + win);
			if ( win ) {
				playerStatusLocalize.key = "winner";
				playerStatus.color = winColor;
				playerStatus.effectColor = winOut;
				opponentStatusLocalize.key = "loser";
				opponentStatus.color = loseColor;
				opponentStatus.effectColor = loseOut;
				windowOpp.sprite2D = loseWindow;
				playerAlpha.enabled = true;
			} else {
				playerStatusLocalize.key = "loser";
				playerStatus.color = loseColor;
				playerStatus.effectColor = loseOut;
				opponentStatusLocalize.key = "winner";
				opponentStatus.color = winColor;
				opponentStatus.effectColor = winOut;
				windowPlayer.sprite2D = loseWindow;
				oppAlpha.enabled = true;
			}
		} else {
			playerObject.SetActive (false);
			opponentObject.SetActive (false);
			vsObject.SetActive (false);
		}
		panel.SetActive (true);
		StartCoroutine (SetupValues ());
	}

	/// <summary>
	/// A crash ends the race through the same path as a win.
	/// </summary>
	public void CrashEnd () {
		Status(true);
	}

	void Clear () {
		distance.text = string.Empty;
		topSpeed.text = string.Empty;
		nearMiss.text = string.Empty;
		score.text = string.Empty;
		totalReward.text = string.Empty;
	}

	/// <summary>
	/// Each loop counts from 0 to its target over about one unscaled second, so it keeps running
	/// while timeScale is 0 or 0.4. The five counters take about five seconds in all. Mathf.Lerp
	/// clamps t, so on the frame where timer passes 1 the label shows the exact value. For example,
	/// a totalDistance of 12.345 ends as "12.35 KM".
	/// </summary>
	IEnumerator SetupValues () {
		Clear ();
		coinsAudio.Play();
		Singleton<MnUltimate>.ins.LoadAd();
		float timer = 0;
		while ( timer < 1 ) {
			timer += Time.unscaledDeltaTime;
			distance.text = (Mathf.Lerp (0, Singleton<MnRace>.ins.totalDistance, timer)).ToString ("F2") + " KM";
			yield return new WaitForEndOfFrame ();
		}
		timer = 0;
		while ( timer < 1 ) {
			timer += Time.unscaledDeltaTime;
			topSpeed.text = (Mathf.Lerp (0, Singleton<MnRace>.ins.topSpeed, timer)).ToString ("F1") + " KM/H";
			yield return new WaitForEndOfFrame ();
		}
		timer = 0;
		while ( timer < 1 ) {
			timer += Time.unscaledDeltaTime;
			nearMiss.text = (Mathf.Lerp (0, Singleton<MnRace>.ins.nearMiss, timer)).ToString ("F0");
			yield return new WaitForEndOfFrame ();
		}
		timer = 0;
		while ( timer < 1 ) {
			timer += Time.unscaledDeltaTime;
			score.text = (Mathf.Lerp (0, Singleton<MnRace>.ins.score, timer)).ToString ("F0");
			yield return new WaitForEndOfFrame ();
		}
		timer = 0;
		while ( timer < 1 ) {
			timer += Time.unscaledDeltaTime;
			totalReward.text = "$ " + (Mathf.Lerp (0, Singleton<MnRace>.ins.totalReward, timer)).ToString ("F0");
			yield return new WaitForEndOfFrame ();
		}
		// Money and score are credited only after the animation finishes, so leaving the scene
		// earlier skips the credit.
		coinsAudio.Stop();
		Singleton<MnPlayer>.ins.AddMoney(Singleton<MnRace>.ins.totalReward);
		Singleton<MnPlayer>.ins.AddScore(Singleton<MnRace>.ins.score);
		TryShowAd ();
		Singleton<MnPhoton> .ins.Disconnect ();
		// This wait runs on scaled time, unlike the counters above.
		yield return new WaitForSeconds (0.5f);
		buttonAlpha.PlayForward();
		yield return null;
	}

	public void HomeButton () {
		Singleton<MnLoader>.ins.LoadLevel ("2_MainMenu", true);
	}

	public void GarageButton () {
		Singleton<MnLoader>.ins.LoadLevel ("3_Garage", true);
	}

	public void AgainButton () {
		// Single mode re-opens room selection with the room list and back button hidden, then
		// starts a single race straight away.
		if ( Singleton<MnRoom>.ins.raceMode == Mode.Single ) {
			panel.SetActive(false);
			GameObject room = Instantiate (roomSelectionRoot);
			room.SetActive (true);
			Singleton<RoomSelection>.ins.rooms.SetActive (false);
			Singleton<RoomSelection>.ins.backButton.gameObject.SetActive(false);
			Singleton<MnRoom>.ins.SingleMode ();
		} else {
			// In online mode nothing happens unless TryEnterRoom succeeds. Then the waiting screen
			// is shown and the back button is wired to return to the main menu.
			if ( Singleton<MnRoom>.ins.TryEnterRoom () ) {
				panel.SetActive(false);
				GameObject room = Instantiate (roomSelectionRoot);
				room.SetActive (true);
				Singleton<RoomSelection>.ins.SetWaitingScreen ();
				
				EventDelegate e1 = new EventDelegate(() => {
					BackButton ();
				});
				Singleton<RoomSelection>.ins.backButton.onClick.Add (e1);
			}
		}
	}

	public void BackButton () {
		Singleton<MnLoader>.ins.LoadLevel ("2_MainMenu", true);
	}

	bool TryShowAd () {
		Singleton<MnDebug>.ins.Log("TryShowAdmob");
		if ( !adShown && Singleton<MnUltimate>.ins.adReady ) {
			Singleton<MnUltimate>.ins.ShowAd ();
			adShown = true;
			return true;
		}
		return false;
	}
}
