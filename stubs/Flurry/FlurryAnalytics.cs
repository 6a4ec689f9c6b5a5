// Stand-in for the Flurry analytics service: the event log call. Each event is printed.
using System.Collections.Generic;
using UnityEngine;

public static class FlurryAnalytics
{
	public static void LogEvent(string eventName, Dictionary<string, string> parameters)
	{
		string text = "Flurry event: " + eventName;
		foreach (KeyValuePair<string, string> pair in parameters)
			text += " " + pair.Key + "=" + pair.Value;
		Debug.Log(text);
	}
}
