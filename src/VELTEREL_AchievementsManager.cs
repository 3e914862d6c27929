/*
 * Tracks a fixed set of achievements, each tied to one game statistic and a threshold, and asks
 * Google Play to unlock them when a statistic crosses its threshold. Init builds the achievements
 * in code and then overlays any saved copies from GameDataManager. After that, every stat update
 * is routed through a stat-ID index to the matching achievements, and the result is saved.
 * Unlocking here only sends a request. The local IsAchieved flag changes when Google Play reports
 * the result back through ActionAchievementUpdated, or when ResetAllAchievements clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SA.Common.Models;

public class VELTEREL_AchievementsManager : Singleton<VELTEREL_AchievementsManager>,IInitCallBack {
    /// <summary>
    /// Maps a stat ID to every achievement that watches it, since one stat can feed several
    /// achievements; for example, STAT_PLANET_SCAN_COUNT holds three. The list objects are the same
    /// instances stored in achievementDetailsDict.
    /// </summary>
    Dictionary<string, List<VELTEREL_Achievement>> achievementsDictionary = new Dictionary<string, List<VELTEREL_Achievement>>();
    /// <summary>
    /// Maps an achievement ID to its object. It shares those instances with achievementsDictionary,
    /// so a status change made through one dictionary is seen through the other. This is also the
    /// whole set that gets saved.
    /// </summary>
    Dictionary<string, VELTEREL_Achievement> achievementDetailsDict = new Dictionary<string, VELTEREL_Achievement>();

    #region Init methods.
    /// <summary>
    /// Subscriptions start on enable, which may come before Init has filled the dictionaries. A
    /// stat update in that window matches no achievement.
    /// </summary>
    void OnEnable(){
        GameStatistics.gameStatUpdated += HandlegameStatUpdated;
        GooglePlayManager.ActionAchievementUpdated += HandleActionAchievementUpdated;
        GameDataManager.gameSaveUpdated += HandlegameSaveUpdated;
    }

    void OnDisable(){
        GameStatistics.gameStatUpdated -= HandlegameStatUpdated;
        GooglePlayManager.ActionAchievementUpdated -= HandleActionAchievementUpdated;
        GameDataManager.gameSaveUpdated -= HandlegameSaveUpdated;
    }

    /// <summary>
    /// A newly loaded save replaces the local details of each defined achievement, and the merged
    /// set is then written back.
    /// </summary>
    void HandlegameSaveUpdated (){
        LoadAchievementDetailsFromSaveData();
    }

    /// <summary>
    /// IsAchieved is set here from the platform's result. A failed result sets it to false. IDs
    /// that were never defined are ignored.
    /// </summary>
    void HandleActionAchievementUpdated (GP_AchievementResult result){
        if(achievementDetailsDict.ContainsKey(result.achievementId)){
            achievementDetailsDict[result.achievementId].SetAchievementStatus(result.isSuccess);
        }
    }

    /// <summary>
    /// Checks run before the save. Checking only sends unlock requests, so the save stores the
    /// flags as they are at this point.
    /// </summary>
    void HandlegameStatUpdated (string statID,GameStat stat, int amountAdded){
        CheckAchievements(statID,stat,amountAdded);
        SaveAchievements();
    }

    /// <summary>
    /// DefineAchievements must run before LoadAchievementDetailsFromSaveData, because loading only
    /// updates IDs that are already defined. Saved entries for any other ID are dropped. The
    /// callback runs synchronously before Init returns.
    /// </summary>
    public void Init(Action callBack){
		DefineAchievements();
        LoadAchievementDetailsFromSaveData();
        InitComplete();
        callBack();
	}

    /// <summary>
    /// Clears the local flags and saves them; no reset is sent to the platform.
    /// </summary>
    public void ResetAllAchievements(){
        foreach(KeyValuePair<string, VELTEREL_Achievement> entry in achievementDetailsDict) {
            entry.Value.SetAchievementStatus(false);
        }
        SaveAchievements();
    }

    void InitComplete(){
        SplashScreen.UnRegisterSingleton(this.gameObject);
    }

    /// <summary>
    /// GT unlocks when the stat is strictly greater than the count. With 9, the achievement unlocks
    /// at a stat of 10; with 0, it unlocks at 1. The LT entry with 10 unlocks while
    /// STAT_BEST_CAPTURE_PLANET_TIME is below 10. Every achievement ID here must be unique, because
    /// CreateAchievement adds it to a Dictionary.
    /// </summary>
    void DefineAchievements(){

        CreateAchievement(
            "YOUR_ACHIEVEMENT_ID_MISSION_POSSIBLE",
            "STAT_HARD_WIN_COUNT",
            9,
            VELTEREL_Achievement.UnlockCriteria.GT,
            VELTEREL_Achievement.AchievementType.Normal);

        CreateAchievement(
            "YOUR_ACHIEVEMENT_ID_HERO_OF_THE_HOUR",
            "STAT_HARD_WIN_COUNT",
            24,
            VELTEREL_Achievement.UnlockCriteria.GT,
            VELTEREL_Achievement.AchievementType.Normal);

        CreateAchievement(
            "YOUR_ACHIEVEMENT_ID_THRILL_SEEKER",
            "STAT_INSANE_WIN_COUNT",
            9,
            VELTEREL_Achievement.UnlockCriteria.GT,
            VELTEREL_Achievement.AchievementType.Normal);

        CreateAchievement(
            "YOUR_ACHIEVEMENT_ID_SENSATION_JUNKIE",
            "STAT_INSANE_WIN_COUNT",
            24,
            VELTEREL_Achievement.UnlockCriteria.GT,
            VELTEREL_Achievement.AchievementType.Normal);

        CreateAchievement(
            "YOUR_ACHIEVEMENT_ID_PLANET_SEEKER",
            "STAT_PLANET_SCAN_COUNT",
            0,
            VELTEREL_Achievement.UnlockCriteria.GT,
            VELTEREL_Achievement.AchievementType.Normal);

        CreateAchievement(
            "YOUR_ACHIEVEMENT_ID_STAR_TREKKER",
            "STAT_PLANET_SCAN_COUNT",
            19,
            VELTEREL_Achievement.UnlockCriteria.GT,
            VELTEREL_Achievement.AchievementType.Normal);

        CreateAchievement(
            "YOUR_ACHIEVEMENT_ID_GALLACTIC_VOYAGER",
            "STAT_PLANET_SCAN_COUNT",
            49,
            VELTEREL_Achievement.UnlockCriteria.GT,
            VELTEREL_Achievement.AchievementType.Normal);

        CreateAchievement(
            "YOUR_ACHIEVEMENT_ID_SCAVENGER",
            "STAT_TOTAL_GATHERED_WITH_SCANS",
            8999,
            VELTEREL_Achievement.UnlockCriteria.GT,
            VELTEREL_Achievement.AchievementType.Normal);

        CreateAchievement(
            "YOUR_ACHIEVEMENT_ID_GOOD_SAMARITAN",
            "STAT_COINS_COLLECTED",
            99999,
            VELTEREL_Achievement.UnlockCriteria.GT,
            VELTEREL_Achievement.AchievementType.Normal);

        CreateAchievement(
            "YOUR_ACHIEVEMENT_ID_GREEN_THUMB",
            "STAT_METEOR_STRIKES_CALLED",
            0,
            VELTEREL_Achievement.UnlockCriteria.GT,
            VELTEREL_Achievement.AchievementType.Normal);

        CreateAchievement(
            "YOUR_ACHIEVEMENT_ID_ROCK_STAR",
            "STAT_METEOR_STRIKES_CALLED",
            9,
            VELTEREL_Achievement.UnlockCriteria.GT,
            VELTEREL_Achievement.AchievementType.Normal);

        CreateAchievement(
            "YOUR_ACHIEVEMENT_ID_METEOR_MANIAC",
            "STAT_METEOR_STRIKES_CALLED",
            24,
            VELTEREL_Achievement.UnlockCriteria.GT,
            VELTEREL_Achievement.AchievementType.Normal);

        CreateAchievement(
            "YOUR_ACHIEVEMENT_ID_GALACTICON_TRAINEE",
            "STAT_PLANETS_CAPTURED",
            0,
            VELTEREL_Achievement.UnlockCriteria.GT,
            VELTEREL_Achievement.AchievementType.Normal);

        CreateAchievement(
            "YOUR_ACHIEVEMENT_ID_GALACTICON_APPRENTICE",
            "STAT_PLANETS_CAPTURED",
            9,
            VELTEREL_Achievement.UnlockCriteria.GT,
            VELTEREL_Achievement.AchievementType.Normal);

        CreateAchievement(
            "YOUR_ACHIEVEMENT_ID_GALACTICON_COLLECTOR",
            "STAT_PLANETS_CAPTURED",
            14,
            VELTEREL_Achievement.UnlockCriteria.GT,
            VELTEREL_Achievement.AchievementType.Normal);

        CreateAchievement(
            "YOUR_ACHIEVEMENT_ID_GALACTICON_SPEEDSTER",
            "STAT_BEST_CAPTURE_PLANET_TIME",
            10,
            VELTEREL_Achievement.UnlockCriteria.LT,
            VELTEREL_Achievement.AchievementType.Normal);

        CreateAchievement(
            "YOUR_ACHIEVEMENT_ID_I_MADE_IT_HERE",
            "STAT_CAPTURE_PLANET_NEREUS",
            0,
            VELTEREL_Achievement.UnlockCriteria.GT,
            VELTEREL_Achievement.AchievementType.Normal);

        CreateAchievement(
            "YOUR_ACHIEVEMENT_ID_LEVEL_1",
            "STAT_WEAPON_UPGRADE_COUNT",
            0,
            VELTEREL_Achievement.UnlockCriteria.GT,
            VELTEREL_Achievement.AchievementType.Normal);

        CreateAchievement(
            "YOUR_ACHIEVEMENT_ID_LEVEL_2",
            "STAT_WEAPON_UPGRADE_COUNT",
            14,
            VELTEREL_Achievement.UnlockCriteria.GT,
            VELTEREL_Achievement.AchievementType.Normal);

        CreateAchievement(
            "YOUR_ACHIEVEMENT_ID_LEVEL_3",
            "STAT_WEAPON_UPGRADE_COUNT",
            29,
            VELTEREL_Achievement.UnlockCriteria.GT,
            VELTEREL_Achievement.AchievementType.Normal);

        CreateAchievement(
            "YOUR_ACHIEVEMENT_ID_GALACTICON_MAXIMUS",
            "STAT_WEAPON_UPGRADE_MAX_COUNT",
            0,
            VELTEREL_Achievement.UnlockCriteria.GT,
            VELTEREL_Achievement.AchievementType.Normal);

        CreateAchievement(
            "YOUR_ACHIEVEMENT_ID_LEVEL_30",
            "STAT_HIGHEST_XP_LEVEL",
            9,
            VELTEREL_Achievement.UnlockCriteria.GT,
            VELTEREL_Achievement.AchievementType.Normal);

        CreateAchievement(
            "YOUR_ACHIEVEMENT_ID_LEVEL_50",
            "STAT_HIGHEST_XP_LEVEL",
            14,
            VELTEREL_Achievement.UnlockCriteria.GT,
            VELTEREL_Achievement.AchievementType.Normal);

        CreateAchievement(
            "YOUR_ACHIEVEMENT_ID_LEVEL_CAP",
            "STAT_HIGHEST_XP_LEVEL",
            19,
            VELTEREL_Achievement.UnlockCriteria.GT,
            VELTEREL_Achievement.AchievementType.Normal);

        CreateAchievement(
            "YOUR_ACHIEVEMENT_ID_VELTEREL_CONNOISSEUR",
            "STAT_BOUGHT_PREMIUM_PACK",
            0,
            VELTEREL_Achievement.UnlockCriteria.GT,
            VELTEREL_Achievement.AchievementType.Normal);
    }

	/// <summary>
	/// UpdateDetails copies every field from the saved entry, including the threshold, criteria and
	/// type. For a matching ID, saved values therefore override the definitions above.
	/// </summary>
	void LoadAchievementDetailsFromSaveData(){

        Dictionary<string, VELTEREL_Achievement> savedDict = Singleton<GameDataManager>.Instance.GetGameAchievements();

        // With no save data, the defined defaults stay as they are and are still saved below.
        if(savedDict != null){
            foreach(KeyValuePair<string, VELTEREL_Achievement> entry in savedDict) {
                if(achievementDetailsDict.ContainsKey(entry.Key)){
                    achievementDetailsDict[entry.Key].UpdateDetails(entry.Value);
                }
            }
        }
        // Writes the merged set back, so the stored data afterwards holds exactly the defined IDs.
        SaveAchievements();
	}
    #endregion

    #region Save manager interactions.
    void SaveAchievements(){
		Singleton<GameDataManager>.Instance.SaveAchievements(achievementDetailsDict);
	}
    #endregion

    #region Achievement creation and checking
    /// <summary>
    /// The stat's list is created on first use. Adding an achievement ID that already exists throws
    /// ArgumentException from Dictionary.Add, after the achievement has already been appended to
    /// the stat's list.
    /// </summary>
    void CreateAchievement(string achID, string statID, int unlockCount,VELTEREL_Achievement.UnlockCriteria unlockCriteria,VELTEREL_Achievement.AchievementType type){
        VELTEREL_Achievement ach = new VELTEREL_Achievement(achID, false, statID, unlockCount, unlockCriteria,type);

        if(!achievementsDictionary.ContainsKey(statID)){
            achievementsDictionary.Add(statID, new List<VELTEREL_Achievement>());
        }

        achievementsDictionary[statID].Add(ach);
        achievementDetailsDict.Add(achID, ach);
    }

    /// <summary>
    /// A stat with no achievements is ignored. amountAdded matters only for Incremental
    /// achievements.
    /// </summary>
    void CheckAchievements(string updatedStatID, GameStat updatedStat, int amountAdded){
        if(achievementsDictionary.ContainsKey(updatedStatID)){
            List<VELTEREL_Achievement> achievements = achievementsDictionary[updatedStatID];
            for(int i =0; i < achievements.Count; i++){
                ProcessAchievement(achievements[i],updatedStat, amountAdded);
            }
        }
    }

    /// <summary>
    /// Normal achievements compare stat.Count with UnlockCount and skip the request once IsAchieved
    /// is true. Until the platform result sets that flag, every stat update that still meets the
    /// condition sends the request again. Example with GT 9: a count of 10 gives 10 &gt; 9, so an
    /// unlock is requested. Incremental achievements forward amountAdded on every update, whatever
    /// IsAchieved holds.
    /// </summary>
    void ProcessAchievement(VELTEREL_Achievement ach, GameStat stat, int amountAdded){
        if(ach.AchieveType == VELTEREL_Achievement.AchievementType.Incremental){
            SA_Singleton<GooglePlayManager>.Instance.IncrementAchievementById(ach.ID,amountAdded);
        }else{
            switch(ach.Criteria){
                case VELTEREL_Achievement.UnlockCriteria.EQ:
                if(stat.Count == ach.UnlockCount && !ach.IsAchieved){
                    SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById(ach.ID); 
                }
                break;
                case VELTEREL_Achievement.UnlockCriteria.GT:
                if(stat.Count > ach.UnlockCount && !ach.IsAchieved){
                    SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById(ach.ID); 
                }
                break;
                case VELTEREL_Achievement.UnlockCriteria.LT:
                if(stat.Count < ach.UnlockCount && !ach.IsAchieved){
                    SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById(ach.ID); 
                }
                break;
            }
        }
        
    }

    #endregion
}


/// <summary>
/// Instances are handed to GameDataManager for saving and returned from it on load.
/// </summary>
[Serializable]
public class VELTEREL_Achievement{
    public enum AchievementType{
        Normal,
        Incremental
    };

    /// <summary>
    /// GT and LT are strict comparisons against UnlockCount; EQ needs an exact match.
    /// </summary>
    public enum UnlockCriteria{
        GT,
        LT,
        EQ
    };

    string id;
    bool isAchieved;
    string associatedStatID;
    int unlockCount;
    UnlockCriteria unlockCriteria;
    AchievementType achievementType;

    public VELTEREL_Achievement(string AchID, bool Achieved, string StatID, int count, UnlockCriteria criteria, AchievementType type){
        id = AchID;
        isAchieved = Achieved;
        associatedStatID = StatID;
        unlockCount = count;
        unlockCriteria = criteria;
        achievementType = type;
    }

    public string ID{
        get{return id;}
    }

    public bool IsAchieved{
        get{return isAchieved;}
    }

    public string AssociatedStatID{
        get{return associatedStatID;}
    }

    public int UnlockCount{
        get{return unlockCount;}
    }

    public UnlockCriteria Criteria{
        get{return unlockCriteria;}
    }

    public AchievementType AchieveType{
        get{return achievementType;}
    }

    /// <summary>
    /// Copies every field, including id. Callers look the entry up by that same id, so the key
    /// still matches.
    /// </summary>
    public void UpdateDetails(VELTEREL_Achievement ach){
        id = ach.id;
        isAchieved = ach.isAchieved;
        associatedStatID = ach.associatedStatID;
        unlockCount = ach.unlockCount;
        unlockCriteria = ach.unlockCriteria;
        achievementType = ach.achievementType;
    }

    /// <summary>
    /// The only member that changes an achievement after construction, apart from UpdateDetails.
    /// </summary>
    public void SetAchievementStatus(bool status){
        isAchieved = status;
    }
}
