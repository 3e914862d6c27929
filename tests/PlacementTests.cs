using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Job 4: units placed from the level's slots on its pods, paid for in crystals and power.
/// </summary>
public class PlacementTests : HostTest
{
	/// <summary>
	/// The test level (300 crystals, 200 power, four weapon pods and a module pod) with Turret (50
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

	[Theory]
	[InlineData("SlotsRight/CrystalSlot", "ModulePod1", false, true)]
	[InlineData("SlotsRight/CrystalSlot", "WeaponPod1", false, false)]
	[InlineData("SlotsLeft/0", "ModulePod1", false, false)]
	[InlineData("SlotsLeft/0", "WeaponPod1", true, false)]
	public void PodsTakeOnlyTheirKindOfUnitAndLockedPodsNone(string slot, string pod, bool locked, bool placed)
	{
		StartTestLevel();
		Pod(pod).isLocked = locked;
		Place(slot, pod);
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
	/// Set in the inspector: a weapon pod's weapon, a module pod's power module; placed free.
	/// </summary>
	[Theory]
	[InlineData("WeaponPod3", "preInitWeapon", "GammaRayGun")]
	[InlineData("ModulePod1", "preInitPower", "PowerModule")]
	public void APodPresetInTheSceneDropsItsUnitWhenTheGameBegins(string pod, string flag, string unit)
	{
		StartTestLevel(false);
		Build.Set(Pod(pod), flag, true);
		Build.Set(Pod(pod), "preInitWeaponName", unit);
		Build.Set(Pod(pod), "preInitWeaponTag", Tags.GameTags.Weapon);
		Assert.False(Pod(pod).isOccupied);

		Run("click GeneralPool/UnitSelectMenu/Defend", "run 0.3");
		Assert.Equal(unit, Pod(pod).placedUnit.name);
		Assert.Equal(300, Crystals);
	}
}
