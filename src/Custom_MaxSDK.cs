using UnityEngine;
using Sirenix.OdinInspector;
public class Custom_MaxSDK : MonoBehaviour
{
    public static Custom_MaxSDK instance;

    [System.Serializable]
    public class ID_CONTAINER
    {
        [Title("CONTAINER", "", TitleAlignments.Centered)]
        public string Description;
        public string SDK_KEY;
        public string _Banner_ID;
        public string _Interstitial_ID;
        public string _RewardVideo_ID;
    }

    //------- iOS -----
    [Title("iOS", "", TitleAlignments.Centered)]
    public ID_CONTAINER[] _ID_CONTAINER_IOS;
    //------- ANDROID -----
    [Title("ANDROID", "", TitleAlignments.Centered)]
    public ID_CONTAINER[] _ID_CONTAINER_ANDROID;

    private ID_CONTAINER[] _ACTIVE_ID_CONTAINER;
    int activeContainerIndex = 0;


    //-------------Banner Delegate ------------
    public delegate void BannerLoaded();
    public static BannerLoaded onBannerLoaded;

    public delegate void BannerFailed();
    public static BannerFailed onBannerFailed;

    public delegate void BannerClicked();
    public static BannerClicked onBannerClicked;

    //-------------Interstitial Delegate ------------

    public delegate void VideoInterstitialStarted();
    public static VideoInterstitialStarted onVideoInterstitialStarted;

    public delegate void VideoInterstitialClosed();
    public static VideoInterstitialClosed onVideoInterstitialClosed;

    public delegate void VideoInterstitialClicked();
    public static VideoInterstitialClicked onVideoInterstitialClicked;

    public delegate void VideoInterstitialDisplayed();
    public static VideoInterstitialDisplayed onVideoInterstitialDisplayed;

    //-------------RewardVideo Delegate ------------
    public delegate void RewardVideoStarted();
    public static RewardVideoStarted onRewardVideoStarted;

    public delegate void RewardVideoClosed();
    public static RewardVideoClosed onRewardVideoClosed;

    public delegate void RewardVideoDisplayed();
    public static RewardVideoDisplayed onRewardVideoDisplayed;

    public delegate void RewardVideoComplete();
    public static RewardVideoComplete onRewardVideoComplete;

    public delegate void RewardVideoInComplete();
    public static RewardVideoInComplete onRewardVideoInComplete;

    public delegate void RewardVideoFailed();
    public static RewardVideoFailed onRewardVideoFailed;

    public delegate void RewardVideoClicked();
    public static RewardVideoClicked onRewardVideoClicked;


    private string activeSDK_Key = string.Empty;
    private string activeBannerID = string.Empty;
    private string activeRewardID = string.Empty;
    private string activeInterstitialID = string.Empty;

    public enum Position
    {
        TOP = 0,
        BOTTOM = 1
    }


    private bool isBannerLoaded = false;


    private void Awake()
    {
        instance = this;
#if !UNITY_EDITOR
        MaxSdkCallbacks.OnSdkInitializedEvent += sdkConfiguration =>
        {
            OnSdkInitializedEvent(sdkConfiguration.ConsentDialogState);
        };

        // Banner Callbacks
        MaxSdkCallbacks.OnBannerAdLoadedEvent += OnAdLoadedEvent;
        MaxSdkCallbacks.OnBannerAdLoadFailedEvent += OnAdFailedEvent;
        MaxSdkCallbacks.OnBannerAdClickedEvent += OnAdClickedEvent;


        // Interstitial Ad Callbacks
        MaxSdkCallbacks.OnInterstitialLoadedEvent += OnInterstitialLoadedEvent;
        MaxSdkCallbacks.OnInterstitialHiddenEvent += OnInterstitialDismissedEvent;
        MaxSdkCallbacks.OnInterstitialClickedEvent += OnInterstitialClickedEvent;
        MaxSdkCallbacks.OnInterstitialDisplayedEvent += OnInterstitialDisplayedEvent;

        // Rewared Ad Callbacks
        MaxSdkCallbacks.OnRewardedAdLoadedEvent += OnRewardedVideoLoadedEvent;
        MaxSdkCallbacks.OnRewardedAdHiddenEvent += OnRewardedVideoClosedEvent;
        MaxSdkCallbacks.OnRewardedAdLoadFailedEvent += OnRewardedAdFailedEvent;   
        MaxSdkCallbacks.OnRewardedAdReceivedRewardEvent += OnRewardedVideoReceivedRewardEvent;
        MaxSdkCallbacks.OnRewardedAdClickedEvent += OnRewardedVideoClickedEvent;
        MaxSdkCallbacks.OnRewardedAdDisplayedEvent+= OnRewardedVideoDisplayedEvent;
#endif
    }

