using Soomla.Store;
using UnityEngine;
using Xunit;

/// <summary>
/// The stage's ships come down their lanes; damage types, shields, fire, EMP, death and
/// crashes into units follow the rules of Enemy, DefenseUnit and Shield.
/// </summary>
public class EnemyTests : HostTest
{
	// What a shot of this type does on hitting the ship
	static void Hit(Enemy enemy, int damage, DamageSystem.DamageType type, float duration = 2f)
	{
		enemy.Damage.ReceiveDamage(damage, enemy.ObjData, type, duration);
	}

	[Fact]
	public void TheStagesShipsComeDownTheirLanesAndTheMothershipTurnsTheUnitsAndTheMusic()
	{
		BeginTestLevel();
		Run("down GameCanvas/SlotsLeft/0", "up GameCanvas/SlotsLeft/0", "click WorldCanvas/Pods/WeaponPod4", "run 25");

		Enemy mothership = null;
		foreach (GameObject ship in SpawnManager.CurrentAliveEnemies)
		{
			Assert.StartsWith("Lane", ship.transform.parent.name);
			Assert.True(ship.transform.position.y < 5.5f);
			if (ship.GetComponent<Enemy>().IsMothership)
			{
				mothership = ship.GetComponent<Enemy>();
			}
		}
		Assert.True(mothership.isShield);
		Assert.Contains("(playing mothership_theme)", Run("show AudioManager"));

		GameObject turret = Find("WorldCanvas/Pods/WeaponPod4").GetComponent<GUIPodScript>().placedUnit;
		Vector3 toShip = (mothership.transform.position - turret.transform.position).normalized;
		Assert.True(Vector3.Dot(turret.transform.up, toShip) > 0.99f);
		Vector3 sight = turret.GetComponent<RangeSightSystem>().RangeEdgeObject.transform.position - turret.transform.position;
		Assert.Equal(20f, sight.magnitude, 3);
	}

	/// <summary>
	/// A ship comes out of its lane's warp tunnel, growing from nothing with its collider off for the
	/// half second of the warp.
	/// </summary>
	[Fact]
	public void AShipArrivesThroughItsLanesWarpTunnel()
	{
		BeginTestLevel();
		while (SpawnManager.CurrentAliveEnemies.Count == 0)
		{
			Run("run 0.1");
		}
		GameObject ship = SpawnManager.CurrentAliveEnemies[0];
		Assert.InRange(ship.transform.position.y, 4f, 4.5f);
		Assert.True(ship.transform.localScale.x < 1f);
		Assert.False(ship.GetComponent<Collider2D>().enabled);
		Run("run 0.5");
		Assert.Equal(1f, ship.transform.localScale.x);
		Assert.True(ship.GetComponent<Collider2D>().enabled);
	}

	#region Damage rules
	/// <summary>
	/// A hit on a ship whose shield is up: normal damage goes to the shield; sonic passes a ship's
	/// shield but does nothing to a shielded mothership; mega and EMP go to the hull.
	/// </summary>
	[Theory]
	[InlineData("Raider", DamageSystem.DamageType.Normal, 100, 10)]
	[InlineData("Raider", DamageSystem.DamageType.Sonic, 70, 40)]
	[InlineData("Raider", DamageSystem.DamageType.Mega, 70, 40)]
	[InlineData("Raider", DamageSystem.DamageType.EMP, 70, 40)]
	[InlineData("mothership1", DamageSystem.DamageType.Normal, 800, 170)]
	[InlineData("mothership1", DamageSystem.DamageType.Sonic, 800, 200)]
	public void AHitOnAShieldedShipGoesToTheShieldOrTheHullByItsType(string ship, DamageSystem.DamageType type, int hull, int shield)
	{
		OpenTestLevel();
		Enemy enemy = WeaponTests.Spawn(ship, 2, 5.5f);
		Hit(enemy, 30, type);
		Assert.Equal(hull, enemy.Defense.Health);
		Assert.Equal(shield, enemy.ShieldScript.GetComponent<DefenseSystem>().Health);
	}

	/// <summary>
	/// Fire burns in five ticks, and a later hit sets a new end to it; a ship still burning when it
	/// dies passes half of that fire to the ships within reach, and none to those further off. One
	/// whose fire has ended passes none, even if an earlier, longer fire ticked on past that end.
	/// </summary>
	[Theory]
	[InlineData(2f, "1.2", 50)]
	[InlineData(4f, "3.5", 60)]
	public void FireBurnsInFiveTicksAndABurningShipSpreadsHalfOfItOnDeath(float firstFire, string deathAfter, int nearHealth)
	{
		OpenTestLevel();
		Enemy burning = WeaponTests.Spawn("Scout", 2, 4f);
		Enemy near = WeaponTests.Spawn("Scout", 2, 4.5f);
		Enemy far = WeaponTests.Spawn("Scout", 2, 5.5f);
		Hit(burning, 20, DamageSystem.DamageType.Fire, firstFire);
		Assert.Equal(56, burning.Defense.Health);
		Run("run 1");
		Hit(burning, 20, DamageSystem.DamageType.Fire);
		Run("run " + deathAfter);
		Hit(burning, 60, DamageSystem.DamageType.Normal);
		Assert.False(burning.gameObject.activeSelf);
		Run("run 4.5");
		Assert.Equal(nearHealth, near.Defense.Health);
		Assert.Equal(60, far.Defense.Health);
	}

