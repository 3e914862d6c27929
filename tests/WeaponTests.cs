using UnityEngine;
using Xunit;

/// <summary>
/// A weapon placed on a pod sees an enemy coming down its lane, fires on its own cycle and
/// kills it, with the stats and the look of its saved upgrade level.
/// </summary>
public class WeaponTests : HostTest
{
	/// <summary>
	/// A unit from the pool dropped on a weapon pod, as a unit slot does when released over it.
	/// </summary>
	internal static GameObject Place(string unit, int pod)
	{
		string type = Singleton<UnitDetails>.Instance.GetUnitWeapon(unit).type.ToString();
		GameObject go = Singleton<GeneralPool>.Instance.getItemFromPool(type, unit);
		Find("WorldCanvas/Pods/WeaponPod" + pod).GetComponent<GUIPodScript>().DragDrop(go);
		return go;
	}

	/// <summary>
	/// An enemy from the pool set off down a lane from the given height, as EnemySpawner does; it
	/// keeps to its lane and takes no head start.
	/// </summary>
	internal static Enemy Spawn(string name, int lane, float y)
	{
		GameObject go = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.Enemy, name);
		Enemy enemy = go.GetComponent<Enemy>();
		enemy.canShiftLanes = false;
		enemy.headStart = false;
		EnemySpawner spawner = Find("Lane" + lane + "/Lane" + lane + "Spawner").GetComponent<EnemySpawner>();
		go.transform.SetParent(spawner.transform.parent);
		go.transform.position = new Vector3(spawner.transform.position.x, y, 0);
		go.transform.localRotation = Quaternion.identity;
		enemy.Initialize("Lane" + lane, spawner);
		return enemy;
	}

	/// <summary>
	/// Every weapon kills a scout coming down its lane before the scout reaches it (a crash would
	/// take the unit too). The mine is spent by its blast; the wormhole, which lives 8 s, is placed
	/// when the scout is near.
	/// </summary>
	[Theory]
	[InlineData("Turret", 2.5f)]
	[InlineData("LaserTurret", 2.5f)]
	[InlineData("FireCannon", 2.5f)]
	[InlineData("EMPCannon", 2.5f)]
	[InlineData("RocketLauncher", 2.5f)]
	[InlineData("SpaceMine", 2.5f)]
	[InlineData("ReboundTurret", 2.5f)]
	[InlineData("PlasmaCannon", 2.5f)]
	[InlineData("SonicEmitter", 2.5f)]
	[InlineData("GammaRayGun", 2.5f)]
	[InlineData("WormholeWeapon", 0.5f)]
	[InlineData("TeslaDestroyer", 2.5f)]
	[InlineData("LaserEmitter", 2.5f)]
	public void APlacedWeaponKillsAnEnemyComingDownItsLane(string weapon, float enemyHeight)
	{
		OpenTestLevel();
		GameObject unit = Place(weapon, 1);
		Enemy scout = Spawn("Scout", 1, enemyHeight);
		for (int i = 0; i < 20 && scout.gameObject.activeSelf; i++)
		{
			Run("run 1");
		}
		Assert.False(scout.gameObject.activeSelf);
		Assert.Equal(weapon != "SpaceMine", unit.activeSelf);
	}

	/// <summary>
	/// The saved upgrade level gives the placed unit the base stats of UnitDetails.xml plus the
	/// level's percentage, and shows the visual of that level (and the badge at five), whose gun fires.
	/// </summary>
	[Theory]
	[InlineData(UpgradeChain.UnitUpgradeLevel.one, 100, 20, 1f, "Level1")]
	[InlineData(UpgradeChain.UnitUpgradeLevel.two, 115, 23, 0.8696f, "Level1")]
	[InlineData(UpgradeChain.UnitUpgradeLevel.three, 130, 26, 0.7692f, "Level3")]
	[InlineData(UpgradeChain.UnitUpgradeLevel.four, 160, 32, 0.625f, "Level3")]
	[InlineData(UpgradeChain.UnitUpgradeLevel.five, 200, 40, 0.5f, "Level5")]
	public void TheSavedUpgradeLevelSetsTheStatsAndTheVisualThatFires(UpgradeChain.UnitUpgradeLevel level, int health, int damage, float coolDown, string visual)
	{
		OpenTestLevel();
		Singleton<GameDataManager>.Instance.SetUnitUpgradeLevel("Turret", level);
		GameObject turret = Place("Turret", 1);
		UnitParameters stats = turret.GetComponent<UnitParameters>();
		Assert.Equal(level, stats.currentLevel);
		Assert.Equal(health, stats.defense.MaxHealth);
		Assert.Equal(damage, stats.DamagePts);
		Assert.Equal(coolDown, stats.CoolDownTime, 3);

		Spawn("Scout", 1, 2.5f);
		Run("run 1");
		foreach (Turret gun in turret.GetComponentsInChildren<Turret>(true))
		{
			Assert.Equal(gun.name == visual, gun.gameObject.activeSelf);
			Assert.Equal(gun.name == visual, gun.GunAnimator.triggers.Contains("Fire"));
		}
		Assert.Equal(level == UpgradeChain.UnitUpgradeLevel.five, turret.transform.Find("Level5Badge").gameObject.activeSelf);
	}

	/// <summary>
	/// A laser emitter takes a beam per gun from the pool when placed, and gives them back when it
	/// goes back to the pool itself (sold or destroyed); placed again, it has two beams out again.
	/// </summary>
	[Fact]
	public void ALaserEmitterGivesItsBeamsBackWhenItGoesBackToThePool()
	{
		OpenTestLevel();
		GameObject emitter = Place("LaserEmitter", 1);
		Singleton<GeneralPool>.Instance.returnItemToPool(emitter);
		Assert.Same(emitter, Place("LaserEmitter", 2));
		Assert.Equal(2, Run("show GeneralPool").Split("LaserBeam").Length - 1);
	}
}
