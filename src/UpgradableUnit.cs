/*
 * Tracks a unit's upgrade level and its per-upgrade cooldowns. On every enable it reads the level,
 * applies that level's stats through UnitParameters, sets the level icon and makes exactly one of
 * three visual objects active. Awake removes "(Clone)" from the parent's name so that name-based
 * lookups match. It then starts a zero cooldown for each upgrade the unit has. Upgrade passes the
 * upgrade to the DefenseUnit and counts down whole seconds in upgradesDurationDict, which
 * UpgradeItem polls. The static sell event kills the parent unit when that unit is the one sold.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UpgradableUnit : MonoBehaviour, IReset
{
	/// <summary>
	/// Falls back to this object in Awake when left unassigned; its name is the key for the upgrade
	/// list and the saved level.
	/// </summary>
	public GameObject parentUnit;
	public GameObject CurrLevelIcon;

	public GameObject DefaultLevelObject;
	public GameObject VisualUpgrade1Object;
	public GameObject VisualUpgrade2Object;

	UpgradeChain.UnitUpgradeLevel currLevel;

	UnitParameters unitParamsScript;

	SpriteRenderer currLevelIconSprite;

	GameObject currentCoreObject;
	List<string> upgradesList;	

	/// <summary>
	/// Seconds of cooldown left for each upgrade name; 0 means the upgrade is ready.
	/// </summary>
	Dictionary<string,int> upgradesDurationDict = new Dictionary<string, int>();

	void Awake()
	{
		unitParamsScript = GetComponent<UnitParameters> ();
		currLevelIconSprite = CurrLevelIcon.GetComponent<SpriteRenderer> ();

		if (parentUnit == null) {
			parentUnit = gameObject;
		}
		// Copies made with Instantiate get a "(Clone)" suffix; removing it leaves the bare prefab
		// name that UnitDetails and GameDataManager look up.
		parentUnit.name = parentUnit.name.Replace ("(Clone)", string.Empty);
		upgradesList = Singleton<UnitDetails> .Instance.GetAllUpgradesFor (parentUnit.name);
		LoadUpgradeDurationDetails ();
	}
		
	void OnEnable()
	{
		UpgradeMenu.sellUnit += HandlesellUnit;
		// Runs on each enable, so a unit reused from a pool picks up the current saved level
		// again.
		Initialize ();
	}

	void OnDisable(){
		UpgradeMenu.sellUnit -= HandlesellUnit;
	}

	void HandlesellUnit(GameObject unit){
		// sellUnit is static, so every enabled UpgradableUnit hears each sale; this comparison
		// makes only the sold unit die.
		if (unit == parentUnit) {
			DefenseUnit parentUnitScript = unit.GetComponent<ObjectData> ().GetMonoOfType<DefenseUnit> ()as DefenseUnit;
			parentUnitScript.KillIt ();
		}
	}

	void Initialize()
	{
		// A stage whose MWFU flag is set forces level five, whatever is saved; currentStageProps
		// can be null outside such stages.
		if (CurrentGame.currentStageProps != null && CurrentGame.currentStageProps.MWFU) {
			currLevel = UpgradeChain.UnitUpgradeLevel.five;
		}else{
			currLevel = Singleton<GameDataManager> .Instance.GetUnitUpgradeLevel (parentUnit.name);
		}
		unitParamsScript.Initialize (currLevel,Singleton<GameManager>.Instance .GetMultiplierForUpgradeLevel (currLevel));
		currLevelIconSprite.sprite = Singleton<GameManager> .Instance .GetIconForUpgradeLevel (currLevel);
		ProcessUpgradeLevelVisual (currLevel);
	}

	void LoadUpgradeDurationDetails()
	{
		// Dictionary.Add throws if the upgrade list holds the same name twice.
		for (int i = 0; i < upgradesList.Count; i++) {
			upgradesDurationDict.Add (upgradesList[i], 0);
		}
	}

	void ResetUpgradeDurationDetails()
	{
		// The dictionary was filled from upgradesList, so both have the same count and index i
		// always names an existing key.
		for (int i = 0; i < upgradesDurationDict.Count; i++) {	
			upgradesDurationDict [upgradesList [i]] = 0; 
		}
	}



	/// <summary>
	/// Levels one and two show the default object, three and four the first visual upgrade, and
	/// five the second; disabling all first leaves exactly one active.
	/// </summary>
	void ProcessUpgradeLevelVisual(UpgradeChain.UnitUpgradeLevel level)
	{
		DisableAllVisualUpgradeObjects ();

		switch (level) {
		case UpgradeChain.UnitUpgradeLevel.one:
			DefaultLevelObject.SetActive (true);
			DefaultLevelObject.GetComponent<IInitialize> ().Initialize ();
			break;
		case UpgradeChain.UnitUpgradeLevel.two:
			DefaultLevelObject.SetActive (true);
			DefaultLevelObject.GetComponent<IInitialize> ().Initialize ();
			break;
		case UpgradeChain.UnitUpgradeLevel.three:
			VisualUpgrade1Object.SetActive (true);
			VisualUpgrade1Object.GetComponent<IInitialize> ().Initialize ();
			break;
		case UpgradeChain.UnitUpgradeLevel.four:
			VisualUpgrade1Object.SetActive (true);
			VisualUpgrade1Object.GetComponent<IInitialize> ().Initialize ();
			break;
		case UpgradeChain.UnitUpgradeLevel.five:
			VisualUpgrade2Object.SetActive (true);
			VisualUpgrade2Object.GetComponent<IInitialize> ().Initialize ();
			break;
		}
	}

	public void DisableAllVisualUpgradeObjects ()
	{
		DefaultLevelObject.SetActive (false);
		VisualUpgrade1Object.SetActive (false);
		VisualUpgrade2Object.SetActive (false);
	}

	/// <summary>
	/// The cooldown starts only if the DefenseUnit's object is active in the hierarchy; otherwise
	/// the stored cooldown keeps its value.
	/// </summary>
	public void Upgrade(string upgName,int duration,ObjectData objData){		

		DefenseUnit parentUnitScript = objData.GetMonoOfType<DefenseUnit> ()as DefenseUnit;
		parentUnitScript.HandleUpgradeUnit (upgName,duration);

		if (parentUnitScript.gameObject.activeInHierarchy) {
			StartCoroutine (StartCoolDownForUpgrade (upgName, duration));
		}

	}

	/// <summary>
	/// Throws KeyNotFoundException for a name that is not in this unit's upgrade list.
	/// </summary>
	public int GetCurrentCoolDownOfUpgrade(string upgName)
	{
		return upgradesDurationDict [upgName];
	}

	/// <summary>
	/// Sets the entry to duration, then lowers it once a second; a duration of 3 reads 3, 2, 1, 0
	/// over about three seconds. A duration of 0 or less never enters the loop.
	/// </summary>
	IEnumerator StartCoolDownForUpgrade(string upgName,int duration){	
		upgradesDurationDict [upgName] = duration;		
		while (upgradesDurationDict[upgName] > 0) {
			yield return new WaitForSeconds (1f);
			upgradesDurationDict [upgName]--;
		}
	}

	public void ResetToDefaults()
	{	
		ResetUpgradeDurationDetails ();
	}
}
