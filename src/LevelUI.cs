/*
 * Drives the in-level HUD: the resource counters, the enemy progress bar, the meteor strike button
 * and the weapon slots. Awake registers the canvases with GameManager, sizes the progress bar from
 * the stage's enemy total and creates the slots. Start shows the starting counts and decides
 * whether the meteor button is visible. While enabled, it reacts to game events: each spawned
 * enemy moves the bar and may show a message, resource changes tween the counters, and weapon
 * choices fill slots. UnitSlotsList holds the free slots with the next one to fill at the end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;
using System;
using Soomla.Store;
using Soomla.Store.norlavia;

public class LevelUI : MonoBehaviour {

	public delegate void ReturnSelectedUnit(string unitMenuName);
	public static event ReturnSelectedUnit returnSelectedUnit;

	public Text crystalText;
	public Text powerText;
	public Text MeteorStrikeText;
	public GameObject MeteorStrikeObj;
	public GameObject GameUICanvas;
	public GameObject WorldUICanvas;
	public GameObject SlotsLeft;
	public GameObject SlotsRight;
	public Slider ProgressSlider;
	public RectTransform FXTextCrystalPosObj;
	public RectTransform FXTextPowerPosObj;

	Button meteorStrikeButton;

	/// <summary>
	/// Free slots only. Filling takes the last element and removes it, and a returned slot is added
	/// back and re-sorted.
	/// </summary>
	List<GameObject> UnitSlotsList = new List<GameObject>();

	/// <summary>
	/// Seconds that each counter tween takes.
	/// </summary>
	private float updateTime = 0.5f;
	/// <summary>
	/// Last target values of the counters, used as the starting point of the next tween rather than
	/// the number shown.
	/// </summary>
	private int currentCP;
	private int currentPP;
	/// <summary>
	/// Tween IDs, so that a new resource change cancels only its own counter's running tween.
	/// </summary>
	private int powerAnimID;
	private int crystalsAnimID;
	private string info;
	private int totalEnemiesSpawned;
	private int totalEnemiesToBeSpawned;


	void Awake(){			
		Singleton<GameManager>.Instance.worldUICanvas = WorldUICanvas;
		Singleton<GameManager>.Instance.gameUICanvas = GameUICanvas;
		meteorStrikeButton = MeteorStrikeObj.GetComponent<Button> ();
		meteorStrikeButton.interactable = true;
		totalEnemiesSpawned = 0;
		if (CurrentGame.currentStageProps.isFixedEnemyCount) {
			totalEnemiesToBeSpawned = CurrentGame.currentStageProps.fixedEC;
		} else {
			totalEnemiesToBeSpawned = Singleton<GameDifficultyManager>.Instance.GetTotalEnemyCountForSpawnCycle (CurrentGame.currentStageProps.MaxSpawnCycles,CurrentGame.currentStageProps.EnemyCountFactorA,CurrentGame.currentStageProps.EnemyCountFactorB);
		}
		ProgressSlider.minValue = 0;
		// The maximum is one above the enemy total, so the bar is not full when the last enemy
		// spawns. Only the level-won handler fills it.
		ProgressSlider.maxValue = totalEnemiesToBeSpawned + 1;
		LoadSlots ();
	}

	void OnEnable(){
		ResourceManager.updateResources += HandleupdateResources;
		UnitSelectMenuItem.unitSelected += HandleunitSelected;
		UIUnitSlot.unitSlotReturnUnit += HandleunitSlotReturnUnit;
		EnemySpawner.enemySpawned += HandleenemySpawned;
		GameManager.letTheGameBegin += HandleletTheGameBegin;
		GameManager.loadUnitSelectMenu += HandleloadUnitSelectMenu;
		GameManager.assignWeaponsToSlots += HandleassignWeaponsToSlots;
		SpawnManager.levelWon += HandlelevelWon;
		EnemySpawner.motherShipSpawned += HandlemotherShipSpawned;
		StoreEvents.OnGoodBalanceChanged += OnGoodsBalanceChanged;
	}

	void OnDisable(){
		ResourceManager.updateResources -= HandleupdateResources;
		UnitSelectMenuItem.unitSelected -= HandleunitSelected;
		UIUnitSlot.unitSlotReturnUnit -= HandleunitSlotReturnUnit;
		EnemySpawner.enemySpawned -= HandleenemySpawned;
		GameManager.letTheGameBegin -= HandleletTheGameBegin;
		GameManager.loadUnitSelectMenu -= HandleloadUnitSelectMenu;
		GameManager.assignWeaponsToSlots -= HandleassignWeaponsToSlots;
		SpawnManager.levelWon -= HandlelevelWon;
		EnemySpawner.motherShipSpawned -= HandlemotherShipSpawned;
		StoreEvents.OnGoodBalanceChanged -= OnGoodsBalanceChanged;
		// Start may have added this handler for tutorial stages, so it is removed here too in case
		// the event has not fired yet.
		SpawnManager.allEnemiesHaveBeenSpawned -= HandleallEnemiesHaveBeenSpawned;
	}

	void OnGoodsBalanceChanged (Soomla.Store.VirtualGood virtualGood, int balance, int amountAdded)
	{
		// Only the meteor strike balance is shown, and other goods are ignored.
		if (virtualGood.ItemId.Equals (StoreAssets.METEOR_STRIKE_ID)) {
			MeteorStrikeText.text = balance.ToString ();
		}
	}

	void HandleassignWeaponsToSlots (List<string> weaponNames, Action callback)
	{
		// The count is read once, and each call removes a slot, so weaponNames needs at least as
		// many entries as there are free slots. With free slots "0" to "3" and names [a,b,c,d], d
		// goes to "0", c to "1", b to "2" and a to "3". The callback runs once after all of them.
		for (int i = UnitSlotsList.Count - 1; i >= 0; i--) {
			AssignSlotWithWeapon (weaponNames[i],(GameObject slot) => {
			});
		}
		callback ();
	}

	void HandleloadUnitSelectMenu ()
	{
		StartCoroutine (OpenUnitSelectMenu ());
	}

	void HandlemotherShipSpawned (GameObject arg1, EnemySpawner arg2)
	{
		Singleton<UISystem>.Instance.ShowGenericUINotification ("Warning! MotherShip Approaching!", 2f, UISystem.NotificationLocation.Top);
	}

	void HandlelevelWon ()
	{
		ProgressSlider.value = ProgressSlider.maxValue;
	}

	void HandleenemySpawned (GameObject enemy, EnemySpawner es)
	{
		totalEnemiesSpawned += 1;
		ProgressSlider.value = totalEnemiesSpawned;
		ShowInfoText ();
	}

	void HandleletTheGameBegin ()
	{
		ProgressSlider.value = totalEnemiesSpawned;
	}

	void HandleunitSlotReturnUnit (GameObject slot, string unitName)
	{
		// A slot that is already free is neither added twice nor reported again.
		if (!UnitSlotsList.Contains (slot)) {
			UnitSlotsList.Add (slot);
			// Descending name order puts the lowest-numbered slot last, so it is the next one
			// filled.
			UnitSlotsList = UnitSlotsList.OrderByDescending (d => d.name).ToList ();
			returnSelectedUnit (unitName);
		}
	}

	void HandleunitSelected (GameObject unit, Action<GameObject> callback)
	{
		AssignSlotWithWeapon (unit.name, callback);
	}

	void HandleupdateResources (ResourceManager.ResourceType resType)
	{
		if (resType == ResourceManager.ResourceType.Crystal) {
			int crystalValue = Singleton<ResourceManager> .Instance.CP;		
			// Cancels only this counter's running tween. The new tween starts from the last
			// target, not from the number shown: moving toward 150 and then told 120, the text
			// jumps to 150 and counts down to 120.
			LeanTween.cancel (gameObject,crystalsAnimID);
			crystalsAnimID = LeanTween.value (gameObject, UpdateCrystalText, currentCP, crystalValue, updateTime).id;
			currentCP = crystalValue;
		}else if (resType == ResourceManager.ResourceType.Power) {	
			int powerValue = Singleton<ResourceManager> .Instance.PP;	
			LeanTween.cancel (gameObject,powerAnimID);
			powerAnimID = LeanTween.value (gameObject, UpdatePowerText, currentPP, powerValue, updateTime).id;
			currentPP = powerValue;

		}
	}

	void HandleallEnemiesHaveBeenSpawned(){
		// Unsubscribes at once, so the button is revealed only once.
		SpawnManager.allEnemiesHaveBeenSpawned -= HandleallEnemiesHaveBeenSpawned;
		// A tween with no update callback, used here as a three-second timer before the button
		// appears.
		LeanTween.value (gameObject, 0f, 1f, 3f).setOnComplete ( () => {
			MeteorStrikeObj.SetActive(true);
			Singleton<UITutorialSystem>.Instance.ShowTutorialHand(MeteorStrikeObj,UITutorialSystem.HandType.Click,3f);
		});

	}

	void Start(){					
		// Clears any tween left on this object before the counters are set from the current
		// resources.
		LeanTween.cancel (gameObject);
		currentPP = Singleton<ResourceManager> .Instance.PP;
		currentCP = Singleton<ResourceManager> .Instance.CP;
		if (CurrentGame.currentStageProps.isMeteorStrikeAvailable) {
			MeteorStrikeObj.SetActive (true);
		} else {
			MeteorStrikeObj.SetActive (false);
		}

		// Tutorial stages keep the button hidden until every enemy has spawned, even when the
		// stage allows meteor strikes.
		if (CurrentGame.currentStage.isTutorial && CurrentGame.currentStageProps.isMeteorStrikeAvailable) {
			MeteorStrikeObj.SetActive(false);
			SpawnManager.allEnemiesHaveBeenSpawned += HandleallEnemiesHaveBeenSpawned;
		}

		UpdateCrystalText (currentCP);
		UpdatePowerText (currentPP);
		UpdateMeteorStrikeBalance ();
	}

	/// <summary>
	/// Needs at least one free slot. It sets up the last slot, hands that slot to the callback, and
	/// only then removes it from the free list.
	/// </summary>
	void AssignSlotWithWeapon (string weaponName, Action<GameObject >callback)
	{
		UnitSlotsList [UnitSlotsList.Count - 1].GetComponent<UIUnitSlot> ().Initialize (weaponName);
		callback (UnitSlotsList [UnitSlotsList.Count - 1]);
		UnitSlotsList.RemoveAt (UnitSlotsList.Count - 1);
	}

	private void ShowInfoText() {
		info = GetFormattedProgressText ();
		if(!info.Equals(string.Empty))
			ShowTextFX (info);
	}

	private void ShowTextFX(string info){
		(Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.FX,"FXTextIndication")).GetComponent<FXTextIndication>().Initialize (info, 2f, 50);
	}

	/// <summary>
	/// Gives the message for the current spawn count, or an empty string, which shows nothing. With
	/// 30 to spawn: the 1st spawn gives "Enemy Spaceships Approaching!", the 10th leaves 20 and
	/// gives "Another 20 Enemies left", the 20th gives "Last 10 Enemies", the 25th gives "Last 5
	/// Enemies" and the 30th gives "Destroy the remaining Enemies!".
	/// </summary>
	private string GetFormattedProgressText(){
		string info = string.Empty;

		int remainingEnemies = totalEnemiesToBeSpawned - totalEnemiesSpawned;

		if(totalEnemiesSpawned == 1)
			info = "Enemy Spaceships Approaching!";
		else if(remainingEnemies == 0)
			info = "Destroy the remaining Enemies!"; 
		else if(remainingEnemies <= 10 && remainingEnemies %5 ==0)
			info = "Last "+remainingEnemies+" Enemies";
		else if(remainingEnemies %10 == 0)
			info = "Another "+ remainingEnemies + " Enemies left";
		return info;
	}

	/// <summary>
	/// Splits MaxWeapons between the two sides, with the odd slot on the right, and names slots by
	/// index. For 5: the left gets "0" and "1", the right gets "2", "3" and "4", and the list is
	/// reversed to [4,3,2,1,0], so "0" is filled first.
	/// </summary>
	private void LoadSlots() {
		int n = 0;
		int m = CurrentGame.currentStageProps.MaxWeapons;
		for (int i = 0; i < m/2; i++) {
			GameObject uiSlot = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.UI,"UnitSlot");
			uiSlot.transform.SetParent(SlotsLeft.transform);
			uiSlot.name = n.ToString ();
			uiSlot.transform.localScale = Vector3.one;
			UnitSlotsList.Add (uiSlot);
			n++;
		}
		for (int i = n; i < m; i++) {
			GameObject uiSlot = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.UI,"UnitSlot");
			uiSlot.transform.SetParent(SlotsRight.transform);
			// Named by their index, as on the left, so that the name order is the fill order.
			uiSlot.name = i.ToString ();
			uiSlot.transform.localScale = Vector3.one;
			UnitSlotsList.Add (uiSlot);
		}
		UnitSlotsList.Reverse ();
	}

	IEnumerator OpenUnitSelectMenu() {
		yield return new WaitForSeconds (1f);
		GameObject UnitSelectMenu = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.UI,"UnitSelectMenu");
		// The menu is told how many slots are still free.
		UnitSelectMenu.GetComponent<UnitSelectMenu> ().OpenUnitSelectMenu (UnitSlotsList.Count);
		yield return null;
	}

	void UpdateCrystalText(float val){
		// Rounds the tweened value up, so 99.2 shows as 100. Storing the int back in the float
		// makes the text a whole number.
		val = Mathf.CeilToInt (val);
		crystalText.text = val.ToString ();
	}

	void UpdatePowerText(float val){
		val = Mathf.CeilToInt (val);
		powerText.text = val.ToString ();
	}

	/// <summary>
	/// The game pauses while the confirm popup is open and resumes on either answer. After a
	/// successful strike, the button stays disabled for ten seconds.
	/// </summary>
	public void CallMeteorStrike(){
		
		Singleton<GameManager>.Instance.PauseGameWithoutMenu ();
		Singleton<UISystem>.Instance.OpenPopUpConfirm("Call Meteor Strike?","Meteor Strike",(bool isConfirm) => {
			Singleton<GameManager>.Instance.UnPauseGame();
			if(isConfirm){
				Singleton<GameManager>.Instance.CallMeteorStrike(isSuccess => {
					if(isSuccess){
						meteorStrikeButton.interactable = false;
						StartCoroutine(AutoEnableMeteorStrike());
					}
				});
			}
		}, "meteor_strike"); 

	}

	IEnumerator AutoEnableMeteorStrike(){
		yield return new WaitForSeconds (10f);
		meteorStrikeButton.interactable = true;
	}


	void UpdateMeteorStrikeBalance(){
		MeteorStrikeText.text = StoreInventory.GetItemBalance (StoreAssets.METEOR_STRIKE_ID).ToString();
	}

	public void OpenPauseMenu(){
		Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.UI,"PauseMenu");
	}

}
