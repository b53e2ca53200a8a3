/*
 * Unity component that publishes itself through the static instance field when Awake runs, then
 * runs CustomAwake. Other code reaches its methods through that field. Static flags hold banner
 * and reward-ad state shared by every instance.
 */
using UnityEngine;


public class Custom_Heyzap : MonoBehaviour {
    private bool isInitilized;
    public static bool isBannerLoaded;
    public bool isSuiteEnabled;
    private bool isContinue=false;
    public static bool isRewardADShowing = false;

    private void ShowSuite()
    {
       
    }

    
    /// <summary>
    /// Assigning instance before CustomAwake lets code reached from CustomAwake already see this
    /// object. A second component overwrites the reference.
    /// </summary>
    private void Awake()
    {
        instance = this;
        CustomAwake();
    }

    public void StartSDK()
    {
    }
	
    public void CustomAwake()
    {

    }

    void AutoDisableReward_AD()
    {
        // The flag is static, so resetting it here clears it for every reader.
        isRewardADShowing = false;
    }

    public bool isHeyZapRewardedVideoAvaialble()
    {
      
        // Returns false on every call, so callers that check availability first never take the
        // available branch.
        return false;
    }

    public bool isHeyZapInterstitalAvaialble()
    {
        return false;
    }

    public void fetchHeyZapRewardedVideo()
    {
       
    }

    public void fetchInterstitalAD()
    {
      
    }

    public void fetchBanner()
    {
      
    }

    public void ShowHeyZapRewarededVideoAd()
    {
        
    }

    public void ShowHeyZapRewarededVideoAd_Multiplier_offline()
    {
       
    }


    public void ShowHeyZapRewarededVideoAd_Continue()
    {
       
    }

    public void ShowHeyZapInterstital()
	{
       
    }

    /// <summary>
    /// Stays null until some instance runs Awake.
    /// </summary>
    public static Custom_Heyzap instance;


    public void	ShowHeyZapBanner()
	{
      
	}

	public void HideHeyZapBanner()
	{
        
	}
}
