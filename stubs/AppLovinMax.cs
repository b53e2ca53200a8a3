// Stand-in for the AppLovin MAX plug-in (MaxSdkBase, MaxSdkAndroid, MaxSdkCallbacks): an ad network
// that serves no real ads. It keeps which ad units are loaded and which banners stand where, raises the
// callbacks MAX would, and prints one line a call. The consent dialog state it reports is the
// environment setting MAX_CONSENT_DIALOG_STATE (Applies, DoesNotApply, Unknown; default Unknown).
using System;
using System.Collections.Generic;
using System.Linq;

public class MaxSdkBase
{
	public enum ConsentDialogState
	{
		Unknown,
		Applies,
		DoesNotApply
	}

	public enum BannerPosition
	{
		TopCenter,
		BottomCenter
	}

	public class SdkConfiguration
	{
		public ConsentDialogState ConsentDialogState;
	}

	/// <summary>
	/// Empty here, while the MAX plug-in's Reward carries a Label and an Amount.
	/// </summary>
	public struct Reward
	{
	}
}

public class MaxSdkAndroid : MaxSdkBase
{
	public class Banner
	{
		public BannerPosition position;
		public bool shown;
	}

	public static string sdkKey;
	public static bool? hasUserConsent;
	public static HashSet<string> loaded = new HashSet<string>();
	public static Dictionary<string, Banner> banners = new Dictionary<string, Banner>();
	static bool initialized;
	static string fullScreenAd;
	static Action<string> fullScreenClicked;

	static void Print(string line) => Console.WriteLine("[MAX] " + line);

	public static void SetSdkKey(string key)
	{
		sdkKey = key;
		Print("SetSdkKey " + key);
	}

	public static void InitializeSdk()
	{
		Enum.TryParse(Environment.GetEnvironmentVariable("MAX_CONSENT_DIALOG_STATE"), out ConsentDialogState state);
		initialized = true;
		Print("InitializeSdk: consent dialog state " + state);
		// The callback fires inside this call, whereas the MAX plug-in reports initialisation
		// later, once the native SDK has started.
		MaxSdkCallbacks.OnSdkInitializedEvent?.Invoke(new SdkConfiguration { ConsentDialogState = state });
	}

	public static bool IsInitialized() => initialized;

	public static void SetHasUserConsent(bool hasConsent)
	{
		hasUserConsent = hasConsent;
		Print("SetHasUserConsent " + hasConsent);
	}

	static void Load(string format, string adUnitId, Action<string> onLoaded, Action<string, int> onFailed)
	{
		if (adUnitId.Length == 0)
		{
			Print("Load " + format + ": failed, no ad unit id");
			onFailed?.Invoke(adUnitId, -1);
			return;
		}
		loaded.Add(adUnitId);
		Print("Load " + format + " " + adUnitId + ": loaded");
		onLoaded?.Invoke(adUnitId);
	}

	/// <summary>
	/// This stub has no interstitial load-failed callback, which the MAX plug-in does have, so a
	/// failed interstitial load reaches no one; a successful load calls back at once rather than
	/// when the network answers.
	/// </summary>
	public static void LoadInterstitial(string adUnitId) => Load("interstitial", adUnitId, MaxSdkCallbacks.OnInterstitialLoadedEvent, null);

	public static void LoadRewardedAd(string adUnitId) => Load("rewarded", adUnitId, MaxSdkCallbacks.OnRewardedAdLoadedEvent, MaxSdkCallbacks.OnRewardedAdLoadFailedEvent);

	public static bool IsInterstitialReady(string adUnitId) => loaded.Contains(adUnitId);

