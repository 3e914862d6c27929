/*
 * Gathers public wrapper methods, most of which hand a single call to a singleton manager: scene
 * loads, store and menus, XP, pause, audio, Google Play services, ads, Twitter, info panels and
 * developer settings. Two static events tell quest listeners that a UI object closed or that the
 * quests menu was opened. The fast-tracking methods pick the next scene from the last completed
 * stage ID, and write system, planet, stage and stage properties into CurrentGame before loading.
 * The developer commands change, in place, the first stage properties of the stage looked up as
 * "test101".
 */
using UnityEngine;
using System.Collections.Generic;

public class GeneralHelperMethods : MonoBehaviour {

    //Events Relating Quests
    //--------------------------------------------------------
    public static event System.Action<GameObject> closedUIObject;

    /// <summary>
    /// Raised by OpenQuestsMenu right after the profile menu opens.
    /// </summary>
    public static event System.Action openQuestsMenu;

    //--------------------------------------------------------

    #region GlobalMethods

    public void ReturnObjectToPool(GameObject obj)
    {
        Singleton<GeneralPool>.Instance.returnItemToPool(obj);
    }

    public void LoadMainMenu()
    {
        LoadLevel(Constants.GameLevels.Scene_Main_Menu);
    }

    public void LoadPlanetarySystemSelect()
    {
        LoadLevel(Constants.GameLevels.Scene_Planetary_System_Select);
    }

    public void LoadPlanetarySystem()
    {
        LoadLevel(Constants.GameLevels.Scene_Planetary_System);
    }

    public void LoadMainLevel()
    {
        LoadLevel(Constants.GameLevels.Scene_Main_Level);
    }

    /// <summary>
    /// Every scene load in this class goes through LevelLoader with true as its second argument.
    /// </summary>
    public void LoadLevel(Constants.GameLevels level)
    {
        Singleton<LevelLoader>.Instance.LoadLevel(level, true);
    }

    public void QuitApplication()
    {
        Singleton<GameManager>.Instance.QuitApplication();
    }

    public void OpenInAppStore()
    {
        Singleton<GameManager>.Instance.OpenStore();
    }

    /// <summary>
    /// The caller passes a plain int that must match a StoreTabs value; the cast itself accepts any
    /// int.
    /// </summary>
    public void OpenInAppStoreWithTab(int storeTabEnumVal)
    {
        StoreUI.StoreTabs storeTab = (StoreUI.StoreTabs)storeTabEnumVal;

        Singleton<GameManager>.Instance.OpenStoreWithTab(storeTab);
    }

    public void OpenSettingsMenu()
    {
        Singleton<GameManager>.Instance.OpenSettingMenu();
    }

    public void OpenProfileMenu()
    {
        Singleton<GameManager>.Instance.OpenProfileMenu();
    }

    public void OpenInAppStoreInMainLevel()
    {
        Singleton<GameManager>.Instance.OpenStoreInMainLevel(StoreUI.StoreTabs.Store);
    }

    /// <summary>
    /// DontDestroyOnLoad keeps this GameObject alive across scene loads.
    /// </summary>
    public void MakePersistentObject()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void GiveXP(int xp)
    {
        Singleton<ProgressionManager>.Instance.GiveXP(xp);
    }

    public void TakeXP(int xp)
    {
        Singleton<ProgressionManager>.Instance.TakeXP(xp);
    }

    public void PauseGame()
    {
        Singleton<GameManager>.Instance.PauseGame();
    }

    public void UnPauseGame()
    {
        Singleton<GameManager>.Instance.UnPauseGame();
    }

    /// <summary>
    /// A restart is a fresh load of the main level scene, using whatever is currently in
    /// CurrentGame.
    /// </summary>
    public void RestartLevel()
    {
        LoadMainLevel();
    }

    public void PlayAudioClip(string clipName)
    {
        Singleton<AudioManager>.Instance.PlayAudioClip(clipName);
    }
    #endregion

