/*
 * Runs the pre-level unit picker. It fills a scroll list with one pooled item per unit, counts
 * down the selections the player may still make, and enables the start button when the count
 * reaches zero. The count is static and changes through events: it goes down on
 * UnitSelectMenuItem.unitSelected and up on LevelUI.returnSelectedUnit. Reaching zero raises
 * unitSelectComplete, so the items stop accepting selections.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class UnitSelectMenu : MonoBehaviour, IReset
{
    public Text UnitsAvailableCount;
    public Button GameStartButton;
    public Animator GameStartButtonAnimator;
    public GameObject ScrollItems;
    public ScrollRect scrollRectComp;
    public Text StageName;
    public Text CrystalsText;
    public Text PowerText;
    
    public delegate void UnitSelectComplete();
    public static event System.Action<GameObject> unitSelectComplete;

    List<GameObject> unitItemsList = new List<GameObject>();
    public static int unitsAvailableToSelect;

    #region event registration
    void OnEnable()
    {
        UnitSelectMenuItem.unitSelected += HandleunitSelected;
        LevelUI.returnSelectedUnit += HandlereturnSelectedUnit;
    }

    void OnDisable()
    {
        UnitSelectMenuItem.unitSelected -= HandleunitSelected;
        LevelUI.returnSelectedUnit -= HandlereturnSelectedUnit;
    }
    #endregion
    #region event handling
    /// <summary>
    /// A unit handed back frees a slot, so the button is disabled again even if it was enabled at
    /// zero. Example: at "Defend!", returning one unit shows "1 Remaining".
    /// </summary>
    void HandlereturnSelectedUnit(string unitMenuName)
    {
        unitsAvailableToSelect++;
        UnitsAvailableCount.text = (unitsAvailableToSelect.ToString() + " Remaining");
        DisableGameStartButton();
    }
    /// <summary>
    /// Example: opened with 3, the third selection reaches 0, which raises unitSelectComplete and
    /// shows "Defend!" in place of "0 Remaining". The callback argument is not used here.
    /// </summary>
    void HandleunitSelected(GameObject unit, System.Action<GameObject> callback)
    {
        unitsAvailableToSelect--;
        UnitsAvailableCount.text = (unitsAvailableToSelect.ToString() + " Remaining");
        if (unitsAvailableToSelect == 0)
        {
            unitSelectComplete(GameStartButton.gameObject);
            UnitsAvailableCount.text = "Defend!";
            EnableGameStartButton();
        }
    }
    #endregion
    #region Initialization
    public void OpenUnitSelectMenu(int unitsAvailableCount)
    {
        Initialize(unitsAvailableCount);
    }

    public void CloseUnitSelectMenu()
    {
        Singleton<GeneralPool>.Instance.returnItemToPool(gameObject);
    }

    /// <summary>
    /// The count is set before loading starts. The items then load over later frames by coroutine,
    /// while the stage texts and the disabled button are set at once.
    /// </summary>
    void Initialize(int unitsAvailableCount)
    {
        unitsAvailableToSelect = unitsAvailableCount;
        UnitsAvailableCount.text = unitsAvailableToSelect + " Remaining";
        List<string> allUnits = Singleton<UnitDetails>.Instance.GetAllUnits();
        StartCoroutine(LoadAllWeapons(allUnits));
        StageName.text = "Planet: " + CurrentGame.currentStage.planetID + " " + CurrentGame.currentStage.stageName;
        CrystalsText.text = CurrentGame.currentStageProps.Crystals.ToString();
        PowerText.text = CurrentGame.currentStageProps.Power.ToString();
        DisableGameStartButton();
    }

    /// <summary>
    /// Adds one item per frame, each parented under ScrollItems with unit scale. It then shows the
    /// first unit's details and scrolls to the top, since 1 is the top for
    /// verticalNormalizedPosition.
    /// </summary>
    IEnumerator LoadAllWeapons(List<string> allUnits)
    {
        for (int i = 0; i < allUnits.Count; ++i)
        {
            GameObject unitItem = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.UI, "UnitSelectMenuItem");   
            unitItemsList.Add(unitItem);
            unitItem.transform.SetParent(ScrollItems.transform);
            unitItem.transform.localScale = new Vector3(1f, 1f, 1f);
            unitItem.GetComponent<UnitSelectMenuItem>().Initialize(allUnits[i], UnitSelectMenuItem.ItemType.UnitSelectMenuItem);
            yield return null;
        }
        unitItemsList[0].GetComponent<UnitSelectMenuItem>().GetDescription();
        scrollRectComp.verticalNormalizedPosition = 1f;
    }

    public void LetTheGameBegin()
    {
        CloseUnitSelectMenu();
        Singleton<GameManager>.Instance.StartLevel();
    }
    #endregion
    #region utilities
    /// <summary>
    /// Along with greying and locking the button, its scale is reset to one.
    /// </summary>
    void DisableGameStartButton()
    {
        GameStartButton.targetGraphic.color = Color.grey;
        GameStartButton.interactable = false;
        GameStartButtonAnimator.SetTrigger("Disabled");
        GameStartButton.transform.localScale = Vector3.one;
    }

    void EnableGameStartButton()
    {
        GameStartButton.targetGraphic.color = new Color(0, 255f, 0, 255f);
        GameStartButton.interactable = true;
        GameStartButtonAnimator.SetTrigger("Defend");
    }
    #endregion

    #region Reset
    /// <summary>
    /// Returns each loaded item to the pool and zeroes the shared static count, so the next opening
    /// starts with an empty list.
    /// </summary>
    public void ResetToDefaults()
    {
        for (int i = 0; i < unitItemsList.Count; i++)
        {
            Singleton<GeneralPool>.Instance.returnItemToPool(unitItemsList[i]);
        }
        unitItemsList.Clear();
        unitsAvailableToSelect = 0;
    }
    #endregion
}
