// Stand-in for Firebase Analytics: sends nothing; keeps and prints each event it receives.
using System;
using System.Collections.Generic;

namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public static List<string> events = new List<string>();

		public static void LogEvent(string name)
		{
			events.Add(name);
			Console.WriteLine("[Firebase] " + name);
		}
	}
}
