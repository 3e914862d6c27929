using System;
using Soomla.Store;
using Soomla.Store.norlavia;
using UnityEngine;

/// <summary>
/// The crystals (CP) and power (PP) the player has in the current stage, which start at the
/// stage's amounts each time a stage's parameters load, and the store items kept in the Soomla
/// inventory (coins, power-ups, goods).
/// </summary>
public class ResourceManager : Singleton<ResourceManager>
{
	public enum ResourceType { Crystal, Power }

	public delegate void UpdateResources(ResourceType resourceType);
	public static event UpdateResources updateResources;
	// An item sold for real money has come in
	public static event Action marketItemPurchased;

	int crystals;
	int power;

	void Awake()
	{
		// Made during a stage, after its parameters have loaded
		if (CurrentGame.currentStageProps != null)
		{
			crystals = CurrentGame.currentStageProps.Crystals;
			power = CurrentGame.currentStageProps.Power;
		}
	}

	void OnEnable()
	{
		GameManager.loadStageParameters += HandleloadStageParameters;
		StoreEvents.OnGoodBalanceChanged += HandleGoodBalanceChanged;
		UITouchControl.uiSwipe += HandleuiSwipe;
	}

	void OnDisable()
	{
		GameManager.loadStageParameters -= HandleloadStageParameters;
		StoreEvents.OnGoodBalanceChanged -= HandleGoodBalanceChanged;
		UITouchControl.uiSwipe -= HandleuiSwipe;
	}

	void HandleloadStageParameters(PDVA_PlanetStageProperties stageProps)
	{
		crystals = stageProps.Crystals;
		power = stageProps.Power;
		RaiseUpdate(ResourceType.Crystal);
		RaiseUpdate(ResourceType.Power);
	}

	void HandleGoodBalanceChanged(VirtualGood good, int balance, int amountAdded)
	{
		if (amountAdded > 0 && good.PurchaseType is PurchaseWithMarket && marketItemPurchased != null)
		{
			marketItemPurchased();
		}
	}

	#region Stage resources
	public int CP
	{
		get { return crystals; }
	}

	public int PP
	{
		get { return power; }
	}

	public void IncreaseCrystals(int amount)
	{
		crystals += amount;
		RaiseUpdate(ResourceType.Crystal);
	}

	public void DecreaseCrystals(int amount)
	{
		crystals -= amount;
		RaiseUpdate(ResourceType.Crystal);
	}

	public void IncreasePower(int amount)
	{
		power += amount;
		RaiseUpdate(ResourceType.Power);
	}

	public void DecreasePower(int amount)
	{
		power -= amount;
		RaiseUpdate(ResourceType.Power);
	}

	// Every swipe of the stage passes here (so one subscriber is always there); each production
	// module it passes over gives up what it holds
	void HandleuiSwipe(Vector2 swipeValue, Vector2 startPos, Vector2 delta)
	{
		foreach (ResourceProductionUnit unit in FindObjectsOfType<ResourceProductionUnit>())
		{
			unit.CollectIfSwiped(swipeValue);
		}
	}

	void RaiseUpdate(ResourceType resourceType)
	{
		if (updateResources != null)
		{
			updateResources(resourceType);
		}
	}
	#endregion

	#region Store items
	public int Coins
	{
		get { return StoreInventory.GetItemBalance(StoreAssets.COIN_CURRENCY_ITEM_ID); }
	}

	public void TakeCoins(int amount)
	{
		StoreInventory.TakeItem(StoreAssets.COIN_CURRENCY_ITEM_ID, amount);
	}

	public int GetSoomlaStoreItemBalance(string itemId)
	{
		return StoreInventory.GetItemBalance(itemId);
	}

	// Same as GetSoomlaStoreItemBalance
	public int GetVirtualGoodBalance(string itemId)
	{
		return GetSoomlaStoreItemBalance(itemId);
	}

	public void GiveVirtualItem(string itemId)
	{
		StoreInventory.GiveItem(itemId, 1);
	}
	#endregion
}
