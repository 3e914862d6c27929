// Stand-in for the Soomla store's VirtualCurrency (Soomla.Store), for running the game's scripts without Unity.
namespace Soomla.Store
{
	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string description, string itemId)
			: base(name, description, itemId)
		{
		}
	}
}
