using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the pooled objects of the game. The host registers each prefab (an inactive root object).
/// An item is found by its prefab's name; the tag callers pass (a GameTags group, a Unity tag or a
/// unit type name) only groups, and an unknown name gives null. Handed-out items are active and
/// named exactly as their prefab; callers place and parent them. Returned items are reset (every
/// IReset on them), deactivated and kept under the pool object, which survives level loads.
/// </summary>
public class GeneralPool : Singleton<GeneralPool>
{
	Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
	Dictionary<string, List<GameObject>> inactiveItems = new Dictionary<string, List<GameObject>>();
	Dictionary<GameObject, string> prefabNameOfItem = new Dictionary<GameObject, string>();
	List<GameObject> itemsOut = new List<GameObject>();

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void OnEnable()
	{
		LevelLoader.beforeLevelLoad += HandlebeforeLevelLoad;
	}

	void OnDisable()
	{
		LevelLoader.beforeLevelLoad -= HandlebeforeLevelLoad;
	}

	/// <summary>
	/// Items still out when a level loads come back, so nothing of one level lives on in the next.
	/// Items destroyed with their level are skipped.
	/// </summary>
	void HandlebeforeLevelLoad(string level)
	{
		foreach (GameObject item in itemsOut.ToArray())
		{
			if (item != null)
			{
				returnItemToPool(item);
			}
		}
		itemsOut.Clear();
	}

	#region Registration
	public void RegisterPrefab(Tags.GameTags tag, GameObject prefab)
	{
		RegisterPrefab(tag.ToString(), prefab);
	}

	/// <summary>
	/// The tag is the group callers ask under; the lookup goes by the prefab's name.
	/// </summary>
	public void RegisterPrefab(string tag, GameObject prefab)
	{
		prefabs[prefab.name] = prefab;
	}
	#endregion

	#region Pool
	public GameObject getItemFromPool(Tags.GameTags tag, string name)
	{
		return getItemFromPool(tag.ToString(), name);
	}

	/// <summary>
	/// Takes a kept instance of the named prefab, or makes a new one under the pool object.
	/// </summary>
	public GameObject getItemFromPool(string tag, string name)
	{
		GameObject prefab;
		if (name == null || !prefabs.TryGetValue(name, out prefab))
		{
			return null;
		}

		GameObject item;
		List<GameObject> kept = KeptItems(name);
		if (kept.Count > 0)
		{
			item = kept[kept.Count - 1];
			kept.RemoveAt(kept.Count - 1);
		}
		else
		{
			item = Instantiate(prefab, transform);
			prefabNameOfItem.Add(item, name);
		}
		item.name = name;
		item.SetActive(true);
		itemsOut.Add(item);
		return item;
	}

	/// <summary>
	/// An object the pool did not make is kept under its own name. Returning an item twice keeps it once.
	/// </summary>
	public void returnItemToPool(GameObject item)
	{
		string name;
		if (!prefabNameOfItem.TryGetValue(item, out name))
		{
			name = item.name;
		}
		List<GameObject> kept = KeptItems(name);
		if (kept.Contains(item))
		{
			return;
		}
		itemsOut.Remove(item);

		// Reset while still active, so the resets can still use the object
		IReset[] resets = item.GetComponentsInChildren<IReset>(true);
		for (int i = 0; i < resets.Length; i++)
		{
			resets[i].ResetToDefaults();
		}
		item.transform.SetParent(transform, false);
		item.SetActive(false);
		kept.Add(item);
	}

	List<GameObject> KeptItems(string name)
	{
		List<GameObject> kept;
		if (!inactiveItems.TryGetValue(name, out kept))
		{
			kept = new List<GameObject>();
			inactiveItems.Add(name, kept);
		}
		return kept;
	}
	#endregion
}
