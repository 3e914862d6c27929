// Stand-in for the Soomla store's PurchaseWithVirtualItem (Soomla.Store), a price paid in another item, for running the game's scripts without Unity.
namespace Soomla.Store
{
	public class PurchaseWithVirtualItem : PurchaseType
	{
		public string TargetItemId;
		public int Amount;

		public PurchaseWithVirtualItem(string targetItemId, int amount)
		{
			TargetItemId = targetItemId;
			Amount = amount;
		}
	}
}
