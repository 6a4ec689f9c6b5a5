// Stand-in for the GameAnalytics service: the user id and the design events the game sends.
// Events go nowhere but the console.
using UnityEngine;

public static class GA
{
	public static class API
	{
		public static class GenericInfo
		{
			// The user is the device.
			public static string UserID
			{
				get { return SystemInfo.deviceUniqueIdentifier; }
			}
		}

		public static class Design
		{
			public static void NewEvent(string eventName, float eventValue)
			{
				Debug.Log("GA design event: " + eventName + " = " + eventValue);
			}
		}
	}
}
