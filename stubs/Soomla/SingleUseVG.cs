// Stand-in for the Soomla store's SingleUseVG (Soomla.Store), a good bought and used up any number of times, for running the game's scripts without Unity.
namespace Soomla.Store
{
	public class SingleUseVG : VirtualGood
	{
		public SingleUseVG(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}
	}
}