    public void Check_GDPR_Dialog(MaxSdkBase.ConsentDialogState consentStatus)
    {
        if (consentStatus == MaxSdkBase.ConsentDialogState.Applies)
        {
            Custom_GDPR.instance.CheckForDialog(true);
        }
        else if (consentStatus == MaxSdkBase.ConsentDialogState.DoesNotApply)
        {
            // Hide your consent dialog
            Custom_GDPR.instance.CheckForDialog(false);
        }
        else if (consentStatus == MaxSdkBase.ConsentDialogState.Unknown)
        {
            //SDK could not determine load state of consent dialog.

            Custom_GDPR.instance.CheckForDialog(false);
        }
    }

    public void GrantConsent()
    {
#if !UNITY_EDITOR
         MaxSdkAndroid.SetHasUserConsent(true);
#endif

    }

    public void RevokeConsent()
    {
#if !UNITY_EDITOR
        MaxSdkAndroid.SetHasUserConsent(false);
    
#endif
    }

    void Start()
    {
#if !UNITY_EDITOR && UNITY_ANDROID
        _ACTIVE_ID_CONTAINER = _ID_CONTAINER_ANDROID;
#endif
        for (int i = 0; i < _ACTIVE_ID_CONTAINER.Length; i++)
        {
            _ACTIVE_ID_CONTAINER[i]._Banner_ID = _ACTIVE_ID_CONTAINER[i]._Banner_ID.Replace(" ", string.Empty);
            _ACTIVE_ID_CONTAINER[i]._Interstitial_ID = _ACTIVE_ID_CONTAINER[i]._Interstitial_ID.Replace(" ", string.Empty);
            _ACTIVE_ID_CONTAINER[i]._RewardVideo_ID = _ACTIVE_ID_CONTAINER[i]._RewardVideo_ID.Replace(" ", string.Empty);
        }

        activeSDK_Key = _ACTIVE_ID_CONTAINER[activeContainerIndex].SDK_KEY;
        activeBannerID = _ACTIVE_ID_CONTAINER[activeContainerIndex]._Banner_ID;
        activeInterstitialID = _ACTIVE_ID_CONTAINER[activeContainerIndex]._Interstitial_ID;
        activeRewardID = _ACTIVE_ID_CONTAINER[activeContainerIndex]._RewardVideo_ID;

#if !UNITY_EDITOR
     MaxSdkAndroid.SetSdkKey(activeSDK_Key);
     MaxSdkAndroid.InitializeSdk();
#endif
    }

    public void OnSdkInitializedEvent(MaxSdkBase.ConsentDialogState consentStatus)
    {
        // AppLovin SDK is initialized, start loading ads
        Debug.Log("MAX is intitilized proprely");

        Check_GDPR_Dialog(consentStatus);    
        Fetch_Reward_Video();
    }


    public void Fetch_Reward_Video()
    {
        if (Custom_Advertisment.AD_GDPR_FLAG == 2)
            return;

#if !UNITY_EDITOR && UNITY_ANDROID
        if (!MaxSdkAndroid.IsInitialized())
            return;
        MaxSdkAndroid.LoadRewardedAd(activeRewardID);
#endif
    }

    public void Fetch_Interstitial()
    {
        if (Custom_Advertisment.AD_GDPR_FLAG == 2)
            return;

#if !UNITY_EDITOR && UNITY_ANDROID
        if (!MaxSdkAndroid.IsInitialized())
            return;
        MaxSdkAndroid.LoadInterstitial(activeInterstitialID);
#endif
    }

    public bool isInterstitialAvailable()
    {
#if !UNITY_EDITOR && UNITY_ANDROID
        return MaxSdkAndroid.IsInterstitialReady(activeInterstitialID);
#else
        return true;
#endif
    }

