/*
 * Offers coins for watching a rewarded video. Initialize stores the amount and enables the Watch
 * button only when the ad manager reports a video ready, and Watch asks the manager to play one.
 * The outcome comes back through the manager's static events: completion grants the coins, shows a
 * notice and returns the menu to the pool, while dismissal or a missing video only shows a notice.
 */
using Soomla.Store;
using Soomla.Store.norlavia;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Free-coins menu ("RewardedVideoMenu" pool item): watching a rewarded video (Watch) gives the
/// offered coins. Without a video to show, the player is told so.
/// </summary>
public class UIRewardedVideo : MonoBehaviour
{
	public Text AmountText;
	public Button WatchButton;

	int coinsAmount;

	void OnEnable()
	{
		// Handlers are attached only while the menu is enabled, so a disabled menu grants no coins
		// and shows no notices for any video.
		VELTEREL_AdManager.rewardedVideoCompleted += HandlerewardedVideoCompleted;
		VELTEREL_AdManager.rewardedVideoDismissed += HandlerewardedVideoDismissed;
		VELTEREL_AdManager.rewardedVideoNotFound += HandlerewardedVideoNotFound;
	}

	void OnDisable()
	{
		VELTEREL_AdManager.rewardedVideoCompleted -= HandlerewardedVideoCompleted;
		VELTEREL_AdManager.rewardedVideoDismissed -= HandlerewardedVideoDismissed;
		VELTEREL_AdManager.rewardedVideoNotFound -= HandlerewardedVideoNotFound;
	}

	public void Initialize(int amount)
	{
		coinsAmount = amount;
		AmountText.text = amount.ToString();
		WatchButton.interactable = Singleton<VELTEREL_AdManager>.Instance.IsRewardedVideoAvailable();
	}

	public void Watch()
	{
		Singleton<VELTEREL_AdManager>.Instance.ShowRewardedVideo();
	}

	void HandlerewardedVideoCompleted()
	{
		StoreInventory.GiveItem(StoreAssets.COIN_CURRENCY_ITEM_ID, coinsAmount);
		Singleton<UISystem>.Instance.ShowGenericUINotification("+" + coinsAmount + " Coins", UISystem.NotificationLocation.Top);
		CloseMenu();
	}

	void HandlerewardedVideoDismissed()
	{
		Singleton<UISystem>.Instance.ShowGenericUINotification("Watch the whole video to get the coins", UISystem.NotificationLocation.Top);
	}

	void HandlerewardedVideoNotFound()
	{
		Singleton<UISystem>.Instance.ShowGenericUINotification("No video available, try again later", UISystem.NotificationLocation.Top);
	}

	public void CloseMenu()
	{
		Singleton<GeneralPool>.Instance.returnItemToPool(gameObject);
	}
}
