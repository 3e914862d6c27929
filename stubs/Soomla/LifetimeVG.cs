// Stand-in for the Soomla store's LifetimeVG (Soomla.Store), a good bought once and kept, for running the game's scripts without Unity.
namespace Soomla.Store
{
	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}
	}
}