    #region GooglePlayMethods

    /// <summary>
    /// Sign-in, disconnect and status checks go through one manager singleton, while the
    /// achievement and leaderboard screens use GooglePlayManager directly.
    /// </summary>
    public void LoginToGPlay()
    {
        Singleton<VELTEREL_GPlayServicesManager>.Instance.SignInAttempt();
    }

    public void DisconnectWithClearDefaults()
    {
        Singleton<VELTEREL_GPlayServicesManager>.Instance.DisconnectWithDefaults();
    }

    public void CheckConnectionStatus()
    {
        Singleton<VELTEREL_GPlayServicesManager>.Instance.CheckConStatus();
    }

    public void OpenAchievementUI()
    {
        SA_Singleton<GooglePlayManager>.Instance.ShowAchievementsUI();
    }

    public void OpenLeaderBoardsUI()
    {
        SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardsUI();
    }

    /// <summary>
    /// Resets achievements both on the platform and in the game's own achievements manager.
    /// </summary>
    public void ResetAchievements()
    {
        SA_Singleton<GooglePlayManager>.Instance.ResetAllAchievements();
        Singleton<VELTEREL_AchievementsManager>.Instance.ResetAllAchievements();
    }

    public void LoadCloudSaveUI()
    {
        Singleton<VELTEREL_CloudSaveManager>.Instance.OpenCustomCloudSaveUI();
    }

    public void OpenGoogleCloudSaveUI()
    {
        Singleton<VELTEREL_CloudSaveManager>.Instance.OpenCloudSaveUI();
    }

    public void ShowQuests()
    {
        SA_Singleton<GooglePlayQuests>.Instance.ShowQuests();
    }
    #endregion

    #region AdMethods

    public void ShowAd()
    {
        Singleton<VELTEREL_AdManager>.Instance.ShowInterstitialAd();
    }

    /// <summary>
    /// The toast is shown with 5 passed as its duration argument.
    /// </summary>
    public void ShowToastMessage(string msg)
    {
        
        SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification(msg, 5);
    }

    #endregion

    #region TwitterMethods

    public void ConnectToTwitter()
    {
        Singleton<VELTEREL_TwitterManager>.Instance.Connect();
    }

    public void PostTweet(string message)
    {
        Singleton<VELTEREL_TwitterManager>.Instance.PostTweet(message);
    }
    #endregion

