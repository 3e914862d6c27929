/*
 * Ends a level on a win or a loss. It first waits until no dropped pickup is still outstanding,
 * then stops the music, and when that finishes it plays a sound and takes the won or failed menu
 * from the pool. Dropped pickups join a blocker list and leave it when taken, and the wait
 * coroutine polls that list once a second. When the won menu reports it is ready, a coroutine
 * grants the level rewards, shows a card for each reward with a positive amount, marks the level
 * complete, logs the win and raises levelEndedSuccessfully.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Soomla;
using Soomla.Store.norlavia;

public class LevelEndHandler : MonoBehaviour {

	public delegate void LevelEndedSuccessfully();
	public static event LevelEndedSuccessfully levelEndedSuccessfully;

	private bool endMenuReady;
	private GameObject endMenu;

	private bool won;
	private string levelFailedInfo;

	/// <summary>
	/// Pickups dropped but not yet taken. The menu waits while this list is non-empty.
	/// </summary>
	List<GameObject> levelEndWaitingBlockers = new List<GameObject>();

	void OnEnable(){
		SpawnManager.levelWon += HandlelevelWon;
		PickUp.pickupDropped += HandlepickupDropped;
		PickUp.pickupTaken += HandlepickupTaken;
		LevelWonMenu.levelEndMenuReady += HandlelevelEndMenuReady;
		GameManager.levelFailed += HandlelevelFailed;
	}

	void OnDisable(){
		SpawnManager.levelWon -= HandlelevelWon;
		PickUp.pickupDropped -= HandlepickupDropped;
		PickUp.pickupTaken -= HandlepickupTaken;
		LevelWonMenu.levelEndMenuReady -= HandlelevelEndMenuReady;
		GameManager.levelFailed -= HandlelevelFailed;

	}

	void HandlepickupDropped (GameObject pickup)
	{
		levelEndWaitingBlockers.Add (pickup);
	}

	void HandlelevelEndMenuReady (GameObject rewardsContainer)
	{
		StartCoroutine (GiveRewards(rewardsContainer));
	}

	void HandlepickupTaken (GameObject pickup)
	{
		// Only listed pickups are removed, so taking a pickup that was never reported as dropped
		// does nothing.
		if (levelEndWaitingBlockers.Contains (pickup)) {
			levelEndWaitingBlockers.Remove (pickup);
		}
	}

	void HandlelevelFailed (string levelEndInfo)
	{
		// The wait coroutine reads won only once the blockers are gone, so the value set last at
		// that point picks the menu.
		won = false;
		levelFailedInfo = levelEndInfo;
		StartCoroutine (WaitForBlockersAndLoadMenu ());

		Singleton<GameStatistics>.Instance.LogLevelLostStat (CurrentGame.currentDifficultyChosen);
	}

	void HandlelevelWon ()
	{
		// Repeated win events start only one wait coroutine.
		if (!won) {
			won = true;
			StartCoroutine (WaitForBlockersAndLoadMenu ());
		}
	}
		
	void LoadLevelFailedMenu(){
		Singleton<AudioManager>.Instance.StopMusic(() => {
			Debug.Log("Stopped all audio");
			Singleton<AudioManager>.Instance.PlayAudioClip("level_lost",0.25f,false,false);
			// The failure text is handed over only after the music stops, so it is the value
			// stored when the loss was handled.
			Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.UI,"LevelFailedMenu").GetComponent<LevelFailedMenu>().Initialize (levelFailedInfo);		
		});
	}

	void LoadLevelWonMenu(){
		Singleton<AudioManager>.Instance.StopMusic(() => {
			Singleton<AudioManager>.Instance.PlayAudioClip("level_won",0.25f,false,false);
			Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.UI,"LevelWonMenu");
		});
	}

	IEnumerator GiveRewards(GameObject rewardsContainer){
		yield return new WaitForSeconds (0.25f);
		// The rewards are granted first, and the same level's list is then read back only to
		// display it.
		Singleton<RewardSystem>.Instance.GiveRewardsForCurrentLevel ();
		List<Soomla.VirtualItemReward> virtualRewards = Singleton<RewardSystem>.Instance.GetRewardsForCurrentLevel ();
		for(int i = 0;i<virtualRewards.Count;i++){
			if (virtualRewards [i].Amount > 0) {
				yield return new WaitForSeconds (0.2f);
				GameObject rewardCard = Singleton<GeneralPool>.Instance.getItemFromPool (Tags.GameTags.UI, "RewardCard");
				rewardCard.transform.SetParent (rewardsContainer.transform);
				rewardCard.transform.localScale = Vector3.one;
				// The double-coins reward card gets its ID and its amount as text, while any other
				// reward card gets the whole reward object.
				if (virtualRewards [i].ID == StoreAssets.DOUBLE_COINS_ID) {
					rewardCard.GetComponent<RewardCard> ().Initialize (virtualRewards[i].ID,virtualRewards [i].Amount.ToString ());
				} else {
					rewardCard.GetComponent<RewardCard> ().Initialize (virtualRewards [i]);
				}
				Singleton<AudioManager>.Instance.PlayAudioClip("generic_bullet",0.4f,false,false);
			}
		}
		Singleton<GameDataManager>.Instance.SetCurrentLevelComplete ();
		Singleton<GameStatistics>.Instance.LogLevelWonStat (CurrentGame.currentDifficultyChosen);
		// A static event with no subscribers is null, so it is raised only when someone listens.
		if (levelEndedSuccessfully != null) {
			levelEndedSuccessfully ();
		}
	}

	IEnumerator WaitForBlockersAndLoadMenu(){
		// When the list is already empty, the menu loads at once, in the same frame as the win or
		// loss event.
		while (levelEndWaitingBlockers.Count > 0) {
			yield return new WaitForSeconds (1f);
		}
		if (won) {
			LoadLevelWonMenu ();
		} else {
			LoadLevelFailedMenu ();
		}
	}
}
