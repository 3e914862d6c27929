/*
 * Shows one upgrade slot in the upgrade menu. Initialize places a pooled UpgradeItem inside Icon,
 * sized to fill it, and returns that item through its out parameter. The slot shows how many of
 * that virtual good the player owns from StoreInfoLocal.GoodsBalances and shows the disabled
 * overlay when none are owned. It refreshes whenever the store reports a balance change while
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store.norlavia;

public class UpgradeMenuItem : MonoBehaviour
{
    public GameObject Icon;
    public Text ItemCount;
    public Image disabledIndicator;

    private string UpgradeItemName;
    private RectTransform iconRT;

    private int itemCount = 0;
    private string itemID;

    private void OnEnable()
    {
        StoreInfoLocal.virtualGoodBalanceUpdated += onGoodBalanceChanged;
    }

    private void OnDisable()
    {
        // Clearing the shown and cached count means a pooled slot reused for another upgrade
        // starts at zero.
        ItemCount.text = 0.ToString();  //Initialize count back to 0
        itemCount = 0;                  //Reset virtual item quantity   

        StoreInfoLocal.virtualGoodBalanceUpdated -= onGoodBalanceChanged;
    }

    public void onGoodBalanceChanged()
    {
        CheckForLock();
    }

    public void Initialize(string upgradeID, UpgradableUnit script, string unitName, out GameObject upg)
    {
        iconRT = (RectTransform)Icon.transform;

        disabledIndicator.enabled = false;
        // itemID must be set before CheckForLock, which reads the balance under this key.
        itemID = upgradeID;
                
        CheckForLock();
        
        GameObject tempUpgObj = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.UpgradeItem, "UpgradeItem");
        tempUpgObj.GetComponent<UpgradeItem>().Initialize(script, upgradeID, unitName);
        RectTransform rT = (RectTransform)tempUpgObj.transform;
        rT.SetParent(Icon.transform);
        tempUpgObj.transform.localScale = new Vector3(1, 1, 1);
       
        // Anchored at zero offset and sized to the icon's current rect, so the item covers the
        // icon.
        rT.anchoredPosition = new Vector2(0, 0);
        rT.sizeDelta = new Vector2(iconRT.rect.width, iconRT.rect.height);

        upg = tempUpgObj;
    }

    
    private void CheckForLock()
    {
        itemCount = Singleton<StoreInfoLocal>.Instance.GoodsBalances[itemID];

        ItemCount.text = itemCount.ToString();

        // Only a count of exactly zero shows the overlay; any other count hides it.
        if (itemCount == 0)
        {
            disabledIndicator.enabled = true;
        }
        else
        {
            disabledIndicator.enabled = false;
        }
    }

    public void OpenPowerUpsStore()
    {
        //not while playing the tutorial
        if (!CurrentGame.currentStage.isTutorial)
        {
            Singleton<GameManager>.Instance.OpenStoreInMainLevel(StoreUI.StoreTabs.PowerUps);
        }
    }
}