	/// <summary>A loaded ad is displayed, stays on screen while onScreen runs, then is hidden and unloaded.</summary>
	static void Show(string format, string adUnitId, Action<string> clicked, Action<string> onScreen, Action<string> hidden)
	{
		// The whole showing ends within this call, whereas MAX keeps a full-screen ad up until the
		// user closes it and raises the hidden callback then.
		if (!loaded.Remove(adUnitId))
		{
			Print("Show " + format + " " + adUnitId + ": not loaded");
			return;
		}
		Print("Show " + format + " " + adUnitId);
		fullScreenAd = adUnitId;
		fullScreenClicked = clicked;
		onScreen?.Invoke(adUnitId);
		fullScreenAd = null;
		Print("Hidden " + format + " " + adUnitId);
		hidden?.Invoke(adUnitId);
	}

	public static void ShowInterstitial(string adUnitId) => Show("interstitial", adUnitId, MaxSdkCallbacks.OnInterstitialClickedEvent,
		MaxSdkCallbacks.OnInterstitialDisplayedEvent, MaxSdkCallbacks.OnInterstitialHiddenEvent);

	public static void ShowRewardedAd(string adUnitId) => Show("rewarded", adUnitId, MaxSdkCallbacks.OnRewardedAdClickedEvent, id =>
	{
		MaxSdkCallbacks.OnRewardedAdDisplayedEvent?.Invoke(id);
		Print("Reward received from " + id);
		MaxSdkCallbacks.OnRewardedAdReceivedRewardEvent?.Invoke(id, new Reward());
	}, MaxSdkCallbacks.OnRewardedAdHiddenEvent);

	public static void CreateBanner(string adUnitId, BannerPosition position)
	{
		if (adUnitId.Length == 0)
		{
			Print("CreateBanner: failed, no ad unit id");
			MaxSdkCallbacks.OnBannerAdLoadFailedEvent?.Invoke(adUnitId, -1);
			return;
		}
		banners[adUnitId] = new Banner { position = position };
		Print("CreateBanner " + adUnitId + " at " + position + ": loaded");
		MaxSdkCallbacks.OnBannerAdLoadedEvent?.Invoke(adUnitId);
	}

	static void SetShown(string adUnitId, bool shown)
	{
		if (banners.TryGetValue(adUnitId, out Banner banner)) banner.shown = shown;
		Print((shown ? "ShowBanner " : "HideBanner ") + adUnitId + (banner == null ? ": no banner" : " at " + banner.position));
	}

	public static void ShowBanner(string adUnitId) => SetShown(adUnitId, true);

	public static void HideBanner(string adUnitId) => SetShown(adUnitId, false);

	public static void DestroyBanner(string adUnitId)
	{
		banners.Remove(adUnitId);
		Print("DestroyBanner " + adUnitId);
	}

	/// <summary>The host's tap on the ad on screen: a full-screen ad while it shows, else a shown banner.</summary>
	public static void TapAdOnScreen()
	{
		string banner = banners.Where(b => b.Value.shown).Select(b => b.Key).FirstOrDefault();
		string ad = fullScreenAd ?? banner;
		Print(ad == null ? "Tap: no ad on screen" : "Tap on " + ad);
		if (fullScreenAd != null) fullScreenClicked?.Invoke(fullScreenAd);
		else if (banner != null) MaxSdkCallbacks.OnBannerAdClickedEvent?.Invoke(banner);
	}
}

public static class MaxSdkCallbacks
{
	public static Action<MaxSdkBase.SdkConfiguration> OnSdkInitializedEvent;
	public static Action<string> OnBannerAdLoadedEvent;
	public static Action<string, int> OnBannerAdLoadFailedEvent;
	public static Action<string> OnBannerAdClickedEvent;
	public static Action<string> OnInterstitialLoadedEvent;
	public static Action<string> OnInterstitialHiddenEvent;
	public static Action<string> OnInterstitialClickedEvent;
	public static Action<string> OnInterstitialDisplayedEvent;
	public static Action<string> OnRewardedAdLoadedEvent;
	public static Action<string> OnRewardedAdHiddenEvent;
	public static Action<string, int> OnRewardedAdLoadFailedEvent;
	public static Action<string, MaxSdkBase.Reward> OnRewardedAdReceivedRewardEvent;
	public static Action<string> OnRewardedAdClickedEvent;
	public static Action<string> OnRewardedAdDisplayedEvent;
}
