using System;
using System.Collections;
using Soomla.Store;
using Soomla.Store.norlavia;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A dropped item (coins and the like) lying in the level. It is taken when clicked or, failing
/// that, after takeAfterSeconds: the store item is given and it goes back to the pool.
/// </summary>
public class PickUp : MonoBehaviour, IPointerClickHandler
{
	public static event Action<GameObject> pickupDropped;
	public static event Action<GameObject> pickupTaken;

	public float takeAfterSeconds = 2f;

	string itemID;
	int amount;

	/// <summary>
	/// Called by ItemDropSystem once the pickup lies at its place.
	/// </summary>
	public void Drop(string itemID, int amount)
	{
		this.itemID = itemID;
		this.amount = amount;
		if (pickupDropped != null)
		{
			pickupDropped(gameObject);
		}
		StartCoroutine(TakeLater());
	}

	IEnumerator TakeLater()
	{
		yield return new WaitForSeconds(takeAfterSeconds);
		Take();
	}

	public void OnPointerClick(PointerEventData data)
	{
		Take();
	}

	void Take()
	{
		StopAllCoroutines();
		StoreInventory.GiveItem(itemID, amount);
		if (itemID == StoreAssets.COIN_CURRENCY_ITEM_ID)
		{
			Singleton<GameStatistics>.Instance.LogIncreasingStat("STAT_COINS_COLLECTED", amount);
		}
		if (pickupTaken != null)
		{
			pickupTaken(gameObject);
		}
		Singleton<GeneralPool>.Instance.returnItemToPool(gameObject);
	}
}
