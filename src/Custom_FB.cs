/*
 * Forwards named app events to FB.LogAppEvent through an instance that Awake publishes.
 */
using UnityEngine;
using Facebook.Unity;

public class Custom_FB : MonoBehaviour
{
	public static Custom_FB instance;

	private void Awake()
	{
		instance = this;
	}

	public void Log_Event(string eventName)
	{
		FB.LogAppEvent(eventName);
	}
}
