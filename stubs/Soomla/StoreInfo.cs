// Stand-in for the Soomla store's StoreInfo (Soomla.Store), the catalogue of items, for running the game's scripts without Unity.
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	public static class StoreInfo
	{
		public static List<VirtualGood> Goods = new List<VirtualGood>();
		public static List<VirtualCurrencyPack> CurrencyPacks = new List<VirtualCurrencyPack>();
		internal static Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem>();

		static StoreInfo()
		{
			Engine.OnReset += Clear;
		}

		/// <summary>
		/// Only goods, currency packs and currencies are kept, and currencies only in the lookup
		/// table; this stub ignores GetCategories and the version, whereas Soomla's StoreInfo also
		/// keeps currencies and categories in lists.
		/// </summary>
		internal static void SetStoreAssets(IStoreAssets storeAssets)
		{
			Clear();
			Goods.AddRange(storeAssets.GetGoods());
			CurrencyPacks.AddRange(storeAssets.GetCurrencyPacks());
			foreach (VirtualItem item in storeAssets.GetCurrencies()) items[item.ItemId] = item;
			foreach (VirtualItem item in Goods) items[item.ItemId] = item;
			foreach (VirtualItem item in CurrencyPacks) items[item.ItemId] = item;
		}

		static void Clear()
		{
			Goods.Clear();
			CurrencyPacks.Clear();
			items.Clear();
		}

		public static VirtualItem GetItemByItemId(string itemId)
		{
			VirtualItem item;
			if (items.TryGetValue(itemId, out item))
				return item;
			throw new VirtualItemNotFoundException("ItemId", itemId);
		}

		public static PurchasableVirtualItem GetPurchasableItemWithProductId(string productId)
		{
			foreach (VirtualItem item in items.Values)
			{
				PurchasableVirtualItem pvi = item as PurchasableVirtualItem;
				PurchaseWithMarket market = pvi == null ? null : pvi.PurchaseType as PurchaseWithMarket;
				if (market != null && market.MarketItem.ProductId == productId)
					return pvi;
			}
			throw new VirtualItemNotFoundException("ProductId", productId);
		}
	}
}
