using System.Collections.Generic;

/// <summary>
/// How a stage plays at one difficulty.
/// </summary>
public class PDVA_PlanetStageProperties
{
	public DifficultyLevel.name difficulty;

	#region enemies
	// Enemy levels and counts follow factors A and B (GameDifficultyManager).
	public float EnemyLevelFactorA;
	public float EnemyLevelFactorB;
	public float EnemyCountFactorA;
	public float EnemyCountFactorB;
	public int MaxSpawnCycles;
	public bool isFixedEnemyCount;
	public int fixedEC;
	public string EnemyBatchID;
	public string motherShipID;
	#endregion

	#region stage
	// Pool name of the stage background (Tags.GameTags.LevelElement).
	public string stagePrefabName;
	public int MaxWeapons;
	public bool isPreAssignWeapons;
	// One weapon per slot, so at least MaxWeapons names when weapons are pre-assigned.
	public List<string> preAssignedWeaponsList = new List<string>();
	public bool isMeteorStrikeAvailable;
	// Max weapons for use: every unit plays at upgrade level five.
	public bool MWFU;
	public int Crystals;
	public int Power;
	// Coins given when the stage is won (RewardSystem).
	public int rewardCoins;
	// XP given when the stage is won (RewardSystem).
	public int rewardXP;
	#endregion
}
