/*
 * Builds the game's scene in code, then hands control to the stub engine's frame loop. Add makes a
 * named GameObject, parents it if asked, and adds one component; the engine wakes that component
 * on the spot when the object is active. The consent panel's controls and the characters' tagged
 * part renderers are built on top of Add. Components under the inactive consent panel are woken
 * only when the privacy button opens it. Build must finish before Host.Run, because its first
 * frame calls Start on the live behaviours, so Start sees the fields that Build set.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The engine's part: Build makes the objects that the game's scene holds, wired as the scene wires
/// them, and Main runs 30 s of game time at 30 frames a second.
/// </summary>
public class Scene
{
	public GameObject consentPanel;
	public HighlightNearestFace highlight;
	public ModularTerrainCameraControl terrainCamera;
	public ModularTerrainCloudsControl clouds;
	public ModularTerrainSunControl sun;
	public Rotate rotate;
	public TimeKiller timeKiller;
	public UIViewport viewport;
	public scr_Selector male;
	public scr_Selector female;

	public static void Main()
	{
		Build();
		Host.Run(900);
	}

	/// <summary>
	/// The new object starts active and Host registers it, so AddComponent runs the component's
	/// Awake and OnEnable before the caller sets any field; under an inactive parent, waking waits
	/// until that parent is activated.
	/// </summary>
	static T Add<T>(string name, Transform parent = null) where T : Component, new()
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go.AddComponent<T>();
	}

	public static Scene Build()
	{
		Scene scene = new Scene();
		Add<Camera>("Main Camera").tag = "MainCamera";

		// Custom_MaxSDK has already woken when its id container is set below, so only its Start
		// and later calls see that container.
		Custom_MaxSDK max = Add<Custom_MaxSDK>("Advertisment");
		max._ID_CONTAINER_ANDROID = new[] { new Custom_MaxSDK.ID_CONTAINER { Description = "Android", SDK_KEY = "exampleSdkKey0123456789",
			_Banner_ID = "ba11 e0a1 7c3d", _Interstitial_ID = "1a7e 55d2 90b4", _RewardVideo_ID = "4e3a d0c1 b2f8" } };
		GameObject ads = max.gameObject;
		// These components share the Advertisment object and wake one at a time as they are added,
		// so this order is their Awake order.
		ads.AddComponent<Custom_MoPub>();
		ads.AddComponent<Custom_Heyzap>();
		ads.AddComponent<Custom_Advertisment>();
		ads.AddComponent<Custom_AppFlyer>();
		ads.AddComponent<Custom_FB>();
		ads.AddComponent<Custom_FireBase>();
		ads.AddComponent<Custom_Lion_Events>();
		ads.AddComponent<Custom_Lion_CrossPromo>();
		ads.AddComponent<Game_Manager>();

		Custom_GDPR gdpr = Add<Custom_GDPR>("GDPR");
		GameObject panel = scene.consentPanel = new GameObject("Consent Panel");
		panel.transform.parent = gdpr.transform;
		// Inactive from the start, so the toggles and buttons added under it stay unwoken until
		// the privacy button activates it.
		panel.SetActive(false);
		gdpr.privacyButton = Add<Button>("Privacy Button", gdpr.transform);
		gdpr.privacyButton.onClick.AddListener(() =>
		{
			panel.SetActive(true);
			Debug.Log("Consent panel opened");
		});
		gdpr.analyticsToggle = AddToggle("Analytics Toggle", panel, gdpr.AnaltyicsChange);
		gdpr.advertismentToggle = AddToggle("Advertisment Toggle", panel, gdpr.AdvertismentChange);
		gdpr.acceptBtn = AddButton("Accept Button", panel, gdpr.GDPR_Accept);
		gdpr.rejectBtn = AddButton("Reject Button", panel, gdpr.GDPR_Reject);

		scene.highlight = Add<HighlightNearestFace>("Nearest Face Probe");
		scene.terrainCamera = Add<ModularTerrainCameraControl>("Terrain Camera");
		scene.terrainCamera.transform.rotation = Quaternion.Euler(20f, 90f, 0f);
		scene.terrainCamera.cameraMoveSpeed_z = 2f;
		scene.terrainCamera.cameraMoveSpeed_y = 0.5f;
		scene.clouds = Add<ModularTerrainCloudsControl>("Clouds");
		scene.clouds.transform.rotation = Quaternion.Euler(0f, 45f, 0f);
		scene.clouds.cloudsMoveSpeed_x = 0.5f;
		scene.clouds.cloudsMoveSpeed_z = -0.25f;
		scene.sun = Add<ModularTerrainSunControl>("Sun");
		scene.sun.transform.rotation = Quaternion.Euler(50f, -30f, 0f);
		scene.sun.sunRotationSpeed_x = 3f;
		scene.rotate = Add<Rotate>("Spinner");
		scene.rotate.speed = 45;
		// Built inactive so that OnEnable sees lifeTime set, as it sees a scene's saved values.
		GameObject effect = new GameObject("Effect");
		effect.SetActive(false);
		scene.timeKiller = effect.AddComponent<TimeKiller>();
		scene.timeKiller.lifeTime = 5f;
		effect.SetActive(true);

		// This camera is untagged, so Camera.main stays the first camera; the corners below span
		// 10 units in x and 5 in y, at z 10.
		scene.viewport = Add<Camera>("Viewport Camera").gameObject.AddComponent<UIViewport>();
		scene.viewport.topLeft = new GameObject("Top Left").transform;
		scene.viewport.topLeft.position = new Vector3(20f, 45f, 10f);
		scene.viewport.bottomRight = new GameObject("Bottom Right").transform;
		scene.viewport.bottomRight.position = new Vector3(30f, 40f, 10f);

		scene.male = AddCharacter("Male", scr_Selector.MODETYPE.MALE, ("MaleSuit", 3), ("MaleHead", 4));
		scene.female = AddCharacter("Female", scr_Selector.MODETYPE.FEMALE, ("Female_TrouserSuit", 3), ("Female_SkinForTrousers", 2),
			("Female_SkirtSuit", 3), ("Female_SkinForSkirt", 2));
		return scene;
	}

	static Toggle AddToggle(string name, GameObject panel, UnityAction changed)
	{
		Toggle toggle = Add<Toggle>(name, panel.transform);
		// Its Awake, which hooks handle movement to the toggle, runs only when the panel first
		// becomes active.
		ToggleAnimation animation = toggle.gameObject.AddComponent<ToggleAnimation>();
		animation.handle = new GameObject(name + " Handle").transform;
		animation.handle.parent = toggle.transform;
		animation.onPosition = new Vector3(1f, 0f, 0f);
		animation.offPosition = new Vector3(-1f, 0f, 0f);
		// The new isOn value is dropped, because the handler passed in takes no argument.
		toggle.onValueChanged.AddListener(isOn => changed());
		return toggle;
	}

	static GameObject AddButton(string name, GameObject panel, UnityAction pressed)
	{
		Button button = Add<Button>(name, panel.transform);
		button.onClick.AddListener(pressed);
		// Listeners run in the order they were added, so the accept or reject handler runs before
		// the panel is hidden.
		button.onClick.AddListener(() => panel.SetActive(false));
		return button.gameObject;
	}

	static scr_Selector AddCharacter(string name, scr_Selector.MODETYPE mode, params (string tag, int count)[] parts)
	{
		scr_Selector selector = Add<scr_Selector>(name);
		selector._modeType = mode;
		foreach ((string tag, int count) in parts)
		{
			for (int i = 0; i < count; i++)
			{
				// Setting a Renderer's tag writes its child object's tag; the male gets 7 such
				// children and the female 10, named like "MaleSuit 0".
				Add<Renderer>(tag + " " + i, selector.transform).tag = tag;
			}
		}
		return selector;
	}
}
