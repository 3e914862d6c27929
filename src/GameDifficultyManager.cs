using UnityEngine;

/// <summary>
/// Turns a stage's enemy factors into enemy counts and levels.
/// </summary>
public class GameDifficultyManager : Singleton<GameDifficultyManager>
{
	// Highest level of a normal enemy (EnemyDetails.xml); motherships sit above it
	public const int MaxEnemyLevel = 5;

	/// <summary>
	/// Level of the n-th enemy assigned in a stage: A + B * n, rounded down, within 1..MaxEnemyLevel.
	/// For A 1 and B 0.2, enemies 1-4 are level 1, 5-9 level 2, 10-14 level 3.
	/// </summary>
	public int GetSessionDifficulty(int totalEnemies, float factorA, float factorB)
	{
		int level = Mathf.FloorToInt(factorA + factorB * totalEnemies);
		return Mathf.Clamp(level, 1, MaxEnemyLevel);
	}

	/// <summary>
	/// Enemies in a stage of the given spawn cycles: A * cycles^B, rounded up. For A 6, B 1.5 and
	/// 3 cycles that is 32.
	/// </summary>
	public int GetTotalEnemyCountForSpawnCycle(int maxSpawnCycles, float factorA, float factorB)
	{
		return Mathf.CeilToInt(factorA * Mathf.Pow(maxSpawnCycles, factorB));
	}
}
