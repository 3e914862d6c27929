/*
 * Drives a difficulty drop-down for one planet stage. Initialize finds the stage properties for
 * Normal, Hard and Extreme, reads lock and completion state from GameDataManager, sets the status
 * icons and then selects Normal through a temporary GameObject named after it. SelectedDifficulty
 * chooses by the name of the GameObject it receives, raises difficultyChanged with the properties,
 * whether play is allowed and a message, updates the label and status icon, and closes the list.
 * Normal is playable unless the stage is locked, Hard needs Normal complete, and Extreme needs
 * Hard complete.
 */
using UnityEngine;
using UnityEngine.UI;

public class DifficultyChooser : MonoBehaviour, IReset
{
	/// <summary>
	/// Carries the chosen stage properties, the difficulty, whether it can be played, and a message
	/// that is empty when playable.
	/// </summary>
	public delegate void DifficultyChanged (PDVA_PlanetStageProperties stageProps, DifficultyLevel.name selectedDifficulty, bool playable, string messageToBeNotified);
	public static event DifficultyChanged difficultyChanged;

	public Text DifficultyText;
	
	public GameObject DropDownList;
	public GameObject NormalDifficulty;
	public GameObject HardDifficulty;
	public GameObject InsaneDifficulty;
	
	public Image NormalDifficultyStatusIcon;
	public Image HardDifficultyStatusIcon;
	public Image InsaneDifficultyStatusIcon;
	
	public Button NormalDifficultyButton;
	public Button HardDifficultyButton;
	public Button InsaneDifficultyButton;
	
	public Image CurrentSelectedStatus;
	
	private Sprite TickMark;
	private Sprite LockIcon;
	
	private bool normalComplete;
	private bool hardComplete;
	private bool insaneComplete;
	
	private bool isDropDownOpen;
	
	private PDVA_PlanetStage _planetStage;
	/// <summary>
	/// Filled by Find in Initialize; a field stays null if the stage has no entry for that
	/// difficulty.
	/// </summary>
	private PDVA_PlanetStageProperties normalProps;
	private PDVA_PlanetStageProperties hardProps;
	private PDVA_PlanetStageProperties insaneProps;
	
	private bool isLocked;

	/// <summary>
	/// A temporary object whose only use is its name, so Initialize can select Normal the same way
	/// a button does; it is destroyed in ResetToDefaults.
	/// </summary>
	GameObject normalInit;
	public void Initialize (PDVA_PlanetStage planetStage)
	{
		_planetStage = planetStage;
		LockIcon = Singleton<SpritesManager>.Instance.GetUIIconFor("LockIcon");
		TickMark = Singleton<SpritesManager>.Instance.GetUIIconFor("UITickMark");

		normalProps = _planetStage.stageProperties.Find((PDVA_PlanetStageProperties sp) => sp.difficulty == DifficultyLevel.name.Normal);
		hardProps = _planetStage.stageProperties.Find((PDVA_PlanetStageProperties sp) => sp.difficulty == DifficultyLevel.name.Hard);
		insaneProps = _planetStage.stageProperties.Find((PDVA_PlanetStageProperties sp) => sp.difficulty == DifficultyLevel.name.Extreme);

        // For a locked stage all icons show locks and every completion flag is false, so Hard and
        // Extreme also report unplayable.
        isLocked = Singleton<GameDataManager>.Instance.GetLockStatusOfStage(_planetStage);
        if (isLocked)
        {
			LockAllDifficulties();
		}
		else
		{
			ParseAllDifficulties();
		}
		normalInit = new GameObject();
		normalInit.name = DifficultyLevel.name.Normal.ToString();
        SelectedDifficulty(normalInit);
        
        isDropDownOpen = false;
	}

    public void SelectedDifficulty(GameObject difficulty)
    {
        // Choice is by name string; a name matching none of the three changes nothing except
        // closing the list.
        if(difficulty.name.Equals(DifficultyLevel.name.Normal.ToString()))
        {
			if (isLocked)
			{
				difficultyChanged(normalProps, DifficultyLevel.name.Normal, false, "Complete the previous level to unlock this level");
			}
			else
			{
				difficultyChanged(normalProps, DifficultyLevel.name.Normal, true, string.Empty);
			}
			DifficultyText.text= DifficultyLevel.name.Normal.ToString();
            SetCurrentSelectedStatus(normalComplete, isLocked);
        }
        else if (difficulty.name.Equals(DifficultyLevel.name.Hard.ToString()))
        {
			if (normalComplete)
			{
				difficultyChanged(hardProps, DifficultyLevel.name.Hard, true, string.Empty);
			}
			else
			{
				difficultyChanged(hardProps, DifficultyLevel.name.Hard, false, "Complete this level in Normal to unlock this difficulty");
			}
			DifficultyText.text = DifficultyLevel.name.Hard.ToString();
            // Hard shows a lock while Normal is incomplete; otherwise it shows a tick if Hard is
            // complete.
            SetCurrentSelectedStatus(hardComplete, !normalComplete);
        }
        else if (difficulty.name.Equals(DifficultyLevel.name.Extreme.ToString()))
        {
            if (hardComplete)
			{
				difficultyChanged(insaneProps, DifficultyLevel.name.Extreme, true, string.Empty);
			}
			else
			{
				difficultyChanged(insaneProps, DifficultyLevel.name.Extreme, false, "Complete this level in Hard to unlock this difficulty");
			}
			DifficultyText.text = DifficultyLevel.name.Extreme.ToString();
            SetCurrentSelectedStatus(insaneComplete, !hardComplete);
        }
		CloseDropDown();
	}
	
