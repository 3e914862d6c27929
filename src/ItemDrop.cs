/*
 * Serializable record of an item ID to drop and its drop value range, with a minimum of 1 by
 * default.
 */
using UnityEngine;

[System.Serializable]
public class ItemDrop {
	public string dropItemID;
	public int maxDropValue;
	public int minDropValue  = 1;
}
