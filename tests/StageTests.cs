using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// A stage played from the unit select menu to the won or failed menu, and a stage with
/// pre-assigned weapons.
/// </summary>
public class StageTests : HostTest
{

	/// <summary>
	/// The test level (stage 1 of Eudora: 4 slots, 6 enemies with the mothership last) with the
	/// weapons picked in this order.
	/// </summary>
	void StartTestLevel(params string[] picks)
	{
		OpenTestLevel();
		Pick(picks);
	}

	void Place(string slot, string pod)
	{
		Run("down GameCanvas/" + slot, "click GameCanvas/" + slot, "enter WorldCanvas/Pods/" + pod, "click WorldCanvas/Pods/" + pod);
	}

	static bool Shown(string path)
	{
		GameObject go = Find(path);
		return go != null && go.activeInHierarchy;
	}

	[Fact]
	public void WithAWeaponOnEveryLaneTheStageIsWonWithItsRewardsAndSavedAsComplete()
	{
		StartTestLevel("Turret", "LaserTurret", "FireCannon", "RocketLauncher");
		Run("click GeneralPool/UnitSelectMenu/Defend", "call GameCanvas GeneralHelperMethods.GiveXP 15");
		// The turret slot recharges in 5 seconds
		Place("SlotsLeft/0", "WeaponPod1");
		Place("SlotsLeft/1", "WeaponPod2");
		Run("run 5.5");
		Place("SlotsLeft/0", "WeaponPod3");
		Run("run 5.5");
		Place("SlotsLeft/0", "WeaponPod4");

		string shown = Run("run 32", "show GeneralPool/LevelWonMenu", "show GameCanvas/Progress");
		Assert.Contains("Amount \"50\"", shown);
		Assert.Contains("Amount \"10\"", shown);
		Assert.Contains("Progress [7/7]", shown);
		Assert.True(Singleton<GameDataManager>.Instance.GetStageCompletionStatus("EudoraS1", DifficultyLevel.name.Normal));

		// With the 15 XP given before, its 10 reach level 2 (at 25): the won menu's XP bar raises the level-up
		shown += Run("run 3", "show GeneralPool/LevelUpMenu");
		Assert.Contains("Notification: Weapons can now be Upgraded to Level 2", shown);
		Assert.Contains("Amount \"Weapon Upgrade\"", shown);
		Assert.Contains("Level \"2\"", Run("click GeneralPool/LevelWonMenu/MainMenu", "run 3", "show MainMenu/XPButton"));
	}

	[Fact]
	public void WithNoWeaponPlacedAnEnemyReachesThePlanetAndTheStageIsLost()
	{
		StartTestLevel("Turret", "LaserTurret", "FireCannon", "RocketLauncher");
		string shown = Run("click GeneralPool/UnitSelectMenu/Defend", "run 4.5", "show GeneralPool", "show GameCanvas/Progress");
		Assert.Contains("SpawnManager: 5 enemies (value 50) on 4 lanes, then mothership1", shown);
		Assert.Contains("\"Enemy Spaceships Approaching!\"", shown);
		Assert.Contains("Progress [1/7]", shown);

		shown = Run("run 36", "show GeneralPool/LevelFailedMenu");
		Assert.Contains("Info \"Aliens invaded our Planet!\"", shown);
		Assert.False(Shown("GeneralPool/LevelWonMenu"));
		Assert.False(Singleton<GameDataManager>.Instance.GetStageCompletionStatus("EudoraS1", DifficultyLevel.name.Normal));
	}

