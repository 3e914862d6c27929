using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Game statistics by ID (STAT_...), each kept in PlayerPrefs under its ID. Every update is
/// announced with the amount added, for the achievements and the stage objectives.
/// </summary>
public class GameStatistics : Singleton<GameStatistics>
{
	public delegate void GameStatUpdated(string statID, GameStat stat, int amountAdded);
	public static event GameStatUpdated gameStatUpdated;

	Dictionary<string, GameStat> stats = new Dictionary<string, GameStat>();

	/// <summary>
	/// Wins counted per difficulty; Extreme is the one the achievements call Insane. Normal wins
	/// are not counted, as nothing waits for them.
	/// </summary>
	static readonly Dictionary<DifficultyLevel.name, string> winStatIDs = new Dictionary<DifficultyLevel.name, string>
	{
		{ DifficultyLevel.name.Hard, "STAT_HARD_WIN_COUNT" },
		{ DifficultyLevel.name.Extreme, "STAT_INSANE_WIN_COUNT" }
	};

	public void LogIncreasingStat(string statID, int amount)
	{
		GameStat stat = GetStat(statID);
		stat.Count += amount;
		PlayerPrefs.SetInt(statID, stat.Count);

		if (gameStatUpdated != null)
		{
			gameStatUpdated(statID, stat, amount);
		}
	}

	public void LogLevelWonStat(DifficultyLevel.name difficulty)
	{
		if (winStatIDs.ContainsKey(difficulty))
		{
			LogIncreasingStat(winStatIDs[difficulty], 1);
		}
	}

	/// <summary>
	/// Losses are not counted: no achievement or objective reads them.
	/// </summary>
	public void LogLevelLostStat(DifficultyLevel.name difficulty)
	{
	}

	GameStat GetStat(string statID)
	{
		GameStat stat;
		if (!stats.TryGetValue(statID, out stat))
		{
			stat = new GameStat { Count = PlayerPrefs.GetInt(statID, 0) };
			stats.Add(statID, stat);
		}
		return stat;
	}
}
