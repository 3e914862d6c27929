/*
 * One node of the upgrade chain, standing for a single upgrade level. Initialize stores the level
 * and its coin cost, sets the icon and label, and applies the XP lock. When a unit is selected or
 * the chain is refreshed, the item first goes back to a dimmed look. It then becomes upgraded,
 * buyable or dimmed by comparing its rank with the unit's rank. BuyUpgrade opens a pooled confirm
 * popup. When payment succeeds, the popup's callback saves the level and raises
 * refreshUpgradeChain, so every enabled item and UpgradeChain redraw.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UpgradeChainItem : MonoBehaviour{	

	public UpgradeChain.UnitUpgradeLevel chainItemLevel;

	public Image ChainItemImage;
	public Image LevelImage;
	public Color LockedColor;
	public GameObject UpgradedIndicator;
	public Image NextLevelConnector;
	public Button UpgradeButton;
	public Text UpgradeText;
	public GameObject LockObject;
	public Text LevelNameText;

	public delegate void RefreshUpgradeChain(UpgradeChain.UnitUpgradeLevel level,int rank, string unitName);
	public static event RefreshUpgradeChain refreshUpgradeChain;

	public static event Action<string,UpgradeChain.UnitUpgradeLevel> loadUpgradeDetails;

	string currSelectedUnit;
	int coinsCost;
	/// <summary>
	/// Skill point price, always 1 for every level.
	/// </summary>
	int skillCost = 1;


	bool isLocked;
	string staticLevelText = "Level ";
	string keepPlayingToUnlock = "Keep playing to unlock this upgrade";

	public int CoinsCost {
		get {
			return this.coinsCost;
		}
		set {
			coinsCost = value;
		}
	}

	void Awake()
	{
		UpgradeText.color = Color.white;
	}

	void OnEnable()
	{
		UpgradeChain.selectedUnitLevel += HandleselectedUnitLevel;
		// The item subscribes to its own static event, so SetLevel on one item reaches every
		// enabled item.
		refreshUpgradeChain += HandlerefreshUpgradeChain;
		ResetItem ();
	}	

	void OnDisable()
	{
		UpgradeChain.selectedUnitLevel -= HandleselectedUnitLevel;
		refreshUpgradeChain -= HandlerefreshUpgradeChain;
	}
		
	void HandlerefreshUpgradeChain (UpgradeChain.UnitUpgradeLevel level, int rank, string unitName)
	{
		HandleselectedUnitLevel (level, rank, unitName);
	}

	void HandleselectedUnitLevel (UpgradeChain.UnitUpgradeLevel level, int rank, string unitName)
	{
		ResetItem ();
		currSelectedUnit = unitName;
		GetStatusOfThisItemBasedOnLevel (level,rank);	
	}

	public  void Initialize(UpgradeChain.UnitUpgradeLevel level,int costInCoins)
	{		
		chainItemLevel = level;
		coinsCost = costInCoins;
		LevelImage.sprite = Singleton<SpritesManager> .Instance .GetUIIconFor ("upg_"+level);
		// Adds 1 to the enum before casting, so three (value 2) reads "Level 3".
		LevelNameText.text = staticLevelText + ((int)(level + 1)).ToString ();
		CheckLockStatus ();
	}

	void GetStatusOfThisItemBasedOnLevel(UpgradeChain.UnitUpgradeLevel lvl,int rank)
	{
		int maxRank = UpgradeChain.GetMaxRankOfUpgradeLevels ();
		int chainRank = (int)chainItemLevel;

		// The top level has no next item, so its connector is hidden; ResetItem shows it again on
		// the next pass.
		if (chainRank == maxRank) {
			NextLevelConnector.gameObject.SetActive (false);
		}

		// With a current rank of 2, items of rank 1 and 2 show as upgraded. Rank 3 is bright and
		// buyable if XP allows. Rank 4 stays dimmed with its button disabled.
		if (chainRank <= rank) {
			ChainItemIsUpgraded ();
		} else {
			CheckLockStatus ();
			// An XP-locked item keeps the look that LockUpgrade just gave it.
			if (!isLocked) {
				if (chainRank - rank == 1) {
					ChainItemImage.color = Color.white;
					LevelImage.color = Color.white;
				} else {
					LockUpgradeButton ();
					ChainItemImage.color = LockedColor;
					LevelImage.color = LockedColor;
				}
				UpgradedIndicator.SetActive (false);
				NextLevelConnector.color = LockedColor;
			}
		}
	}

	void CheckLockStatus()
	{

		int xpLevelToUnlock = UpgradeChain.GetUnlockLevelForUpgradeLevel (this.chainItemLevel);
		// Level four, for example, unlocks once CurrLevel reaches 10.
		if (Singleton<ProgressionManager> .Instance.CurrLevel >= xpLevelToUnlock) {			
			LockUpgrade (false);						
		} else {			
			LockUpgrade (true);						
		}
	}

	void LockUpgrade (bool status)
	{		
		LockObject.SetActive (status);
		isLocked = status;
		if (status) {
			// A locked item shows an empty sprite instead of its level icon.
			LevelImage.sprite = Singleton<SpritesManager> .Instance .GetEmptySprite ();
			ChainItemImage.color = LockedColor;
			LevelImage.color = LockedColor;
			LockUpgradeButton ();
		} else {
			LevelImage.sprite = Singleton<GameManager> .Instance .GetIconForUpgradeLevel (chainItemLevel);
			ChainItemImage.color = Color.white;
			LevelImage.color = Color.white;
			UnlockUpgradeButton ();
		}
	}

	void ChainItemIsUpgraded()
	{
		UpgradedIndicator.SetActive (true);
		NextLevelConnector.color = Color.white;
		LevelImage.color = Color.white;
		ChainItemImage.color = Color.white;
		UpgradeButton.gameObject.SetActive (false);
	}

	void ResetItem()
	{
		ChainItemImage.color = LockedColor;
		LevelImage.color = LockedColor;
		UpgradedIndicator.SetActive (false);
		NextLevelConnector.color = LockedColor;
		NextLevelConnector.gameObject.SetActive (true);
		UpgradeButton.interactable = false;
		UpgradeButton.gameObject.SetActive (true);
		UpgradeText.color = Color.white;
	}

	void LockUpgradeButton()
	{
		UpgradeButton.interactable = false;
		UpgradeText.color = LockedColor;
	}

	void UnlockUpgradeButton()
	{
		UpgradeButton.interactable = true;
		UpgradeText.color = Color.white;
	}

	/// <summary>
	/// The details are shown even for a locked level; the popup then explains the lock.
	/// </summary>
	public void ShowUpradeDetails()
	{		
		if (loadUpgradeDetails != null) {
			loadUpgradeDetails (currSelectedUnit, this.chainItemLevel);
		}
		if (isLocked) {
			Singleton<UISystem> .Instance .OpenPopUpInfo (keepPlayingToUnlock);
		}
	}

	public void BuyUpgrade()
	{
		GameObject upgConfirm = Singleton<GeneralPool> .Instance .getItemFromPool (Tags.GameTags.UI,"UpgradeChainItemConfirm");
		// The confirm popup calls back with true only after payment was taken, and with false on
		// cancel.
		upgConfirm.GetComponent<UpgradeChainItemConfirm> ().Initialize (coinsCost,skillCost,(isConfirm)=>{
			if(isConfirm){
				SetLevel ();
			}
		});
	}				

	void SetLevel()
	{		
		Singleton<GameDataManager> .Instance .SetUnitUpgradeLevel (currSelectedUnit,this.chainItemLevel);

		// Reads the saved level back instead of using chainItemLevel, so the refresh shows what
		// was actually stored.
		UpgradeChain.UnitUpgradeLevel unitLev = Singleton<GameDataManager> .Instance.GetUnitUpgradeLevel (currSelectedUnit);
		Singleton < AudioManager> .Instance.PlayAudioClip ("weapon_upgrade", 0.75f,false,false,LeanTweenType.linear);

		// Invoked without a null check; this item's own handler stays subscribed while it is
		// enabled.
		refreshUpgradeChain (unitLev, (int)unitLev, currSelectedUnit);

		Singleton<GameStatistics> .Instance .LogIncreasingStat ("STAT_WEAPON_UPGRADE_COUNT",1);
	}

}
