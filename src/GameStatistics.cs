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
		LogIncreasingStat("STAT_" + StatName(difficulty) + "_WIN_COUNT", 1);
	}

	public void LogLevelLostStat(DifficultyLevel.name difficulty)
	{
		LogIncreasingStat("STAT_" + StatName(difficulty) + "_LOST_COUNT", 1);
	}

	/// <summary>
	/// Extreme is the difficulty the achievements call Insane.
	/// </summary>
	static string StatName(DifficultyLevel.name difficulty)
	{
		return difficulty == DifficultyLevel.name.Extreme ? "INSANE" : difficulty.ToString().ToUpper();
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
