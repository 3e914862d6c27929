using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Units placed from the level's slots on its pods, paid for in crystals and power.
/// </summary>
public class PlacementTests : HostTest
{
	/// <summary>
	/// The test level (300 crystals, 200 power, four free weapon pods and a free module pod) with Turret (50
	/// crystals, 20 power, recharging in 5 s) in slot 0, FireCannon (100, 40) in slot 1, then
	/// RocketLauncher (150, 60) and LaserTurret (75, 30) in the right slots beside the crystal module
	/// slot (50, 0).
	/// </summary>
	void StartTestLevel(bool begin = true)
	{
		OpenTestLevel();
		Pick("Turret", "FireCannon", "RocketLauncher", "LaserTurret");
		if (begin)
		{
			Run("click GeneralPool/UnitSelectMenu/Defend", "run 0.5");
		}
	}

	void Place(string slot, string pod)
	{
		Run("down GameCanvas/" + slot, "click GameCanvas/" + slot, "enter WorldCanvas/Pods/" + pod, "click WorldCanvas/Pods/" + pod, "run 0.1");
	}

	static GUIPodScript Pod(string name)
	{
		return Find("WorldCanvas/Pods/" + name).GetComponent<GUIPodScript>();
	}

	static Button SlotButton(GameObject slot)
	{
		return slot.transform.Find("Slot").GetComponent<Button>();
	}

	static int Crystals { get { return Singleton<ResourceManager>.Instance.CP; } }

	/// <summary>
	/// Tapping the slot then the pod, or dragging from the slot onto the pod.
	/// </summary>
	[Theory]
	[InlineData("down {0}|click {0}|enter {1}|click {1}")]
	[InlineData("down {0}|exit {0}|up {0} {1}")]
	public void AUnitPlacedFromASlotOnAPodCostsItsCrystalsAndPowerAndTheSlotRecharges(string commands)
	{
		StartTestLevel();
		Run(string.Format(commands, "GameCanvas/SlotsLeft/0", "WorldCanvas/Pods/WeaponPod2").Split('|'));
		Run("run 0.1");
		Assert.Equal("Turret", Pod("WeaponPod2").placedUnit.name);
		Assert.Equal(250, Crystals);
		Assert.Equal(180, Singleton<ResourceManager>.Instance.PP);
		Button slot = SlotButton(Find("GameCanvas/SlotsLeft/0"));
		Assert.False(slot.interactable);
		Run("run 5");
		Assert.True(slot.interactable);
	}

	/// <summary>
	/// WeaponPod5 is locked in the scene; a unit tapped or dragged onto it goes back.
	/// </summary>
	[Theory]
	[InlineData("SlotsRight/CrystalSlot", "ModulePod1", true)]
	[InlineData("SlotsRight/CrystalSlot", "WeaponPod1", false)]
	[InlineData("SlotsLeft/0", "ModulePod1", false)]
	[InlineData("SlotsLeft/0", "WeaponPod5", false)]
	[InlineData("SlotsLeft/0", "WeaponPod5", false, true)]
	public void PodsTakeOnlyTheirKindOfUnitAndLockedPodsNone(string slot, string pod, bool placed, bool drag = false)
	{
		StartTestLevel();
		if (drag)
		{
			Run("down GameCanvas/" + slot, "exit GameCanvas/" + slot, "up GameCanvas/" + slot + " WorldCanvas/Pods/" + pod, "run 0.1");
		}
		else
		{
			Place(slot, pod);
		}
		Assert.Equal(placed, Pod(pod).isOccupied);
		Assert.Equal(placed ? 250 : 300, Crystals);
		Assert.Null(Singleton<GameManager>.Instance.constants.currentSelectedUnitObject);
	}

	[Fact]
	public void SlotsGreyOutWhenShortOfCrystalsOrOfAFreePodOfTheirKind()
	{
		StartTestLevel();
		Place("SlotsRight/2", "WeaponPod1");
		Place("SlotsRight/CrystalSlot", "ModulePod1");
		Place("SlotsLeft/0", "WeaponPod2");
		Assert.Equal(50, Crystals);
		UIUnitSlot laserTurret = Find("GameCanvas/SlotsRight").transform.GetChild(2).GetComponent<UIUnitSlot>();
		Assert.False(SlotButton(laserTurret.gameObject).interactable);
		Assert.Equal(Color.red, laserTurret.crystalsReqText.color);
		Assert.Equal(Color.green, laserTurret.powerReqText.color);
		Assert.False(SlotButton(Find("GameCanvas/SlotsLeft/1")).interactable);

		// Recharged, the turret slot is affordable again; the module slot has no free pod
		Run("run 5.5");
		Assert.True(SlotButton(Find("GameCanvas/SlotsLeft/0")).interactable);
		Assert.False(SlotButton(Find("GameCanvas/SlotsRight/CrystalSlot")).interactable);
	}

