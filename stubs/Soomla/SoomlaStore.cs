// Stand-in for the Soomla store's SoomlaStore (Soomla.Store), the billing side, for running the game's scripts without Unity.

namespace Soomla.Store
{
	public static class SoomlaStore
	{
		public static void Initialize(IStoreAssets storeAssets)
		{
			StoreInfo.SetStoreAssets(storeAssets);
		}
	}
}
