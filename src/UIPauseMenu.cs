using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The pause menu ("PauseMenu" pool item). Its buttons go through GeneralHelperMethods (resume,
/// restart, main menu); it shows which stage and difficulty are paused.
/// </summary>
public class UIPauseMenu : MonoBehaviour
{
	public Text StageText;

	public void Initialize()
	{
		StageText.text = CurrentGame.currentStage.stageName + " - " + CurrentGame.currentDifficultyChosen.ToString();
	}
}
