// Stand-in for the Soomla store's VirtualItem (Soomla.Store), for running the game's scripts without Unity.
namespace Soomla.Store
{
	public class VirtualItem
	{
		public string Name;
		public string Description;
		public string ItemId;

		public VirtualItem(string name, string description, string itemId)
		{
			Name = name;
			Description = description;
			ItemId = itemId;
		}
	}
}
