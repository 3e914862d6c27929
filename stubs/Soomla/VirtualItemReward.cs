// Stand-in for the Soomla reward that gives a virtual item (Soomla.VirtualItemReward), for running the game's scripts without Unity.
namespace Soomla
{
	public class VirtualItemReward
	{
		public string ID;
		public string Name;
		public string AssociatedItemId;
		public int Amount;

		public VirtualItemReward(string rewardId, string name, string associatedItemId, int amount)
		{
			ID = rewardId;
			Name = name;
			AssociatedItemId = associatedItemId;
			Amount = amount;
		}
	}
}
