// Stand-in for the Soomla store's SoomlaStore (Soomla.Store), the billing side, for running the game's scripts without Unity.
// No market is reached: every real-money purchase answers unpaid and changes nothing.
using UnityEngine;

namespace Soomla.Store
{
	public static class SoomlaStore
	{
		public static void Initialize(IStoreAssets storeAssets)
		{
			StoreInfo.SetStoreAssets(storeAssets);
		}

		public static void BuyMarketItem(string productId, string payload)
		{
			PurchasableVirtualItem item = StoreInfo.GetPurchasableItemWithProductId(productId);
			Debug.Log("Soomla: market purchase of " + productId + " not paid");
			StoreEvents.OnMarketPurchaseCancelled(item);
		}
	}
}
