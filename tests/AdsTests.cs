/*
 * Checks the ad and consent layer end to end. Each test starts from a fresh PlayerPrefs file
 * through Game.FirstLaunch, or keeps that file through Game.Launch. It then advances simulated
 * time with Game.Seconds, at 30 frames per second, and inspects what the fake MaxSdkAndroid,
 * AppsFlyer, FB and FirebaseAnalytics recorded. Consent flows press Custom_GDPR's buttons and flip
 * its toggles. Ad flows call Custom_Advertisment and Custom_MaxSDK directly and listen on
 * MaxSdkCallbacks to time each load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdsTests
{
	/// <summary>
	/// Ad unit id of the game's banner; the fake SDK keys its banners dictionary by ad unit id.
	/// </summary>
	const string BannerId = "ba11e0a17c3d";

	/// <summary>
	/// Fires the Button's onClick listeners directly, as a click would, without any input events.
	/// </summary>
	static void Press(GameObject button) => button.GetComponent<Button>().onClick.Invoke();

	/// <summary>
	/// Rounds each recorded Time.time to whole seconds so schedules can be compared despite the
	/// 1/30 s frame step; for example 4.033 becomes 4.
	/// </summary>
	static int[] Seconds(List<float> times) => times.Select(t => (int)Math.Round(t)).ToArray();

	[Fact]
	public void StartUpAcceptsAtOnceOutsideEuropeAndRequestsARewardedAd()
	{
		// With no consent dialog state set, consent is granted without a dialog: the flag is 1
		// both in the static and in PlayerPrefs, and a rewarded unit is requested within the first
		// second.
		Game.FirstLaunch();
		Game.Seconds(1);
		Assert.Equal("exampleSdkKey0123456789", MaxSdkAndroid.sdkKey);
		Assert.Equal(1, Custom_GDPR.GDPR_FLAG);
		Assert.Equal(1, PlayerPrefs.GetInt("GDPR_FLAG", -1));
		Assert.True(MaxSdkAndroid.hasUserConsent);
		Assert.Contains("4e3ad0c1b2f8", MaxSdkAndroid.loaded);
	}

	[Fact]
	public void InEuropeTheDialogOpensAcceptLoadsTheBottomBannerAndRejectRevokes()
	{
		// "Applies" puts the game inside the consent region, so the privacy button and the consent
		// panel appear and nothing is granted until the player chooses.
		Scene scene = Game.FirstLaunch("Applies");
		Game.Seconds(1);
		Custom_GDPR gdpr = Custom_GDPR.instance;
		Assert.True(gdpr.privacyButton.gameObject.activeSelf);
		Assert.True(scene.consentPanel.activeSelf);

		Press(gdpr.acceptBtn);
		Assert.Equal(1, PlayerPrefs.GetInt("GDPR_FLAG", -1));
		Assert.True(MaxSdkAndroid.hasUserConsent);
		// Accepting grants consent at once, but the banner is created only after a delay; 3.1 s
		// after the press it exists at bottom centre.
		Assert.Empty(MaxSdkAndroid.banners);
		Game.Seconds(3.1);
		Assert.Equal(MaxSdkBase.BannerPosition.BottomCenter, MaxSdkAndroid.banners[BannerId].position);

		// The privacy button reopens the dialog so a stored choice can be changed; rejecting
		// stores 0 and withdraws consent from the SDK.
		gdpr.privacyButton.onClick.Invoke();
		Press(gdpr.rejectBtn);
		Assert.Equal(0, PlayerPrefs.GetInt("GDPR_FLAG", -1));
		Assert.False(MaxSdkAndroid.hasUserConsent);
	}

	[Fact]
	public void NothingIsRequestedWhileUndecidedAndAStoredChoiceIsReadAtTheNextStart()
	{
		Game.FirstLaunch("Applies");
		// Twenty undecided seconds must produce no rewarded or interstitial load and no banner.
		Game.Seconds(20);
		Assert.Empty(MaxSdkAndroid.loaded);
		Assert.Empty(MaxSdkAndroid.banners);
		Press(Custom_GDPR.instance.rejectBtn);

		// Launch keeps the PlayerPrefs file, so the stored 0 is already in GDPR_FLAG before any
		// frame runs; afterwards the panel stays closed and only the privacy button shows.
		Scene scene = Game.Launch("Applies");
		Assert.Equal(0, Custom_GDPR.GDPR_FLAG);
		Game.Seconds(1);
		Assert.True(Custom_GDPR.instance.privacyButton.gameObject.activeSelf);
		Assert.False(scene.consentPanel.activeSelf);
	}

	[Fact]
	public void ConsentTogglesAreSavedPickTheButtonShownAndMoveTheirHandles()
	{
		Game.FirstLaunch("Applies");
		Game.Seconds(1);
		Custom_GDPR gdpr = Custom_GDPR.instance;
		// The handle of the advertising toggle is moved by this ToggleAnimation between onPosition
		// and offPosition.
		ToggleAnimation animation = gdpr.advertismentToggle.GetComponent<ToggleAnimation>();
		Assert.True(gdpr.acceptBtn.activeSelf);
		Assert.False(gdpr.rejectBtn.activeSelf);

		// Each toggle change is saved at once as 0 or 1. Accept is offered only while both toggles
		// are on: advertising off gives reject, analytics off with advertising back on still gives
		// reject, and both on restores accept.
		gdpr.advertismentToggle.isOn = false;
		Assert.Equal(0, PlayerPrefs.GetInt("isAdvertisment_Flag", -1));
		Assert.False(gdpr.acceptBtn.activeSelf);
		Assert.True(gdpr.rejectBtn.activeSelf);
		// The handle is checked without advancing time, so it has to reach its end position
		// immediately, within 0.01.
		Game.Near(animation.offPosition, animation.handle.position);

		gdpr.analyticsToggle.isOn = false;
		gdpr.advertismentToggle.isOn = true;
		Assert.Equal(0, PlayerPrefs.GetInt("isAnalytics_Flag", -1));
		Assert.True(gdpr.rejectBtn.activeSelf);
		Game.Near(animation.onPosition, animation.handle.position);

		gdpr.analyticsToggle.isOn = true;
		Assert.True(gdpr.acceptBtn.activeSelf);
		Assert.False(gdpr.rejectBtn.activeSelf);
	}

	[Fact]
	public void RewardedAndInterstitialAdsAreFetchedOnTheirSchedule()
	{
		Game.FirstLaunch();
		List<float> rewarded = new List<float>(), interstitial = new List<float>();
		MaxSdkCallbacks.OnRewardedAdLoadedEvent += id => rewarded.Add(Time.time);
		MaxSdkCallbacks.OnInterstitialLoadedEvent += id => interstitial.Add(Time.time);
		// 21 s are 630 frames. Rewarded loads land 8 s apart after the start pair, at 4, 12 and
		// 20; interstitials land at 8 and 18, 10 s apart.
		Game.Seconds(21);
		// At start once when MAX is initialised and once from the fetch loop.
		Assert.Equal(new[] { 0, 0, 4, 12, 20 }, Seconds(rewarded));
		Assert.Equal(new[] { 8, 18 }, Seconds(interstitial));
	}

	[Fact]
	public void LoadBannerShowsAndReportsItAtTheTopAndHideBannerDestroysIt()
	{
		Game.FirstLaunch();
		Game.Seconds(1);
		// TOP maps to TopCenter. Load_Banner also shows the banner and reports
		// af_Banner_Displayed, and Hide_Banner removes the banner entirely rather than just hiding
		// it.
		Custom_Advertisment.instance.Load_Banner(Custom_Advertisment.BANNER_POSITION.TOP);
		Assert.Equal(MaxSdkBase.BannerPosition.TopCenter, MaxSdkAndroid.banners[BannerId].position);
		Assert.True(MaxSdkAndroid.banners[BannerId].shown);
		Assert.Contains("af_Banner_Displayed", AppsFlyer.events);

		Custom_Advertisment.instance.Hide_Banner();
		Assert.Empty(MaxSdkAndroid.banners);
	}

	[Fact]
	public void OnceAdsAreRemovedShowBannerShowsNothingThoughLoadBannerStillLoads()
	{
		Game.FirstLaunch();
		Game.Seconds(1);
		// With ads removed, Load_Banner still creates the banner, but Show_Banner after a hide
		// leaves it hidden.
		Game_Manager.isRemoveAd = true;
		Custom_Advertisment.instance.Load_Banner(Custom_Advertisment.BANNER_POSITION.BOTTOM);
		Custom_MaxSDK.instance.Hide_Banner();
		Custom_Advertisment.instance.Show_Banner();
		Assert.False(MaxSdkAndroid.banners[BannerId].shown);
	}

	[Fact]
	public void ALoadedInterstitialIsShownReportedAndItsCloseRaised()
	{
		Game.FirstLaunch();
		Game.Seconds(1);
		// The first interstitial loads at 8 s, so it is missing at 1 s and present at 9 s.
		Assert.False(Custom_Advertisment.instance.isInterstitialAvailable());
		Game.Seconds(8);
		Assert.True(Custom_Advertisment.instance.isInterstitialAvailable());

		bool closed = false;
		// The fake SDK closes the ad inside Show_Interstitial, so the flag is set synchronously,
		// and availability stays false until the next load.
		Custom_MaxSDK.onVideoInterstitialClosed += () => closed = true;
		Custom_Advertisment.instance.Show_Interstitial();
		Assert.Contains("af_Interstitial_Displayed", AppsFlyer.events);
		Assert.True(closed);
		Assert.False(Custom_Advertisment.instance.isInterstitialAvailable());
	}

	[Fact]
	public void ARewardCompletesPushesTheInterstitialBackAndIsRequestedAgainAfterClosing()
	{
		Game.FirstLaunch();
		Game.Seconds(1);
		int completed = 0;
		Custom_Advertisment.a_onRewardVideoComplete += () => completed++;
		List<float> loads = new List<float>();
		MaxSdkCallbacks.OnRewardedAdLoadedEvent += id => loads.Add(Time.time);
		// Preset values make the effects of a completed reward visible: ad_timer drops to 20 and
		// ad_counter goes from 2 to 1.
		Custom_Advertisment.ad_timer = 50f;
		Custom_Advertisment.ad_counter = 2;

		Custom_Advertisment.instance.Show_Reward_Video(Custom_Advertisment.REWARD_TYPE.COINEARN);
		Assert.Equal(Custom_Advertisment.REWARD_TYPE.COINEARN, Custom_Advertisment.instance.rewardType);
		Assert.Equal(1, completed);
		Game.Near(20f, Custom_Advertisment.ad_timer);
		Assert.Equal(1, Custom_Advertisment.ad_counter);
		// The new rewarded request follows the close between 0.1 s and 0.3 s later, that is
		// between frame 3 and frame 9.
		Game.Seconds(0.1);
		Assert.Empty(loads);
		Game.Seconds(0.2);
		Assert.Single(loads);

		// A counter already at 0 stays at 0 after another reward instead of going negative.
		Custom_Advertisment.ad_counter = 0;
		Custom_Advertisment.instance.Show_Reward_Video(Custom_Advertisment.REWARD_TYPE.CONTINUE);
		Assert.Equal(2, completed);
		Assert.Equal(0, Custom_Advertisment.ad_counter);
	}

	[Fact]
	public void AnEmptyRewardedIdFailsAndIsRequestedAgainTwoSecondsLater()
	{
		Game.FirstLaunch();
		// Blanking the rewarded id in the first Android container makes every request fail. The
		// two start requests fail at 0, each is retried and fails again at 2 s, and every failure
		// raises a_onRewardVideoFailed, so the count is four.
		Custom_MaxSDK.instance._ID_CONTAINER_ANDROID[0]._RewardVideo_ID = "";
		int failed = 0;
		Custom_Advertisment.a_onRewardVideoFailed += () => failed++;
		List<float> failures = new List<float>();
		MaxSdkCallbacks.OnRewardedAdLoadFailedEvent += (id, code) => failures.Add(Time.time);
		Game.Seconds(3);
		Assert.Equal(new[] { 0, 0, 2, 2 }, Seconds(failures));
		Assert.Equal(4, failed);
	}

	[Fact]
	public void TheInterstitialTimerRunsOnlyWhileTheGameIsPlaying()
	{
		Game.FirstLaunch();
		Game.Seconds(1);
		// ad_timer counts seconds only while isGamePlaying is true: 2 playing seconds give 2, and
		// the idle second after that leaves it unchanged.
		Custom_Advertisment.isGamePlaying = true;
		Game.Seconds(2);
		Game.Near(2f, Custom_Advertisment.ad_timer);
		Custom_Advertisment.isGamePlaying = false;
		Game.Seconds(1);
		Game.Near(2f, Custom_Advertisment.ad_timer);
	}

	[Fact]
	public void AdTapsAndDisplaysReachTheThreeTrackers()
	{
		Game.FirstLaunch();
		// At 9 s both interstitial and rewarded ads are loaded. The display handlers tap each
		// full-screen ad as it appears, and the last tap hits the top banner.
		Game.Seconds(9);
		MaxSdkCallbacks.OnInterstitialDisplayedEvent += id => MaxSdkAndroid.TapAdOnScreen();
		MaxSdkCallbacks.OnRewardedAdDisplayedEvent += id => MaxSdkAndroid.TapAdOnScreen();
		Custom_Advertisment.instance.Show_Interstitial();
		Custom_Advertisment.instance.Show_Reward_Video(Custom_Advertisment.REWARD_TYPE.CONTINUE);
		Custom_Advertisment.instance.Load_Banner(Custom_Advertisment.BANNER_POSITION.TOP);
		MaxSdkAndroid.TapAdOnScreen();

		// Every format must report Displayed and Clicked to all three trackers: AppsFlyer with the
		// af_ prefix, Facebook and Firebase with fb_.
		foreach (string format in new[] { "Interstitial", "RewardVideo", "Banner" })
		{
			foreach (string what in new[] { "Displayed", "Clicked" })
			{
				Assert.Contains("af_" + format + "_" + what, AppsFlyer.events);
				Assert.Contains("fb_" + format + "_" + what, FB.events);
				Assert.Contains("fb_" + format + "_" + what, FirebaseAnalytics.events);
			}
		}
	}
}
