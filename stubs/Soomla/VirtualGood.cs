// Stand-in for the Soomla store's VirtualGood (Soomla.Store), for running the game's scripts without Unity.
namespace Soomla.Store
{
	public class VirtualGood : PurchasableVirtualItem
	{
		public VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}
	}
}
