/*
 * Wraps the Custom_MaxSDK ad calls behind consent and ad-removal checks, and relays its callbacks
 * to the game and to analytics. Awake subscribes to the SDK events. Start launches two endless
 * coroutines that keep reward videos and interstitials preloaded. Every fetch and banner load
 * returns early while Custom_GDPR.GDPR_FLAG is still 2, its value until accept or reject assigns 1
 * or 0, so polling does nothing until a consent choice exists. Reward results reach the game
 * through the static a_on* delegates. Ad pacing is tracked in the static ad_timer and ad_counter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Custom_Advertisment : MonoBehaviour
{
	public static Custom_Advertisment instance;

	[HideInInspector]
	public REWARD_TYPE rewardType;

	/// <summary>
	/// Mirror of the consent flag, copied in by Custom_GDPR.Awake. UpdateGDPR compares it against 2
	/// before overwriting it, so it holds the value from before the latest choice.
	/// </summary>
	public static int AD_GDPR_FLAG = 2;
	public static BANNERLOADED a_onBannerLoaded;
	public static BANNERFAILED a_onBannerFailed;
	public static VIDEOINTERSTITIALSTARTED a_onVideoInterstitialStarted;
	public static VIDEOINTERSTITIALCLOSED a_onVideoInterstitialClosed;
	public static REWARDVIDEOSTARTED a_onRewardVideoStarted;
	public static REWARDVIDEOCLOSED a_onRewardVideoClosed;
	public static REWARDVIDEOCOMPLETE a_onRewardVideoComplete;
	public static REWARDVIDEOINCOMPLETE a_onRewardVideoInComplete;
	public static REWARDVIDEOFAILED a_onRewardVideoFailed;

	[HideInInspector]
	public bool isIntersitialAllowed = true;

	/// <summary>
	/// Created once and reused by every loop iteration, giving fixed 8 s and 10 s polling
	/// intervals.
	/// </summary>
	YieldInstruction rewardCheck = new WaitForSeconds(8f);
	YieldInstruction videoAdCheck = new WaitForSeconds(10f);
	public static float RewardWaitDuration = 20f;

	public static bool isGamePlaying;
	/// <summary>
	/// Shared pacing state. A completed reward video lowers both values.
	/// </summary>
	public static int ad_counter;
	public static float ad_timer;
	private void Awake()
	{
		instance = this;
		// Routes SDK results into this instance. SDK events fired before this Awake runs are not
		// received.
		Custom_MaxSDK.onRewardVideoComplete += OnRewardVideoComplete;
		Custom_MaxSDK.onRewardVideoInComplete += OnRewardVideoInComplete;
		Custom_MaxSDK.onRewardVideoFailed += OnRewardVideoFailed;
		Custom_MaxSDK.onBannerClicked += OnBannerClicked;
		Custom_MaxSDK.onVideoInterstitialClicked += OnInterstitialClicked;
		Custom_MaxSDK.onRewardVideoClicked += OnRewardVideoClicked;
		Custom_MaxSDK.onBannerLoaded += OnBannerDisplayed;
		Custom_MaxSDK.onVideoInterstitialDisplayed += OnInterstitialDisplayed;
		Custom_MaxSDK.onRewardVideoDisplayed += OnRewardVideoDisplayed;
	}

	public enum BANNER_POSITION
	{
		TOP,
		BOTTOM
	}

	public enum INTERSTITIAL_METHOD
	{
		TIME,
		COUNT,
		BOTH
	}

	public enum REWARD_TYPE
	{
		CONTINUE,
		COINEARN,
		CHARACTER_EARN,
		BOOSTERS,
		OFFLINE_EARN,
		GAMEOVER_COIN_EARN,
		SKIP_CHALLENGE
	}

	public delegate void BANNERLOADED();

	public delegate void BANNERFAILED();

	public delegate void VIDEOINTERSTITIALSTARTED();

	public delegate void VIDEOINTERSTITIALCLOSED();

	public delegate void REWARDVIDEOSTARTED();

	public delegate void REWARDVIDEOCLOSED();

	public delegate void REWARDVIDEOCOMPLETE();

	public delegate void REWARDVIDEOINCOMPLETE();

	public delegate void REWARDVIDEOFAILED();

	private void Start()
	{
		StartCoroutine(RewardVideoFetch());
		StartCoroutine(VideoAdFetch());
	}

	/// <summary>
	/// Fetches at once and again after 4 s, then every 8 s for the object's lifetime.
	/// </summary>
	IEnumerator RewardVideoFetch()
	{
		Fetch_Reward_Video();
		yield return new WaitForSeconds(4f);

		while (true)
		{
			Fetch_Reward_Video();
			yield return rewardCheck;
		}
	}

	/// <summary>
	/// Waits 8 s before the first interstitial fetch, then repeats every 10 s.
	/// </summary>
	IEnumerator VideoAdFetch()
	{
		yield return new WaitForSeconds(8);

		while (true)
		{
			Fetch_Interstitial();
			yield return videoAdCheck;
		}
	}

	/// <summary>
	/// Both branches run only on the first consent decision, while AD_GDPR_FLAG still holds 2. The
	/// reward fetch works because callers have already set Custom_GDPR.GDPR_FLAG to 1 or 0 before
	/// calling here.
	/// </summary>
	public void UpdateGDPR(int flag, bool isEuropeRegion)
	{
		if (AD_GDPR_FLAG == 2)
		{
			if (isEuropeRegion)
			{
				Game_Manager.instance.BannerLoadDealyed();
			}
		}

		if (AD_GDPR_FLAG == 2)
		{
			Fetch_Reward_Video();
		}
		AD_GDPR_FLAG = flag;

	}
	private void Update()
	{
		if (isGamePlaying)
		{
			// Uses unscaled time, so time spent with timeScale at 0 still counts while
			// isGamePlaying is true.
			ad_timer += Time.unscaledDeltaTime;
		}
	}

	public void Load_Banner(BANNER_POSITION bannerPos)
	{
		// Checks the Custom_GDPR flag directly rather than the local mirror.
		if (Custom_GDPR.GDPR_FLAG == 2)
		{
			return;
		}

		if (bannerPos == BANNER_POSITION.TOP)
		{
			Custom_MaxSDK.instance.Load_Banner(Custom_MaxSDK.Position.TOP);
		}

		if (bannerPos == BANNER_POSITION.BOTTOM)
		{
			Custom_MaxSDK.instance.Load_Banner(Custom_MaxSDK.Position.BOTTOM);
		}
	}

	public void Show_Banner()
	{
		if (Game_Manager.isRemoveAd)
		{
			return;
		}

		Custom_MaxSDK.instance.Show_Banner();
	}

	public void Hide_Banner()
	{
		Custom_MaxSDK.instance.Destroy_Banner();
	}

	/// <summary>
	/// Subscribers run first, then the ad timer is pushed back by 30 s and the counter drops by
	/// one. For example, a timer of 10 becomes -20, and a counter of 0 stays 0 because of the
	/// clamp.
	/// </summary>
	public void OnRewardVideoComplete()
	{
		// The null check is needed because invoking a delegate with no subscribers would throw.
		if (a_onRewardVideoComplete != null)
		{
			a_onRewardVideoComplete();
		}

		ad_timer -= 30f;
		ad_counter--;
		if (ad_counter < 0)
		{
			ad_counter = 0;
		}
		isIntersitialAllowed = false;
	}

	public void OnRewardVideoInComplete()
	{
		if (a_onRewardVideoInComplete != null)
		{
			a_onRewardVideoInComplete();
		}
	}

	public void OnRewardVideoFailed()
	{
		if (a_onRewardVideoFailed != null)
		{
			a_onRewardVideoFailed();
		}

		// Retries by method name after 2 s. Renaming Fetch_Reward_Video would silently stop this
		// retry.
		Invoke("Fetch_Reward_Video", 2f);
	}

	public void OnBannerClicked()
	{
		Custom_AppFlyer.instance.Log_Event("af_Banner_Clicked", null);
		Custom_FB.instance.Log_Event("fb_Banner_Clicked");
		Custom_FireBase.instance.Log_Event("fb_Banner_Clicked");
	}

	public void OnInterstitialClicked()
	{
		Custom_AppFlyer.instance.Log_Event("af_Interstitial_Clicked", null);
		Custom_FB.instance.Log_Event("fb_Interstitial_Clicked");
		Custom_FireBase.instance.Log_Event("fb_Interstitial_Clicked");
	}

	public void OnRewardVideoClicked()
	{
		Custom_AppFlyer.instance.Log_Event("af_RewardVideo_Clicked", null);
		Custom_FB.instance.Log_Event("fb_RewardVideo_Clicked");
		Custom_FireBase.instance.Log_Event("fb_RewardVideo_Clicked");
	}

	public void OnBannerDisplayed()
	{
		Custom_AppFlyer.instance.Log_Event("af_Banner_Displayed", null);
		Custom_FB.instance.Log_Event("fb_Banner_Displayed");
		Custom_FireBase.instance.Log_Event("fb_Banner_Displayed");
	}

	public void OnInterstitialDisplayed()
	{
		Custom_AppFlyer.instance.Log_Event("af_Interstitial_Displayed", null);
		Custom_FB.instance.Log_Event("fb_Interstitial_Displayed");
		Custom_FireBase.instance.Log_Event("fb_Interstitial_Displayed");
	}

	public void OnRewardVideoDisplayed()
	{
		Custom_AppFlyer.instance.Log_Event("af_RewardVideo_Displayed", null);
		Custom_FB.instance.Log_Event("fb_RewardVideo_Displayed");
		Custom_FireBase.instance.Log_Event("fb_RewardVideo_Displayed");
	}

	public void Fetch_Reward_Video()
	{
		if (Custom_GDPR.GDPR_FLAG == 2)
		{
			return;
		}

		Custom_MaxSDK.instance.Fetch_Reward_Video();
	}

	public void Fetch_Interstitial()
	{		
		if (Custom_GDPR.GDPR_FLAG == 2)
		{
			return;
		}
		Custom_MaxSDK.instance.Fetch_Interstitial();
	}

    public bool isInterstitialAvailable()
    {
        return Custom_MaxSDK.instance.isInterstitialAvailable();
    }

    public bool isRewardVideoAvailable(bool isForced = false)
    {
        return true;
    }

    public void Show_Interstitial()
	{
		Custom_MaxSDK.instance.Show_Interstitial();
	}

	public void Show_Reward_Video(REWARD_TYPE type)
	{
		// Stored before the SDK call and kept until the next call, so completion handlers can read
		// which reward was requested.
		rewardType = type;
		Custom_MaxSDK.instance.Show_Reward_Video();
	}
}
