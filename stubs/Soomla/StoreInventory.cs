// Stand-in for the Soomla store's StoreInventory (Soomla.Store), the item balances, for running the game's scripts without Unity.
// Balances live in memory until Engine.Reset. Goods priced in another item can be bought; an item sold for
// real money is never paid for, and only a test's own call (SetBalanceForTest) sets its balance.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	public static class StoreInventory
	{
		static Dictionary<string, int> balances = new Dictionary<string, int>();

		static StoreInventory()
		{
			Engine.OnReset += () => balances.Clear();
		}

		public static int GetItemBalance(string itemId)
		{
			int balance;
			balances.TryGetValue(itemId, out balance);
			return balance;
		}

		public static void GiveItem(string itemId, int amount)
		{
			PurchasableVirtualItem pvi = StoreInfo.GetItemByItemId(itemId) as PurchasableVirtualItem;
			if (pvi != null && pvi.PurchaseType is PurchaseWithMarket)
			{
				Debug.Log("Soomla: " + itemId + " is sold for real money and cannot be given");
				return;
			}
			SetBalance(itemId, GetItemBalance(itemId) + amount);
		}

		public static void TakeItem(string itemId, int amount)
		{
			StoreInfo.GetItemByItemId(itemId);
			SetBalance(itemId, Math.Max(0, GetItemBalance(itemId) - amount));
		}

		/// <summary>
		/// A good priced in another item is paid from that item's balance (InsufficientFundsException when
		/// short); a real-money item goes to the market, which answers unpaid.
		/// </summary>
		public static void BuyItem(string itemId)
		{
			PurchasableVirtualItem pvi = (PurchasableVirtualItem)StoreInfo.GetItemByItemId(itemId);
			PurchaseWithVirtualItem price = pvi.PurchaseType as PurchaseWithVirtualItem;
			if (price == null)
			{
				Debug.Log("Soomla: market purchase of " + ((PurchaseWithMarket)pvi.PurchaseType).MarketItem.ProductId + " not paid");
				return;
			}
			if (GetItemBalance(price.TargetItemId) < price.Amount)
				throw new InsufficientFundsException(price.TargetItemId);
			TakeItem(price.TargetItemId, price.Amount);
			SetBalance(itemId, GetItemBalance(itemId) + 1);
		}

		// Tests only: the one way to set any item's balance, real-money items included.
		public static void SetBalanceForTest(string itemId, int balance)
		{
			SetBalance(itemId, balance);
		}

		static void SetBalance(string itemId, int balance)
		{
			int added = balance - GetItemBalance(itemId);
			balances[itemId] = balance;
			VirtualItem item;
			StoreInfo.items.TryGetValue(itemId, out item);
			if (item is VirtualGood)
				StoreEvents.OnGoodBalanceChanged((VirtualGood)item, balance, added);
		}
	}
}
