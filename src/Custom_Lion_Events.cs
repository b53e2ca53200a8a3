/*
 * Tracks per-install play statistics in PlayerPrefs and reports one-time milestones for session
 * count, accumulated play time and days since install, each sent through Custom_AppFlyer,
 * Custom_FB and Custom_FireBase via Log_Event. Awake restores the saved counters and flags,
 * records an install timestamp on first run and derives hours since install. Start counts the
 * session and schedules UpdateData three seconds later. UpdateData adds this run's Time.time to
 * the restored play time, checks each milestone group, sets the matching 0/1 flag and writes
 * everything back with WriteData, so a milestone that has been sent stays marked across launches.
 * All state is static and shared by every instance.
 */
using System;
using UnityEngine;

public class Custom_Lion_Events : MonoBehaviour
{
    /// <summary>
    /// Set by the most recent Awake, so other scripts reach whichever component woke last.
    /// </summary>
    public static Custom_Lion_Events instance;

	/// <summary>
	/// Launch count, raised once per Start and persisted; the first launch already reaches 1 and
	/// satisfies the sessions_1 check.
	/// </summary>
	public static int lion_Session_Count;
	/// <summary>
	/// Total play time in seconds across launches, rebuilt in UpdateData as the Awake snapshot plus
	/// this run's Time.time.
	/// </summary>
	public static float lion_Game_Time;
	/// <summary>
	/// Whole hours since the install timestamp, recomputed in every Awake, so the value restored by
	/// ReadData is overwritten before UpdateData uses it.
	/// </summary>
	public static int lion_Retention_Hours;
	
	/// <summary>
	/// Milestone flags: 0 means not yet sent and 1 means sent. Each is persisted under a key equal
	/// to its name, so each event goes out at most once per install.
	/// </summary>
	public static int day_1_retained;
	public static int day_3_retained;
	public static int day_7_retained;
	public static int day_14_retained;
	public static int day_30_retained;
	public static int day_60_retained;
	public static int day_90_retained;
	public static int day_120_retained;

	public static int play_9_minute;
	public static int play_30_minute;
	public static int play_60_minute;
	public static int play_80_minute;
	public static int play_120_minute;
	public static int play_300_minute;

	public static int play_600_minute;
	public static int play_900_minute;
	public static int play_1200_minute;

	public static int session_1;
	public static int session_10;
	public static int session_20;
	public static int session_50;
	public static int session_100;


	/// <summary>
	/// Play time as restored at Awake, kept separate so that each UpdateData call adds Time.time to
	/// a fixed base rather than to a total that already includes it.
	/// </summary>
	public static float temp_start_lion_Game_Time;

	private void Awake()
	{
		instance = this;

		// Must run before the snapshot below, otherwise the snapshot would take the field's
		// unrestored value.
		ReadData();

		temp_start_lion_Game_Time = lion_Game_Time;

		// Only a launch with no stored timestamp writes one, so later launches keep the first
		// value and the retention hours keep growing.
		if (!PlayerPrefs.HasKey("lion_InstallTime"))
		{
			Save_Current_Time();
		}

		// Runs after the timestamp is guaranteed to exist, so the first launch yields 0 hours.
		Get_Retention_Hours();
	}

	private void Start()
	{
		// The increment reaches PlayerPrefs only when UpdateData calls WriteData.
		lion_Session_Count++;
		// UpdateData is scheduled once per Start, so together with the else-if chains below each
		// launch sends at most one event per group.
		Invoke("UpdateData", 3f);
	}

