/*
 * Shows one unit as a clickable list entry, either in the pre-level picker or as a plain item that
 * only shows details. Initialize names the object after the unit, which later handlers use to
 * match events, and sets the lock state from player level and premium ownership. Items coordinate
 * through static events. A click raises loadUnitDetails to every enabled item, so only the clicked
 * one shows its indicator. Picker selections raise unitSelected, and the menu's unitSelectComplete
 * and LevelUI's returnSelectedUnit disable and re-enable selection across all items.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Soomla.Store;

public class UnitSelectMenuItem : MonoBehaviour, IPointerClickHandler, IReset
{
    public enum ItemType
    {
        UnitSelectMenuItem,
        NormalUnitItem
    }

    public GameObject background;
    public GameObject CheckMark;
    public GameObject Lock;
    public GameObject XPTag;
    public GameObject PremiumTag;
    public GameObject SelectIndicator;
    public Image InfoButtonBG;
    public ItemType type;
    public Image icon;
    public Text UnlockedAtXPLevelText;
    public Image CurrentUPGLevelIcon;

    /// <summary>
    /// selected and locked steer clicks; canSelect is cleared once the picker has no slots left.
    /// </summary>
    bool selected, locked;
    Button but;
    Image bg;
    UnitWeapon unit;
    bool canSelect = true;

    public delegate void UnitSelected(GameObject unit);
    public delegate void LoadUnitDetails(GameObject unit);

    public static event System.Action<GameObject, System.Action<GameObject>> unitSelected;
    public static event LoadUnitDetails loadUnitDetails;
    public static event LoadUnitDetails loadJustTheDetailsOfUnit;

    #region event registration
    /// <summary>
    /// Caches the background image and button before OnEnable subscribes, since the color handlers
    /// read both.
    /// </summary>
    void Awake()
    {
        bg = background.GetComponent<Image>();
        but = gameObject.GetComponent<Button>();
    }

    void OnEnable()
    {
        LevelUI.returnSelectedUnit += HandlereturnSelectedUnit;
        UnitSelectMenu.unitSelectComplete += HandleunitSelectComplete;
        loadUnitDetails += HandleloadUnitDetails;
        UpgradeChainItem.refreshUpgradeChain += HandlerefreshUpgradeChain;
        ResourceManager.marketItemPurchased += HandlemarketItemPurchased;
    }

    void OnDisable()
    {
        LevelUI.returnSelectedUnit -= HandlereturnSelectedUnit;
        UnitSelectMenu.unitSelectComplete -= HandleunitSelectComplete;
        loadUnitDetails -= HandleloadUnitDetails;
        UpgradeChainItem.refreshUpgradeChain -= HandlerefreshUpgradeChain;
        ResourceManager.marketItemPurchased -= HandlemarketItemPurchased;
    }
    #endregion

    /// <summary>
    /// Rechecks the lock one second later. Invoke finds CheckForLock by its name string, so
    /// renaming that method would stop this call.
    /// </summary>
    void HandlemarketItemPurchased()
    {
        Debug.Log("Market item purchased, rechecking for lock");
        Invoke("CheckForLock", 1f);
    }

    /// <summary>
    /// Matches by object name, which Initialize set to the unit name. Level and rank are not used;
    /// the icon is looked up again from GameDataManager's upgrade level.
    /// </summary>
    void HandlerefreshUpgradeChain(UpgradeChain.UnitUpgradeLevel level, int rank, string unitName)
    {
        if (gameObject.name.Equals(unitName))
        {
            CurrentUPGLevelIcon.sprite = Singleton<GameManager>.Instance.GetIconForUpgradeLevel(Singleton<GameDataManager>.Instance.GetUnitUpgradeLevel(unitName));
        }
    }

    #region event handling
    void HandleloadUnitDetails(GameObject unit)
    {
        if (unit == gameObject)
        {
            SelectIndicator.SetActive(true);
        }
        else
        {
            SelectIndicator.SetActive(false);
        }
    }

    /// <summary>
    /// Once selections run out, every item greys its background and unselected ones also grey their
    /// icon. From then on, clicks only show details.
    /// </summary>
    void HandleunitSelectComplete(GameObject defendButton)
    {
        bg.color = but.colors.disabledColor;
        if (!selected)
        {
            icon.color = but.colors.disabledColor;
        }
        canSelect = false;
    }

    /// <summary>
    /// The item whose name matches the returned unit is unchecked, and other unselected, unlocked
    /// items get their normal colors back. Other selected items keep their greyed background, and
    /// every item can be selected again.
    /// </summary>
    void HandlereturnSelectedUnit(string unitName)
    {
        if (selected && gameObject.name == unitName)
        {
            selected = false;
            CheckMark.SetActive(false);
            bg.color = but.colors.normalColor;
        }
        else if(!selected && !locked)
        {
            bg.color = but.colors.normalColor;
            icon.color = Color.white;
        }
        canSelect = true;
    }

    #endregion
    #region User interaction

    /// <summary>
    /// loadUnitDetails is raised without a null check; while this item is enabled, its own
    /// HandleloadUnitDetails is subscribed. In the picker, a click on a selected, locked or closed
    /// item only shows details. Otherwise the item is marked selected and passes a callback that
    /// shows the icon moving from this item to whatever slot the subscriber hands back.
    /// </summary>
    public void OnPointerClick(PointerEventData data)
    {
        if (type == ItemType.UnitSelectMenuItem)
        {
            if (selected || locked || !canSelect)
            {
                loadUnitDetails(gameObject);
            }
            else if(!selected && !locked && canSelect)
            {
                CheckMark.SetActive(true);
                loadUnitDetails(gameObject);
                selected = true;
                bg.color = but.colors.disabledColor;
                if (unitSelected != null)
                {
                    unitSelected(gameObject,
                        (assignedSlot) =>
                        {
                            ShowIndication(gameObject, assignedSlot);
                        }
                    );
                }
            }
        }
        else if (type == ItemType.NormalUnitItem)
        {
            loadUnitDetails(gameObject);
        }
        Singleton<AudioManager>.Instance.PlayAudioClip("ui_select",
            0.75f, false, false, LeanTweenType.linear);
    }

    void ShowIndication(GameObject from, GameObject to)
    {
        Singleton<UITutorialSystem>.Instance.ShowIconMoveFromTo(from, to, gameObject.name);
    }
    #endregion
    #region Initialization
    public void Initialize(string unitName, ItemType itemType)
    {
        unit = Singleton<UnitDetails>.Instance.GetUnitWeapon(unitName);
        gameObject.name = unitName;
        type = itemType;
        icon.sprite = Singleton<SpritesManager>.Instance.GetIconForUnit(unitName);
        CheckForLock();
        CurrentUPGLevelIcon.sprite = Singleton<GameManager>.Instance.GetIconForUpgradeLevel(Singleton<GameDataManager>.Instance.GetUnitUpgradeLevel(unitName));
        SelectIndicator.SetActive(false);
    }

    /// <summary>
    /// Clears both tags and the lock first, then re-applies them. Example: player level 4 with
    /// UnlockedAtXPLevel 5 locks the item and shows 5 on the XP tag. A premium unit also locks
    /// while the premium store item balance is zero or below, and a missing unit is always locked.
    /// </summary>
    void CheckForLock()
    {
        if (unit != null)
        {
            DisableXPLock();
            DisablePremiumTag();
            LockItem(false);
            if (Singleton<ProgressionManager>.Instance.CurrLevel < unit.UnlockedAtXPLevel)
            {
                LockItem(true);
                EnableXPLock();
            }
            if (unit.isPremium)
            {
                EnablePremiumTag();
                if (Singleton<ResourceManager>.Instance.GetSoomlaStoreItemBalance(Soomla.Store.norlavia.StoreAssets.GO_PREMIUM_ID) <= 0)
                {
                    LockItem(true);
                }
            }
        }
        else
        {
            LockItem(true);
        }
    }

    /// <summary>
    /// locked feeds OnPointerClick. Unlocked items get plain white, not the button's normal color.
    /// </summary>
    void LockItem(bool isLocked)
    {
        Lock.SetActive(isLocked);
        locked = isLocked;
        if (isLocked)
        {
            bg.color = but.colors.disabledColor;
        }
        else
        {
            bg.color = Color.white;
        }
    }

    void EnableXPLock()
    {
        XPTag.SetActive(true);
        UnlockedAtXPLevelText.text = unit.UnlockedAtXPLevel.ToString();
    }

    void EnablePremiumTag()
    {
        PremiumTag.SetActive(true);
    }

    void DisablePremiumTag()
    {
        PremiumTag.SetActive(false);
    }

    void DisableXPLock()
    {
        XPTag.SetActive(false);
    }

    public void OpenPremiumPackTab()
    {
        Singleton<GameManager>.Instance.OpenStoreWithTab(StoreUI.StoreTabs.GoPremium);
    }

    public void GetDescription()
    {
        if (loadUnitDetails != null)
        {
            loadUnitDetails(gameObject);
        }
    }

    /// <summary>
    /// With no subscriber to loadJustTheDetailsOfUnit, the info menu is opened directly with the
    /// unit's name and description.
    /// </summary>
    public void LoadJustTheUnitDetails()
    {
        if (loadJustTheDetailsOfUnit != null)
        {
            loadJustTheDetailsOfUnit(gameObject);
        }
        else if (unit != null)
        {
            Singleton<UISystem>.Instance.ShowUIInfoMenu(unit.Name, unit.Description);
        }
    }
    #endregion

    /// <summary>
    /// Returns the item to its pooled state: flags are cleared, the unit is dropped and the object
    /// is renamed, so name-matching handlers no longer treat it as that unit.
    /// </summary>
    public void ResetToDefaults()
    {
        canSelect = true;
        selected = false;
        locked = false;
        unit = null;
        CheckMark.SetActive(false);
        SelectIndicator.SetActive(false);
        Lock.SetActive(false);
        bg.color = but.colors.normalColor;
        icon.color = Color.white;
        gameObject.name = "UnitSelectMenuItem";
        icon.sprite = Singleton<SpritesManager>.Instance.GetEmptySprite();
    }
}
