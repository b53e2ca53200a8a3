/*
 * Checks the milestone events sent to AppsFlyer, Facebook and Firebase Analytics for the first
 * session, play time and day since install. Their triggers are values the game keeps in
 * PlayerPrefs, which survive Game.Launch. The tests seed those values between launches, and
 * AllThreeGotOnce requires each tracker to receive its event exactly once. A last test covers the
 * cross-promo interstitial and the MRec it places.
 */
using System;
using Facebook.Unity;
using Firebase.Analytics;
using UnityEngine;
using Xunit;

public class MilestoneTests
{
	static void AllThreeGotOnce(string appsFlyerEvent, string otherEvent)
	{
		// Assert.Single with a value needs exactly one matching entry, so a repeated send fails
		// too.
		Assert.Single(AppsFlyer.events, appsFlyerEvent);
		Assert.Single(FB.events, otherEvent);
		Assert.Single(FirebaseAnalytics.events, otherEvent);
	}

	[Fact]
	public void TheFirstSessionGoesToTheTrackersOnceThreeSecondsAfterStartAndIsSaved()
	{
		Game.FirstLaunch();
		// The session event is held back until 3 s: it is absent at 2.9 s and present at 3.1 s.
		Game.Seconds(2.9);
		Assert.Empty(AppsFlyer.events);
		Game.Seconds(0.2);
		AllThreeGotOnce("af_sessions_1", "fb_sessions_1");
		Assert.Equal(1, PlayerPrefs.GetInt("session_1", 0));
		Assert.Equal(1, PlayerPrefs.GetInt("lion_Session_Count", 0));
	}

	[Fact]
	public void LaterLaunchesCountTheSessionAndSendPlayTimeOnce()
	{
		Game.FirstLaunch();
		Game.Seconds(4);
		// 540 s of stored play time makes the second launch report playtime_10 as its only
		// AppsFlyer event, with no new session event. The third launch reports nothing, while the
		// session count still rises to 3.
		PlayerPrefs.SetFloat("lion_Game_Time", 9 * 60f);

		Game.Launch();
		Game.Seconds(4);
		Assert.Equal(new[] { "playtime_10" }, AppsFlyer.events);
		AllThreeGotOnce("playtime_10", "playtime_10");
		Assert.Equal(2, PlayerPrefs.GetInt("lion_Session_Count", 0));

		Game.Launch();
		Game.Seconds(4);
		Assert.Empty(AppsFlyer.events);
		Assert.Equal(3, PlayerPrefs.GetInt("lion_Session_Count", 0));
	}

	[Fact]
	public void AnInstallThirtyHoursBackSendsDayOne()
	{
		Game.Install();
		// The install time is stored as DateTime.ToBinary text; 30 hours back yields day_1.
		PlayerPrefs.SetString("lion_InstallTime", DateTime.Now.AddHours(-30).ToBinary().ToString());
		Game.Launch();
		Game.Seconds(4);
		AllThreeGotOnce("day_1", "day_1");
	}

	[Fact]
	public void CrossPromoShowsItsInterstitialAndPlacesTheMRecByAspectRatioUnlessAdsAreRemoved()
	{
		Game.FirstLaunch();
		Game.Seconds(1);
		AppLovinCrossPromo promo = AppLovinCrossPromo.Instance();
		// The cross-promo interstitial is shown within the first second of play.
		Assert.True(promo.interstitialShown);

		Custom_Lion_CrossPromo.instance.ShowCrossPromo_Visual();
		Assert.True(promo.mrecShown);
		// The MRec is square and tilted by -10; the expected position and size hold for the
		// scene's default screen.
		Game.Near(6.37f, promo.mrecX);
		Game.Near(26.83f, promo.mrecY);
		Game.Near(25.43f, promo.mrecWidth);
		Assert.Equal(promo.mrecWidth, promo.mrecHeight);
		Assert.Equal(-10f, promo.mrecRotation);

		Custom_Lion_CrossPromo.instance.HideCrossPromo_Visual();
		Assert.False(promo.mrecShown);
		Game_Manager.isRemoveAd = true;
		Custom_Lion_CrossPromo.instance.ShowCrossPromo_Visual();
		Assert.False(promo.mrecShown);
	}
}
