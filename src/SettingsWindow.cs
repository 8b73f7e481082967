/*
 * Backs the settings window. On enable it copies saved values into the toggles and popups. Each
 * handler writes one widget's value back to playerSave and calls Save, which re-applies the sound
 * setup for the current level and saves the player. ResetGame asks for confirmation first, then
 * destroys every object tagged "Singleton" and reloads scene 1 with a reset flag set in
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;

public class SettingsWindow : MonoBehaviour {
	public ToggleObjects music, effects, facebook;
	public UIPopupList cam, control, layout, language, quality;

	void OnEnable () {
		music.SetStatus (Singleton<MnPlayer>.ins.playerSave.music);
		effects.SetStatus (Singleton<MnPlayer>.ins.playerSave.effects);
		// The Facebook toggle shows the live login state, not a saved value.
		facebook.SetStatus (SPFacebook.instance.IsLoggedIn);
		cam.value = Singleton<MnPlayer>.ins.playerSave.cam;
		control.value = Singleton<MnPlayer>.ins.playerSave.control;
		layout.value = Singleton<MnPlayer>.ins.playerSave.layout;
		quality.value = Singleton<MnPlayer>.ins.playerSave.quality;
	}

	public void Music () {
		Singleton<MnPlayer>.ins.playerSave.music = music.status;
		Save ();
	}
	
	public void Effects () {
		Singleton<MnPlayer>.ins.playerSave.effects = effects.status;
		Save ();
	}

	public void Facebook () {
		if ( SPFacebook.instance.IsLoggedIn ) {
			Singleton<MnFacebook>.ins.Logout ();
		} else {
			Singleton<MnFacebook>.ins.Login ();
		}
		Save ();
	}

	public void Cam () {
		Singleton<MnPlayer>.ins.playerSave.cam = cam.value;
		Save ();
	}
	
	public void Control () {
		Singleton<MnPlayer>.ins.playerSave.control = control.value;
		Save ();
	}
	
	public void Layout () {
		Singleton<MnPlayer>.ins.playerSave.layout = layout.value;
		Save ();
	}
	
	/// <summary>
	/// Only saves; no language value is stored here.
	/// </summary>
	public void Language () {
		Save ();
	}

	public void Quality () {
		Singleton<MnPlayer>.ins.playerSave.quality = quality.value;
		Singleton<MnApplication>.ins.SetQualityLevel (quality.value);
		Save ();
	}

	public void ResetGame () {
		List<EventDelegate> confirm = new List<EventDelegate>();
		EventDelegate.Set (confirm, () => {
			ResetNow ();
		});
		// ResetNow runs only when the popup's confirm list fires.
		Singleton<MnPopup>.ins.Show ("resetWarning", confirm, null);
	}

	void ResetNow () {
		DeleteAllSingleton ();
		// Sets a PlayerPrefs flag before scene 1 loads.
		PlayerPrefs.SetInt ("ResetGame", 1);
		Application.LoadLevel (1);
	}

	public void DeleteAllSingleton () {
		GameObject[] singletons = GameObject.FindGameObjectsWithTag ("Singleton");
		foreach ( GameObject gob in singletons ) {
			Destroy (gob);
		}
	}

	public void SetupAll () {
		// Passes the current scene index to MnSound's per-level setup so sound changes take effect
		// straight away.
		Singleton<MnSound>.ins.OnLevelWasLoaded (Application.loadedLevel);
	}

	public void Save () {
		SetupAll ();
		Singleton<MnPlayer>.ins.Save ();
	}
}
