using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// The saved game: each unit's upgrade level, the stages completed at each difficulty, the last
/// stage completed and the achievements' state. Kept in GameData.xml under
/// Application.persistentDataPath, read on first use and written on every change.
/// </summary>
public class GameDataManager : Singleton<GameDataManager>
{
	// The save has been written; whoever mirrors saved data reads it again.
	public static event Action gameSaveUpdated;

	// "none" until a stage is completed in this session
	public string SessionLastCompletedStageID { get; private set; } = "none";

	bool loaded;
	Dictionary<string, UpgradeChain.UnitUpgradeLevel> unitLevels = new Dictionary<string, UpgradeChain.UnitUpgradeLevel>();
	// "stageID/difficulty" of every completion
	HashSet<string> completedStages = new HashSet<string>();
	string lastCompletedStageID = "none";
	// Copies of the achievements as last saved; null until they are
	Dictionary<string, VELTEREL_Achievement> achievements;

	static string SavePath
	{
		get { return Path.Combine(Application.persistentDataPath, "GameData.xml"); }
	}

	#region Units
	/// <summary>
	/// Level one for a unit never upgraded.
	/// </summary>
	public UpgradeChain.UnitUpgradeLevel GetUnitUpgradeLevel(string unitName)
	{
		Load();
		UpgradeChain.UnitUpgradeLevel level;
		return unitLevels.TryGetValue(unitName, out level) ? level : UpgradeChain.UnitUpgradeLevel.one;
	}

	public void SetUnitUpgradeLevel(string unitName, UpgradeChain.UnitUpgradeLevel level)
	{
		Load();
		unitLevels[unitName] = level;
		if (level == UpgradeChain.UnitUpgradeLevel.five)
		{
			Singleton<GameStatistics>.Instance.LogIncreasingStat("STAT_WEAPON_UPGRADE_MAX_COUNT", 1);
		}
		Save();
	}
	#endregion

	#region Stages
	/// <summary>
	/// A stage is locked until the stage before it in its planetary system is completed in Normal;
	/// a system's first stage is always open.
	/// </summary>
	public bool GetLockStatusOfStage(PDVA_PlanetStage stage)
	{
		PDVA_PlanetarySystem system = Singleton<PlanetSystemDetails>.Instance.GetPlanetarySystemForStageID(stage.ID);
		int index = system.stages.FindIndex(s => s.ID == stage.ID);
		return index > 0 && !GetStageCompletionStatus(system.stages[index - 1].ID, DifficultyLevel.name.Normal);
	}

	public bool GetStageCompletionStatus(string stageID, DifficultyLevel.name difficulty)
	{
		Load();
		return completedStages.Contains(StageKey(stageID, difficulty));
	}

	// "none" when no stage has ever been completed
	public string GetLastCompletedStageID()
	{
		Load();
		return lastCompletedStageID;
	}

	/// <summary>
	/// The stage being played is completed at the difficulty chosen for it.
	/// </summary>
	public void SetCurrentLevelComplete()
	{
		Load();
		completedStages.Add(StageKey(CurrentGame.currentStage.ID, CurrentGame.currentDifficultyChosen));
		lastCompletedStageID = CurrentGame.currentStage.ID;
		SessionLastCompletedStageID = lastCompletedStageID;
		Save();
	}

	static string StageKey(string stageID, DifficultyLevel.name difficulty)
	{
		return stageID + "/" + difficulty;
	}
	#endregion

	#region Achievements
	/// <summary>
	/// Copies of the saved achievements by ID; null when none have been saved.
	/// </summary>
	public Dictionary<string, VELTEREL_Achievement> GetGameAchievements()
	{
		Load();
		return achievements == null ? null : CopyOf(achievements);
	}

	public void SaveAchievements(Dictionary<string, VELTEREL_Achievement> achievementsByID)
	{
		Load();
		achievements = CopyOf(achievementsByID);
		WriteFile();
	}

