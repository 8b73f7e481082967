/*
 * Handles in-race controls. Pausing shows or hides the settings menu and stops or resumes time,
 * Reset reloads the current scene, and NextCam switches cameras.
 */
using UnityEngine;

public class MnControlUI : Singleton<MnControlUI> {
	public bool isPaused;
	public GameObject controlUI;
	public SettingsMenu settingsMenu;

	void Start () {
		settingsMenu.SetupAll ();
	}

	public void PauseButton () {
		// The new pause state is the opposite of the menu's current visibility. Time.timeScale 0
		// freezes scaled time while paused.
		isPaused = !settingsMenu.gameObject.activeSelf;
		settingsMenu.gameObject.SetActive (isPaused);
		if ( isPaused ) { Time.timeScale = 0; } else { Time.timeScale = 1; }
	}

	public void Reset () {
		Application.LoadLevel (Application.loadedLevel);
	}

	public void NextCam () {
		Singleton<MnMainCam>.ins.ChangeCam (Singleton<MnMainCam>.ins.NextCam());
	}

}
