using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene names, physics layers and the main level's lanes, held by GameManager.constants.
/// Main level layout: each lane is an object tagged "Lane" and named "Lane1", "Lane2"... (neighbours
/// are next in name order); enemies fly down it along -up. Its children are "Target" (the end of the
/// lane at the planet) and "&lt;lane&gt;Spawner" with the lane's EnemySpawner (e.g. "Lane1Spawner").
/// Layers: enemies on EnemyLayer, defense units on DUnitLayer, pods' drop zones (tagged "UI") on UILayer.
/// </summary>
public class Constants
{
	public enum GameLevels
	{
		Scene_Splash_Screen, Scene_Main_Menu, Scene_Planetary_System_Select, Scene_Planetary_System, Scene_Main_Level
	}

	#region Layers
	public const int UILayer = 5;
	public const int EnemyLayer = 8;
	public const int DUnitLayer = 9;

	public LayerMask enemyMask = 1 << EnemyLayer;
	public LayerMask dunitMask = 1 << DUnitLayer;
	public LayerMask UIMask = 1 << UILayer;
	#endregion

	#region Colors
	// The tints of the power-ups, as the damage and rate of fire parameter colours
	public Color DoubleDamageColor = new Color32(0xFF, 0x56, 0x56, 0xFF);
	public Color DoubleRateOfFireColor = new Color32(0x07, 0xD4, 0x00, 0xFF);
	#endregion

	#region Session
	public GameObject currentSelectedUnitObject;
	public int dunitCounter;
	public bool itemSelected;
	public int selectCount;
	public int totalEnemiesForSession;
	#endregion

	#region Lanes
	public const string LaneTag = "Lane";
	public const string LaneTargetName = "Target";

	List<GameObject> lanes = new List<GameObject>();
	Dictionary<string, GameObject> laneTargets = new Dictionary<string, GameObject>();
	List<EnemySpawner> laneSpawners = new List<EnemySpawner>();

	/// <summary>
	/// The lanes' spawners, in lane order (read by SpawnManager).
	/// </summary>
	public List<EnemySpawner> LaneSpawners { get { return laneSpawners; } }

	public void ClearStaticLevelObjects()
	{
		lanes.Clear();
		laneTargets.Clear();
		laneSpawners.Clear();
	}

	public void LoadStaticLevelObjects()
	{
		lanes.AddRange(GameObject.FindGameObjectsWithTag(LaneTag));
		lanes.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
	}

	public void InitLaneDetails()
	{
		for (int i = 0; i < lanes.Count; i++)
		{
			laneTargets[lanes[i].name] = lanes[i].transform.Find(LaneTargetName).gameObject;
			laneSpawners.Add(lanes[i].GetComponentInChildren<EnemySpawner>());
		}
		Singleton<GameManager>.Instance.LaneEssentialsLoadedEvent();
	}

	public GameObject GetLane(string laneName)
	{
		return lanes.Find(l => l.name == laneName);
	}

	public GameObject GetLaneTarget(string laneName)
	{
		return laneTargets[laneName];
	}

	/// <summary>
	/// A neighbouring lane, picked at random when there is one on each side; a single lane is its own neighbour.
	/// </summary>
	public GameObject GetBesideLane(string laneName)
	{
		int i = lanes.IndexOf(GetLane(laneName));
		if (i == 0)
		{
			return lanes[Mathf.Min(1, lanes.Count - 1)];
		}
		if (i == lanes.Count - 1 || Random.Range(0, 2) == 0)
		{
			return lanes[i - 1];
		}
		return lanes[i + 1];
	}
	#endregion

	public void IncreaseEnemyCount()
	{
		totalEnemiesForSession++;
	}

	/// <summary>
	/// The unit held from a slot goes back to the pool, and the pods hear it was not placed.
	/// </summary>
	public void ReturnSelectedUnitObject()
	{
		if (currentSelectedUnitObject != null)
		{
			Singleton<GeneralPool>.Instance.returnItemToPool(currentSelectedUnitObject);
			currentSelectedUnitObject = null;
		}
		Singleton<GameManager>.Instance.DroppableObjectReturnedEvent();
	}
}
