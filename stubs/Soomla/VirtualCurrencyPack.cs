// Stand-in for the Soomla store's VirtualCurrencyPack (Soomla.Store), for running the game's scripts without Unity.
namespace Soomla.Store
{
	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}
	}
}
