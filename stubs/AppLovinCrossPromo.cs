// Stand-in for the AppLovin cross-promotion plug-in: shows nothing, records and prints what it would
// show, where and how big (percent of the screen, rotation in degrees).
using System;
using System.Globalization;

public class AppLovinCrossPromo
{
	static AppLovinCrossPromo instance;
	public bool interstitialShown;
	public bool mrecShown;
	public float mrecX, mrecY, mrecWidth, mrecHeight, mrecRotation;

	public static void Init()
	{
		instance = new AppLovinCrossPromo();
		Console.WriteLine("[CrossPromo] Init");
	}

	public static AppLovinCrossPromo Instance() => instance;

	public void LoadAndShowInterstitial()
	{
		interstitialShown = true;
		Console.WriteLine("[CrossPromo] Interstitial shown");
	}

	public void ShowMRec(float xPercent, float yPercent, float widthPercent, float heightPercent, float rotation)
	{
		mrecShown = true;
		mrecX = xPercent;
		mrecY = yPercent;
		mrecWidth = widthPercent;
		mrecHeight = heightPercent;
		mrecRotation = rotation;
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[CrossPromo] MRec shown at x {0:F2}, y {1:F2}, {2:F2} x {3:F2}, rotation {4}",
			xPercent, yPercent, widthPercent, heightPercent, rotation));
	}

	public void HideMRec()
	{
		mrecShown = false;
		Console.WriteLine("[CrossPromo] MRec hidden");
	}
}
