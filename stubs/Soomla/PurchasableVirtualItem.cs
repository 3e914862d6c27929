// Stand-in for the Soomla store's PurchasableVirtualItem (Soomla.Store), for running the game's scripts without Unity.
namespace Soomla.Store
{
	public class PurchasableVirtualItem : VirtualItem
	{
		public PurchaseType PurchaseType;

		public PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId)
		{
			PurchaseType = purchaseType;
		}
	}
}
