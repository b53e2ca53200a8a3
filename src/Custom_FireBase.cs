/*
 * Passes named events to Firebase Analytics through an instance that Awake stores statically.
 */
using UnityEngine;
using Firebase.Analytics;

public class Custom_FireBase : MonoBehaviour
{
	public static Custom_FireBase instance;

	private void Awake()
	{
		instance = this;
	}

	public void Log_Event(string eventName)
	{
		FirebaseAnalytics.LogEvent(eventName);
	}
}