    public bool isRewardVideoAvailable()
    {
#if !UNITY_EDITOR && UNITY_ANDROID
        return true;
#else
        return true;
#endif
    }

    public void Show_Interstitial()
    {
#if !UNITY_EDITOR && UNITY_ANDROID
        MaxSdkAndroid.ShowInterstitial(activeInterstitialID);
#else
#endif
    }

    public void Show_Reward_Video()
    {
#if !UNITY_EDITOR && UNITY_ANDROID
        MaxSdkAndroid.ShowRewardedAd(activeRewardID);
#else
#endif
    }




    public void Load_Banner(Position pos)
    {
        if (Custom_Advertisment.AD_GDPR_FLAG == 2)
            return;

        if (isBannerLoaded)
            return;
      
        MaxSdkBase.BannerPosition bannerPosition = MaxSdkBase.BannerPosition.BottomCenter;

        if (pos == Position.TOP)
            bannerPosition = MaxSdkBase.BannerPosition.TopCenter;

        if (pos == Position.BOTTOM)
            bannerPosition = MaxSdkBase.BannerPosition.BottomCenter;


#if !UNITY_EDITOR && UNITY_ANDROID
        MaxSdkAndroid.CreateBanner(activeBannerID, bannerPosition);
#else
#endif
    }

    public void Show_Banner()
    {
#if !UNITY_EDITOR && UNITY_ANDROID
        if (!MaxSdkAndroid.IsInitialized())
            return;

        MaxSdkAndroid.ShowBanner(activeBannerID);
#else
#endif
    }

    public void Hide_Banner()
    {
#if !UNITY_EDITOR && UNITY_ANDROID
        if (!MaxSdkAndroid.IsInitialized())
            return;
        MaxSdkAndroid.HideBanner(activeBannerID);
#else
#endif
    }


    public void Destroy_Banner()
    {
#if !UNITY_EDITOR && UNITY_ANDROID
        if (!MaxSdkAndroid.IsInitialized())
            return;
        MaxSdkAndroid.DestroyBanner(activeBannerID);
#else
#endif
    }

    #region MAX Callback
    void OnAdLoadedEvent(string adUnitId)
    {
        isBannerLoaded = true;

        if (onBannerLoaded != null)
            onBannerLoaded();

        Show_Banner();
    }

    void OnAdFailedEvent(string adUnitId, int errorCode)
    {
        if (onBannerFailed != null)
            onBannerFailed();
    }

    void OnAdClickedEvent(string adUnitId)
    {
        if (onBannerClicked != null)
            onBannerClicked();
    }


    void OnInterstitialLoadedEvent(string adUnitId)
    {
    }

    void OnInterstitialDismissedEvent(string adUnitId)
    {
        if (onVideoInterstitialClosed != null)
            onVideoInterstitialClosed();
    }

    void OnInterstitialClickedEvent(string adUnitId)
    {
        if (onVideoInterstitialClicked != null)
            onVideoInterstitialClicked();
    }

    void OnInterstitialDisplayedEvent(string adUnitId)
    {
        if (onVideoInterstitialDisplayed != null)
            onVideoInterstitialDisplayed();
    }

    void OnRewardedVideoDisplayedEvent(string adUnitId)
    {
        if(onRewardVideoDisplayed!=null)
            onRewardVideoDisplayed();
    }

    void OnRewardedVideoLoadedEvent(string adUnitId)
    {
    }

    void OnRewardedAdFailedEvent(string adUnitId,int errorCode)
    {
        
        if (onRewardVideoFailed != null)
            onRewardVideoFailed();
    }

    void OnRewardedVideoReceivedRewardEvent(string adUnitId, MaxSdkBase.Reward reward)
    {
        if(onRewardVideoComplete!=null)
            onRewardVideoComplete();
    }

    void OnRewardedVideoClosedEvent(string adUnitId)
    {
        if(onRewardVideoClosed!=null)
            onRewardVideoClosed();

        Invoke("Fetch_Reward_Video",0.2f);
    }

    void OnRewardedVideoClickedEvent(string adUnitId)
    {
        if(onRewardVideoClicked!=null)
            onRewardVideoClicked();
    }
    #endregion

}