	/// <summary>
	/// EMP holds a ship still with its guns off for the hit's duration, then it flies and fires again;
	/// a mothership stops only for EMPMega. The hull takes the damage either way.
	/// </summary>
	[Theory]
	[InlineData("Scout", DamageSystem.DamageType.EMP, true)]
	[InlineData("mothership1", DamageSystem.DamageType.EMP, false)]
	[InlineData("mothership1", DamageSystem.DamageType.EMPMega, true)]
	public void EmpFreezesAShipForItsDurationAndAMothershipOnlyWhenMega(string ship, DamageSystem.DamageType type, bool frozen)
	{
		OpenTestLevel();
		Enemy enemy = WeaponTests.Spawn(ship, 2, 5f);
		int hull = enemy.Defense.Health;
		Hit(enemy, 10, type);
		Run("run 1");
		Assert.Equal(frozen ? 0f : -enemy.speed, enemy.RB2D.velocity.y);
		Assert.Equal(enemy.IsMothership && !frozen, enemy.canFire);
		Assert.Equal(hull - 10, enemy.Defense.Health);
		Run("run 1.5");
		Assert.Equal(-enemy.speed, enemy.RB2D.velocity.y);
		Assert.Equal(enemy.IsMothership, enemy.canFire);
	}

	/// <summary>
	/// A gunship that dies frozen by EMP, its guns off, comes back from the pool with its guns on.
	/// </summary>
	[Fact]
	public void AShipKilledWhileFrozenByEmpFiresAgainWhenReused()
	{
		OpenTestLevel();
		Enemy gunship = WeaponTests.Spawn("Gunship", 2, 5f);
		Hit(gunship, 10, DamageSystem.DamageType.EMP);
		Run("run 0.5");
		Hit(gunship, 150, DamageSystem.DamageType.Mega);
		Assert.False(gunship.gameObject.activeSelf);
		Assert.Same(gunship, WeaponTests.Spawn("Gunship", 2, 5f));
		Assert.True(gunship.canFire);
	}

	/// <summary>
	/// A ship that dies goes back to the pool, explodes where it was and drops its coins, which are
	/// taken by themselves a little later.
	/// </summary>
	[Fact]
	public void ADeadShipExplodesAndDropsCoinsThatAreTaken()
	{
		OpenTestLevel();
		Enemy scout = WeaponTests.Spawn("Scout", 2, 3f);
		scout.GetComponent<ItemDropper>().DropChance = 100;
		Hit(scout, 60, DamageSystem.DamageType.Normal);
		Assert.False(scout.gameObject.activeSelf);
		string pool = Run("show GeneralPool");
		Assert.Contains("ExplosionEnemy", pool);
		Assert.Contains("coins_gold", pool);
		Run("run 2.5");
		Assert.InRange(StoreInventory.GetItemBalance("coins_gold"), 1, 2);
		Assert.DoesNotContain("ExplosionEnemy", Run("show GeneralPool"));
	}
	#endregion

	/// <summary>
	/// A ship flying into a placed unit destroys it and frees its pod, unless the unit's shield is up;
	/// the ship dies of the crash, unless its own shield is up. A shield up takes the crash instead.
	/// </summary>
	[Theory]
	[InlineData("Scout", false, false, false)]
	[InlineData("Scout", true, true, false)]
	[InlineData("Raider", false, false, true)]
	public void AShipTouchingAUnitKillsItAndFreesThePodUnlessAShieldIsUp(string ship, bool unitShielded, bool unitLives, bool shipLives)
	{
		OpenTestLevel();
		GameObject turret = WeaponTests.Place("Turret", 1);
		DefenseUnit unit = turret.GetComponent<DefenseUnit>();
		if (unitShielded)
		{
			unit.HandleUpgradeUnit("shield_upg", 10);
		}
		Enemy enemy = WeaponTests.Spawn(ship, 1, -1.4f);
		Run("run 1");
		Assert.Equal(unitLives, turret.activeSelf);
		Assert.Equal(unitLives, Find("WorldCanvas/Pods/WeaponPod1").GetComponent<GUIPodScript>().isOccupied);
		Assert.False(unit.isShield);
		Assert.Equal(shipLives, enemy.gameObject.activeSelf);
		Assert.False(enemy.isShield);
	}
}
