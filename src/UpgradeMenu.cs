/*
 * Runs a pooled upgrade menu for one unit. Initialize asks UnitDetails for the unit's upgrade IDs
 * and weapon, then fills MenuLayout with one pooled UpgradeMenuItem per ID, keeping each item and
 * the UpgradeItem it returns so both can go back to the pool later. While enabled, the menu
 * applies any consumed upgrade to the requesting unit and then closes. It also closes when the
 * unit goes inactive or is sold. ResetToDefaults clears all of this per-unit state for reuse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeMenu : MonoBehaviour, IReset
{
    public delegate void SellUnit(GameObject unit);
    /// <summary>
    /// Raised by ConfirmSell with the sold unit; it is invoked without a null check.
    /// </summary>
    public static event SellUnit sellUnit;

    public GameObject MenuLayout;
    public ScrollRect scroll;
    public Button SellButton;
    public GameObject NoUpgradesText;
    public GameObject MenuRequester;
    public List<string> upgradeIDS;

    private string UnitName;
    private GameObject DUnit;

    /// <summary>
    /// Kept in step with upgradeItemList: index i of both lists belongs to the same upgrade ID, so
    /// ResetToDefaults walks them with one index.
    /// </summary>
    private List<GameObject> upgradeObjectList = new List<GameObject>();
    private List<GameObject> upgradeItemList = new List<GameObject>();

    /// <summary>
    /// Fraction of the weapon's cost refunded on sale; for example, ResourceRequired 37 gives
    /// (int)(0.2 * 37) = 7 crystals, truncated.
    /// </summary>
    private float sellValue = 0.2f;
    private int resSell;
    private int powerSell;
    private UnitWeapon unitWeapon;

    private void OnEnable()
    {
        // subscribe to event
        UpgradeItem.upgradeConsumed += HandleupgradeConsumed;
    }

    private void OnDisable()
    {
        // unsubscribe to event
        UpgradeItem.upgradeConsumed -= HandleupgradeConsumed;
    }

    /// <summary>
    /// Raised by an UpgradeItem; the upgrade is applied only if the requester still exists and has
    /// an UpgradableUnit, but the menu closes in every case.
    /// </summary>
    private void HandleupgradeConsumed(string upgID)
    {
        if (MenuRequester != null)
        {
            ObjectData objData = MenuRequester.GetComponent<ObjectData>();
            UpgradableUnit upgradableUnit = objData.GetMonoOfType<UpgradableUnit>() as UpgradableUnit;

            if(upgradableUnit != null)
            {
                // The duration is looked up by the requester's GameObject name, the same key
                // Initialize uses.
                int duration = Singleton<UnitDetails>.Instance.GetDurationOfUpgrade(MenuRequester.name, upgID);

                upgradableUnit.Upgrade(upgID, duration, objData);
            }
        }

        CloseMenu();
    }
    public void Initialize(GameObject Unit)
    {
        DUnit = Unit;      //In case Unit is destroyed
        UnitName = Unit.name;
        MenuRequester = Unit;

        // Replaced on each Initialize; an empty list leads only to the NoUpgradesText placeholder.
        upgradeIDS = Singleton<UnitDetails>.Instance.GetAllUpgradesFor(UnitName);
        unitWeapon = Singleton<UnitDetails>.Instance.GetUnitWeapon(UnitName);

        // The as cast leaves upgUnit null when the result is not an UpgradableUnit, and it is
        // passed on to every item as is.
        UpgradableUnit upgUnit = Unit.GetComponent<ObjectData>().GetMonoOfType<UpgradableUnit>() as UpgradableUnit;
       
        for (int i = 0; i < upgradeIDS.Count; i++)
        {
            GameObject tempMenuItemObj = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.UI, "UpgradeMenuItem");
            UpgradeMenuItem upgMenuComp = tempMenuItemObj.GetComponent<UpgradeMenuItem>();

            GameObject tempUpgObj = null;
           
            // Besides filling the slot, this creates the UpgradeItem icon and hands it back
            // through tempUpgObj.
            upgMenuComp.Initialize(upgradeIDS[i], upgUnit, UnitName, out tempUpgObj);
            RectTransform rT = (RectTransform)tempMenuItemObj.transform;
            rT.SetParent(MenuLayout.transform);
            // SetParent keeps world scale by default, so local scale is reset to 1 to match the
            // layout.
            rT.localScale = new Vector3(1,1,1);

            upgradeObjectList.Add(tempUpgObj);
            upgradeItemList.Add(tempMenuItemObj);           
        }

        if(upgradeIDS.Count == 0)
        {
            NoUpgradesText.SetActive(true);
        }

        // Polls every half second and closes the menu once MenuRequester is no longer active in
        // the hierarchy.
        StartCoroutine(CheckForUnitAlive());
    }

    private IEnumerator CheckForUnitAlive()
    {
        while(MenuRequester.activeInHierarchy)
        {
            yield return new WaitForSeconds(0.5f);
        }

        CloseMenu();
    }

    public void Sell()
    {
        int resReq = unitWeapon.ResourceRequired;
        int powerReq = unitWeapon.PowerRequired;

        resSell = (int)(this.sellValue * resReq);
        powerSell = (int)(this.sellValue * powerReq);

        ConfirmSell();
    }

    /// <summary>
    /// Crystals and power are credited before sellUnit fires, then DUnit is cleared so the sold
    /// unit is not referenced again.
    /// </summary>
    private void ConfirmSell()
    {
        Singleton<ResourceManager>.Instance.IncreaseCrystals(resSell);
        Singleton<ResourceManager>.Instance.IncreasePower(powerSell);

        // call sell unit event
        sellUnit(DUnit);

        DUnit = null;
        CloseMenu();
    }
    
    public void CloseMenu()
    {
        // Every close path goes through here: upgrade consumed, unit gone, or unit sold.
        Singleton<GeneralPool>.Instance.returnItemToPool(this.gameObject);
    }

    public void ResetToDefaults()
    {
        for (int i = 0; i < upgradeObjectList.Count; i++)
        {
            Singleton<GeneralPool>.Instance.returnItemToPool(upgradeObjectList[i]);
            Singleton<GeneralPool>.Instance.returnItemToPool(upgradeItemList[i]);
        }

        upgradeItemList.Clear();
        upgradeObjectList.Clear();
        // A value of 1 scrolls the list back to the top for the next unit.
        scroll.verticalNormalizedPosition = 1;

        UnitName = null;
        unitWeapon = null;
        resSell = 0;
        powerSell = 0;
        DUnit = null;
       
        NoUpgradesText.SetActive(false);
    }
}
