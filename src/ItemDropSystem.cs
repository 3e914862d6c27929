using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drops pickups where an object died: each drop is one of the dropper's items, picked at random,
/// with an amount between the item's min and max drop values.
/// </summary>
public class ItemDropSystem : Singleton<ItemDropSystem>
{
	// Drops scatter this far around the position
	public float scatter = 0.3f;

	public void DropRandomItemsAtPosition(Vector3 pos, int count, List<ItemDrop> drops)
	{
		for (int i = 0; i < count; i++)
		{
			ItemDrop drop = drops[Random.Range(0, drops.Count)];
			GameObject item = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.Pickup, drop.dropItemID);
			item.transform.position = pos + new Vector3(Random.Range(-scatter, scatter), Random.Range(-scatter, scatter), 0);
			item.GetComponent<PickUp>().Drop(drop.dropItemID, Random.Range(drop.minDropValue, drop.maxDropValue + 1));
		}
	}
}
