/*
 * Writes a message to the Unity log only while debugMode is set.
 */
using UnityEngine;

public class MnDebug : Singleton<MnDebug>
{
	public bool debugMode;

	public void Log(string message)
	{
		if(debugMode) Debug.Log(message);
	}
}
