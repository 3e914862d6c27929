// Stand-in for the Soomla store's VirtualCategory (Soomla.Store), a group of goods, for running the game's scripts without Unity.
namespace Soomla.Store
{
	public class VirtualCategory
	{
	}
}
