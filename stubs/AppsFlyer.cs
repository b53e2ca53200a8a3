// Stand-in for the AppsFlyer SDK: sends nothing; keeps and prints each event it receives.
using System;
using System.Collections.Generic;
using System.Linq;

public static class AppsFlyer
{
	public static List<string> events = new List<string>();

	public static void sendEvent(string eventName, Dictionary<string, string> eventValues)
	{
		events.Add(eventName);
		Console.WriteLine("[AppsFlyer] " + eventName + (eventValues == null ? "" : " " + string.Join(", ", eventValues.Select(v => v.Key + "=" + v.Value))));
	}
}