	static Dictionary<string, VELTEREL_Achievement> CopyOf(Dictionary<string, VELTEREL_Achievement> source)
	{
		Dictionary<string, VELTEREL_Achievement> copy = new Dictionary<string, VELTEREL_Achievement>();
		foreach (KeyValuePair<string, VELTEREL_Achievement> entry in source)
		{
			VELTEREL_Achievement a = entry.Value;
			copy.Add(entry.Key, new VELTEREL_Achievement(a.ID, a.IsAchieved, a.AssociatedStatID, a.UnlockCount, a.Criteria, a.AchieveType));
		}
		return copy;
	}
	#endregion

	#region Save file
	public void Save()
	{
		WriteFile();
		if (gameSaveUpdated != null)
		{
			gameSaveUpdated();
		}
	}

	void Load()
	{
		if (loaded)
		{
			return;
		}
		loaded = true;
		if (!File.Exists(SavePath))
		{
			return;
		}
		XmlDocument doc = new XmlDocument();
		doc.Load(SavePath);
		XmlElement root = doc.DocumentElement;

		lastCompletedStageID = root.GetAttribute("lastCompletedStage");
		foreach (XmlElement e in root.GetElementsByTagName("Unit"))
		{
			unitLevels[e.GetAttribute("name")] = (UpgradeChain.UnitUpgradeLevel)Enum.Parse(typeof(UpgradeChain.UnitUpgradeLevel), e.GetAttribute("level"));
		}
		foreach (XmlElement e in root.GetElementsByTagName("Stage"))
		{
			completedStages.Add(StageKey(e.GetAttribute("ID"), (DifficultyLevel.name)Enum.Parse(typeof(DifficultyLevel.name), e.GetAttribute("difficulty"))));
		}
		foreach (XmlElement e in root.GetElementsByTagName("Achievement"))
		{
			if (achievements == null)
			{
				achievements = new Dictionary<string, VELTEREL_Achievement>();
			}
			achievements.Add(e.GetAttribute("ID"), new VELTEREL_Achievement(e.GetAttribute("ID"),
				bool.Parse(e.GetAttribute("achieved")),
				e.GetAttribute("statID"),
				int.Parse(e.GetAttribute("unlockCount")),
				(VELTEREL_Achievement.UnlockCriteria)Enum.Parse(typeof(VELTEREL_Achievement.UnlockCriteria), e.GetAttribute("criteria")),
				(VELTEREL_Achievement.AchievementType)Enum.Parse(typeof(VELTEREL_Achievement.AchievementType), e.GetAttribute("type"))));
		}
	}

	void WriteFile()
	{
		Load();
		XmlDocument doc = new XmlDocument();
		XmlElement root = doc.CreateElement("GameData");
		doc.AppendChild(root);

		root.SetAttribute("lastCompletedStage", lastCompletedStageID);
		foreach (KeyValuePair<string, UpgradeChain.UnitUpgradeLevel> unit in unitLevels)
		{
			XmlElement e = AddElement(root, "Unit");
			e.SetAttribute("name", unit.Key);
			e.SetAttribute("level", unit.Value.ToString());
		}
		foreach (string stage in completedStages)
		{
			string[] parts = stage.Split('/');
			XmlElement e = AddElement(root, "Stage");
			e.SetAttribute("ID", parts[0]);
			e.SetAttribute("difficulty", parts[1]);
		}
		if (achievements != null)
		{
			foreach (VELTEREL_Achievement a in achievements.Values)
			{
				XmlElement e = AddElement(root, "Achievement");
				e.SetAttribute("ID", a.ID);
				e.SetAttribute("achieved", a.IsAchieved.ToString());
				e.SetAttribute("statID", a.AssociatedStatID);
				e.SetAttribute("unlockCount", a.UnlockCount.ToString());
				e.SetAttribute("criteria", a.Criteria.ToString());
				e.SetAttribute("type", a.AchieveType.ToString());
			}
		}

		Directory.CreateDirectory(Application.persistentDataPath);
		doc.Save(SavePath);
	}

	static XmlElement AddElement(XmlElement parent, string name)
	{
		XmlElement e = parent.OwnerDocument.CreateElement(name);
		parent.AppendChild(e);
		return e;
	}
	#endregion
}
