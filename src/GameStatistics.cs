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

	/// <summary>
	/// A stat that keeps the lowest value logged, such as a best time; the first value sets it.
	/// </summary>
	public void LogLowestStat(string statID, int value)
	{
		GameStat stat = GetStat(statID);
		if (!PlayerPrefs.HasKey(statID) || value < stat.Count)
		{
			LogIncreasingStat(statID, value - stat.Count);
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
