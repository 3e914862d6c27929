// Stand-in for the Soomla store's VirtualItemNotFoundException (Soomla.Store), for running the game's scripts without Unity.
using System;

namespace Soomla.Store
{
	public class VirtualItemNotFoundException : Exception
	{
		public VirtualItemNotFoundException(string lookupBy, string lookupVal)
			: base("Virtual item was not found when searching with " + lookupBy + "=" + lookupVal)
		{
		}
	}
}
