// Stand-in for the Soomla store's StoreEvents (Soomla.Store), for running the game's scripts without Unity.
// Raised by the other store stand-ins when a balance changes or a market purchase goes unpaid.
using System;

namespace Soomla.Store
{
	public static class StoreEvents
	{
		public static Action<VirtualGood, int, int> OnGoodBalanceChanged = delegate { };
		public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled = delegate { };
	}
}