	/// <summary>
	/// Lock takes priority over completion; otherwise a completed difficulty gets the tick and an
	/// incomplete one gets the empty sprite.
	/// </summary>
	private void SetCurrentSelectedStatus(bool status, bool locked)
	{
		if (locked)
		{
			CurrentSelectedStatus.sprite = LockIcon;
		}
		else if (status)
		{
			CurrentSelectedStatus.sprite = TickMark;
		}
		else if (!status)
		{
			CurrentSelectedStatus.sprite = Singleton<SpritesManager>.Instance.GetEmptySprite();
		}
	}

	private void ParseAllDifficulties()
	{
		normalComplete = Singleton<GameDataManager>.Instance.GetStageCompletionStatus(_planetStage.ID, DifficultyLevel.name.Normal);
		hardComplete = Singleton<GameDataManager>.Instance.GetStageCompletionStatus(_planetStage.ID, DifficultyLevel.name.Hard);
		insaneComplete = Singleton<GameDataManager>.Instance.GetStageCompletionStatus(_planetStage.ID, DifficultyLevel.name.Extreme);

		// Example: Normal done and Hard not gives Normal a tick, Hard no icon and Extreme a lock,
		// but a completed Extreme still overrides that lock with a tick.
		if (normalComplete)
		{
			NormalDifficultyStatusIcon.sprite = TickMark;
            NormalDifficultyStatusIcon.enabled = true;

            if (!hardComplete)
            {
                HardDifficultyStatusIcon.enabled = false;
				InsaneDifficultyStatusIcon.sprite = LockIcon;
                InsaneDifficultyStatusIcon.enabled = true;
            }
            else
            {
				HardDifficultyStatusIcon.sprite = TickMark;
				HardDifficultyStatusIcon.enabled = true;
                InsaneDifficultyStatusIcon.enabled = false;
            }
            if (insaneComplete)
            {
				InsaneDifficultyStatusIcon.sprite = TickMark;
                InsaneDifficultyStatusIcon.enabled = true;
			}
		}
		else
		{
			NormalDifficultyStatusIcon.enabled = false;
			HardDifficultyStatusIcon.sprite = LockIcon;
			HardDifficultyStatusIcon.enabled = true;

			InsaneDifficultyStatusIcon.sprite = LockIcon;
			InsaneDifficultyStatusIcon.enabled = true;

		}
	}
	
	private void LockAllDifficulties()
	{
		NormalDifficultyStatusIcon.sprite = LockIcon;
		NormalDifficultyStatusIcon.enabled = true;

		HardDifficultyStatusIcon.sprite = LockIcon;
		HardDifficultyStatusIcon.enabled = true;

		InsaneDifficultyStatusIcon.sprite = LockIcon;
		InsaneDifficultyStatusIcon.enabled = true;

		normalComplete = false;
		hardComplete = false;
		insaneComplete = false;
	}
	
	/// <summary>
	/// Toggles the list according to isDropDownOpen.
	/// </summary>
	public void OpenCloseDropDown()
	{
		if(isDropDownOpen)
		{
			CloseDropDown();
		}
		else
        {
            OpenDropDown();
        }		
	}

	public void OpenDropDown()
	{
		DropDownList.SetActive(true);
        isDropDownOpen = true;
    }

	public void CloseDropDown()
    {
        DropDownList.SetActive(false);
        isDropDownOpen = false;
    }

	public void ResetToDefaults()
	{
		NormalDifficultyStatusIcon.enabled = false;
		HardDifficultyStatusIcon.enabled = false;
		InsaneDifficultyStatusIcon.enabled = false;

		normalComplete = false;
		hardComplete = false;
		insaneComplete = false;

		isDropDownOpen = false;

		_planetStage = null;
		// Treats the chooser as locked until the next Initialize reads the real status.
		isLocked = true;

		Destroy(normalInit);
	}
}
