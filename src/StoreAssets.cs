using Soomla.Store;

namespace Soomla.Store.norlavia
{
	/// <summary>
	/// The store's catalogue: the coin currency, the coin packs sold for real money, the power-ups
	/// bought with coins and the goods sold for real money (scanners, double coins, premium pack).
	/// Item IDs double as market product IDs, and the power-up IDs are the upgrade IDs the weapons use.
	/// </summary>
	public class StoreAssets : IStoreAssets
	{
		public enum NameConstants { DoubleDamageUPG, DoubleRateUPG, ShieldUPG }

		public enum InAppProductType { CurrencyPack, MarketItem }

		#region Item_IDs
		public const string COIN_CURRENCY_ITEM_ID = "coins_gold";

		public const string DOUBLE_DAMAGE_ID = "double_damage_upg";
		public const string DOUBLE_RATE_ID = "double_rate_upg";
		public const string SHIELD_ID = "shield_upg";
		public const string METEOR_STRIKE_ID = "meteor_strike";

		public const string DOUBLE_COINS_ID = "double_coins";
		public const string GO_PREMIUM_ID = "go_premium";
		#endregion

		public int GetVersion()
		{
			return 0;
		}

		public VirtualCurrency[] GetCurrencies()
		{
			return new VirtualCurrency[] { new VirtualCurrency("Coins", string.Empty, COIN_CURRENCY_ITEM_ID) };
		}

		public VirtualGood[] GetGoods()
		{
			return new VirtualGood[] {
				CoinGood(DOUBLE_DAMAGE_ID, 100),
				CoinGood(DOUBLE_RATE_ID, 100),
				CoinGood(SHIELD_ID, 150),
				CoinGood(METEOR_STRIKE_ID, 250),
				MarketGood("scanner_small", "Planet Scanner Small", 0.99),
				MarketGood("scanner_medium", "Planet Scanner Medium", 1.99),
				MarketGood("scanner_large", "Planet Scanner Large", 2.99),
				MarketGood(DOUBLE_COINS_ID, "Double Coins", 2.99),
				MarketGood(GO_PREMIUM_ID, "Premium Pack", 4.99)
			};
		}

		public VirtualCurrencyPack[] GetCurrencyPacks()
		{
			return new VirtualCurrencyPack[] {
				CoinPack("coins_pack_1000", 1000, 0.99),
				CoinPack("coins_pack_5000", 5000, 3.99)
			};
		}

		public VirtualCategory[] GetCategories()
		{
			return new VirtualCategory[] { };
		}

		// A single-use power-up paid for with coins; its name and description come from VELTEREL_Strings.
		VirtualGood CoinGood(string id, int coins)
		{
			string name = VELTEREL_Strings.GetDescriptionForID(id);
			return new SingleUseVG(name, name, id, new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, coins));
		}

		// A good bought once, for real money
		VirtualGood MarketGood(string id, string name, double price)
		{
			return new LifetimeVG(name, name, id, new PurchaseWithMarket(id, price));
		}

		VirtualCurrencyPack CoinPack(string id, int coins, double price)
		{
			return new VirtualCurrencyPack(coins + " Coins", coins + " Coins", id, coins, COIN_CURRENCY_ITEM_ID, new PurchaseWithMarket(id, price));
		}
	}
}
