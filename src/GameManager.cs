/*
 * Central game-flow singleton that reacts to scene loads, sets up the main level, picks background
 * music for each game context and raises static events that other components subscribe to. Init
 * runs once through the init callback: it builds icon and color tables, counts boot-ups and
 * unregisters itself from the splash screen. OnLevelWasLoaded then saves data and routes to
 * per-scene setup. Pausing works through Time.timeScale, so the pause menu, store, objectives
 * panel and meteor strike all share that value. Menus and level objects come from and go back to
 * the general pool, and several PlayerPrefs keys drive the boot count and the rate prompt.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using DG.Tweening;
using ChartboostSDK;
using Soomla.Store;

/// <summary>
/// Reached through Singleton&lt;GameManager&gt;.Instance; the public fields under the editor region
/// are expected to be filled in the inspector before Init runs.
/// </summary>
public class GameManager : Singleton<GameManager>, IInitCallBack {

	#region public_fields
	public Constants constants = new Constants();
	public Tags tags = new Tags();
	public MessageParams messageParams = new MessageParams();
	public PlayerData playerData = new PlayerData();
	/// <summary>
	/// Emptied each time the main level loads, so slot entries from a previous level never carry
	/// over.
	/// </summary>
	public List<GameObject> slotsInOrder = new List<GameObject>();
	public GameObject UnitSelectMenuInstance;
    public GameObject PauseMenuObj;
    public bool isDoubleCoins;
    public bool isPremiumPack;
    /// <summary>
    /// Read from PlayerPrefs, incremented and written back in Init; the rate prompt compares
    /// against it.
    /// </summary>
    public int numberOfBootUps;
	#endregion

	#region private_fields
	/// <summary>
	/// Cached pooled store canvas; the Open methods reuse it while it is non-null, and CloseStore
	/// returns it to the pool and sets it back to null.
	/// </summary>
	GameObject store;
    string gameURL = "market://details?id=com.belsalin.pdva";

    /// <summary>
    /// Damage each meteor deals, exposed read-only through MeteorStrikeDamagePts.
    /// </summary>
    int meteorStrikeDamage = 1000;
    /// <summary>
    /// Upper limit on targeted enemies per strike; extra alive enemies are simply not hit.
    /// </summary>
    int maxMeteorsAtOnce = 10;
    /// <summary>
    /// Kept so a strike still in progress can be stopped when a new scene loads.
    /// </summary>
    Coroutine meteorStrikeCoroutine;

    string levelLostDefaultText = "Aliens invaded our Planet!";

    /// <summary>
    /// Per-GameObject cache filled by RegisterObjectData; the first registration for an object
    /// wins, and this class never removes entries.
    /// </summary>
    Dictionary<GameObject, ObjectData> BehaviourCacheDict = new Dictionary<GameObject, ObjectData>();
    #endregion

    #region Unity_Editor_Public_Fields
    public GameObject worldUICanvas;
    public GameObject gameUICanvas;
    public GameObject gameFocusPanelCanvas;

    /// <summary>
    /// Paired index by index with UpgradeIconsList in Init, so both lists must be in the same order
    /// and the icon list at least as long.
    /// </summary>
    public List<UpgradeChain.UnitUpgradeLevel> upgradeLevelRanking;
    public List<Sprite> UpgradeIconsList;
    public List<AudioClip> MainMenuPlaylist;
    public List<AudioClip> PlanetarySystemPlaylist;
    public List<AudioClip> MainLevelPlaylist;
    public List<AudioClip> CapturePlanetPlaylist;
    public List<AudioClip> MotherShipPlaylist;
    /// <summary>
    /// Overwritten in Init with the values of WeaponParameterColors, so whatever the inspector
    /// holds is discarded.
    /// </summary>
    public List<Color> paramColorsList;
    #endregion

    #region static_events
    public delegate void UpdatePower();
    public delegate void UpdateResource();
    public delegate void ResetUnitSlot();
    public delegate void PlanetarySystemLoaded(string systemName);
    public delegate void LetTheGameBegin();
    public delegate void LaneEssentialsLoaded();
    public delegate void DroppableObjectReturned();

    /// <summary>
    /// These events are static, so subscribers attach without holding an instance; each raiser
    /// below checks for null first, so having no subscribers is allowed.
    /// </summary>
    public static event UpdatePower updatePower;
    public static event UpdateResource updateResource;
    public static event ResetUnitSlot resetUnitSlot;
    public static event PlanetarySystemLoaded planetarySystemLoaded;
    public static event Action<PDVA_PlanetStageProperties> loadStageParameters;
    public static event Action loadUnitSelectMenu;
    public static event Action<List<string>, Action> assignWeaponsToSlots;
    public static event LetTheGameBegin letTheGameBegin;
    public static event Action startSpawningEnemies;
    public static event LaneEssentialsLoaded laneEssentialsLoaded;
    public static event DroppableObjectReturned droppableObjectReturned;
    public static event Action<string> levelFailed;
    public static event Action onApplicationQuit;

    #endregion
    #region _MonoBehavior 

    /// <summary>
    /// Subscriptions are paired one for one with the removals in OnDisable; a handler added here
    /// must also be removed there, or a disabled manager keeps receiving callbacks.
    /// </summary>
    void OnEnable()
    {
        SplashScreen.gameDataLoaded += HandlegameDataLoaded;
        Chartboost.didCloseRewardedVideo += HandledidCloseAd;
        Chartboost.didDisplayRewardedVideo += HandledidDisplayAd;
        Chartboost.didDisplayInterstitial += HandledidDisplayAd;
        Chartboost.didCloseInterstitial += HandledidCloseAd;
        ProgressionManager.levelUpNotification += HandlelevelUpNotification;
        LevelLoader.beforeLevelLoad += HandlebeforeLevelLoad;
        CapturePlanet.startGame += HandlestartCapturePlanetGame;
        CapturePlanet.planetCaptured += StopPuzzleMusic;
        CapturePlanet.stopGame += StopPuzzleMusic;
        CapturePlanet.timeOut += StopPuzzleMusic;
        CapturePlanet.capturePlanetOpened += HandlecapturePlanetOpened;
        CapturePlanet.capturePlanetClosed += HandlecapturePlanetClosed;
        VELTEREL_ObjectivesManager.objectivesLoaded += HandleobjectivesLoaded;
        VELTEREL_ObjectivesManager.objectiveFailed += HandleobjectiveFailed;
        EnemySpawner.motherShipSpawned += HandlemotherShipSpawned;
    }

    void OnDisable()
    {
        SplashScreen.gameDataLoaded -= HandlegameDataLoaded;
        Chartboost.didCloseRewardedVideo -= HandledidCloseAd;
        Chartboost.didDisplayRewardedVideo -= HandledidDisplayAd;
        Chartboost.didDisplayInterstitial -= HandledidDisplayAd;
        Chartboost.didCloseInterstitial -= HandledidCloseAd;
        ProgressionManager.levelUpNotification -= HandlelevelUpNotification;
        LevelLoader.beforeLevelLoad -= HandlebeforeLevelLoad;
        CapturePlanet.startGame -= HandlestartCapturePlanetGame;
        CapturePlanet.planetCaptured -= StopPuzzleMusic;
        CapturePlanet.stopGame -= StopPuzzleMusic;
        CapturePlanet.timeOut -= StopPuzzleMusic;
        CapturePlanet.capturePlanetOpened -= HandlecapturePlanetOpened;
        CapturePlanet.capturePlanetClosed -= HandlecapturePlanetClosed;
        VELTEREL_ObjectivesManager.objectivesLoaded -= HandleobjectivesLoaded;
        VELTEREL_ObjectivesManager.objectiveFailed -= HandleobjectiveFailed;
        EnemySpawner.motherShipSpawned -= HandlemotherShipSpawned;
    }

    private void HandlemotherShipSpawned(GameObject arg1, EnemySpawner arg2)
    {
        // Music is swapped inside StopMusic's completion callback, so the new playlist starts only
        // after the current track has stopped.
        Singleton<AudioManager>.Instance.StopMusic(()=> { 
            Singleton<AudioManager>.Instance.PlayPlayList(MotherShipPlaylist, 1f, true, false);
        });
    }

    private void HandleobjectiveFailed(VELTEREL_Objective obj, VELTEREL_ObjectiveTarget objTarget)
    {
        ProcessObjectiveFailed(obj,objTarget);
    }

    private void HandleobjectivesLoaded(Dictionary<VELTEREL_Objective, VELTEREL_ObjectiveTarget> objectivesDict)
    {
        ProcessObjectivesLoad(objectivesDict);
    }

    private void HandlecapturePlanetClosed()
    {
        Singleton<AudioManager>.Instance.StopMusic(()=> {
            Singleton<AudioManager>.Instance.PlayPlayList(PlanetarySystemPlaylist, 1f, true, true);
        });
    }

    private void HandlecapturePlanetOpened()
    {
        // Capture-planet opening only silences the music; the puzzle playlist starts later, when
        // its game actually starts.
        Singleton<AudioManager>.Instance.StopMusic(()=> { });
    }

    private void StopPuzzleMusic()
    {
        Singleton<AudioManager>.Instance.StopMusic(()=> { });
    }

    private void HandlestartCapturePlanetGame()
    {
        Singleton<AudioManager>.Instance.StopMusic(()=> {
            Singleton<AudioManager>.Instance.PlayPlayList(CapturePlanetPlaylist, 1f, true, false);
        });
    }

    void HandlebeforeLevelLoad(string levelName)
    {
        // Only the main level registers as a loading object; MainGameLevelWasLoaded unregisters it
        // after setup, so the two calls must stay paired.
        if(levelName.Equals(Constants.GameLevels.Scene_Main_Level.ToString()))
        {
            LevelLoader.RegisterLoadingObject(this.gameObject);
        }
    }

    private void HandlelevelUpNotification(int level)
    {
        ShowNotificationOnUpgradeUnlock(level);
    }

    private void HandledidDisplayAd(CBLocation arg0)
    {
        // Fires for both rewarded videos and interstitials, and the close handler below resumes
        // the audio in both cases.
        Singleton<AudioManager>.Instance.PauseAllAudio();
    }

    private void HandledidCloseAd(CBLocation obj)
    {
        Singleton<AudioManager>.Instance.ResumeAllAudio();
    }

    private void HandlegameDataLoaded()
    {
        RegisterUpgradeLevelUnlocks();
    }

    /// <summary>
    /// Enemies start spawning only after the begin event has gone out to every listener.
    /// </summary>
    public void StartLevel()
    {
        letTheGameBegin.Invoke();

        startSpawningEnemies.Invoke();
    }

    public void Init(Action callBack) // 1 Init callback
    {
        // Dictionary.Add throws on duplicate keys, so a repeated rank in upgradeLevelRanking or a
        // second Init call would throw here.
        for(int i=0;i<upgradeLevelRanking.Count;i++){  
                    UpgradeIconsDict.Add(upgradeLevelRanking[i],UpgradeIconsList[i]);
        }

        numberOfBootUps = PlayerPrefs.GetInt("BootUpCount", 0);
        numberOfBootUps++;
        // Each Init counts as one boot-up; the rate prompt in MainMenuLoaded depends on this
        // count.
        PlayerPrefs.SetInt("BootUpCount", numberOfBootUps);

        paramColorsList = WeaponParameterColors.Values.ToList();

        DG.Tweening.DOTween.Init();
        LeanTween.init();

        // Unregistering from the splash screen happens before the callback, so the splash screen
        // sees this singleton as finished when it continues.
        InitComplete();
        callBack();
    }

    void InitComplete()
    {
        SplashScreen.UnRegisterSingleton(this.gameObject);
    }

    #endregion
    #region  Events_Raisers

    public void DroppableObjectReturnedEvent()
    {
        if (droppableObjectReturned != null)
        {
            droppableObjectReturned.Invoke();
        }
    }

    public void ResetUnitSlotEvent()
    {
        if (resetUnitSlot != null)
        {
            resetUnitSlot.Invoke();
        }
    }

    public void UpdatePowerEvent()
    {
        if (updatePower != null)
        {
            updatePower.Invoke();
        }
    }

    public void UpdateResourceEvent()
    {
        if (updateResource != null)
        {
            updateResource.Invoke();
        }
    }

    public void LaneEssentialsLoadedEvent()
    {
        if (laneEssentialsLoaded != null)
        {
            laneEssentialsLoaded.Invoke();
        }
    }

    /// <summary>
    /// Sends the default loss text; the overload below lets callers supply their own reason, such
    /// as a failed objective.
    /// </summary>
    public void LevelFailedEvent()
    {
        if (levelFailed != null)
        {
            levelFailed(levelLostDefaultText);
        }
    }

    public void LevelFailedEvent(string endInfoText)
    {
        if (levelFailed != null)
        {
            levelFailed(endInfoText);
        }
    }

    public void StartSpawningEnemiesEvent()
    {
        if (startSpawningEnemies != null)
        {
            startSpawningEnemies();
        }
    }

    #endregion
    #region Functional


    //pause unpause game
    public void PauseGame()
    {
        // The menu is opened before time is frozen; UnPauseGame returns it to the pool and
        // restores the scale to 1.
        OpenPauseMenu();
        Time.timeScale = 0;
    }

    public void PauseGameWithoutMenu()
    {
        StartCoroutine(PauseAfterOneFrame());
    }

    /// <summary>
    /// Waiting one frame lets the current frame, including any UI just taken from the pool, run
    /// once at normal speed before Time.timeScale drops to zero.
    /// </summary>
    IEnumerator PauseAfterOneFrame()
    {
        yield return null;

        Time.timeScale = 0;
    }

    public void OpenPauseMenu(){
        PauseMenuObj = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.UI,"PauseMenu");
        PauseMenuObj.GetComponent<UIPauseMenu>().Initialize();
    }

    public void UnPauseGame()
    {
        if (PauseMenuObj != null)
        {
            Singleton<GeneralPool>.Instance.returnItemToPool(PauseMenuObj);
        }

        Time.timeScale = 1;
    }

    void ShowNotificationOnUpgradeUnlock(int xpLevel)
    {
        // Shows a notification only when the reached XP level is the unlock level of some upgrade;
        // if several levels share that value, First picks the first match.
        if(UpgradeChain.upgradeUnlocksAtXPLevelDict.Values.Contains(xpLevel)){
            UpgradeChain.UnitUpgradeLevel levelKey = UpgradeChain.upgradeUnlocksAtXPLevelDict.First(p=>p.Value == xpLevel).Key;

            // The label adds one to the enum's integer value, and the icon comes from
            // UpgradeIconsDict, so Init must have run before any level-up.
            Singleton<UISystem>.Instance.ShowGenericUINotification(UpgradeChain.notTag + ((int)levelKey+1).ToString(),
                GetIconForUpgradeLevel(levelKey).name,
                UISystem.NotificationLocation.Top);
        }
    }

    /// <summary>
    /// Upgrade level one is not registered because it is available from the start; each of the
    /// other four gets an "upg_" unlock ID at its unlock XP level.
    /// </summary>
    void RegisterUpgradeLevelUnlocks()
    {
        // register ones not available by default ( two,three,four, five)
        Singleton<ProgressionManager>.Instance.RegisterUnlock("upg_" + UpgradeChain.UnitUpgradeLevel.two.ToString(),
            "Weapon Upgrade",
        UpgradeChain.GetUnlockLevelForUpgradeLevel(UpgradeChain.UnitUpgradeLevel.two));

        Singleton<ProgressionManager>.Instance.RegisterUnlock("upg_" + UpgradeChain.UnitUpgradeLevel.three.ToString(),
            "Weapon Upgrade",
        UpgradeChain.GetUnlockLevelForUpgradeLevel(UpgradeChain.UnitUpgradeLevel.three));

        Singleton<ProgressionManager>.Instance.RegisterUnlock("upg_" + UpgradeChain.UnitUpgradeLevel.four.ToString(),
            "Weapon Upgrade",
        UpgradeChain.GetUnlockLevelForUpgradeLevel(UpgradeChain.UnitUpgradeLevel.four));

        Singleton<ProgressionManager>.Instance.RegisterUnlock("upg_" + UpgradeChain.UnitUpgradeLevel.five.ToString(),
            "Weapon Upgrade",
        UpgradeChain.GetUnlockLevelForUpgradeLevel(UpgradeChain.UnitUpgradeLevel.five));
    }

    /// <summary>
    /// Shows the weapon parameters as sliders at specified parent gameobject.
    /// </summary>
    /// <param name="parentObj">Parent object.</param>
    /// <param name="unitWeapon">Unit weapon.</param>
    public void ShowWeaponParamsAt(GameObject parentObj, UnitWeapon unitWeapon, ref List<GameObject> paramSliders)
    {
        var allParams = unitWeapon.Parameters;

        WeaponParameter currWeaponParam;

        // Looks up the bonus percentage for this weapon's current upgrade level; one bonus applies
        // to every slider shown.
        int upgradeChainAdditiveMultiplier = GameManager.Instance.GetMultiplierForUpgradeLevel
            (GameDataManager.Instance.GetUnitUpgradeLevel(unitWeapon.Name));

        // Sliders from an earlier call are returned to the pool and the caller's list is cleared,
        // so repeated calls replace the sliders rather than stacking them.
        for (int i = 0; i < paramSliders.Count; i++)
        {
            Singleton<GeneralPool>.Instance.returnItemToPool(paramSliders[i]);
        }


        paramSliders.Clear();

        for (int i = 0; i < allParams.Count; i++)
        {
            currWeaponParam = allParams[i];

            // Only parameters that are both visible and upgradable get a slider; the others are
            // skipped.
            if (currWeaponParam.isVisibleOnUI && currWeaponParam.isUpgradable)
            {
                var go = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.UI, "UIParamSlider");
                go.GetComponent<UIParamSlider>().Initialize(currWeaponParam.ID,
                    currWeaponParam.displayMin,
                    currWeaponParam.displayMax,
                    currWeaponParam.displayVal,
                    currWeaponParam.Name,
                    upgradeChainAdditiveMultiplier==0?string.Empty:
                        "+"+upgradeChainAdditiveMultiplier.ToString()+"%");
                
                go.transform.SetParent(parentObj.transform);
                // SetParent keeps the world transform by default, so the scale is reset to avoid
                // inheriting the canvas scaling.
                go.transform.localScale = Vector3.one;

                paramSliders.Add(go);
            }
        }
    }

    public void RegisterObjectData(GameObject go,ObjectData objData){
        if (!BehaviourCacheDict.ContainsKey(go))
        {
            BehaviourCacheDict.Add(go, objData);
        }
    }

    public ObjectData GetObjectDataFor(GameObject go){
        if (BehaviourCacheDict.ContainsKey(go))
        {
            return BehaviourCacheDict[go]; 
        }
        return null;
    }
    #endregion
    #region MAIN_LEVEL_LOAD

    /// <summary>
    /// Runs on every scene load: clears level objects, stops a meteor strike still running from the
    /// old scene, saves, and then dispatches by scene name.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        constants.ClearStaticLevelObjects();

        if (meteorStrikeCoroutine != null)
        {
            StopCoroutine(meteorStrikeCoroutine);
        }

        // Saving is skipped on the splash screen; any exception from Save is caught and ignored so
        // the scene dispatch below still runs.
        if (Application.loadedLevelName != Constants.GameLevels.Scene_Splash_Screen.ToString())
        {
            try
            {
                Singleton<GameDataManager>.Instance.Save();
            }catch{
                
            }
        }

        if (Application.loadedLevelName == Constants.GameLevels.Scene_Main_Menu.ToString()){
            MainMenuLoaded();
        }else if (Application.loadedLevelName == Constants.GameLevels.Scene_Planetary_System.ToString()){
            PlanetarySystemWasLoaded();
        }else if (Application.loadedLevelName == Constants.GameLevels.Scene_Main_Level.ToString()){
            MainGameLevelWasLoaded();
        }
    }

    void MainMenuLoaded(){
        Singleton<AudioManager>.Instance.PlayPlayList(MainMenuPlaylist, 1f, true, true);

        LevelLoader.Instance.isLoadComplete = true;

        // The rate prompt is considered only when the player returns to the main menu from the
        // planetary system select scene.
        if (LevelLoader.Instance.prevLevel.Equals(Constants.GameLevels.Scene_Planetary_System_Select.ToString())){
            
            int showState = PlayerPrefs.GetInt("RateGameState", 0);
            int bootCountAfterWhichShowPopUp = PlayerPrefs.GetInt("BootCountToRate", 3);

            // Example: with the default threshold of 3 and no prior choice, the prompt first
            // appears on the third boot-up or any later one.
            if (showState == 0 && numberOfBootUps >= bootCountAfterWhichShowPopUp)
            {
                ShowRateGamePopUp();
            }
        }
    }

    void MainGameLevelWasLoaded(){
        
        // Per-session state is reset before the level parameters load, so listeners of
        // loadStageParameters see a fresh session.
        slotsInOrder.Clear();
        constants.totalEnemiesForSession = 0;

        LoadMainLevelParameters();

        if (loadStageParameters != null){
            // Raised after LoadMainLevelParameters, so the lane and level objects built there
            // already exist when listeners run.
            loadStageParameters(CurrentGame.currentStageProps);
        }

        Singleton<AudioManager>.Instance.PlayPlayList(MainLevelPlaylist, 1f, true, true);

        // Pairs with the registration in HandlebeforeLevelLoad and tells the loader that this
        // manager's setup is done.
        LevelLoader.UnregisterLoadingObject(this.gameObject);
    }

    void PlanetarySystemWasLoaded()
    {
        planetarySystemLoaded(CurrentGame.currentSystemID);
        Singleton<AudioManager>.Instance.PlayPlayList(PlanetarySystemPlaylist, 1f, true, true);
    }

    void LoadMainLevelParameters()
    {
        // Stage properties depend on both the current stage and the chosen difficulty; the prefab
        // name and weapon mode below come from them.
        PDVA_PlanetStageProperties currStageProperties = Singleton<PlanetSystemDetails>.Instance.GetStageProperties(CurrentGame.currentStage.ID, CurrentGame.currentDifficultyChosen);
        // Pod counts belong to one level, so they start from empty on every main level load.
        podAvailCountForPodType.Clear();

        string bgPrefabName = currStageProperties.stagePrefabName;
        // The background prefab is pooled by the stage's prefab name, set up with the current
        // planet's name and placed at the world canvas origin at unit scale.
        GameObject bg = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.LevelElement, bgPrefabName);
        bg.GetComponent<DynamicBackground>().Initialize(CurrentGame.currentPlanet.ToString());
        bg.transform.SetParent(worldUICanvas.transform);
        bg.transform.localScale = new Vector3(1, 1, 1);
        bg.transform.localPosition = new Vector3(0, 0, 0);

        // Level objects are cleared before they are loaded again, so nothing from an earlier load
        // is kept.
        constants.ClearStaticLevelObjects();
        constants.LoadStaticLevelObjects();
        constants.InitLaneDetails();

        constants.itemSelected = false;
        constants.selectCount = 0;

        #region byC

        // Either the player picks units from the select menu, or the stage's preset weapons are
        // assigned, and the begin event is raised only after the assignment completes.
        if (!currStageProperties.isPreAssignWeapons)
        {
            if (loadUnitSelectMenu != null)
            {
                loadUnitSelectMenu();
            }
        }
        else
        {
            List<string> weaponsList = currStageProperties.preAssignedWeaponsList;

            if (assignWeaponsToSlots != null)
            {
                assignWeaponsToSlots(weaponsList,()=> { 
                    if(letTheGameBegin != null){
                        letTheGameBegin();
                    }
                });
            }
        }
        

        #endregion
    }

#endregion

	#region Pickup_Stats

    /// <summary>
    /// Available pickup count per pod type; missing types read as zero and are added on first
    /// change.
    /// </summary>
    Dictionary<GUIPodScript.PodType, int> podAvailCountForPodType = new Dictionary<GUIPodScript.PodType, int>();
    
    public void IncreasePodCountFor(GUIPodScript.PodType podType){
        if(!podAvailCountForPodType.ContainsKey(podType)){
            podAvailCountForPodType.Add(podType, 0);
        }
        podAvailCountForPodType[podType]++;
    }

    public void DecreasePodCountFor(GUIPodScript.PodType podType){
        if(!podAvailCountForPodType.ContainsKey(podType)){
            podAvailCountForPodType.Add(podType, 0);
        }
        // Counts never go below zero: a pod type at 0 that is decreased ends at 0 again.
        podAvailCountForPodType[podType]--;

        if (podAvailCountForPodType[podType] < 0)
        {
            podAvailCountForPodType[podType] = 0;
        }
    }

    public int GetPodAvailCountForPodType(GUIPodScript.PodType podType){

        if (podAvailCountForPodType.ContainsKey(podType))
        {
            return podAvailCountForPodType[podType];
        }
        return 0;
    }
    #endregion

	#region Random_Methods

	void ShowRateGamePopUp()
	{
		AndroidRateUsPopUp alert = AndroidRateUsPopUp.Create("Rate The Game", "Your feedback is important! Please take a moment and help us out. Thank you! :)", String.Empty);
		alert.ActionComplete += OnRatePopUpClosed;
	}


	/// <summary>
	/// Rating or declining sets RateGameState to 1, so the prompt never shows again; Remind pushes
	/// the threshold three boot-ups ahead, e.g. from boot-up 5 to 8.
	/// </summary>
	void OnRatePopUpClosed(AndroidDialogResult result)
	{
		switch (result)
		{
		case AndroidDialogResult.RATED:
			PlayerPrefs.SetInt("RateGameState", 1);
			AndroidNativeUtility.OpenAppRatingPage(gameURL);
			break;
		case AndroidDialogResult.REMIND:
			PlayerPrefs.SetInt("BootCountToRate", numberOfBootUps + 3);
			break;
		case AndroidDialogResult.DECLINED:
			PlayerPrefs.SetInt("RateGameState", 1);
			break;
		}
	}



	/// <summary>
	/// Always opens on the Store tab; the overloads below take the starting tab as a parameter.
	/// </summary>
	public void OpenStore()
	{
		if (store == null)
		{
			store = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.UI, "StoreCanvas");
		}
		store.GetComponent<StoreUI>().Initialize(StoreUI.StoreTabs.Store);
	}

	public void OpenStoreWithTab(StoreUI.StoreTabs defaultTab)
	{
		if (store == null)
		{
			store = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.UI, "StoreCanvas");
		}
		store.GetComponent<StoreUI>().Initialize(defaultTab);
	}

	public void OpenStoreInMainLevel(StoreUI.StoreTabs defaultTab)
	{
		OpenStoreWithTab(defaultTab);
		// Inside a level the Weapons tab is disabled, and the game is paused one frame later;
		// CloseStore unpauses.
		store.GetComponent<StoreUI>().DisableTab(StoreUI.StoreTabs.Weapons);
		PauseGameWithoutMenu();
	}

	public void OpenStore(StoreUI.StoreTabs defaultTab)
	{
		if (store == null)
		{
			store = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.UI, "StoreCanvas");
		}
		store.GetComponent<StoreUI>().Initialize(defaultTab);
	}

	/// <summary>
	/// Closing always sets the time scale back to 1, even if the store was opened without pausing.
	/// </summary>
	public void CloseStore()
	{
		if (store != null)
		{
			Singleton<GeneralPool>.Instance.returnItemToPool(store);
		}
		store = null;
		UnPauseGame();
	}

	public void OpenSettingMenu()
	{
		var settingsMenu = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.UI, "UISettings");
	}
		
	public void OpenProfileMenu(){
		var profileMenu = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.UI, "UIProfile");
	}

	public void OpenQuestsMenu(){
		var profileMenu = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.UI, "UIProfile");
		profileMenu.GetComponent<UIProfile>().OpenQuestsTab();
	}

	#endregion

    #region upgradeChains

    /// <summary>
    /// Bonus percentages per upgrade level: one 0, two 15, three 30, four 60, five 100; a level
    /// missing from this table makes the lookup throw.
    /// </summary>
    Dictionary<UpgradeChain.UnitUpgradeLevel, int> UpgradeLevelMultipliersDict = new Dictionary<UpgradeChain.UnitUpgradeLevel, int>()
    {
        {UpgradeChain.UnitUpgradeLevel.one, 0},
        {UpgradeChain.UnitUpgradeLevel.two, 15},
        {UpgradeChain.UnitUpgradeLevel.three, 30},
        {UpgradeChain.UnitUpgradeLevel.four, 60},
        {UpgradeChain.UnitUpgradeLevel.five, 100}
    };

    public int GetMultiplierForUpgradeLevel(UpgradeChain.UnitUpgradeLevel level){
        return UpgradeLevelMultipliersDict[level];
    }
    #endregion
    #region icons_sprites

    Dictionary<UpgradeChain.UnitUpgradeLevel, Sprite> UpgradeIconsDict = new Dictionary<UpgradeChain.UnitUpgradeLevel, Sprite>();

    /// <summary>
    /// Filled only in Init; a level with no paired icon throws KeyNotFoundException.
    /// </summary>
    public Sprite GetIconForUpgradeLevel(UpgradeChain.UnitUpgradeLevel level){
        return UpgradeIconsDict[level];
    }

    /// <summary>
    /// The level-one icon also serves as the empty icon.
    /// </summary>
    public Sprite GetEmptyIcon(){
        return UpgradeIconsDict[UpgradeChain.UnitUpgradeLevel.one];
    }
    #endregion
    #region quit_callbacks

    /// <summary>
    /// Objects that must finish cleanup before the app quits; QuitApplication waits until this list
    /// is empty.
    /// </summary>
    List<GameObject> onQuitListeners = new List<GameObject>();

    public void RegisterQuitListener(GameObject obj){
        // Duplicates are allowed, and Unregister removes one occurrence per call, so an object
        // registered twice must unregister twice.
        onQuitListeners.Add(obj);
    }

    public void UnregisterQuitListener(GameObject obj){
        if(onQuitListeners.Contains(obj)){
            onQuitListeners.Remove(obj);
        }
    }

    #endregion
    #region Weapon_Param_Colors

    /// <summary>
    /// Display colors keyed by weapon parameter ID; GetWeaponParameterColor returns grey for any
    /// other ID.
    /// </summary>
    Dictionary<string, Color> WeaponParameterColors = new Dictionary<string, Color>()
    {
        {"health",Color.cyan},
        {"damage",new Color32(0xFF,0x56,0x56,0xFF)},
        {"range",new Color32(0xdd,0x44,0xff,0xFF)},
        {"rate_of_fire",new Color32(0x07,0xd4,0x00,0xFF)},
        {"life_time",new Color32(0xFF, 0xE0, 0x5c, 0xFF)}
    };

    public Color GetWeaponParameterColor(string paramID){

        if (WeaponParameterColors.ContainsKey(paramID))
        {
            return WeaponParameterColors[paramID];
        }
        return Color.grey;
    }

    #endregion
    #region app_closing_control

    /// <summary>
    /// Raises onApplicationQuit and then waits for quit listeners; Application.Quit runs only after
    /// every registered listener has unregistered.
    /// </summary>
    public void QuitApplication()
    {
        // disconnect from Google Play
        GooglePlayConnection.Instance.Disconnect();

        // raise an application quit event, so listeners can perform destroy and clear gameobjects
        if(onApplicationQuit != null){
            onApplicationQuit();
        }

        // wait until all onQuitListeners perform their destruction and cleanup
        StartCoroutine(WaitForQuitListenersAndQuit());
    }

    IEnumerator WaitForQuitListenersAndQuit(){
        // Polls once per frame; a listener that never unregisters keeps the app from quitting.
        while(onQuitListeners.Count > 0){
            yield return null;
        }

        Application.Quit();
    }

    #endregion
    #region Meteor_Strike

    public int MeteorStrikeDamagePts{
        get{ return meteorStrikeDamage; }
    }

    public void CallMeteorStrike(Action<bool> isSuccessCallback)
    { 

        // Tutorial stages strike for free; elsewhere one meteor strike item is needed, and it is
        // taken from the inventory before the strike starts.
        if (!CurrentGame.currentStage.isTutorial)
        {
            if (ResourceManager.Instance.GetVirtualGoodBalance(Soomla.Store.norlavia.StoreAssets.METEOR_STRIKE_ID) <= 0)
            {
                // With no items, the caller gets false and the store opens on the power-ups tab
                // with the game paused, so nothing is struck.
                isSuccessCallback(false);
                OpenStoreInMainLevel(StoreUI.StoreTabs.PowerUps);
                return;
            }
            else
            {
                StoreInventory.TakeItem(Soomla.Store.norlavia.StoreAssets.METEOR_STRIKE_ID, 1);
            }
        }
        List<GameObject> enemies = new List<GameObject>(SpawnManager.GetAllAliveEnemies());

        // Example: with 14 alive enemies, RemoveRange(10, 4) keeps the first 10 and drops the
        // other 4.
        if (enemies.Count > maxMeteorsAtOnce)
        {
            enemies.RemoveRange(maxMeteorsAtOnce, enemies.Count - maxMeteorsAtOnce);
        }

        Singleton<UISystem>.Instance.ShowGenericUINotification("Warning Meteor Strike!", 2f, UISystem.NotificationLocation.Top);

        Singleton<AudioManager>.Instance.PlayAudioClip("meteor_strike", 1f, false, false, LeanTweenType.linear);
        meteorStrikeCoroutine = StartCoroutine(StrikeMeteors(enemies));
        Singleton<GameStatistics>.Instance.LogIncreasingStat("STAT_METEOR_STRIKES_CALLED", 1);

        // Success is reported as soon as the strike is scheduled; the meteors land later in the
        // coroutine.
        isSuccessCallback(true);
    }

    /// <summary>
    /// The waits use scaled time, so pausing also delays the strike; enemies are hit from the end
    /// of the list to the start, with 0.05 to 0.3 seconds between meteors.
    /// </summary>
    IEnumerator StrikeMeteors(List<GameObject> enemies){
        yield return new WaitForSeconds(1);

        for (int i = enemies.Count - 1; i >= 0; i--)
        {
            GameObject meteor = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.Ammo, "Meteor");
            meteor.GetComponent<Meteor>().Strike(enemies[i], MeteorStrikeDamagePts);

            yield return new WaitForSeconds(UnityEngine.Random.Range(0.05f, 0.3f));
        }

        // Cleared when the strike finishes, so OnLevelWasLoaded does not try to stop a coroutine
        // that has already ended.
        meteorStrikeCoroutine = null;
    }
    #endregion
    #region objectives

    void ProcessObjectivesLoad(Dictionary<VELTEREL_Objective,VELTEREL_ObjectiveTarget> objectivesDict){

        // With no objectives the panel is not shown and the game is not paused.
        if(objectivesDict.Count > 0){

            List<string> objectiveStrs = new List<string>();

            foreach (var item in objectivesDict)
            {
                // Each objective's display string is a format string filled with the target's
                // maximum value, e.g. "Kill {0} enemies" with 20 gives "Kill 20 enemies".
                string displayStr = string.Format(item.Key.displayString,item.Value.maxVal);
                objectiveStrs.Add(displayStr);
            }

            var genericInfoObj = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.UI, "UIGenericInfo");
            // The panel's close callback unpauses the game, and the pause itself starts a frame
            // later.
            genericInfoObj.GetComponent<UIGenericInfo>().Initialize("Stage Objectives",objectiveStrs,()=>{ UnPauseGame(); });

            PauseGameWithoutMenu();
        }
    }

    void ProcessObjectiveFailed(VELTEREL_Objective objective, VELTEREL_ObjectiveTarget target)
    {
        // A failed objective ends the level through the same event as any other loss, with the
        // objective text as the reason.
        LevelFailedEvent("Stage Objective: "+ string.Format(objective.displayString,target.maxVal) + " - Failed!");
    }

    #endregion
}
