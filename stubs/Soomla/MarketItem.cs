// Stand-in for the Soomla store's MarketItem (Soomla.Store), a product of the app market, for running the game's scripts without Unity.
// The market is never reached, so its price text and description stay empty.
namespace Soomla.Store
{
	public class MarketItem
	{
		public string ProductId;
		public string MarketPriceAndCurrency = string.Empty;
		public string MarketDescription = string.Empty;

		public MarketItem(string productId)
		{
			ProductId = productId;
		}
	}
}
