/*
 * Pickup item data: a name, a description, a droppable flag and drop settings that are hidden from
 * the Inspector but still serialized with the object. The properties only pass values through.
 * ResetDropSettings zeroes the chance, clears both flags and marks the item as reset.
 */
using UnityEngine;

[System.Serializable]
public class Item : MonoBehaviour {

	
	public string Name;
	public string Description;

	public bool isDroppable = false;

	[SerializeField]
	[HideInInspector]
	private int dropChance;	//Set by ItemDropSystem at game start
	[HideInInspector]
	[SerializeField]
	private bool itemDropChanceSet = false;
	[HideInInspector]
	[SerializeField]
	private bool update = false;
	[HideInInspector]
	[SerializeField]
	private bool isReset = false;

	public int DropChance{
		get{return dropChance;}
		set{dropChance = value;}
	}

	public bool ItemDropChanceSet{
		get{return itemDropChanceSet;}
		set{itemDropChanceSet = value;}
	}

	public bool UpdateDropChance{
		get{return update;}
		set{update = value;}
	}

	public bool IsReset{
		get{return isReset;}
		set{isReset = value;}
	}

	public void ResetDropSettings(){
		dropChance = 0;
		itemDropChanceSet = false;
		UpdateDropChance = false;
		isReset = true;
	}

}
