/*
 * Shows the player's current level on a button, refreshing on enable and on each updateXPPoints
 * event. Opening the profile takes "UIProfile" from the general pool.
 */
using UnityEngine;
using UnityEngine.UI;

public class XPButton : MonoBehaviour
{
	public Text LevelText;

	void OnEnable()
	{
        ProgressionManager.updateXPPoints += HandleupdateXPPoints;
		UpdateLevelInfo();
	}

	void OnDisable()
	{		
        ProgressionManager.updateXPPoints -= HandleupdateXPPoints;
	}

	void HandleupdateXPPoints ()
	{
		UpdateLevelInfo();			
	}

	void UpdateLevelInfo()
	{
		LevelText.text = Singleton<ProgressionManager>.Instance.CurrLevel.ToString();
	}

	public void OpenProfileMenu()
	{
        Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.UI, "UIProfile");
	}
}
