/*
 * Runs the weapons store tab. When the tab opens it fills a scroll list with pooled unit entries.
 * For the selected unit it shows the icon, costs, parameter sliders and lock state. Awake builds
 * the chain of upgrade items once, one for each priced level. The static events are the only link
 * to UnitSelectMenuItem and UpgradeChainItem. Selecting an unlocked unit raises selectedUnitLevel
 * so chain items redraw themselves, and chain items raise refreshUpgradeChain and
 * loadUpgradeDetails back here. The class also holds the level enum and the static cost and XP
 * unlock tables that other classes read.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class UpgradeChain : MonoBehaviour {
	
	public GameObject scrollItemsParent;
	public ScrollRect unitsScrollRect;

	public GameObject UpgradeDescriptonObj;
	public Image UnitIcon;
	public Text UnitNameText;
	public Image CurrentLevelIcon;

	public GameObject Chain;
	public GameObject LockPanel;
	public GameObject XPLockInfo;
	public GameObject PremiumLockInfo;
	public Text UnlockedAtLevlText;

	public GameObject WeaponParametersParent;
	public Text CrystalsText;
	public Text PowerText;

	/// <summary>
	/// These wrap the level multiplier in description lines, so a multiplier of 25 shows as "+25%".
	/// </summary>
	string upgTAG1 = "+";
	string upgTAG2 = "%";
	public static readonly string notTag = "Weapons can now be Upgraded to Level ";

	bool isLocked;

	List<GameObject> upgDescriptionObjs = new List<GameObject> ();
	List<GameObject> paramSliders = new List<GameObject> ();

	List<GameObject> units = new List<GameObject>();

	/// <summary>
	/// The underlying values run from 0 to 4, so a level's rank is its int value and its displayed
	/// number is rank + 1.
	/// </summary>
	public enum UnitUpgradeLevel
	{
		one,
		two,
		three,
		four,
		five
	}
	UnitWeapon currSelectedUnit;

	/// <summary>
	/// Coin price of each level. Level one has no entry, so no chain item is built for it.
	/// </summary>
	static readonly Dictionary<UnitUpgradeLevel,int> upgradeCostDict = new Dictionary<UnitUpgradeLevel, int>
	{
		{ UnitUpgradeLevel.two ,1000},
		{ UnitUpgradeLevel.three ,3000},
		{ UnitUpgradeLevel.four ,8000},
		{ UnitUpgradeLevel.five,20000 }
	};

	/// <summary>
	/// XP level the player needs before each upgrade level can be bought; four, for example, needs
	/// 10. Looking up level one throws KeyNotFoundException.
	/// </summary>
	public static readonly Dictionary<UnitUpgradeLevel,int> upgradeUnlocksAtXPLevelDict = new Dictionary<UnitUpgradeLevel, int>
	{
		{ UnitUpgradeLevel.two , 2},
		{ UnitUpgradeLevel.three ,5},
		{ UnitUpgradeLevel.four ,10},
		{ UnitUpgradeLevel.five, 15 }
	};		

	/// <summary>
	/// Raised with rank equal to (int)level so that chain items can compare ranks.
	/// </summary>
	public delegate void SelectedUnitLevel (UpgradeChain.UnitUpgradeLevel level,int rank,string unitName);
	public static event SelectedUnitLevel selectedUnitLevel;

	void Awake()
	{
		LoadUpgradeChainDetails ();
	}		

	void OnEnable()
	{
		UnitSelectMenuItem.loadUnitDetails += HandleloadUnitDetails;
		UpgradeChainItem.refreshUpgradeChain += HandlerefreshUpgradeChain;
		UpgradeChainItem.loadUpgradeDetails += HandleloadUpgradeDetails;
		StoreUITab.tabOpened += HandletabOpened;
	}
		
	void OnDisable()
	{
		UnitSelectMenuItem.loadUnitDetails -= HandleloadUnitDetails;
		UpgradeChainItem.refreshUpgradeChain -= HandlerefreshUpgradeChain;
		UpgradeChainItem.loadUpgradeDetails -= HandleloadUpgradeDetails;
		StoreUITab.tabOpened -= HandletabOpened;
	}

	void HandleloadUpgradeDetails (string unitName, UpgradeChain.UnitUpgradeLevel upgLevel)
	{
		ResetUpgradeDescription ();
		LoadUpgradeDetails (unitName,upgLevel);
	}

	void HandletabOpened (StoreUI.StoreTabs tabType)
	{
		if (tabType == StoreUI.StoreTabs.Weapons) {
			// Invoke finds Initialize by its name string, so renaming the method would stop this
			// delayed call from reaching it.
			Invoke ("Initialize", 0.2f);
		}
	}

	/// <summary>
	/// Runs after a purchase. It redraws the level icon and the parameters and clears any upgrade
	/// description still shown.
	/// </summary>
	void HandlerefreshUpgradeChain (UpgradeChain.UnitUpgradeLevel level, int rank, string unitName)
	{
		CurrentLevelIcon.sprite = Singleton<GameManager> .Instance.GetIconForUpgradeLevel (level);
		ResetUpgradeDescription ();
		UnitWeapon unitWeapon = Singleton<UnitDetails> .Instance.GetUnitWeapon (unitName);
		LoadParams (unitWeapon);
	}

	void HandleloadUnitDetails (GameObject unit)
	{		
		// Both panels are hidden first and shown again only as the lock check requires, so a
		// locked unit shows no chain.
		Chain.SetActive (false);
		LockPanel.SetActive (false);

		ResetUpgradeDescription ();

		UnitNameText.text = unit.name;
		UpgradeChain.UnitUpgradeLevel unitLevel = Singleton<GameDataManager> .Instance.GetUnitUpgradeLevel (unit.name);
		if (UnitIcon != null) {
			UnitIcon.sprite = Singleton<SpritesManager> .Instance .GetIconForUnit (unit.name);
		}
		CurrentLevelIcon.sprite = Singleton<GameManager> .Instance .GetIconForUpgradeLevel (unitLevel);

		UnitWeapon unitWeapon = Singleton<UnitDetails> .Instance.GetUnitWeapon (unit.name);
		currSelectedUnit = unitWeapon;
		CrystalsText.text = unitWeapon.ResourceRequired.ToString ();
		PowerText.text = unitWeapon.PowerRequired.ToString ();
		LoadParams (unitWeapon);

		// CheckForLock reads currSelectedUnit, so it must run after that field is set above.
		CheckForLock ();

		if (!isLocked) {
			Chain.SetActive (true);

			// The event is null when no chain item is enabled and subscribed.
			if (selectedUnitLevel != null) {
				selectedUnitLevel (unitLevel, (int)unitLevel, unit.name);
			}
		}

	}

	/// <summary>
	/// Either condition can lock: an XP level below the unit's requirement, or a premium unit while
	/// the premium store item's balance is 0 or less. LockItem(false) only clears the flag; hiding
	/// the panel is left to the caller.
	/// </summary>
	void CheckForLock()
	{
		DisableXPLock ();
		DisablePremiumTag ();
		LockItem (false);

		if (Singleton<ProgressionManager> .Instance.CurrLevel < currSelectedUnit.UnlockedAtXPLevel) {
			LockItem (true);
			EnableXPLock ();
		}
		if (currSelectedUnit.isPremium) {
			EnablePremiumTag ();
			if (Singleton<ResourceManager> .Instance.GetSoomlaStoreItemBalance (Soomla.Store.norlavia.StoreAssets.GO_PREMIUM_ID) <= 0) {				
				LockItem (true);
			}
		}

	}

	void LockItem(bool isLock)
	{
		isLocked = isLock;
		if (isLock) {
			LockPanel.SetActive (true);
		}
	}

	void EnableXPLock()
	{
		XPLockInfo.SetActive (true);
		UnlockedAtLevlText.text = currSelectedUnit.UnlockedAtXPLevel.ToString ();
	}

	void EnablePremiumTag()
	{
		PremiumLockInfo.SetActive (true);
	}

	void DisablePremiumTag()
	{
		PremiumLockInfo.SetActive (false);
	}

	void DisableXPLock()
	{
		XPLockInfo.SetActive (false);
	}

	void Initialize()
	{
		ResetMenu ();
		List<string> allWeapons = Singleton<UnitDetails> .Instance.GetAllUnits ();		
		StartCoroutine (LoadWeapons (allWeapons));
	}

	/// <summary>
	/// Builds one entry per frame, yielding between them, then opens the first entry's description.
	/// An empty weapon list makes units[0] throw.
	/// </summary>
	IEnumerator LoadWeapons(List<string> allWeapons)
	{		
		for (int i = 0; i < allWeapons.Count; i++) {		
			GameObject unit = Singleton<GeneralPool> .Instance.getItemFromPool (Tags.GameTags.UI,"UnitSelectMenuItem");
			unit.transform.SetParent (scrollItemsParent.transform);
			unit.transform.localScale = new Vector3 (1, 1, 1);
			unit.GetComponent<UnitSelectMenuItem> ().Initialize (allWeapons [i],UnitSelectMenuItem.ItemType.NormalUnitItem);
			units.Add (unit);
			yield return null;
		}
		units [0].GetComponent<UnitSelectMenuItem> ().GetDescription ();

	}

	void LoadUpgradeChainDetails()
	{
		// The keys are copied into a list so they can be indexed; chain items are parented in the
		// dictionary's enumeration order.
		List<UpgradeChain.UnitUpgradeLevel> keys = new List<UnitUpgradeLevel> (UpgradeChain.upgradeCostDict.Keys);

		for (int i = 0; i < UpgradeChain.upgradeCostDict.Count; i++) {
			GameObject item = Singleton<GeneralPool> .Instance.getItemFromPool (Tags.GameTags.UI,"UpgradeChainItem");
			item.GetComponent<UpgradeChainItem> ().Initialize (keys[i], UpgradeChain.upgradeCostDict [keys [i]]);
			item.transform.SetParent (Chain.transform);
			item.transform.localScale = Vector3.one;
		}
	}

	public static int GetUnlockLevelForUpgradeLevel(UnitUpgradeLevel level)
	{
		return upgradeUnlocksAtXPLevelDict [level];
	}

	/// <summary>
	/// Largest int value of the enum; with five levels this is 4.
	/// </summary>
	public static int GetMaxRankOfUpgradeLevels()
	{		
		return Enum.GetValues (typeof(UpgradeChain.UnitUpgradeLevel)).Cast<int> ().Max ();
	}

	/// <summary>
	/// Adds one green "+N%" line for each upgradable parameter. The multiplier depends only on the
	/// level, so every line shows the same percentage.
	/// </summary>
	void LoadUpgradeDetails(string unit,UpgradeChain.UnitUpgradeLevel level)
	{	
		List< WeaponParameter > paramsDetails = Singleton<UnitDetails> .Instance.GetUnitWeaponParameters (unit);
		for (int i = 0; i < paramsDetails.Count; i++) {			
			if (paramsDetails [i].isUpgradable) {
				GameObject unit_desc = Singleton<GeneralPool> .Instance.getItemFromPool (Tags.GameTags.UI,"UITextWithIcon");								
				int multiplier = Singleton<GameManager> .Instance .GetMultiplierForUpgradeLevel (level);
				unit_desc.GetComponent<UITextWithIcon> ().Initialize (paramsDetails [i].ID, upgTAG1+multiplier+upgTAG2, Color.green, paramsDetails [i].description);
				unit_desc.transform.SetParent (UpgradeDescriptonObj.transform);
				unit_desc.transform.localScale = Vector3.one;
				upgDescriptionObjs.Add (unit_desc);
			}
		}

	}

	/// <summary>
	/// Returns each pooled line, then clears the list so no object is returned twice.
	/// </summary>
	void ResetUpgradeDescription()
	{		
		for (int i = 0; i < upgDescriptionObjs.Count; i++) {			
			Singleton<GeneralPool> .Instance .returnItemToPool (upgDescriptionObjs [i]);
		}
		upgDescriptionObjs.Clear ();
	}

	void ResetMenu()
	{
		for (int i = 0; i < units.Count; i++) {			
			Singleton<GeneralPool> .Instance.returnItemToPool (units [i]);
		}
		units.Clear ();
		UnitIcon.sprite = Singleton<GameManager> .Instance .GetEmptyIcon ();
		CurrentLevelIcon.sprite = Singleton<GameManager> .Instance .GetEmptyIcon ();
		UnitNameText.text = string.Empty;
		CrystalsText.text = string.Empty;
		PowerText.text = string.Empty;
		ResetUpgradeDescription ();
	}
		
	void LoadParams(UnitWeapon weapon)
	{		
		// paramSliders is passed by ref, so the callee may change which list this field holds.
		Singleton<GameManager> .Instance.ShowWeaponParamsAt (WeaponParametersParent, weapon,ref paramSliders);
	}

	/// <summary>
	/// ResetMenu runs here and again inside Initialize; returning to the pool twice is avoided
	/// because the first call clears the lists.
	/// </summary>
	public void ReloadUnits()
	{
		ResetMenu ();
		Initialize ();
	}


}
