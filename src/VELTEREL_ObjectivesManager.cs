using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Placed in the main level. When the stage's parameters load, it announces the stage's objectives;
/// while the stage is played it adds up what the stage adds to each objective's statistic, and the
/// first objective that goes over its limit fails the stage. Tracking ends with the stage.
/// </summary>
public class VELTEREL_ObjectivesManager : MonoBehaviour
{
	public static event Action<Dictionary<VELTEREL_Objective, VELTEREL_ObjectiveTarget>> objectivesLoaded;
	public static event Action<VELTEREL_Objective, VELTEREL_ObjectiveTarget> objectiveFailed;

	Dictionary<VELTEREL_Objective, VELTEREL_ObjectiveTarget> objectives = new Dictionary<VELTEREL_Objective, VELTEREL_ObjectiveTarget>();

	void OnEnable()
	{
		GameManager.loadStageParameters += HandleloadStageParameters;
		GameStatistics.gameStatUpdated += HandlegameStatUpdated;
		GameManager.levelFailed += HandlelevelFailed;
		SpawnManager.levelWon += StopTracking;
	}

	void OnDisable()
	{
		GameManager.loadStageParameters -= HandleloadStageParameters;
		GameStatistics.gameStatUpdated -= HandlegameStatUpdated;
		GameManager.levelFailed -= HandlelevelFailed;
		SpawnManager.levelWon -= StopTracking;
	}

	void HandleloadStageParameters(PDVA_PlanetStageProperties stageProps)
	{
		objectives = CurrentGame.currentStage.objectives;
		foreach (VELTEREL_ObjectiveTarget target in objectives.Values)
		{
			target.current = 0;
		}

		if (objectivesLoaded != null)
		{
			objectivesLoaded(objectives);
		}
	}

	void HandlegameStatUpdated(string statID, GameStat stat, int amountAdded)
	{
		foreach (KeyValuePair<VELTEREL_Objective, VELTEREL_ObjectiveTarget> item in objectives)
		{
			if (item.Key.statID == statID)
			{
				item.Value.current += amountAdded;
				if (item.Value.current > item.Value.maxVal)
				{
					StopTracking();
					if (objectiveFailed != null)
					{
						objectiveFailed(item.Key, item.Value);
					}
					return;
				}
			}
		}
	}

	void HandlelevelFailed(string levelEndInfo)
	{
		StopTracking();
	}

	void StopTracking()
	{
		objectives = new Dictionary<VELTEREL_Objective, VELTEREL_ObjectiveTarget>();
	}
}
