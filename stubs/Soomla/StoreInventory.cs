// Stand-in for the Soomla store's StoreInventory (Soomla.Store), the item balances, for running the game's scripts without Unity.
// Balances are kept on the device, as the store library keeps them: in StoreBalances.txt beside PlayerPrefs
// under the persistent data folder (one "itemId balance" line each, written on every change, read again after
// Engine.Reset). Goods priced in another item can be bought; an item sold for real money is never paid for,
// and only a test's own call (SetBalanceForTest) sets its balance, in memory only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Soomla.Store
{
	public static class StoreInventory
	{
		static Dictionary<string, int> marketBalances = new Dictionary<string, int>();
		static Dictionary<string, int> balances;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "StoreBalances.txt"); } }

		static StoreInventory()
		{
			Engine.OnReset += () => { marketBalances.Clear(); balances = null; };
		}

		// A real-money item's balance is kept in memory; the others' on the device
		static Dictionary<string, int> BalancesOf(string itemId)
		{
			VirtualItem item;
			if (StoreInfo.items.TryGetValue(itemId, out item) && (item as PurchasableVirtualItem)?.PurchaseType is PurchaseWithMarket)
				return marketBalances;
			if (balances == null)
			{
				balances = new Dictionary<string, int>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
						balances[line.Split(' ')[0]] = int.Parse(line.Split(' ')[1]);
			}
			return balances;
		}

		public static int GetItemBalance(string itemId)
		{
			int balance;
			BalancesOf(itemId).TryGetValue(itemId, out balance);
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
			BalancesOf(itemId)[itemId] = balance;
			if (BalancesOf(itemId) == balances)
			{
				Directory.CreateDirectory(Application.persistentDataPath);
				File.WriteAllLines(FilePath, balances.Select(e => e.Key + " " + e.Value));
			}
			VirtualItem item;
			StoreInfo.items.TryGetValue(itemId, out item);
			if (item is VirtualGood)
				StoreEvents.OnGoodBalanceChanged((VirtualGood)item, balance, added);
		}
	}
}
