/*
 * Pooled level-up menu. Initialize shows the level number, adds a pooled reward card for each
 * unlock entry, passing its key and value to the card, and plays the level-up sound.
 * ResetToDefaults, from IReset, returns those cards to the pool and empties the list, so the next
 * use does not show old unlocks.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LevelUpMenu : MonoBehaviour, IReset {

	public Text LevelText;
	public Image FocusBG;
	public RectTransform Menu;
	public GameObject UnlocksParentObject;

	List<GameObject> unlocksList = new List<GameObject>();

	private float bgAlphaMax;

	public void Initialize(int level, Dictionary<string,string> unlocksDict){
		LevelText.text = level.ToString ();
		// An empty dictionary adds no cards, and the sound still plays.
		if (unlocksDict.Count > 0) {
			foreach (KeyValuePair<string,string> pair in unlocksDict) {
				GameObject rewardCard = Singleton<GeneralPool> .Instance.getItemFromPool (Tags.GameTags.UI, "RewardCard");
				rewardCard.GetComponent<RewardCard> ().Initialize (pair.Key,pair.Value);
				rewardCard.transform.SetParent (UnlocksParentObject.transform);
				rewardCard.transform.localScale = Vector3.one;
				unlocksList.Add (rewardCard);
			}
		}
		Singleton<AudioManager>.Instance.PlayAudioClip ("ui_level_up",0.6f,false,false);
	}

	public void ResetToDefaults(){
		for (int i = 0; i < unlocksList.Count; i++) {
			Singleton<GeneralPool>.Instance.returnItemToPool (unlocksList [i]);
		}
		unlocksList.Clear ();
	}
}
