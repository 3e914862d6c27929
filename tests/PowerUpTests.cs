using Soomla.Store;
using UnityEngine;
using Xunit;

/// <summary>
/// A click on a pod holding a weapon opens its power-ups menu; a power-up used takes one from
/// the store, works for its duration and locks its button; selling refunds a fifth and frees the pod.
/// </summary>
public class PowerUpTests : HostTest
{
	const string Pod = "WorldCanvas/Pods/WeaponPod1";
	const string Rows = "WorldCanvas/UpgradeMenuUp/Upgrades/Items/";

	/// <summary>
	/// The test level with four weapons picked, and a Turret (50 crystals, 20 power) placed on the
	/// first pod.
	/// </summary>
	DefenseUnit StartWithATurret()
	{
		BeginTestLevel();
		Run("run 1", "down GameCanvas/SlotsLeft/0", "exit GameCanvas/SlotsLeft/0", "up GameCanvas/SlotsLeft/0 " + Pod, "run 1");
		return Find(Pod).GetComponent<GUIPodScript>().placedUnit.GetComponent<DefenseUnit>();
	}

	string OpenMenu()
	{
		return Run("enter " + Pod, "click " + Pod, "show WorldCanvas/UpgradeMenuUp");
	}

	[Fact]
	public void APowerUpUsedFromThePodsMenuTakesOneAndLocksAndSellingRefundsAFifthAndFreesThePod()
	{
		DefenseUnit turret = StartWithATurret();
		StoreInventory.GiveItem("double_damage_upg", 2);
		Assert.Contains("Count \"2\"", OpenMenu());

		Run("click " + Rows + "UpgradeMenuItem/Icon/UpgradeItem", "run 0.5");
		Assert.True(turret.isDoubleDamage);
		Assert.Equal(1, StoreInventory.GetItemBalance("double_damage_upg"));
		string shown = OpenMenu();
		Assert.Contains("Count \"1\"", shown);
		Assert.Contains("Cooldown \"15\"", shown);

		Assert.Contains("Crystals \"250\"", Run("show GameCanvas/Crystals"));
		Run("click WorldCanvas/UpgradeMenuUp/Sell", "run 1");
		Assert.Contains("Crystals \"260\"", Run("show GameCanvas/Crystals"));
		Assert.Contains("Power \"184\"", Run("show GameCanvas/Power"));
		Assert.False(turret.gameObject.activeInHierarchy);
		Assert.False(Find(Pod).GetComponent<GUIPodScript>().isOccupied);
	}

	/// <summary>
	/// With none left, the row's disabled indicator lies over the power-up's button and takes the touch.
	/// </summary>
	[Fact]
	public void APowerUpWithNoneLeftIsNotApplied()
	{
		DefenseUnit turret = StartWithATurret();
		OpenMenu();
		Run("click " + Rows + "UpgradeMenuItem[2]/Icon/UpgradeItem", "run 0.5");
		Assert.False(turret.isDoubleRate);
	}

	/// <summary>
	/// A power-up on a unit of a saved upgrade level (five: PlasmaCannon's damage 60, charge 1.5 s and
	/// cooldown 3 s doubled or halved) works from its upgraded stats and, run out, leaves them.
	/// </summary>
	[Theory]
	[InlineData("double_damage_upg", 2, 1)]
	[InlineData("double_rate_upg", 1, 2)]
	public void APowerUpOnAnUpgradedUnitStartsFromAndEndsAtItsUpgradedStats(string id, int damageTimes, float rateTimes)
	{
		OpenTestLevel();
		Singleton<GameDataManager>.Instance.SetUnitUpgradeLevel("PlasmaCannon", UpgradeChain.UnitUpgradeLevel.five);
		GameObject cannon = WeaponTests.Place("PlasmaCannon", 1);
		UnitParameters stats = cannon.GetComponent<UnitParameters>();
		StoreInventory.GiveItem(id, 1);
		Run("run 0.1");
		cannon.GetComponent<DefenseUnit>().HandleUpgradeUnit(id, 15);
		Assert.Equal(120 * damageTimes, stats.DamagePts);
		Assert.Equal(0.75f / rateTimes, stats.ChargeTime, 3);
		Assert.Equal(1.5f / rateTimes, stats.CoolDownTime, 3);

		Run("run 15.5");
		Assert.Equal(120, stats.DamagePts);
		Assert.Equal(0.75f, stats.ChargeTime, 3);
		Assert.Equal(1.5f, stats.CoolDownTime, 3);
	}

	/// <summary>
	/// An upgrade effect that has run out goes back to the pool and is no longer the unit's, so the
	/// unit's reset does not take it from the next unit the pool hands it to.
	/// </summary>
	[Fact]
	public void AnEndedUpgradeEffectStaysWithTheNextUnitWhenItsFirstUnitIsReset()
	{
		OpenTestLevel();
		DefenseUnit first = WeaponTests.Place("Turret", 1).GetComponent<DefenseUnit>();
		DefenseUnit second = WeaponTests.Place("Turret", 2).GetComponent<DefenseUnit>();
		StoreInventory.GiveItem("double_damage_upg", 2);
		Run("run 0.1");
		first.HandleUpgradeUnit("double_damage_upg", 1);
		Run("run 2.5");
		second.HandleUpgradeUnit("double_damage_upg", 15);
		first.KillIt();
		Assert.NotNull(second.gameObject.GetComponentInChildren<UpgradeEffect>());
	}

	#region Durations and cooldowns
	/// <summary>
	/// Each power-up (the rows in the order of UnitDetails.xml) works for the Turret's duration of it,
	/// its button ignores clicks until the cooldown is over, and its stat is logged.
	/// </summary>
	[Theory]
	[InlineData(1, "double_damage_upg", 15, "STAT_DD_USED")]
	[InlineData(2, "double_rate_upg", 15, "STAT_DR_USED")]
	[InlineData(3, "shield_upg", 10, "STAT_SHIELD_USED")]
	public void APowerUpLastsItsDurationAndItsButtonIsLockedUntilItsCooldownEnds(int row, string id, int duration, string stat)
	{
		DefenseUnit turret = StartWithATurret();
		UpgradableUnit upgradable = turret.GetComponent<UpgradableUnit>();
		StoreInventory.GiveItem(id, 2);
		string item = Rows + "UpgradeMenuItem[" + row + "]/Icon/UpgradeItem";
		OpenMenu();
		Run("click " + item, "run " + (duration - 1));
		Assert.True(turret.isDoubleDamage || turret.isDoubleRate || turret.isShield);
		Assert.Equal(1, upgradable.GetCurrentCoolDownOfUpgrade(id));

		OpenMenu();
		Run("click " + item, "run 1.5");
		Assert.False(turret.isDoubleDamage || turret.isDoubleRate || turret.isShield);
		Assert.Equal(0, upgradable.GetCurrentCoolDownOfUpgrade(id));
		Assert.Equal(1, StoreInventory.GetItemBalance(id));
		Assert.Equal(1, PlayerPrefs.GetInt(stat, 0));
	}
	#endregion
}