	/// <summary>
	/// As many picks as slots, each into the next free slot; locked units and picks beyond the
	/// slots are refused.
	/// </summary>
	[Fact]
	public void UnitSelectTakesAsManyUnlockedWeaponsAsThereAreSlotsThenOffersDefend()
	{
		StartTestLevel("Turret", "LaserTurret", "FireCannon");
		Assert.Contains("Remaining \"1 Remaining\"", Run("show GeneralPool/UnitSelectMenu"));
		Assert.False(Find("GeneralPool/UnitSelectMenu/Defend").GetComponent<Button>().interactable);
		Pick("ReboundTurret");
		Assert.Contains("Remaining \"1 Remaining\"", Run("show GeneralPool/UnitSelectMenu"));

		Pick("EMPCannon", "RocketLauncher");
		Assert.Contains("Remaining \"Defend!\"", Run("show GeneralPool/UnitSelectMenu"));
		Assert.True(Find("GeneralPool/UnitSelectMenu/Defend").GetComponent<Button>().interactable);
		Assert.False(Shown("GeneralPool/UnitSelectMenu/Units/Items/RocketLauncher/CheckMark"));
		Assert.Equal("Turret", Find("GameCanvas/SlotsLeft/0").GetComponent<UIUnitSlot>().UnitName);
	}

	/// <summary>
	/// Stage 2 of Eudora (reached by Continue after stage 1), whose weapons are pre-assigned.
	/// </summary>
	string PlayStage2()
	{
		Boot();
		CurrentGame.currentStage = Singleton<PlanetSystemDetails>.Instance.GetPlanetStage("EudoraS1");
		Singleton<GameDataManager>.Instance.SetCurrentLevelComplete();
		return Run("click MainMenu/Continue", "run 1", "click GeneralPool/PlanetPlayMenu/Play", "run 2");
	}

	/// <summary>
	/// It fills its slots itself and, without a unit select menu, sends the enemies of its own
	/// properties (their levels from its factors).
	/// </summary>
	[Fact]
	public void AStageWithPreAssignedWeaponsFillsItsSlotsAndSendsItsEnemies()
	{
		Assert.Contains("SpawnManager: 7 enemies (value 80) on 4 lanes, then mothership1", PlayStage2());
		Assert.Equal("EudoraS2", CurrentGame.currentStage.ID);
		Assert.Equal("Turret", Find("GameCanvas/SlotsLeft/0").GetComponent<UIUnitSlot>().UnitName);
		Assert.False(Shown("GeneralPool/UnitSelectMenu"));

		Run("run 8");
		Assert.NotEmpty(SpawnManager.CurrentAliveEnemies);
	}

	[Fact]
	public void EachPreAssignedWeaponIsPaidOnceWhenPlaced()
	{
		PlayStage2();
		Place("SlotsLeft/1", "WeaponPod2");
		Run("run 1");
		Assert.Equal(225, Singleton<ResourceManager>.Instance.CP);
	}

	/// <summary>
	/// A spawner with nothing queued (a mothership unknown to the enemy list queues nothing) waits,
	/// and spawns what is queued later; of a regular enemy and the mothership queued after it, only
	/// the mothership is reported as such. The spawner is one more on lane 1, which SpawnManager
	/// does not fill.
	/// </summary>
	[Fact]
	public void ASpawnerWaitsOutAnEmptyQueueAndReportsOnlyItsMothership()
	{
		StartTestLevel("Turret", "LaserTurret", "FireCannon", "EMPCannon");
		GameObject go = new GameObject("Lane1Spawner");
		go.transform.SetParent(Find("Lane1").transform);
		go.transform.position = Find("Lane1/Lane1Spawner").transform.position;
		EnemySpawner spawner = go.AddComponent<EnemySpawner>();
		List<Enemy> reported = new List<Enemy>();
		Action<GameObject, EnemySpawner> onMothership = (ship, from) => { if (from == spawner) reported.Add(ship.GetComponent<Enemy>()); };
		EnemySpawner.motherShipSpawned += onMothership;
		try
		{
			spawner.RegisterMothership("NoSuchShip");
			Run("click GeneralPool/UnitSelectMenu/Defend", "run 8");
			spawner.RegisterEnemyAndGetItsValue(1);
			spawner.RegisterMothership("mothership1");
			Run("run 16");
			Assert.True(Assert.Single(reported).IsMothership);
		}
		finally
		{
			EnemySpawner.motherShipSpawned -= onMothership;
		}
	}
}
