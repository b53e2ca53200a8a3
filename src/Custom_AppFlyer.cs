/*
 * Forwards analytics events, with optional string parameters, to AppsFlyer through a static
 * instance that Awake sets.
 */
using System.Collections.Generic;
using UnityEngine;

public class Custom_AppFlyer : MonoBehaviour
{
	public static Custom_AppFlyer instance;

	private void Awake()
	{
		instance = this;
	}

	public void Log_Event(string eventName, Dictionary<string, string> eventValues = null)
	{
		AppsFlyer.sendEvent(eventName, eventValues);
	}
}
