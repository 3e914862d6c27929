using System;
using System.Collections.Generic;
using Soomla.Store;

namespace Soomla.Store.norlavia
{
	/// <summary>
	/// The game's local view of the store: the goods, their balances (kept up to date from
	/// StoreEvents) and the product IDs each store tab lists. Filled by Store once the Soomla store
	/// is initialized.
	/// </summary>
	public class StoreInfoLocal : Singleton<StoreInfoLocal>
	{
		public static event Action virtualGoodBalanceUpdated;
		public static event Action storeInfoLocalInitComplete;

		// NameConstants name -> store item ID (the upgrade ID).
		public Dictionary<string, string> UpgradesID = new Dictionary<string, string>()
		{
			{StoreAssets.NameConstants.DoubleDamageUPG.ToString(), StoreAssets.DOUBLE_DAMAGE_ID},
			{StoreAssets.NameConstants.DoubleRateUPG.ToString(), StoreAssets.DOUBLE_RATE_ID},
			{StoreAssets.NameConstants.ShieldUPG.ToString(), StoreAssets.SHIELD_ID}
		};

		// Item ID -> balance, for every good.
		public Dictionary<string, int> GoodsBalances = new Dictionary<string, int>();
		public List<VirtualGood> virtualGoods = new List<VirtualGood>();

		void OnEnable()
		{
			StoreEvents.OnGoodBalanceChanged += HandleGoodBalanceChanged;
		}

		void OnDisable()
		{
			StoreEvents.OnGoodBalanceChanged -= HandleGoodBalanceChanged;
		}

		public void Initialize()
		{
			virtualGoods = new List<VirtualGood>(StoreInfo.Goods);

			GoodsBalances.Clear();
			for (int i = 0; i < virtualGoods.Count; i++)
			{
				GoodsBalances[virtualGoods[i].ItemId] = StoreInventory.GetItemBalance(virtualGoods[i].ItemId);
			}

			if (storeInfoLocalInitComplete != null)
			{
				storeInfoLocalInitComplete();
			}
		}

		void HandleGoodBalanceChanged(VirtualGood good, int balance, int amountAdded)
		{
			GoodsBalances[good.ItemId] = balance;

			if (virtualGoodBalanceUpdated != null)
			{
				virtualGoodBalanceUpdated();
			}
		}

		#region Product_IDs

		public List<string> GetCurrencyPackIDS()
		{
			List<string> ids = new List<string>();
			foreach (VirtualCurrencyPack pack in StoreInfo.CurrencyPacks)
			{
				ids.Add(((PurchaseWithMarket)pack.PurchaseType).MarketItem.ProductId);
			}
			return ids;
		}

		/// <summary>
		/// Goods sold for real money, apart from the premium pack, which has its own tab.
		/// </summary>
		public List<string> GetMarketPurchasableVirtualGoodIDS()
		{
			List<string> ids = new List<string>();
			foreach (VirtualGood good in virtualGoods)
			{
				PurchaseWithMarket pwm = good.PurchaseType as PurchaseWithMarket;
				if (pwm != null && good.ItemId != StoreAssets.GO_PREMIUM_ID)
				{
					ids.Add(pwm.MarketItem.ProductId);
				}
			}
			return ids;
		}

		#endregion
	}
}
