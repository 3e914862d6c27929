// Stand-in for the Soomla reward that gives a virtual item (Soomla.VirtualItemReward), for running the game's scripts without Unity.
namespace Soomla
{
	public class VirtualItemReward
	{
		public string ID;
		public string AssociatedItemId;
		public int Amount;

		public VirtualItemReward(string rewardId, string name, string associatedItemId, int amount)
		{
			ID = rewardId;
			AssociatedItemId = associatedItemId;
			Amount = amount;
		}
	}
}
