using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's XP, level and skill points, kept in PlayerPrefs. Levels follow XPLevelHelper's
/// curve: level 1 starts at 0 XP and level n+1 at the cumulative XP for n (25, 125, 350...). Each
/// level reached for the first time gives a skill point. The XP bar calls LevelUpEvent once it has
/// shown the level change; that announces it and opens the level-up menu with the level's unlocks.
/// </summary>
public class ProgressionManager : Singleton<ProgressionManager>
{
	public delegate void LevelUpNotification(int level);
	public static event LevelUpNotification levelUpNotification;
	public static event Action updateXPPoints;

	public bool initialized;

	int totalXP;
	int highestLevel;
	int skillPoints;

	// XP level -> unlock ID -> title shown on its card
	Dictionary<int, Dictionary<string, string>> unlocks = new Dictionary<int, Dictionary<string, string>>();

	void Awake()
	{
		totalXP = PlayerPrefs.GetInt("TotalXP", 0);
		highestLevel = PlayerPrefs.GetInt("HighestXPLevel", 1);
		skillPoints = PlayerPrefs.GetInt("SkillPoints", 0);
		initialized = true;
	}

	#region Levels
	public int CurrLevel
	{
		get { return LevelIndexForXP(totalXP) + 1; }
	}

	// XP gained since the current level started
	public int CurrLevelXP
	{
		get { return totalXP - XPLevelHelper.GetCumulativeXPForLevel(CurrLevel - 1); }
	}

	// XP the current level takes from start to end
	public int NextLevelXP
	{
		get { return XPLevelHelper.GetCumulativeXPForLevel(CurrLevel) - XPLevelHelper.GetCumulativeXPForLevel(CurrLevel - 1); }
	}

	/// <summary>
	/// Counted on the helper's cumulative table: its closed form (GetLevelForXP) is off by one just
	/// below some level starts (3475 XP gives 7, where 7 starts at 3500).
	/// </summary>
	static int LevelIndexForXP(int xp)
	{
		int index = 0;
		while (XPLevelHelper.GetCumulativeXPForLevel(index + 1) <= xp)
		{
			index++;
		}
		return index;
	}
	#endregion

	#region XP
	public void GiveXP(int xp)
	{
		SetXP(totalXP + xp);

		int levelsGained = CurrLevel - highestLevel;
		if (levelsGained > 0)
		{
			highestLevel = CurrLevel;
			skillPoints += levelsGained;
			PlayerPrefs.SetInt("HighestXPLevel", highestLevel);
			PlayerPrefs.SetInt("SkillPoints", skillPoints);
			// Raised to the highest level reached (the stat starts at 0, below level 1)
			Singleton<GameStatistics>.Instance.LogIncreasingStat("STAT_HIGHEST_XP_LEVEL", highestLevel - PlayerPrefs.GetInt("STAT_HIGHEST_XP_LEVEL", 0));
		}
		if (updateXPPoints != null)
		{
			updateXPPoints();
		}
	}

	public void TakeXP(int xp)
	{
		SetXP(Math.Max(0, totalXP - xp));
		if (updateXPPoints != null)
		{
			updateXPPoints();
		}
	}

	void SetXP(int xp)
	{
		totalXP = xp;
		PlayerPrefs.SetInt("TotalXP", totalXP);
	}
	#endregion

	#region Level up and unlocks
	/// <summary>
	/// Something the player gets on reaching an XP level, shown as a card on the level-up menu.
	/// </summary>
	public void RegisterUnlock(string id, string title, int xpLevel)
	{
		if (!unlocks.ContainsKey(xpLevel))
		{
			unlocks.Add(xpLevel, new Dictionary<string, string>());
		}
		unlocks[xpLevel][id] = title;
	}

	public void LevelUpEvent(int level)
	{
		if (levelUpNotification != null)
		{
			levelUpNotification(level);
		}

		Dictionary<string, string> levelUnlocks;
		if (!unlocks.TryGetValue(level, out levelUnlocks))
		{
			levelUnlocks = new Dictionary<string, string>();
		}
		GameObject menu = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.UI, "LevelUpMenu");
		menu.GetComponent<LevelUpMenu>().Initialize(level, levelUnlocks);
	}
	#endregion

	#region Skill points
	public int GetSkillPointBalance()
	{
		return skillPoints;
	}

	public void ConsumeSkillPoint(int count)
	{
		skillPoints -= count;
		PlayerPrefs.SetInt("SkillPoints", skillPoints);
	}
	#endregion
}
