// Stand-in for the Soomla store's StoreEvents (Soomla.Store), for running the game's scripts without Unity.
// Raised by the other store stand-ins when a good's balance changes.
using System;

namespace Soomla.Store
{
	public static class StoreEvents
	{
		public static Action<VirtualGood, int, int> OnGoodBalanceChanged = delegate { };
	}
}
