using UnityEngine;
using System.Collections.Generic;

public class ItemDropper : MonoBehaviour {

	public int DropChance;
	public List<ItemDrop> canDropList;

	private int rand;
	private DeathSystem deathSystem;

	public int NumberOfDrops = 1;

	void Awake(){
		deathSystem = GetComponent<DeathSystem>();
		if(deathSystem != null)
			deathSystem.RegisterItemDropper (this);
	}


	/// <summary>
	/// Rolls whether this object drops items; a chance of 0 or less, or above 100, never drops.
	/// </summary>
	public void CheckForDropItem(){
		if (DropChance == 100) {			
			Singleton<ItemDropSystem> .Instance.DropRandomItemsAtPosition (transform.position, NumberOfDrops, canDropList);
		} else if(DropChance > 0 && DropChance <=99) {
			// Range(0, 100) gives 0 to 99 and the test uses <, so a chance of N hits on N of
			// 100 rolls, for example 50 gives 50%.
			rand = Random.Range (0, 100);
			if (rand < DropChance) {
				Singleton<ItemDropSystem> .Instance.DropRandomItemsAtPosition (transform.position, NumberOfDrops, canDropList);			
			}
		} 
	}

}
