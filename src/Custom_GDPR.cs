/*
 * Stores the player's consent choice and pushes it to the ad SDK wrappers and Custom_Advertisment.
 * Awake loads the saved flag and both toggle states from PlayerPrefs. CheckForDialog then either
 * accepts automatically, outside Europe or when the region is unknown, or opens the privacy dialog
 * while no choice exists. The toggles feed isAnalytics_Flag and isAdvertisment_Flag, which decide
 * whether the accept or the reject button is shown. Every change is written back to PlayerPrefs at
 * once.
 */
using UnityEngine;
using UnityEngine.UI;

public class Custom_GDPR : MonoBehaviour
{
	public static Custom_GDPR instance;
	/// <summary>
	/// Starts at 2, and accept and reject overwrite it with 1 or 0. Read_Data uses the current
	/// value as its default, so it stays 2 when nothing is saved.
	/// </summary>
	public static int GDPR_FLAG = 2;

	public Toggle analyticsToggle;
	public Toggle advertismentToggle;
	public Button privacyButton;

	public bool isAnalytics_Flag = true;
	public bool isAdvertisment_Flag = true;

	public GameObject acceptBtn;
	public GameObject rejectBtn;

	public static bool isEuropeRegion;

	private void Awake()
	{
		instance = this;
		Read_Data();
		Custom_Advertisment.AD_GDPR_FLAG = GDPR_FLAG;
	}

	private void Start()
	{
		Set_UI_Items();
	}

	public void CheckForDialog(bool? isEurope)
	{
		privacyButton.gameObject.SetActive(false);

		// A null region is handled like a non-European one and leads to automatic acceptance.
		if (isEurope != null && isEurope == true)
		{
			isEuropeRegion = true;
			privacyButton.gameObject.SetActive(true);
			if (GDPR_FLAG == 2)
			{
				// Opens the dialog automatically only when no choice has been made yet.
				privacyButton.onClick.Invoke();
			}
		}
		else
		{
			GDPR_Accept();
		}
	}

	public void GDPR_Accept()
	{
		// The flag is set and saved before UpdateGDPR runs, so the fetch inside UpdateGDPR passes
		// its consent check.
		GDPR_FLAG = 1;
		Write_Data();
		Custom_MoPub.instance.GrantConsent();
		Custom_MaxSDK.instance.GrantConsent();
		Custom_Advertisment.instance.UpdateGDPR(GDPR_FLAG, isEuropeRegion);
	}

	public void GDPR_Reject()
	{
		GDPR_FLAG = 0;
		Write_Data();
		Custom_MoPub.instance.RevokeConsent();
		Custom_MaxSDK.instance.RevokeConsent();
		Custom_Advertisment.instance.UpdateGDPR(GDPR_FLAG, isEuropeRegion);
	}
	public void CheckGDRP()
	{
		acceptBtn.SetActive(false);
		rejectBtn.SetActive(true);
		// The accept button appears only when both toggles are on. Any other combination shows the
		// reject button.
		if (isAdvertisment_Flag && isAnalytics_Flag)
		{
			acceptBtn.SetActive(true);
			rejectBtn.SetActive(false);
		}
	}

	public void Set_UI_Items()
	{

		if (analyticsToggle != null)
		{
			analyticsToggle.isOn = isAnalytics_Flag;
			analyticsToggle.GetComponent<ToggleAnimation>().OnTargetToggleValueChanged(analyticsToggle.isOn);
		}

		if (advertismentToggle != null)
		{
			advertismentToggle.isOn = isAdvertisment_Flag;
			advertismentToggle.GetComponent<ToggleAnimation>().OnTargetToggleValueChanged(advertismentToggle.isOn);
		}
		AnaltyicsChange();
		AdvertismentChange();
	}

	public void AnaltyicsChange()
	{
		isAnalytics_Flag = analyticsToggle.isOn;

		Write_Data();
		CheckGDRP();
	}

	public void AdvertismentChange()
	{
		isAdvertisment_Flag = advertismentToggle.isOn;

		Write_Data();
		CheckGDRP();
	}

	void Read_Data()
	{
		// The ternaries map any saved value other than 1 to false.
		GDPR_FLAG = PlayerPrefs.GetInt("GDPR_FLAG", GDPR_FLAG);
		isAnalytics_Flag = PlayerPrefs.GetInt("isAnalytics_Flag", 1) == 1 ? true : false;
		isAdvertisment_Flag = PlayerPrefs.GetInt("isAdvertisment_Flag", 1) == 1 ? true : false;
	}

	void Write_Data()
	{
		PlayerPrefs.SetInt("GDPR_FLAG", GDPR_FLAG);
		PlayerPrefs.SetInt("isAnalytics_Flag", isAnalytics_Flag == true ? 1 : 0);
		PlayerPrefs.SetInt("isAdvertisment_Flag", isAdvertisment_Flag == true ? 1 : 0);
	}
}
