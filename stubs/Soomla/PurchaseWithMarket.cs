// Stand-in for the Soomla store's PurchaseWithMarket (Soomla.Store), a real-money price, for running the game's scripts without Unity.
namespace Soomla.Store
{
	public class PurchaseWithMarket : PurchaseType
	{
		public MarketItem MarketItem;

		public PurchaseWithMarket(string productId, double price)
		{
			MarketItem = new MarketItem(productId);
		}
	}
}
