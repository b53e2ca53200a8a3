/*
 * Offers the same public ad-control surface as Custom_MaxSDK: per-platform ID containers, static
 * callback delegates, and fetch, show and banner methods. Here every one of those methods has an
 * empty body and both availability checks return false. Awake only registers the instance and
 * Start only selects the Android container array, so no SDK is started and no delegate is raised
 * from this class. Two dictionaries keyed by ad unit id can hold loaded and shown state; they are
 * filled through AddAdUnitsToStateMaps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Sirenix.OdinInspector;
public class Custom_MoPub : MonoBehaviour
{
    public static Custom_MoPub instance;

    /// <summary>
    /// Inspector-editable set of ad unit ids, with the banner id split by phone and tablet.
    /// </summary>
    [System.Serializable]
    public class ID_CONTAINER
    {
        [Title("CONTAINER", "", TitleAlignments.Centered)]
        public string Description;

        public string _Banner_Phone_ID;
        public string _Banner_Tablet_ID;

        public string _Interstitial_ID;
        public string _RewardVideo_ID;
    }

    //------- iOS -----
    [Title("iOS", "", TitleAlignments.Centered)]
    public ID_CONTAINER[] _ID_CONTAINER_IOS;
    //------- ANDROID -----
    [Title("ANDROID", "", TitleAlignments.Centered)]
    public ID_CONTAINER[] _ID_CONTAINER_ANDROID;

    /// <summary>
    /// Assigned in Start from the Android array on every platform and null before then;
    /// activeContainerIndex defaults to the first entry.
    /// </summary>
    private ID_CONTAINER[] _ACTIVE_ID_CONTAINER;
    int activeContainerIndex = 0;


    //-------------Banner Delegate ------------
    public delegate void BannerLoaded();
    public static BannerLoaded onBannerLoaded;

    public delegate void BannerFailed();
    public static BannerFailed onBannerFailed;

    //-------------Interstitial Delegate ------------
    public delegate void VideoInterstitialStarted();
    public static VideoInterstitialStarted onVideoInterstitialStarted;

    public delegate void VideoInterstitialClosed();
    public static VideoInterstitialClosed onVideoInterstitialClosed;

    //-------------RewardVideo Delegate ------------
    public delegate void RewardVideoStarted();
    public static RewardVideoStarted onRewardVideoStarted;

    public delegate void RewardVideoClosed();
    public static RewardVideoClosed onRewardVideoClosed;

    public delegate void RewardVideoComplete();
    public static RewardVideoComplete onRewardVideoComplete;

    public delegate void RewardVideoInComplete();
    public static RewardVideoInComplete onRewardVideoInComplete;


    private bool isRewardAvailable = false;
    private bool isInterstitialAvaialble = false;


    public enum Position
    {
        TOP = 0,
        BOTTOM = 1
    }

    private string activeBannerID = string.Empty;
    private string activeRewardID = string.Empty;
    private string activeInterstitialID = string.Empty;


    /// <summary>
    /// Both maps start empty; readonly prevents replacing them but not adding entries.
    /// </summary>
    private readonly Dictionary<string, bool> _adUnitToLoadedMapping = new Dictionary<string, bool>();
    private readonly Dictionary<string, bool> _adUnitToShownMapping = new Dictionary<string, bool>();


    void OnEnable()
    {
    }

    public void Check_GDPR_Dialog()
    {
    }

    public void GrantConsent()
    {
    }

    public void RevokeConsent()
    {

    }



    /// <summary>
    /// True for a null collection or one with zero entries.
    /// </summary>
    private static bool IsAdUnitArrayNullOrEmpty(ICollection<string> adUnitArray)
    {
        return (adUnitArray == null || adUnitArray.Count == 0);
    }

    /// <summary>
    /// Adds each id to both maps as false. A repeated id, whether in the input or already present,
    /// makes Dictionary.Add throw ArgumentException and ends the loop.
    /// </summary>
    private void AddAdUnitsToStateMaps(IEnumerable<string> adUnits)
    {
        foreach (var adUnit in adUnits)
        {
            _adUnitToLoadedMapping.Add(adUnit, false);
            _adUnitToShownMapping.Add(adUnit, false);
        }
    }

    private void Awake()
    {
        instance = this;

    }

    void Start()
    {
        _ACTIVE_ID_CONTAINER = _ID_CONTAINER_ANDROID;
    }


    public void OnSdkInitializedEvent(string message)
    {
        Debug.Log("on initilized");

    }

    public void Fetch_Reward_Video()
    {
    }

    public void Fetch_Interstitial()
    {

    }

    /// <summary>
    /// Always false, so any caller that checks this before showing never shows an interstitial
    /// through this class.
    /// </summary>
    public bool isInterstitialAvailable()
    {
        return false;
    }

    /// <summary>
    /// Always false, which also blocks any reward flow that checks it first.
    /// </summary>
    public bool isRewardVideoAvailable()
    {
        return false;
    }

    public void Show_Interstitial()
    {

    }

    public void Show_Reward_Video()
    {

    }



    public void Load_Banner(Position pos)
    {

    }

    public void Show_Banner()
    {

    }

    public void Hide_Banner()
    {

    }

    public void Destroy_Banner()
    {

    }

    #region
    /// <summary>
    /// These handlers take the same arguments as ad callbacks but do nothing, and they never raise
    /// the static delegates declared above.
    /// </summary>
    void OnAdLoadedEvent(string adUnitId, float height)
    {
    }

    void OnAdFailedEvent(string adUnitId, string error)
    {
    }

    void OnInterstitialLoadedEvent(string adUnitId)
    {
    }

    void OnInterstitialShownEvent(string adUnitId)
    {
    }

    void OnInterstitialDismissedEvent(string adUnitId)
    {
    }

    void OnRewardedVideoLoadedEvent(string adUnitId)
    {
    }

    void OnRewardedVideoShownEvent(string adUnitId)
    {
    }

    void OnRewardedVideoReceivedRewardEvent(string adUnitId, string label, float amount)
    {
    }

    void OnRewardedVideoClosedEvent(string adUnitId)
    {
    }
    #endregion
}
