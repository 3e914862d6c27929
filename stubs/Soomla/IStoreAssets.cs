// Stand-in for the Soomla store's IStoreAssets (Soomla.Store), the game's catalogue of items, for running the game's scripts without Unity.
namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}
}