	/// <summary>
	/// A pod disabled and enabled again keeps the unit on it: a second unit goes back, and the
	/// first one's death frees the pod.
	/// </summary>
	[Fact]
	public void APodEnabledAgainKeepsItsUnit()
	{
		StartTestLevel();
		Place("SlotsLeft/0", "WeaponPod2");
		GameObject turret = Pod("WeaponPod2").placedUnit;
		Pod("WeaponPod2").gameObject.SetActive(false);
		Pod("WeaponPod2").gameObject.SetActive(true);
		Run("run 5.5");
		Place("SlotsLeft/0", "WeaponPod2");
		Assert.Equal(250, Crystals);
		Assert.Same(turret, Pod("WeaponPod2").placedUnit);

		turret.GetComponent<DefenseUnit>().KillIt();
		Assert.False(Pod("WeaponPod2").isOccupied);
		Assert.Equal(4, Singleton<GameManager>.Instance.GetPodAvailCountForPodType(GUIPodScript.PodType.WeaponPod));
	}

	/// <summary>
	/// The crystal module slot, not assignable, reset while recharging is no longer recharging: cut
	/// off by a lack of crystals, it comes back when they come with a free module pod.
	/// </summary>
	[Fact]
	public void AFixedSlotResetWhileRechargingIsEnabledAgainWhenItCanBeUsed()
	{
		StartTestLevel();
		Place("SlotsRight/CrystalSlot", "ModulePod1");
		Find("GameCanvas/SlotsRight/CrystalSlot").GetComponent<UIUnitSlot>().ResetToDefaults();
		Pod("ModulePod1").placedUnit.GetComponent<ResourceProductionUnit>().Sell();
		Place("SlotsRight/2", "WeaponPod1");
		Place("SlotsLeft/1", "WeaponPod2");
		Assert.False(SlotButton(Find("GameCanvas/SlotsRight/CrystalSlot")).interactable);

		Singleton<ResourceManager>.Instance.IncreaseCrystals(50);
		Assert.True(SlotButton(Find("GameCanvas/SlotsRight/CrystalSlot")).interactable);
	}

	[Fact]
	public void CancellingASlotDuringUnitSelectGivesItsPickBack()
	{
		StartTestLevel(false);
		Run("click GameCanvas/SlotsLeft/0/Cancel");
		Assert.Contains("Remaining \"1 Remaining\"", Run("show GeneralPool/UnitSelectMenu"));
		Assert.False(Find("GeneralPool/UnitSelectMenu/Defend").GetComponent<Button>().interactable);
		Assert.False(Find("GeneralPool/UnitSelectMenu/Units/Items/Turret/CheckMark").activeSelf);
		Assert.Null(Find("GameCanvas/SlotsLeft/0").GetComponent<UIUnitSlot>().UnitName);

		Pick("SpaceMine");
		Assert.Contains("Remaining \"Defend!\"", Run("show GeneralPool/UnitSelectMenu"));
		Assert.Equal("SpaceMine", Find("GameCanvas/SlotsLeft/0").GetComponent<UIUnitSlot>().UnitName);
	}

	[Fact]
	public void AClickOnTheBackgroundPutsTheHeldUnitBack()
	{
		StartTestLevel();
		Run("down GameCanvas/SlotsLeft/0", "click GameCanvas/SlotsLeft/0");
		GameObject held = Singleton<GameManager>.Instance.constants.currentSelectedUnitObject;
		Assert.True(held.activeSelf);

		Run("click GameCanvas/Background");
		Assert.Null(Singleton<GameManager>.Instance.constants.currentSelectedUnitObject);
		Assert.False(held.activeSelf);
		Assert.False(Find("GameCanvas/SlotsLeft/0/Selected").activeSelf);
	}

	/// <summary>
	/// Set in the inspector: a weapon pod's weapon (set here on WeaponPod3), the scene's ModulePod2
	/// its power module; placed free, on their pods.
	/// </summary>
	[Fact]
	public void PodsPresetInTheSceneDropTheirUnitsWhenTheGameBegins()
	{
		StartTestLevel(false);
		Build.Set(Pod("WeaponPod3"), "preInitWeapon", true);
		Build.Set(Pod("WeaponPod3"), "preInitWeaponName", "GammaRayGun");
		Build.Set(Pod("WeaponPod3"), "preInitWeaponTag", Tags.GameTags.Weapon);
		Assert.False(Pod("ModulePod2").isOccupied);

		Run("click GeneralPool/UnitSelectMenu/Defend", "run 0.3");
		Assert.Equal("GammaRayGun", Pod("WeaponPod3").placedUnit.name);
		Assert.Equal("PowerModule", Pod("ModulePod2").placedUnit.name);
		Assert.Equal(Pod("ModulePod2").transform.position, Pod("ModulePod2").placedUnit.transform.position);
		Assert.Equal(300, Crystals);
	}
}
