// Stand-in for the OneSignal push plug-in: Init only records the registration; no notification ever arrives.
using System.Collections.Generic;

public static class OneSignal
{
	public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

	public static string appId, googleProjectNumber;
	public static NotificationReceived handler;

	public static void Init(string appId, string googleProjectNumber, NotificationReceived handler)
	{
		OneSignal.appId = appId;
		OneSignal.googleProjectNumber = googleProjectNumber;
		OneSignal.handler = handler;
	}
}
