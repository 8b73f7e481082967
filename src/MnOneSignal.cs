/*
 * Starts the OneSignal push service with the debug or release IDs depending on MnDebug's debug
 * mode. The notification handler is empty, so notifications received in the app trigger no action.
 */
using UnityEngine;
using System.Collections.Generic;

public class MnOneSignal : Singleton<MnOneSignal> 
{
	//--------------------------------------------------
	private void Start()
	{
		if(Singleton<MnDebug>.ins.debugMode)
		{
			OneSignal.Init("ONESIGNAL_DEBUG_APP_ID", "GOOGLE_DEBUG_PROJECT_NUMBER", HandleNotification);
		}
		else
		{
			OneSignal.Init("ONESIGNAL_APP_ID", "GOOGLE_PROJECT_NUMBER", HandleNotification);
		}
	}
	//--------------------------------------------------
	private static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive)
	{
	}
}
