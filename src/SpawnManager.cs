using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stage's enemies: when spawning starts it shares the stage's enemy count out among the lanes'
/// spawners, keeps the enemies alive now, sends the mothership once the others are all out, and
/// declares the stage won when every enemy has been spawned and destroyed.
/// Static only: it hooks itself to the game's events the first time it is used (LevelUI and
/// LevelEndHandler subscribe to it when the main level is enabled).
/// </summary>
public static class SpawnManager
{
	public static event Action levelWon;
	public static event Action allEnemiesHaveBeenSpawned;

	public static List<GameObject> CurrentAliveEnemies = new List<GameObject>();

	// A spawner that finds WaveMaxEnemies alive waits until fewer than WaveMinEnemies are
	public static int WaveMaxEnemies = 10;
	public static int WaveMinEnemies = 5;

	static int enemiesLeftToSpawn;
	static string motherShipToSend;
	static bool stageRunning;

	static SpawnManager()
	{
		GameManager.loadStageParameters += HandleloadStageParameters;
		GameManager.startSpawningEnemies += HandlestartSpawningEnemies;
		GameManager.letTheGameBegin += HandleletTheGameBegin;
		EnemySpawner.enemySpawned += HandleenemySpawned;
		Enemy.enemyDeath += HandleenemyDeath;
	}

	public static IEnumerable<GameObject> GetAllAliveEnemies()
	{
		return CurrentAliveEnemies;
	}

	static void HandleloadStageParameters(PDVA_PlanetStageProperties stageProps)
	{
		CurrentAliveEnemies.Clear();
		enemiesLeftToSpawn = 0;
		motherShipToSend = null;
		stageRunning = false;
	}

	/// <summary>
	/// A stage with pre-assigned weapons has no unit select menu to start play: its enemies come as
	/// soon as the game begins, a frame later: its game begins while the main level loads, before the
	/// stage's properties are announced (loadStageParameters), which set the spawners' enemy levels
	/// and clear the count here.
	/// </summary>
	static void HandleletTheGameBegin()
	{
		if (CurrentGame.currentStageProps.isPreAssignWeapons)
		{
			Singleton<GameManager>.Instance.StartCoroutine(StartSpawningNextFrame());
		}
	}

	static IEnumerator StartSpawningNextFrame()
	{
		yield return null;
		Singleton<GameManager>.Instance.StartSpawningEnemiesEvent();
	}

	/// <summary>
	/// Counts as LevelUI does: the fixed count or the one of the spawn cycles. The mothership, when the
	/// stage has one the enemy list knows, is one of them and comes last. Each enemy goes to a random
	/// lane, its level rising with the number assigned before it.
	/// </summary>
	static void HandlestartSpawningEnemies()
	{
		PDVA_PlanetStageProperties props = CurrentGame.currentStageProps;
		List<EnemySpawner> spawners = Singleton<GameManager>.Instance.constants.LaneSpawners;

		int total = props.isFixedEnemyCount ? props.fixedEC :
			Singleton<GameDifficultyManager>.Instance.GetTotalEnemyCountForSpawnCycle(props.MaxSpawnCycles, props.EnemyCountFactorA, props.EnemyCountFactorB);

		motherShipToSend = null;
		if (!string.IsNullOrEmpty(props.motherShipID) && Singleton<EnemyDetails>.Instance.GetLevelForEnemy(props.motherShipID) != 0)
		{
			motherShipToSend = props.motherShipID;
			total--;
		}

		int totalValue = 0;
		for (int i = 0; i < total; i++)
		{
			EnemySpawner spawner = spawners[UnityEngine.Random.Range(0, spawners.Count)];
			spawner.EnemiesAvailableToSpawn++;
			totalValue += spawner.RegisterEnemyAndGetItsValue(i + 1);
		}
		enemiesLeftToSpawn = total;
		stageRunning = true;
		Debug.Log("SpawnManager: " + total + " enemies (value " + totalValue + ") on " + spawners.Count + " lanes"
			+ (motherShipToSend != null ? ", then " + motherShipToSend : ""));
	}

	static void HandleenemySpawned(GameObject enemy, EnemySpawner spawner)
	{
		CurrentAliveEnemies.Add(enemy);
		enemiesLeftToSpawn--;
		if (enemiesLeftToSpawn > 0)
		{
			return;
		}

		if (motherShipToSend != null)
		{
			// Sent a frame later: the spawner raising this event would take the mothership flag for
			// the enemy it is spawning now
			enemiesLeftToSpawn = 1;
			Singleton<GameManager>.Instance.StartCoroutine(SendMotherShip(motherShipToSend));
			motherShipToSend = null;
		}
		else if (allEnemiesHaveBeenSpawned != null)
		{
			allEnemiesHaveBeenSpawned();
		}
	}

	static IEnumerator SendMotherShip(string motherShipID)
	{
		yield return null;
		List<EnemySpawner> spawners = Singleton<GameManager>.Instance.constants.LaneSpawners;
		EnemySpawner spawner = spawners[UnityEngine.Random.Range(0, spawners.Count)];
		spawner.EnemiesAvailableToSpawn++;
		spawner.RegisterMothership(motherShipID);
	}

	static void HandleenemyDeath(int enemyHashCode, GameObject enemy, GameObject currentLane)
	{
		CurrentAliveEnemies.Remove(enemy);
		if (stageRunning && enemiesLeftToSpawn == 0 && CurrentAliveEnemies.Count == 0)
		{
			stageRunning = false;
			if (levelWon != null)
			{
				levelWon();
			}
		}
	}
}
