/*
 * Fills a unit detail panel when a unit select menu item raises either of its two load events,
 * both routed to one handler that skips the work if that unit name was the last one loaded. Awake
 * caches the Text components before OnEnable subscribes, so the handler always writes through
 * ready references. Mapping fetches the unit's weapon record first, then writes costs, a recharge
 * label, name, description, icons, parameter sliders and lock state from it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class UnitMenuItemDescription : MonoBehaviour
{
    public TextAsset UnitDetailsXML;
    public GameObject ResourceText;
    public GameObject PowerText;
    public GameObject RechargeTimeText;
    public GameObject UnitName;
    public GameObject UnitDescription;
    public GameObject ParamterSlidersContainer;

    public Image UnitImage;
    public Image UnitCurrentLevel;
    public GameObject LockObject;
    public Text UnlockedAtLevelText;
    
    
    public float slideAnimTime = 0.6f;
    private Text resText;
    private Text powerText;
    private Text rechargeText;
    private Text unitNameText;
    private Text unitDescrText;
    private UnitWeapon unitWeapon;
    private List<GameObject> paramSliders = new List<GameObject>();
    /// <summary>
    /// Starts null, so the first request always maps; it is kept across disable, so reopening on
    /// the same unit shows the earlier values unchanged.
    /// </summary>
    private string lastLoadedUnit;

    #region Events
    private void Awake()
    {
        CacheComponents();
    }

    void OnEnable()
    {
        UnitSelectMenuItem.loadUnitDetails += HandleloadUnitDetails;
        UnitSelectMenuItem.loadJustTheDetailsOfUnit += HandleloadUnitDetails;
    }

    void OnDisable()
    {
        UnitSelectMenuItem.loadUnitDetails -= HandleloadUnitDetails;
        UnitSelectMenuItem.loadJustTheDetailsOfUnit -= HandleloadUnitDetails;
    }

    private void HandleloadUnitDetails(GameObject unit)
    {
        if(lastLoadedUnit != unit.name)
        {
            // Must be set before MapUnitDataToMenu, since that method, MapSliders and
            // GetLockStatus all read unitWeapon.
            unitWeapon = Singleton<UnitDetails>.Instance.GetUnitWeapon(unit.name);
            MapUnitDataToMenu(unit.name);
            lastLoadedUnit = unit.name;
        }
    }
    #endregion

    //Cache  components when enabled
    private void CacheComponents()
    {
        resText = ResourceText.GetComponent<Text>();
        powerText = PowerText.GetComponent<Text>();
        rechargeText = RechargeTimeText.GetComponent<Text>();
        unitNameText = UnitName.GetComponent<Text>();
        unitDescrText = UnitDescription.GetComponent<Text>();
    }

    private void MapUnitDataToMenu(string name)
    {
        resText.text = unitWeapon.ResourceRequired.ToString();
        powerText.text = unitWeapon.PowerRequired.ToString();
        rechargeText.text = GetRechargeTimeText(unitWeapon.RechargeTime);
        unitNameText.text = unitWeapon.Name;
        unitDescrText.text = unitWeapon.Description;
        UnitImage.sprite = Singleton<SpritesManager>.Instance.GetIconForUnit(name);
        UnitCurrentLevel.sprite = Singleton<GameManager>.Instance.GetIconForUpgradeLevel(Singleton<GameDataManager>.Instance.GetUnitUpgradeLevel(name));
        MapSliders();
        // Hidden first so a lock shown for an earlier locked unit does not stay on an unlocked
        // one.
        LockObject.SetActive(false);
        if(GetLockStatus()==true)
        {
            LockObject.SetActive(true);
            UnlockedAtLevelText.text = unitWeapon.UnlockedAtXPLevel.ToString();                
        }
    }

    private void MapSliders()
    {
        // The slider list is passed by ref, so the called method can change the panel's own list
        // across loads.
        Singleton<GameManager>.Instance.ShowWeaponParamsAt(ParamterSlidersContainer, unitWeapon, ref paramSliders);
    }

    private bool GetLockStatus()
    {
       int unlockLevel = unitWeapon.UnlockedAtXPLevel;
       // Equal levels count as unlocked: level 4 with unlock level 5 is locked, level 5 is not.
       if (Singleton<ProgressionManager>.Instance.CurrLevel < unlockLevel)
       {
           return true;
       }
       return false;       
    }

    /// <summary>
    /// Bounds are inclusive: 10 gives Fast, 10.5 and 20 give Medium, 21 gives Slow.
    /// </summary>
    private string GetRechargeTimeText(float rtime)
    {
        string text;
        if(rtime <= 10)
        {
            text = "Fast";
        }else if(rtime <=20)
        {
            text = "Medium";
        }else
        {
            text = "Slow";
        }        
        return text;
    }
}
