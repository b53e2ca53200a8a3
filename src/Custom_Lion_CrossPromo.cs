/*
 * Starts the cross-promo SDK, shows its interstitial on Start, and places an MRec whose size and
 * position scale with the screen's aspect ratio. Each Get* method takes the long screen side over
 * the short side and interpolates linearly between a value at aspect 2.16 and a value at aspect
 * 1.3234 (2.16 - 0.8366). ShowCrossPromo passes the results to ShowMRec and returns early when ads
 * are removed.
 */
using UnityEngine;

public class Custom_Lion_CrossPromo : MonoBehaviour
{
	public static Custom_Lion_CrossPromo instance;
	float screenWidth, screenHeight;
	/// <summary>
	/// Defaults used only until Start overwrites them.
	/// </summary>
	float final_Width_ad = 35;
	float final_XPos = 5f;
	float final_yPos = 25f;

	private void Awake()
	{
		instance = this;

		AppLovinCrossPromo.Init();
	}
	private void Start()
	{
		AppLovinCrossPromo.Instance().LoadAndShowInterstitial();

		GetCrossPromoWidth();
		GetCrossPromo_X();
		GetCrossPromo_Y();
	}

	private void GetCrossPromoWidth()
	{
		float height = Screen.height;
		float width = Screen.width;
		screenWidth = Mathf.Max(height, width);
		screenHeight = Mathf.Min(height, width);
		var aspectRatio = screenWidth / screenHeight;
		float aspectRatio_High = 30;
		float aspectRatio_Low = 20;
		float diff = 2.16f - aspectRatio;
		float range = 0.8366f;
		// At 16:9 (1.7778), diff is 0.3822, and 0.3822 / 0.8366 ≈ 0.457, giving 30 - 4.57 ≈ 25.43.
		// The result is not clamped, so aspects outside the 1.3234–2.16 range extrapolate past 20
		// and 30.
		final_Width_ad = aspectRatio_High - (diff / range) * (aspectRatio_High - aspectRatio_Low);
	}
	private void GetCrossPromo_X()
	{
		float height = Screen.height;
		float width = Screen.width;
		screenWidth = Mathf.Max(height, width);
		screenHeight = Mathf.Min(height, width);
		var aspectRatio = screenWidth / screenHeight;
		float aspectRatio_High = 5;
		float aspectRatio_Low = 8;
		float diff = 2.16f - aspectRatio;
		float range = 0.8366f;
		// Low minus high is negative, so x rises from 5 at aspect 2.16 to 8 at aspect 1.3234.
		final_XPos = aspectRatio_High - (diff / range) * (aspectRatio_High - aspectRatio_Low);
	}
	private void GetCrossPromo_Y()
	{
		float height = Screen.height;
		float width = Screen.width;
		screenWidth = Mathf.Max(height, width);
		screenHeight = Mathf.Min(height, width);
		var aspectRatio = screenWidth / screenHeight;
		float aspectRatio_High = 25;
		float aspectRatio_Low = 29;
		float diff = 2.16f - aspectRatio;
		float range = 0.8366f;
		// y rises from 25 at aspect 2.16 to 29 at aspect 1.3234.
		final_yPos = aspectRatio_High - (diff / range) * (aspectRatio_High - aspectRatio_Low);
	}

	public void ShowCrossPromo_Visual()
	{
		ShowCrossPromo();
	}
	public void HideCrossPromo_Visual()
	{
		HideCrossPromo();
	}

	public void ShowCrossPromo()
	{
		if (Game_Manager.isRemoveAd)
		{
			return;
		}

		// The same width value is used for both width and height, so the MRec is square.
		AppLovinCrossPromo.Instance().ShowMRec(final_XPos, final_yPos, final_Width_ad, final_Width_ad, -10);
	}
	public void HideCrossPromo()
	{
		AppLovinCrossPromo.Instance().HideMRec();
	}
}
