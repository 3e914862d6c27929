/*
 * Pooled menu shown when a level is lost. Initialize writes the given failure text into its label.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LevelFailedMenu : MonoBehaviour {

	public Text LevelFailedInfoText;

	public void Initialize(string levelFailedInfo){
		LevelFailedInfoText.text = levelFailedInfo;
	}
}
