/*
 * Builds every scene's objects in code and registers each builder under its level's name, so
 * loading that name runs the matching method. The splash builder makes the managers that outlive
 * scene loads, fills their inspector fields, registers the pool's prefabs and starts the splash
 * script. Each menu scene gets its own camera and a canvas whose buttons call
 * GeneralHelperMethods. The main level adds the level UI, four lanes with a weapon pod under each,
 * two module pods, a locked pod, the planet and the level scripts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// The objects each scene holds, made in code. Scene names are the game's level names.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The first scene to load; its name comes from the level enum, like those of the other scenes.
	/// </summary>
	public static readonly string Splash = Constants.GameLevels.Scene_Splash_Screen.ToString();

	public static void RegisterAll()
	{
		Engine.RegisterScene(Splash, BuildSplash);
		Engine.RegisterScene(Constants.GameLevels.Scene_Main_Menu.ToString(), BuildMainMenu);
		Engine.RegisterScene(Constants.GameLevels.Scene_Planetary_System_Select.ToString(), BuildSystemSelect);
		Engine.RegisterScene(Constants.GameLevels.Scene_Planetary_System.ToString(), BuildSystem);
		Engine.RegisterScene(Constants.GameLevels.Scene_Main_Level.ToString(), BuildMainLevel);
	}

	#region Splash
	/// <summary>
	/// The persistent managers with their inspector fields, the pool's prefabs and the start class.
	/// </summary>
	static void BuildSplash()
	{
		// The mixer asset is assigned before the audio manager wakes
		GameObject audio = Build.Obj("AudioManager");
		// Awake is deferred while the object is inactive, so the mixer can be set on the component
		// before reactivation wakes it.
		audio.SetActive(false);
		UnityEngine.Object.DontDestroyOnLoad(audio);
		Build.Add<AudioManager>(audio).masterMixer = Mixer("masterVol", "musicVol", "sfxVol");
		audio.SetActive(true);

		GameManager gm = Persistent<GameManager>("GameManager");
		// The ranking holds every upgrade level in enum declaration order, and the icon list is
		// filled in that same order so the two lists line up by index.
		gm.upgradeLevelRanking = new List<UpgradeChain.UnitUpgradeLevel>((UpgradeChain.UnitUpgradeLevel[])Enum.GetValues(typeof(UpgradeChain.UnitUpgradeLevel)));
		gm.UpgradeIconsList = new List<Sprite>();
		foreach (UpgradeChain.UnitUpgradeLevel level in gm.upgradeLevelRanking)
		{
			// Each icon is asked for as "upg_" plus the level's enum name, so the level five gives
			// "upg_five".
			gm.UpgradeIconsList.Add(Singleton<SpritesManager>.Instance.GetUIIconFor("upg_" + level));
		}
		gm.MainMenuPlaylist = Playlist("main_menu_theme");
		gm.PlanetarySystemPlaylist = Playlist("planetary_system_theme");
		gm.MainLevelPlaylist = Playlist("main_level_theme_1", "main_level_theme_2");
		gm.CapturePlanetPlaylist = Playlist("capture_planet_theme");
		gm.MotherShipPlaylist = Playlist("mothership_theme");
		gm.paramColorsList = new List<Color>();

		LevelLoader loader = Persistent<LevelLoader>("LevelLoader");
		// The loading cover is a child of the persistent loader, so it survives scene loads with
		// it; it starts hidden.
		GameObject cover = Build.Obj("Loading", loader.gameObject, true);
		loader.loadingScreen = Build.Add<LevelLoading>(cover);
		loader.loadingScreen.cg = Build.Add<CanvasGroup>(cover);
		cover.SetActive(false);

		// Prefabs are registered during the splash build, before the splash script is added;
		// weapon unit roots are marked DontDestroyOnLoad, so later scenes can still ask the pool
		// for them.
		Prefabs.RegisterAll();
		GameObject stage = Build.Prefab("Stage_Eudora", Tags.GameTags.LevelElement, true);
		Build.Add<RawImage>(stage);
		Build.Add<DynamicBackground>(stage);

		Build.Add<SplashScreen>(Build.Obj("SplashScreen"));
	}

	/// <summary>
	/// Adds the component to a fresh object kept across scene loads.
	/// </summary>
	static T Persistent<T>(string name) where T : Component
	{
		GameObject go = Build.Obj(name);
		UnityEngine.Object.DontDestroyOnLoad(go);
		return Build.Add<T>(go);
	}

	static List<AudioClip> Playlist(params string[] clips)
	{
		List<AudioClip> list = new List<AudioClip>();
		foreach (string clip in clips)
		{
			// Each clip is 120 seconds of stereo at 44100 Hz (120 × 44100 = 5,292,000 samples per
			// channel), and no sample data is ever written into it.
			list.Add(AudioClip.Create(clip, 120 * 44100, 2, 44100, false));
		}
		return list;
	}

	// A mixer exposing these volumes, at 0 dB
	static AudioMixer Mixer(params string[] volumes)
	{
		AudioMixer mixer = new AudioMixer();
		foreach (string volume in volumes)
		{
			mixer.exposedParameters.Add(volume, 0f);
		}
		return mixer;
	}
	#endregion

	#region Menus
	/// <summary>
	/// A canvas whose buttons call GeneralHelperMethods, as they are wired in the inspector.
	/// </summary>
	static GameObject Menu(string name, out GeneralHelperMethods helper)
	{
		// Each menu scene has its own camera, because scene objects are not kept across loads.
		Camera();
		GameObject canvas = Build.Obj(name, null, true);
		Build.Add<Canvas>(canvas);
		helper = Build.Add<GeneralHelperMethods>(canvas);
		return canvas;
	}

	static void BuildMainMenu()
	{
		GeneralHelperMethods h;
		GameObject menu = Menu("MainMenu", out h);
		Build.Button("Play", menu, h.LoadPlanetarySystemSelect);
		Build.Button("Continue", menu, h.LoadNextAvailable);
		Build.Button("TestLevel", menu, h.LoadTestLevel);
		Build.Button("Store", menu, h.OpenInAppStore);
		Build.Button("Settings", menu, h.OpenSettingsMenu);
		Build.Button("Profile", menu, h.OpenProfileMenu);
		Build.Button("Quests", menu, h.OpenQuestsMenu);
		Build.Button("Credits", menu, h.ShowCredits);
		// The lambda passes a fixed amount of 100 coins.
		Build.Button("FreeCoins", menu, () => h.GetFreeCoins(100));
		Build.Button("Achievements", menu, h.OpenAchievementUI);
		Build.Button("Quit", menu, h.QuitApplication);

		GameObject bar = Build.Obj("XPBar", menu, true);
		XPBarScript xp = Build.Add<XPBarScript>(bar);
		xp.XPBar = Build.Child<Slider>("Bar", bar);
		xp.LevelText = Build.Text("Level", bar);
		xp.CurrentXPText = Build.Text("CurrentXP", bar);
		xp.RequiredXPText = Build.Text("RequiredXP", bar);
		// The button is made without a callback; its listener is added once the XPButton component
		// exists.
		GameObject xpButton = Build.Button("XPButton", menu).gameObject;
		Build.Add<XPButton>(xpButton).LevelText = Build.Text("Level", xpButton);
		xpButton.GetComponent<Button>().onClick.AddListener(xpButton.GetComponent<XPButton>().OpenProfileMenu);
	}

	static void BuildSystemSelect()
	{
		GeneralHelperMethods h;
		GameObject menu = Menu("SystemSelect", out h);
		// The static system ID is set first, and only then is the planetary system scene loaded.
		Build.Button("AlphaR24", menu, () => { CurrentGame.currentSystemID = "Alpha-R24"; h.LoadPlanetarySystem(); });
		Build.Button("Back", menu, h.LoadMainMenu);
	}

	static void BuildSystem()
	{
		GeneralHelperMethods h;
		GameObject menu = Menu("PlanetarySystem", out h);
		Build.Button("Next", menu, h.LoadNextAvailable);
		Build.Button("SystemInfo", menu, h.ShowCurrentPSystemInfo);
		Build.Button("PlanetInfo", menu, h.ShowCurrentPlanetInfo);
		Build.Button("CapturePlanet", menu, h.OpenCapturePlanetMiniGame);
		Build.Button("Back", menu, h.LoadPlanetarySystemSelect);
	}
	#endregion

	#region Main level
	/// <summary>
	/// The stage screen: level UI, lanes with spawners, pods, the planet, and the level scripts.
	/// </summary>
	static void BuildMainLevel()
	{
		GeneralHelperMethods h;
		GameObject game = Menu("GameCanvas", out h);
		Build.Button("Pause", game, h.PauseGame);
		GameObject world = Build.Obj("WorldCanvas", null, true);
		// Pods go on this world-space canvas so that their positions are world units matching the
		// lanes.
		Build.Add<Canvas>(world).renderMode = RenderMode.WorldSpace;

		LevelUI ui = Build.Add<LevelUI>(game);
		ui.GameUICanvas = game;
		ui.WorldUICanvas = world;
		ui.crystalText = Build.Text("Crystals", game);
		ui.powerText = Build.Text("Power", game);
		Button meteor = Build.Button("MeteorStrike", game, ui.CallMeteorStrike);
		ui.MeteorStrikeObj = meteor.gameObject;
		ui.MeteorStrikeText = Build.Text("Count", meteor.gameObject);
		ui.SlotsLeft = Build.Obj("SlotsLeft", game, true);
		ui.SlotsRight = Build.Obj("SlotsRight", game, true);
		ui.ProgressSlider = Build.Child<Slider>("Progress", game);
		ui.FXTextCrystalPosObj = Build.Obj("CrystalFXPos", game, true).GetComponent<RectTransform>();
		ui.FXTextPowerPosObj = Build.Obj("PowerFXPos", game, true).GetComponent<RectTransform>();
		Build.Add<UITouchListener>(Build.Button("Background", game).gameObject);
		Build.Add<UITouchControl>(Build.Obj("SwipeArea", game, true));
		// This slot costs 50 crystals and no power.
		ModuleSlot(ui.SlotsRight, "CrystalSlot", "CrystalModule", 50, 0);

		// A weapon sees straight up its lane, so each weapon pod sits on one
		GameObject pods = Build.Obj("Pods", world, true);
		for (int i = 1; i <= 4; i++)
		{
			// With i running from 1 to 4, x is -4.5, -1.5, 1.5 and 4.5: four lanes three units
			// apart, centred on zero.
			float x = -4.5f + (i - 1) * 3f;
			Lane(i, x);
			Pod(pods, "WeaponPod" + i, new Vector3(x, -2.5f, 0), GUIPodScript.PodType.WeaponPod);
		}
		Pod(pods, "ModulePod1", new Vector3(-7f, -3.5f, 0), GUIPodScript.PodType.ModulePod);
		// A locked weapon pod, and a module pod preset with a power module, dropped when the game begins
		Pod(pods, "WeaponPod5", new Vector3(7f, -1.5f, 0), GUIPodScript.PodType.WeaponPod).isLocked = true;
		Build.Set(Pod(pods, "ModulePod2", new Vector3(7f, -3.5f, 0), GUIPodScript.PodType.ModulePod), "preInitPower", true);

		// The planet fills the bottom of the screen: a big circle whose top every lane reaches
		GameObject planet = Build.Obj("Planet");
		planet.tag = Tags.GameTags.Planet2D.ToString();
		// With its centre at -24.5 and a radius of 20, the planet's top is at y = -4.5, just below
		// the lane targets at y = -4.
		planet.transform.position = new Vector3(0, -24.5f, 0);
		Build.Circle(planet, 20f, 0, true);

		Build.Add<LevelEndHandler>(Build.Obj("LevelEndHandler"));
		Build.Add<VELTEREL_ObjectivesManager>(Build.Obj("ObjectivesManager"));
	}

	/// <summary>
	/// A lane from its spawner at the top of the screen down to its target at the planet. Its ships
	/// arrive through the spawner's warp tunnel, set before the lane wakes, as a scene's fields are.
	/// </summary>
	static void Lane(int n, float x)
	{
		GameObject lane = Build.Obj("Lane" + n);
		lane.SetActive(false);
		lane.tag = Constants.LaneTag;
		lane.transform.position = new Vector3(x, 0, 0);
		Build.Obj(Constants.LaneTargetName, lane).transform.position = new Vector3(x, -4f, 0);
		GameObject spawner = Build.Obj("Lane" + n + "Spawner", lane);
		// The spawner sits at y = 5.5, just above the camera's view (y from -5 to 5), while the
		// warp tunnel at 4.5 is inside it.
		spawner.transform.position = new Vector3(x, 5.5f, 0);
		GameObject tunnel = Build.Obj("WarpTunnel", lane);
		tunnel.transform.position = new Vector3(x, 4.5f, 0);
		Build.Add<WarpJump>(tunnel).wormholeParticleEffect = Build.Add<ParticleSystem>(tunnel);
		Build.Add<EnemySpawner>(spawner).warpJumpTunnel = tunnel;
		lane.SetActive(true);
	}

	static GUIPodScript Pod(GameObject parent, string name, Vector3 position, GUIPodScript.PodType type)
	{
		Button button = Build.Button(name, parent);
		GameObject go = button.gameObject;
		go.transform.position = position;
		go.tag = Tags.GameTags.UI.ToString();
		// The pod's collider sits on the UI layer with radius 0.6.
		Build.Circle(go, 0.6f, Constants.UILayer);
		GUIPodScript pod = Build.Add<GUIPodScript>(go);
		pod.podType = type;
		pod.PodIndicator = Build.Obj("Indicator", go, true);
		// The indicator, lock and range edge all start hidden.
		pod.PodIndicator.SetActive(false);
		pod.LockObj = Build.Image("Lock", go).gameObject;
		pod.LockObj.SetActive(false);
		pod.rangeEdgeObject = Build.Obj("RangeEdge", go, true);
		pod.rangeEdgeObject.SetActive(false);
		button.onClick.AddListener(pod.OnClick);
		return pod;
	}

	/// <summary>
	/// A fixed slot that builds one kind of module; it is not filled from the unit select menu.
	/// </summary>
	static void ModuleSlot(GameObject parent, string name, string module, int crystals, int power)
	{
		// This copies an existing object found at the path "UnitSlot". The copy is renamed and
		// reparented with worldPositionStays false, so it keeps its local layout, and it is
		// activated in case the source was inactive.
		GameObject go = UnityEngine.Object.Instantiate(Engine.FindByPath("UnitSlot"));
		go.name = name;
		go.transform.SetParent(parent.transform, false);
		go.SetActive(true);
		UIUnitSlot slot = go.GetComponent<UIUnitSlot>();
		slot.slotType = UIUnitSlot.SlotType.ModuleSlot;
		// The slot cannot be reassigned and already counts as filled, so it only ever builds the
		// named module.
		slot.assignable = false;
		slot.unitAssigned = true;
		slot.UnitName = module;
		slot.UnitTagName = Tags.GameTags.Building.ToString();
		slot.resReq = crystals;
		slot.powerReq = power;
		slot.rechargeTime = 5;
	}
	#endregion

	static void Camera()
	{
		GameObject cam = Build.Obj("Main Camera");
		cam.tag = Tags.GameTags.MainCamera.ToString();
		cam.transform.position = new Vector3(0, 0, -10);
		// An orthographic size of 5 shows y from -5 to 5 around the camera, which sits at z = -10,
		// in front of objects at z = 0.
		Build.Add<Camera>(cam).orthographicSize = 5;
	}
}
