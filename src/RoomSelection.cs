/*
 * Controls the pre-race room screen. It moves between the room list and a waiting view, shows the
 * player's and the opponent's cards, and runs the fade-out into the race scene. panelAlpha's
 * object is kept across the scene load and removed later through Destroy.
 */
using UnityEngine;
using System.Collections;

public class RoomSelection : Singleton<RoomSelection> {
	public TweenAlpha panelAlpha;
	public GameObject rooms;
	public GameObject waiting;
	public GameObject cancelButton;
	public TweenAlpha bgAlpha;
	public UI2DSprite playerAvatar;
	public UILabel playerName;
	public UI2DSprite opponentAvatar;
	public UILabel opponentName;
	public UILabel priceLabel;
	public UI2DSprite playerPremium, opponentPremium;
	public TweenAlpha randomAlpha;
	public UIButton backButton;

	void OnEnable () {
		playerAvatar.sprite2D = Singleton<MnPlayer>.ins.profile.pPicS;
		playerName.text = Singleton<MnPlayer>.ins.playerSave.pName;
		// The premium badge is set only for levels above 0, so level 0 keeps whatever sprite the
		// widget already holds.
		if ( Singleton<MnPlayer>.ins.playerSave.premium > 0 ) {
			playerPremium.sprite2D = Singleton<MnAssets>.ins.memberIcons[Singleton<MnPlayer>.ins.playerSave.premium];
		}
	}

	void HideAll () {
		rooms.SetActive (false);
		waiting.SetActive (false);
	}

	public void SetRoomSelection () {
		HideAll ();
		rooms.SetActive (true);
	}

	public void SetWaitingScreen () {
		HideAll ();
		priceLabel.text = "$" + Singleton<MnRoom>.ins.price.ToString ();
		waiting.SetActive (true);
	}

	public void CancelWaiting () {
		Singleton<MnRoom>.ins.CancelWaiting ();
		SetRoomSelection ();
	}

	public void SetOpponentInfo (string opName, Sprite opSprite, int premType) {
		// Once an opponent is shown, waiting can no longer be cancelled.
		cancelButton.SetActive (false);
		opponentAvatar.sprite2D = opSprite;
		opponentName.text = opName;
		if ( premType > 0 ) {
			opponentPremium.sprite2D = Singleton<MnAssets>.ins.memberIcons[premType];
		}
		randomAlpha.enabled = true;
	}

	public IEnumerator StartLoad (byte levelNo) {
		yield return new WaitForSeconds (0.5f);
		// Keeps the fade panel alive through the level load so it can cover the change of scene.
		DontDestroyOnLoad (panelAlpha.gameObject);
		bgAlpha.PlayForward ();
		yield return new WaitForSeconds (1f);
		// Passes true to LoadLevel only when roomID is 0.
		if ( Singleton<MnRoom>.ins.roomID == 0 ) {
			Singleton<MnLoader>.ins.LoadLevel (levelNo, true);
		} else {
			Singleton<MnLoader>.ins.LoadLevel (levelNo, false);
		}
		yield return null;
	}

	public void FadeOut () {
		panelAlpha.enabled = true;
	}

	/// <summary>
	/// The call inside resolves to Object.Destroy(Object), not to this method, so it does not
	/// recurse.
	/// </summary>
	public void Destroy () {
		Destroy (panelAlpha.gameObject);
	}
}
