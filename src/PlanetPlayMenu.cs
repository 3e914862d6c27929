using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stage start menu ("PlanetPlayMenu" pool item): the stage name, a DifficultyChooser and a play
/// button that is enabled only while the chosen difficulty can be played.
/// </summary>
public class PlanetPlayMenu : MonoBehaviour
{
	public Text StageNameText;
	public Text MessageText;
	public DifficultyChooser difficultyChooser;
	public Button PlayButton;

	// Subscribed while enabled: DifficultyChooser raises difficultyChanged without a null check.
	void OnEnable()
	{
		DifficultyChooser.difficultyChanged += HandledifficultyChanged;
	}

	void OnDisable()
	{
		DifficultyChooser.difficultyChanged -= HandledifficultyChanged;
	}

	public void Initialize(PDVA_PlanetStage stage)
	{
		CurrentGame.currentStage = stage;
		StageNameText.text = stage.stageName;
		difficultyChooser.Initialize(stage);
	}

	/// <summary>
	/// A playable choice becomes the stage's difficulty and properties; a locked one only shows
	/// why it is locked.
	/// </summary>
	void HandledifficultyChanged(PDVA_PlanetStageProperties stageProps, DifficultyLevel.name selectedDifficulty, bool playable, string messageToBeNotified)
	{
		PlayButton.interactable = playable;
		MessageText.text = messageToBeNotified;

		if (playable)
		{
			CurrentGame.currentStageProps = stageProps;
			CurrentGame.currentDifficultyChosen = selectedDifficulty;
		}
	}

	public void Play()
	{
		Singleton<GeneralPool>.Instance.returnItemToPool(gameObject);
		Singleton<LevelLoader>.Instance.LoadLevel(Constants.GameLevels.Scene_Main_Level, true);
	}

	public void CloseMenu()
	{
		Singleton<GeneralPool>.Instance.returnItemToPool(gameObject);
	}
}