	public void Get_Retention_Hours()
	{
		DateTime now = DateTime.Now;
		// The timestamp is stored as DateTime.ToBinary text; if the key is missing, the fallback
		// is now, which gives 0 hours.
		DateTime installTime = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("lion_InstallTime", DateTime.Now.ToBinary().ToString())));

		// Convert.ToInt32 rounds the double to the nearest value, with ties to even, so 23.6 hours
		// becomes 24 and already falls inside the day 1 window.
		lion_Retention_Hours = Convert.ToInt32(now.Subtract(installTime).TotalHours);
	}

	public void UpdateData()
	{
		// Example: with 500 s saved and the call at Time.time 3, the total is 503 s, about 8.4
		// minutes, which is still below the 9-minute threshold.
		lion_Game_Time = temp_start_lion_Game_Time + Time.time;


		//  retained session events   
		if (session_1 == 0 && lion_Session_Count >= 1)
		{
			// The branches are chained with else-if, so a call sends only the first unsent
			// milestone whose threshold is met. With a count of 25 and no flags set, only
			// sessions_1 goes out on this launch, and sessions_10 and sessions_20 follow on later
			// launches.
			session_1 = 1;
			Custom_AppFlyer.instance.Log_Event("af_sessions_1");
			Custom_FB.instance.Log_Event("fb_sessions_1");
			Custom_FireBase.instance.Log_Event("fb_sessions_1");
		}
		else if (session_10 == 0 && lion_Session_Count >= 10)
		{
			session_10 = 1;
			Custom_AppFlyer.instance.Log_Event("af_sessions_10");
			Custom_FB.instance.Log_Event("fb_sessions_10");
			Custom_FireBase.instance.Log_Event("fb_sessions_10");
		}
		else if (session_20 == 0 && lion_Session_Count >= 20)
		{
			session_20 = 1;
			Custom_AppFlyer.instance.Log_Event("af_sessions_20");
			Custom_FB.instance.Log_Event("fb_sessions_20");
			Custom_FireBase.instance.Log_Event("fb_sessions_20");
		}
		else if (session_50 == 0 && lion_Session_Count >= 50)
		{
			session_50 = 1;
			Custom_AppFlyer.instance.Log_Event("af_sessions_50");
			Custom_FB.instance.Log_Event("fb_sessions_50");
			Custom_FireBase.instance.Log_Event("fb_sessions_50");
		}
		else if (session_100 == 0 && lion_Session_Count >= 100)
		{
			session_100 = 1;
			Custom_AppFlyer.instance.Log_Event("af_sessions_100");
			Custom_FB.instance.Log_Event("fb_sessions_100");
			Custom_FireBase.instance.Log_Event("fb_sessions_100");
		}

		//  playtime play events   
		if (play_9_minute == 0 && (lion_Game_Time / 60) >= 9f)
		{
			// The thresholds are in minutes, taken as seconds divided by 60. Example: 1850 s is
			// about 30.8 minutes, but with play_9_minute unset this branch wins first and the
			// 30-minute event waits for a later call.
			play_9_minute = 1;
			Custom_AppFlyer.instance.Log_Event("playtime_10");
			Custom_FB.instance.Log_Event("playtime_10");
			Custom_FireBase.instance.Log_Event("playtime_10");
		}
		else if (play_30_minute == 0 && (lion_Game_Time / 60) >= 30f)
		{
			play_30_minute = 1;
			Custom_AppFlyer.instance.Log_Event("playtime_30");
			Custom_FB.instance.Log_Event("playtime_30");
			Custom_FireBase.instance.Log_Event("playtime_30");
		}
		else if (play_60_minute == 0 && (lion_Game_Time / 60) >= 60f)
		{
			play_60_minute = 1;
			Custom_AppFlyer.instance.Log_Event("playtime_60");
			Custom_FB.instance.Log_Event("playtime_60");
			Custom_FireBase.instance.Log_Event("playtime_60");
		}
		else if (play_80_minute == 0 && (lion_Game_Time / 60) >= 80f)
		{
			play_80_minute = 1;
			Custom_AppFlyer.instance.Log_Event("playtime_80");
			Custom_FB.instance.Log_Event("playtime_80");
			Custom_FireBase.instance.Log_Event("playtime_80");
		}
		else if (play_120_minute == 0 && (lion_Game_Time / 60) >= 120f)
		{
			play_120_minute = 1;
			Custom_AppFlyer.instance.Log_Event("playtime_120");
			Custom_FB.instance.Log_Event("playtime_120");
			Custom_FireBase.instance.Log_Event("playtime_120");
		}
		else if (play_300_minute == 0 && (lion_Game_Time / 60) >= 300f)
		{
			play_300_minute = 1;
			Custom_AppFlyer.instance.Log_Event("playtime_300");
			Custom_FB.instance.Log_Event("playtime_300");
			Custom_FireBase.instance.Log_Event("playtime_300");
		}
		else if (play_600_minute == 0 && (lion_Game_Time / 60) >= 600f)
		{
			play_600_minute = 1;
			Custom_AppFlyer.instance.Log_Event("playtime_600");
			Custom_FB.instance.Log_Event("playtime_600");
			Custom_FireBase.instance.Log_Event("playtime_600");
		}
		else if (play_900_minute == 0 && (lion_Game_Time / 60) >= 900f)
		{
			play_900_minute = 1;
			Custom_AppFlyer.instance.Log_Event("playtime_900");
			Custom_FB.instance.Log_Event("playtime_900");
			Custom_FireBase.instance.Log_Event("playtime_900");
		}
		else if (play_1200_minute == 0 && (lion_Game_Time / 60) >= 1200f)
		{
			play_1200_minute = 1;
			Custom_AppFlyer.instance.Log_Event("playtime_1200");
			Custom_FB.instance.Log_Event("playtime_1200");
			Custom_FireBase.instance.Log_Event("playtime_1200");
		}


		//  retained events   
		if (day_1_retained == 0 && (lion_Retention_Hours >= 24 && lion_Retention_Hours <= 48))
		{
			// Each window is an inclusive 24-hour range starting at N×24 hours. At 30 hours day_1
			// fires, while at 50 hours no window matches and nothing is sent. A flag stays 0 if no
			// launch lands inside its window.
			day_1_retained = 1;
			Custom_AppFlyer.instance.Log_Event("day_1");
			Custom_FB.instance.Log_Event("day_1");
			Custom_FireBase.instance.Log_Event("day_1");
		}
		else if (day_3_retained == 0 && (lion_Retention_Hours >= 72 && lion_Retention_Hours <= 96))
		{
			day_3_retained = 1;
			Custom_AppFlyer.instance.Log_Event("day_3");
			Custom_FB.instance.Log_Event("day_3");
			Custom_FireBase.instance.Log_Event("day_3");
		}
		else if (day_7_retained == 0 && (lion_Retention_Hours >= 168 && lion_Retention_Hours <= 192))
		{
			day_7_retained = 1;
			Custom_AppFlyer.instance.Log_Event("day_7");
			Custom_FB.instance.Log_Event("day_7");
			Custom_FireBase.instance.Log_Event("day_7");
		}
		else if (day_14_retained == 0 && (lion_Retention_Hours >= 336 && lion_Retention_Hours <= 360))
		{
			day_14_retained = 1;
			Custom_AppFlyer.instance.Log_Event("day_14");
			Custom_FB.instance.Log_Event("day_14");
			Custom_FireBase.instance.Log_Event("day_14");
		}
		else if (day_30_retained == 0 && (lion_Retention_Hours >= 720 && lion_Retention_Hours <= 744))
		{
			day_30_retained = 1;
			Custom_AppFlyer.instance.Log_Event("day_30");
			Custom_FB.instance.Log_Event("day_30");
			Custom_FireBase.instance.Log_Event("day_30");
		}
		else if (day_60_retained == 0 && (lion_Retention_Hours >= 1440 && lion_Retention_Hours <= 1464))
		{
			day_60_retained = 1;
			Custom_AppFlyer.instance.Log_Event("day_60");
			Custom_FB.instance.Log_Event("day_60");
			Custom_FireBase.instance.Log_Event("day_60");
		}
		else if (day_90_retained == 0 && (lion_Retention_Hours >= 2160 && lion_Retention_Hours <= 2184))
		{
			day_90_retained = 1;
			Custom_AppFlyer.instance.Log_Event("day_90");
			Custom_FB.instance.Log_Event("day_90");
			Custom_FireBase.instance.Log_Event("day_90");
		}
		else if (day_120_retained == 0 && (lion_Retention_Hours >= 2880 && lion_Retention_Hours <= 2904))
		{
			day_120_retained = 1;
			Custom_AppFlyer.instance.Log_Event("day_120");
			Custom_FB.instance.Log_Event("day_120");
			Custom_FireBase.instance.Log_Event("day_120");
		}


		// Persists the session increment, the new play time and any flag set above.
		WriteData();
	}

	void Save_Current_Time()
	{
		// ToBinary keeps the DateTimeKind so FromBinary can restore it. The value is stored as a
		// decimal string because PlayerPrefs has no long setter.
		PlayerPrefs.SetString("lion_InstallTime", DateTime.Now.ToBinary().ToString());
	}


	/// <summary>
	/// Writes every field under a key equal to its name, including lion_Retention_Hours, which
	/// Awake recomputes anyway.
	/// </summary>
	public void WriteData()
	{
		PlayerPrefs.SetInt("lion_Session_Count", lion_Session_Count);
		PlayerPrefs.SetFloat("lion_Game_Time", lion_Game_Time);
		PlayerPrefs.SetInt("lion_Retention_Hours", lion_Retention_Hours);

		PlayerPrefs.SetInt("day_1_retained",    day_1_retained);
		PlayerPrefs.SetInt("day_3_retained",    day_3_retained);
		PlayerPrefs.SetInt("day_7_retained",    day_7_retained);
		PlayerPrefs.SetInt("day_14_retained",   day_14_retained);
		PlayerPrefs.SetInt("day_30_retained",   day_30_retained);
		PlayerPrefs.SetInt("day_60_retained",   day_60_retained);
		PlayerPrefs.SetInt("day_90_retained",   day_90_retained);
		PlayerPrefs.SetInt("day_120_retained",  day_120_retained);

		PlayerPrefs.SetInt("play_9_minute",     play_9_minute);
		PlayerPrefs.SetInt("play_30_minute",    play_30_minute);
		PlayerPrefs.SetInt("play_60_minute",    play_60_minute);
		PlayerPrefs.SetInt("play_80_minute",    play_80_minute);
		PlayerPrefs.SetInt("play_120_minute",   play_120_minute);
		PlayerPrefs.SetInt("play_300_minute",   play_300_minute);

		PlayerPrefs.SetInt("play_600_minute",   play_600_minute);
		PlayerPrefs.SetInt("play_900_minute",   play_900_minute);
		PlayerPrefs.SetInt("play_1200_minute",  play_1200_minute);

		PlayerPrefs.SetInt("session_1",         session_1);
		PlayerPrefs.SetInt("session_10",        session_10);
		PlayerPrefs.SetInt("session_20",        session_20);
		PlayerPrefs.SetInt("session_50",        session_50);
		PlayerPrefs.SetInt("session_100",       session_100);
	}

	/// <summary>
	/// Each getter falls back to the field's current value when its key is absent; on a fresh
	/// install that is the default 0, so all milestones start unsent.
	/// </summary>
	public void ReadData()
	{
		lion_Session_Count = PlayerPrefs.GetInt("lion_Session_Count", lion_Session_Count);
		lion_Game_Time = PlayerPrefs.GetFloat("lion_Game_Time", lion_Game_Time);
		lion_Retention_Hours = PlayerPrefs.GetInt("lion_Retention_Hours", lion_Retention_Hours);

		day_1_retained = PlayerPrefs.GetInt("day_1_retained",        day_1_retained);
		day_3_retained = PlayerPrefs.GetInt("day_3_retained",        day_3_retained);
		day_7_retained = PlayerPrefs.GetInt("day_7_retained",        day_7_retained);
		day_14_retained = PlayerPrefs.GetInt("day_14_retained",      day_14_retained);
		day_30_retained = PlayerPrefs.GetInt("day_30_retained",      day_30_retained);
		day_60_retained = PlayerPrefs.GetInt("day_60_retained",      day_60_retained);
		day_90_retained = PlayerPrefs.GetInt("day_90_retained",      day_90_retained);
		day_120_retained = PlayerPrefs.GetInt("day_120_retained",    day_120_retained);

		play_9_minute = PlayerPrefs.GetInt("play_9_minute",         play_9_minute);
		play_30_minute = PlayerPrefs.GetInt("play_30_minute",       play_30_minute);
		play_60_minute = PlayerPrefs.GetInt("play_60_minute",       play_60_minute);
		play_80_minute = PlayerPrefs.GetInt("play_80_minute",       play_80_minute);
		play_120_minute = PlayerPrefs.GetInt("play_120_minute",     play_120_minute);
		play_300_minute = PlayerPrefs.GetInt("play_300_minute",     play_300_minute);

		play_600_minute = PlayerPrefs.GetInt("play_600_minute",     play_600_minute);
		play_900_minute = PlayerPrefs.GetInt("play_900_minute",     play_900_minute);
		play_1200_minute = PlayerPrefs.GetInt("play_1200_minute",   play_1200_minute);

		session_1 = PlayerPrefs.GetInt("session_1",    session_1);
		session_10 = PlayerPrefs.GetInt("session_10",    session_10);
		session_20 = PlayerPrefs.GetInt("session_20",    session_20);
		session_50 = PlayerPrefs.GetInt("session_50",    session_50);
		session_100 = PlayerPrefs.GetInt("session_100",    session_100);
	}
}
