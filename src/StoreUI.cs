using UnityEngine;

/// <summary>
/// The store window ("StoreCanvas" pool item). One StoreUITab per tab button holds that tab's
/// panel; opening a tab shows its panel alone and raises StoreUITab.tabOpened, which the loaders
/// of that panel answer by filling their lists.
/// </summary>
public class StoreUI : MonoBehaviour
{
	// The order is part of the scene data: GeneralHelperMethods.OpenInAppStoreWithTab casts an int.
	public enum StoreTabs { Store, Weapons, PowerUps, CoinPacks, Scanners, GoPremium }

	/// <summary>
	/// Every tab is enabled again, since the pooled store may have been opened in a level before.
	/// </summary>
	public void Initialize(StoreTabs tab)
	{
		foreach (StoreUITab storeTab in GetComponentsInChildren<StoreUITab>())
		{
			storeTab.button.interactable = true;
		}
		OpenTab(tab);
	}

	/// <summary>
	/// The other panels are closed before the chosen one opens, so only its listeners are active
	/// when tabOpened is raised.
	/// </summary>
	public void OpenTab(StoreTabs tab)
	{
		StoreUITab[] storeTabs = GetComponentsInChildren<StoreUITab>();
		StoreUITab chosen = null;

		foreach (StoreUITab storeTab in storeTabs)
		{
			if (storeTab.tab == tab)
			{
				chosen = storeTab;
			}
			else
			{
				storeTab.panel.SetActive(false);
			}
		}
		chosen.Open();
	}

	public void DisableTab(StoreTabs tab)
	{
		foreach (StoreUITab storeTab in GetComponentsInChildren<StoreUITab>())
		{
			if (storeTab.tab == tab)
			{
				storeTab.button.interactable = false;
			}
		}
	}

	// Close button.
	public void CloseStore()
	{
		Singleton<GameManager>.Instance.CloseStore();
	}
}
