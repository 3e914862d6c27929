// Stand-in for the Soomla store's PurchaseType (Soomla.Store), how an item is paid for, for running the game's scripts without Unity.
namespace Soomla.Store
{
	public abstract class PurchaseType
	{
	}
}
