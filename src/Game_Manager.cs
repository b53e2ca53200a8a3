using UnityEngine;

public class Game_Manager : MonoBehaviour
{
	public static Game_Manager instance;

	/// <summary>
	/// The remove-ads purchase; false until it is bought.
	/// </summary>
	public static bool isRemoveAd;

	public float bannerDelay = 3f;

	private void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Loads the bottom banner bannerDelay seconds from now.
	/// </summary>
	public void BannerLoadDealyed()
	{
		Invoke("LoadBanner", bannerDelay);
	}

	void LoadBanner()
	{
		Custom_Advertisment.instance.Load_Banner(Custom_Advertisment.BANNER_POSITION.BOTTOM);
	}
}
