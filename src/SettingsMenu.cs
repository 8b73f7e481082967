/*
 * Applies the saved control and layout choices. It sets MnInput's control mode and broadcasts
 * named on and off flags that listeners use to show the matching widgets.
 */
using UnityEngine;

public class SettingsMenu : MonoBehaviour {

	void Start () {
	}
	
	public void SetControlType (string var) {
		Singleton<MnPlayer>.ins.playerSave.control = var;
		SetupAll ();
	}

	public void SetLayout (string var) {
		Singleton<MnPlayer>.ins.playerSave.layout = var;
		SetupAll ();
	}

	public void SetupMnInput (string var) {
		// "hardware" maps to Default and "gyro" maps to Gyro. Every other string, including
		// "steeringWheel" and "button", maps to Other.
		if ( var == "hardware" ) {
			Singleton<MnInput>.ins.control = Control.Default;
		} else if ( var == "gyro" ) {
			Singleton<MnInput>.ins.control = Control.Gyro;
		} else {
			Singleton<MnInput>.ins.control = Control.Other;
		}
	}

	public void SetupAll () {
		SetupMnInput (Singleton<MnPlayer>.ins.playerSave.control);
		// With a layout other than "left" or "right", both layout flags are false.
		Messenger<string,bool>.Broadcast ("Layout", "Default", Singleton<MnPlayer>.ins.playerSave.layout == "left");
		Messenger<string,bool>.Broadcast ("Layout", "Inverse", Singleton<MnPlayer>.ins.playerSave.layout == "right");
		Messenger<string,bool>.Broadcast ("Control", "Gyro", Singleton<MnPlayer>.ins.playerSave.control == "gyro");
		Messenger<string,bool>.Broadcast ("Control", "Wheel", Singleton<MnPlayer>.ins.playerSave.control == "steeringWheel");
		Messenger<string,bool>.Broadcast ("Control", "Button", Singleton<MnPlayer>.ins.playerSave.control == "button");
		// True only for "steeringWheel" or "button", so an unknown control string leaves both
		// "!Gyro" and "Gyro" false.
		Messenger<string,bool>.Broadcast ("Control", "!Gyro", Singleton<MnPlayer>.ins.playerSave.control == "steeringWheel" || Singleton<MnPlayer>.ins.playerSave.control == "button" );
		Messenger<string,bool>.Broadcast ("Control", "!Hardware", Singleton<MnPlayer>.ins.playerSave.control != "hardware");
	}
}
