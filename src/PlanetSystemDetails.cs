using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

/// <summary>
/// The planetary systems, their planets and stages, read from XMLFiles/PlanetSystemDetails.xml.
/// A Stage element's attributes are the defaults of its Properties elements (one per difficulty).
/// It is created at boot, so it records every planetary system that is loaded.
/// </summary>
public class PlanetSystemDetails : Singleton<PlanetSystemDetails>, IInitCallBack
{
	List<PDVA_PlanetarySystem> planetarySystems = new List<PDVA_PlanetarySystem>();

	// The system whose scene was loaded last.
	PDVA_PlanetarySystem selectedSystem;

	#region MonoBehaviour
	void Awake()
	{
		LoadPlanetSystems();
	}

	void OnEnable()
	{
		GameManager.planetarySystemLoaded += HandleplanetarySystemLoaded;
	}

	void OnDisable()
	{
		GameManager.planetarySystemLoaded -= HandleplanetarySystemLoaded;
	}

	void HandleplanetarySystemLoaded(string systemName)
	{
		selectedSystem = planetarySystems.Find(s => s.ID == systemName);
	}

	public void Init(Action callBack)
	{
		SplashScreen.UnRegisterSingleton(this.gameObject);
		callBack();
	}
	#endregion

	#region Loading
	void LoadPlanetSystems()
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(Resources.Load<TextAsset>("XMLFiles/PlanetSystemDetails").text);
		XmlElement root = doc.DocumentElement;