    #region InGameMethods
    /// <summary>
    /// The amount is handed to the rewarded video menu taken from the pool; no coins are given
    /// here.
    /// </summary>
    public void GetFreeCoins(int amount)
    {
        GameObject newUI = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.UI, "RewardedVideoMenu");
        newUI.GetComponent<UIRewardedVideo>().Initialize(amount);
    }

    /// <summary>
    /// The tutorial panel comes from the pool, and the game is then paused without the usual pause
    /// menu.
    /// </summary>
    public void ShowMainLevelTutorial()
    {
        Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.UI, "MainGameTutorialInfo");
        Singleton<GameManager>.Instance.PauseGameWithoutMenu();
    }

    public void ShowNotification(string message)
    {
        Singleton<UISystem>.Instance.ShowGenericUINotification(message,UISystem.NotificationLocation.Top);
    }

    /// <summary>
    /// The panel is taken from the pool before the lookup, so when GetInfo returns null it appears
    /// without new text. A dictionary that lacks a "Heading" or "Info" key makes the indexer throw
    /// KeyNotFoundException.
    /// </summary>
    public void ShowInfoFor(string id)
    {
        GameObject UIObj = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.UI, "UIGenericInfo");

        Dictionary<string, string> debriefing = Singleton<UniverseInfo>.Instance.GetInfo(id);

        if (debriefing != null)
        {
            UIObj.GetComponent<UIGenericInfo>().Initialize(debriefing["Heading"], debriefing["Info"]);
        }

    }

    public void ShowCurrentPSystemInfo()
    {
        GameObject UIObj = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.UI, "UIGenericInfo");

        // Looked up by the current system ID in CurrentGame.
        Dictionary<string, string> debriefing = Singleton<UniverseInfo>.Instance.GetInfo(CurrentGame.currentSystemID);

        if (debriefing != null)
        {
            UIObj.GetComponent<UIGenericInfo>().Initialize(debriefing["Heading"], debriefing["Info"]);
        }
    }

    public void ShowCurrentPlanetInfo()
    {
        GameObject UIObj = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.UI, "UIGenericInfo");

        // The planet enum's number indexes PlanetTagValues to get the lookup ID; a planet whose
        // value is 2, for example, reads element 2.
        Dictionary<string, string> debriefing = Singleton<UniverseInfo>.Instance.GetInfo(MyUniverse.PlanetTagValues[(int)CurrentGame.currentPlanet]);

        if (debriefing != null)
        {
            UIObj.GetComponent<UIGenericInfo>().Initialize(debriefing["Heading"], debriefing["Info"]);
        }
    }

    public void OpenCapturePlanetMiniGame()
    {
        GameObject uiObj = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.UI, "UICapturePlanet");

        //this planet object shouldnt be null(since we used a button placed on a planet to trigger this)
        PDVA_Planet currentPlanet = Singleton<PlanetSystemDetails>.Instance.GetCurrentSelectedPlanet();

        if (currentPlanet != null)
        {
            // The capture mini-game is set up with the difficulty code of the planet currently
            // selected; when none is selected the panel stays as pooled.
            uiObj.GetComponent<CapturePlanet>().Initialize(currentPlanet.captureDifficultyCode);
        }      
    }

    public void OpenQuestsMenu()
    {
        // The profile menu is opened first and openQuestsMenu is raised only after it.
        Singleton<GameManager>.Instance.OpenProfileMenu();

        if (openQuestsMenu != null)
        {
            openQuestsMenu();
        }
    }

    public void SendClosedUIObjectEvent(GameObject obj)
    {
        if (closedUIObject != null)
        {
            closedUIObject(obj);
        }
    }


    #endregion

    #region MiscMethods

    /// <summary>
    /// Application.OpenURL hands the address to the operating system, which handles it outside the
    /// game.
    /// </summary>
    public void OpenFBPage()
    {
        Application.OpenURL("https://social.example/studio/facebook");
    }

    public void OpenTwitterPage()
    {
        Application.OpenURL("https://social.example/studio/twitter");
    }

    public void OpenGooglePlusPage()
    {
        Application.OpenURL("https://social.example/studio/googleplus");
    }


    public void ShowCredits()
    {
        // The credits come from the same info lookup under the ID "Credits", and need both the
        // Heading and Info keys.
        Dictionary<string, string> debriefing = Singleton<UniverseInfo>.Instance.GetInfo("Credits");

        Singleton<UISystem>.Instance.ShowUIInfoMenu(debriefing["Heading"], debriefing["Info"]);
    }

    #endregion

    #region FastTracking

    /// <summary>
    /// Finds the planetary system of the last completed stage and opens the system scene on it;
    /// when no system matches, the system select scene is loaded instead.
    /// </summary>
    public void PromptToContinueInLastSystemPlayed()
    {
        PDVA_PlanetarySystem lastPlayedSystem = Singleton<PlanetSystemDetails>.Instance.GetPlanetarySystemForStageID(Singleton<GameDataManager>.Instance.GetLastCompletedStageID());

        if (lastPlayedSystem != null)
        {
            CurrentGame.currentSystemID = lastPlayedSystem.ID;   
            Singleton<LevelLoader>.Instance.LoadLevel(Constants.GameLevels.Scene_Planetary_System, true);
        }
        else
        {
            Singleton<LevelLoader>.Instance.LoadLevel(Constants.GameLevels.Scene_Planetary_System_Select, true);
        }

       
    }

    public void LoadNextAvailable()
    {
        // A session value of "none" sends the player to the last system played rather than to a
        // next stage.
        if (Singleton<GameDataManager>.Instance.SessionLastCompletedStageID.Equals("none"))
        {
            PromptToContinueInLastSystemPlayed();
        }
        else
        {
            PDVA_PlanetStage nextStage = Singleton<PlanetSystemDetails>.Instance.GetNextStage(Singleton<GameDataManager>.Instance.GetLastCompletedStageID());
            
            //next stage available in same planetary system
            if (nextStage != null)
            {
                CurrentGame.currentSystemID = Singleton<PlanetSystemDetails>.Instance.GetPlanetarySystemForStageID(nextStage.ID).ID;

                // IndexOf finds the planet ID's position in PlanetTagValues and the cast turns
                // that position into a Planets value, so the array order has to follow the enum.
                // When the ID is missing, IndexOf gives -1.
                CurrentGame.currentPlanet = (MyUniverse.Planets)System.Array.IndexOf(MyUniverse.PlanetTagValues,nextStage.planetID);
                CurrentGame.currentStage = nextStage;

                //choose normal stageProps
                CurrentGame.currentStageProps = nextStage.stageProperties.Find(s => s.difficulty == DifficultyLevel.name.Normal);

                // Tutorial stages load the main level straight away; other stages open a play menu
                // set up with that stage.
                if (nextStage.isTutorial)
                {
                    Singleton<LevelLoader>.Instance.LoadLevel(Constants.GameLevels.Scene_Main_Level, true);
                }
                else
                {
                    GameObject menu = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.UI, "PlanetPlayMenu");

                    menu.GetComponent<PlanetPlayMenu>().Initialize(nextStage);
                }
                
            }
            else//next stage available in new planetary system
            {
                //this was the last stage in this Galaxy
                PDVA_PlanetarySystem lastPlayedSystem = Singleton<PlanetSystemDetails>.Instance.GetPlanetarySystemForStageID(Singleton<GameDataManager>.Instance.GetLastCompletedStageID());

                // With no next stage in the same system, the player goes to the last system if it
                // still has uncaptured planets or new stages; otherwise the system select screen
                // is shown.
                if(lastPlayedSystem!=null){

                    //check if there are any uncaptured planets in this system
                    bool uncapturedPlanetsPresent = Singleton<PlanetSystemDetails>.Instance.AreThereUncapturedPlanetsInPlanetarySystem(lastPlayedSystem);

                    if (uncapturedPlanetsPresent)
                    {
                        //prompt to play the uncaptured planets in the last system played
                        CurrentGame.currentSystemID = lastPlayedSystem.ID;                      
                        Singleton<LevelLoader>.Instance.LoadLevel(Constants.GameLevels.Scene_Planetary_System, true);
                    }
                    else//check if there are any stage extensions 
                    {
                        bool newStagesAvailable = Singleton<PlanetSystemDetails>.Instance.AreThereNewStagesAvailableInPlanetarySystem(lastPlayedSystem);
                        //there is stage extension available , prompt the player to these stages
                        if (newStagesAvailable)
                        {
                            CurrentGame.currentSystemID = lastPlayedSystem.ID;
                            Singleton<LevelLoader>.Instance.LoadLevel(Constants.GameLevels.Scene_Planetary_System, true);
                        }
                        else//there is no more stages available,send the player to the galaxies-last captured|first uncaptured galaxy
                        {
                            // Points the select screen at the system after the last one played: a
                            // last system at index 2 sets the prompt to 3.
                            CurrentGame.psystemSelectPrompt = Singleton<PlanetSystemDetails>.Instance.GetPlanetarySystemIndex(lastPlayedSystem) + 1;
                            Singleton<LevelLoader>.Instance.LoadLevel(Constants.GameLevels.Scene_Planetary_System_Select, true);
                        }
                            
                    }
                    
                }
                else//prompt to the first stage in next galaxy to continue --the player will not see this as Fast Tracking UI will only be activated when atleast the first stage in any galaxy is cleared
                {
                    Singleton<LevelLoader>.Instance.LoadLevel(Constants.GameLevels.Scene_Planetary_System_Select, true);
                }
                
            }
        }
        
    }



    #endregion


    #region DeveloperCommands

    public void SetCurrentPlanet(string planetName)
    {
        // Parsing ignores case, so "eudora" and "Eudora" give the same planet; a name that matches
        // no planet throws ArgumentException.
        CurrentGame.currentPlanet = (MyUniverse.Planets)System.Enum.Parse(typeof(MyUniverse.Planets), planetName, true);
    }

    public void SetCurrentEnemyBatch(string enemyBatch)
    {
        // Writes straight into the first stage properties of "test101", so the change lasts for as
        // long as that stage object does.
        PDVA_PlanetStage testStage = Singleton<PlanetSystemDetails>.Instance.GetPlanetStage("test101");
        testStage.stageProperties[0].EnemyBatchID = enemyBatch;
    }

    public void SetMothershipID(string msid)
    {
        PDVA_PlanetStage testStage = Singleton<PlanetSystemDetails>.Instance.GetPlanetStage("test101");
        testStage.stageProperties[0].motherShipID = msid;
    }

    public void SetStagePrefab(string prefabName)
    {
        PDVA_PlanetStage testStage = Singleton<PlanetSystemDetails>.Instance.GetPlanetStage("test101");
        testStage.stageProperties[0].stagePrefabName = prefabName;
    }

    public void GiveVirtualItem(string itemid)
    {
        Singleton<ResourceManager>.Instance.GiveVirtualItem(itemid);
    }

    public void OpenTestAccess()
    {
        Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.UI, "TempTestAccess");
    }

    /// <summary>
    /// "1" sets the flag and any other integer clears it; text that is not an integer makes
    /// int.Parse throw FormatException.
    /// </summary>
    public void SetMWFU(string val)
    {
        PDVA_PlanetStage testStage = Singleton<PlanetSystemDetails>.Instance.GetPlanetStage("test101");
        int boolVal = int.Parse(val);

        bool set = (boolVal == 1) ? true : false;

        testStage.stageProperties[0].MWFU = set;
    }

    /// <summary>
    /// float.Parse uses the current culture, so whether "1.5" or "1,5" is accepted depends on the
    /// device's settings.
    /// </summary>
    public void SetECFB(string val)
    {
        PDVA_PlanetStage testStage = Singleton<PlanetSystemDetails>.Instance.GetPlanetStage("test101");
        testStage.stageProperties[0].EnemyCountFactorB = float.Parse(val);
    }

    public void SetELFB(string val)
    {
        PDVA_PlanetStage testStage = Singleton<PlanetSystemDetails>.Instance.GetPlanetStage("test101");
        testStage.stageProperties[0].EnemyLevelFactorB = float.Parse(val);
    }

    /// <summary>
    /// Fills in system, planet, stage and its Normal-difficulty properties, then copies that
    /// difficulty into the chosen difficulty before loading the main level.
    /// </summary>
    public void LoadTestLevel()
    {
        CurrentGame.currentSystemID = "Alpha-R24";
        CurrentGame.currentPlanet = MyUniverse.Planets.Eudora;
        CurrentGame.currentStage = Singleton<PlanetSystemDetails>.Instance.GetPlanetStage("EudoraS1",0);

        //choose normal stageProps
        CurrentGame.currentStageProps = CurrentGame.currentStage.stageProperties.Find(s => s.difficulty == DifficultyLevel.name.Normal);
        CurrentGame.currentDifficultyChosen = CurrentGame.currentStageProps.difficulty;

        LoadMainLevel();
    }

    #endregion

}
