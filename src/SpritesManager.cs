using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Icons by ID: UI icons (lock, tick, upgrade levels "upg_two"..., power-ups, rewards) and unit
/// icons by unit name. Each icon is the sprite named after its ID in Resources/Icons (blank
/// placeholders, the game carrying no art; null for an ID with none), loaded on first use and kept.
/// </summary>
public class SpritesManager : Singleton<SpritesManager>
{
	Dictionary<string, Sprite> uiIcons = new Dictionary<string, Sprite>();
	Dictionary<string, Sprite> unitIcons = new Dictionary<string, Sprite>();

	public Sprite GetUIIconFor(string id)
	{
		return GetSprite(uiIcons, id);
	}

	public Sprite GetIconForUnit(string unitName)
	{
		return GetSprite(unitIcons, unitName);
	}

	// What an empty icon place shows
	public Sprite GetEmptySprite()
	{
		return GetUIIconFor("Empty");
	}

	static Sprite GetSprite(Dictionary<string, Sprite> icons, string id)
	{
		Sprite sprite;
		if (!icons.TryGetValue(id, out sprite))
		{
			sprite = Resources.Load<Sprite>("Icons/" + id);
			icons.Add(id, sprite);
		}
		return sprite;
	}
}