		foreach (XmlElement systemElem in root.GetElementsByTagName("PlanetarySystem"))
		{
			PDVA_PlanetarySystem system = new PDVA_PlanetarySystem();
			system.ID = systemElem.GetAttribute("ID");

			foreach (XmlElement planetElem in systemElem.GetElementsByTagName("Planet"))
			{
				PDVA_Planet planet = new PDVA_Planet();
				planet.ID = planetElem.GetAttribute("ID");
				planet.captureDifficultyCode = int.Parse(planetElem.GetAttribute("captureDifficultyCode"));
				system.planets.Add(planet);
			}

			foreach (XmlElement stageElem in systemElem.GetElementsByTagName("Stage"))
			{
				system.stages.Add(ReadStage(stageElem));
			}
			planetarySystems.Add(system);
		}
	}

	PDVA_PlanetStage ReadStage(XmlElement stageElem)
	{
		PDVA_PlanetStage stage = new PDVA_PlanetStage();
		stage.ID = stageElem.GetAttribute("ID");
		stage.planetID = stageElem.GetAttribute("planetID");
		stage.stageName = stageElem.GetAttribute("stageName");
		stage.isTutorial = bool.Parse(stageElem.GetAttribute("isTutorial"));

		foreach (XmlElement objElem in stageElem.GetElementsByTagName("Objective"))
		{
			VELTEREL_Objective objective = new VELTEREL_Objective();
			objective.statID = objElem.GetAttribute("statID");
			objective.displayString = objElem.GetAttribute("text");
			VELTEREL_ObjectiveTarget target = new VELTEREL_ObjectiveTarget();
			target.maxVal = int.Parse(objElem.GetAttribute("maxVal"));
			stage.objectives.Add(objective, target);
		}

		foreach (XmlElement e in stageElem.GetElementsByTagName("Properties"))
		{
			PDVA_PlanetStageProperties p = new PDVA_PlanetStageProperties();
			p.difficulty = (DifficultyLevel.name)Enum.Parse(typeof(DifficultyLevel.name), Attr(e, "difficulty"));
			p.EnemyLevelFactorA = FloatAttr(e, "EnemyLevelFactorA");
			p.EnemyLevelFactorB = FloatAttr(e, "EnemyLevelFactorB");
			p.EnemyCountFactorA = FloatAttr(e, "EnemyCountFactorA");
			p.EnemyCountFactorB = FloatAttr(e, "EnemyCountFactorB");
			p.MaxSpawnCycles = IntAttr(e, "MaxSpawnCycles");
			p.isFixedEnemyCount = bool.Parse(Attr(e, "isFixedEnemyCount"));
			p.fixedEC = IntAttr(e, "fixedEC");
			p.EnemyBatchID = Attr(e, "EnemyBatchID");
			p.motherShipID = Attr(e, "motherShipID");
			p.stagePrefabName = Attr(e, "stagePrefabName");
			p.MaxWeapons = IntAttr(e, "MaxWeapons");
			p.isPreAssignWeapons = bool.Parse(Attr(e, "isPreAssignWeapons"));
			p.preAssignedWeaponsList.AddRange(Attr(e, "preAssignedWeapons").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
			p.isMeteorStrikeAvailable = bool.Parse(Attr(e, "isMeteorStrikeAvailable"));
			p.MWFU = bool.Parse(Attr(e, "MWFU"));
			p.Crystals = IntAttr(e, "Crystals");
			p.Power = IntAttr(e, "Power");
			p.rewardCoins = IntAttr(e, "rewardCoins");
			p.rewardXP = IntAttr(e, "rewardXP");
			stage.stageProperties.Add(p);
		}
		return stage;
	}

	// The Properties element's own attribute, or else the one of its Stage.
	static string Attr(XmlElement e, string name)
	{
		return e.HasAttribute(name) ? e.GetAttribute(name) : ((XmlElement)e.ParentNode).GetAttribute(name);
	}

	static float FloatAttr(XmlElement e, string name)
	{
		return float.Parse(Attr(e, name), CultureInfo.InvariantCulture);
	}

	static int IntAttr(XmlElement e, string name)
	{
		return int.Parse(Attr(e, name));
	}
	#endregion

	#region Queries
	/// <summary>
	/// The stage's own properties object, so changes made to it (developer commands) are what the
	/// level loads.
	/// </summary>
	public PDVA_PlanetStageProperties GetStageProperties(string stageID, DifficultyLevel.name difficulty)
	{
		return GetPlanetStage(stageID).stageProperties.Find(p => p.difficulty == difficulty);
	}

	/// <summary>
	/// The current planet in the planetary system loaded last; null when that system has no such
	/// planet or no system was loaded.
	/// </summary>
	public PDVA_Planet GetCurrentSelectedPlanet()
	{
		if (selectedSystem == null)
		{
			return null;
		}
		string planetTag = MyUniverse.PlanetTagValues[(int)CurrentGame.currentPlanet];
		return selectedSystem.planets.Find(p => p.ID == planetTag);
	}

	public PDVA_PlanetarySystem GetPlanetarySystemForStageID(string stageID)
	{
		return planetarySystems.Find(s => s.stages.Exists(st => st.ID == stageID));
	}

	/// <summary>
	/// The stage after this one in its planetary system; null after the system's last stage.
	/// </summary>
	public PDVA_PlanetStage GetNextStage(string stageID)
	{
		PDVA_PlanetarySystem system = GetPlanetarySystemForStageID(stageID);
		int next = system.stages.FindIndex(s => s.ID == stageID) + 1;
		return next < system.stages.Count ? system.stages[next] : null;
	}

	public bool AreThereUncapturedPlanetsInPlanetarySystem(PDVA_PlanetarySystem system)
	{
		return system.planets.Exists(p => !p.isCaptured);
	}

	/// <summary>
	/// True when a stage of the system is unlocked but not yet completed in Normal.
	/// </summary>
	public bool AreThereNewStagesAvailableInPlanetarySystem(PDVA_PlanetarySystem system)
	{
		return system.stages.Exists(s => !Singleton<GameDataManager>.Instance.GetLockStatusOfStage(s)
			&& !Singleton<GameDataManager>.Instance.GetStageCompletionStatus(s.ID, DifficultyLevel.name.Normal));
	}

	public int GetPlanetarySystemIndex(PDVA_PlanetarySystem system)
	{
		return planetarySystems.IndexOf(system);
	}

	public PDVA_PlanetStage GetPlanetStage(string stageID)
	{
		return GetPlanetarySystemForStageID(stageID).stages.Find(s => s.ID == stageID);
	}

	/// <summary>
	/// Looks for the stage in the planetary system at that index only.
	/// </summary>
	public PDVA_PlanetStage GetPlanetStage(string stageID, int systemIndex)
	{
		return planetarySystems[systemIndex].stages.Find(s => s.ID == stageID);
	}
	#endregion
}
