// Stand-in for the Facebook SDK's app events: sends nothing; keeps and prints each event it receives.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	public static class FB
	{
		public static List<string> events = new List<string>();

		public static void LogAppEvent(string logEvent)
		{
			events.Add(logEvent);
			Console.WriteLine("[Facebook] " + logEvent);
		}
	}
}
