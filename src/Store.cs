using Soomla.Store;

namespace Soomla.Store.norlavia
{
	/// <summary>
	/// Starts the Soomla store with the game's catalogue, then fills StoreInfoLocal. Created on first
	/// use: VELTEREL_AdManager reads storeInitialized on every level load, the first being the main menu.
	/// </summary>
	public class Store : Singleton<Store>
	{
		public bool storeInitialized;

		void Awake()
		{
			SoomlaStore.Initialize(new StoreAssets());
			storeInitialized = true;

			Singleton<StoreInfoLocal>.Instance.Initialize();
		}
	}
}
