// Stand-in for the Soomla store's InsufficientFundsException (Soomla.Store), for running the game's scripts without Unity.
using System;

namespace Soomla.Store
{
	public class InsufficientFundsException : Exception
	{
		public InsufficientFundsException(string itemId)
			: base("Not enough " + itemId + " to pay for the item")
		{
		}
	}
}
