using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Icons by ID: UI icons (lock, tick, upgrade levels "upg_two"..., power-ups, rewards) and unit
/// icons by unit name. The game carries no art, so each icon is a blank sprite named after its ID,
/// made on first use and kept.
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
			sprite = Sprite.Create(id);
			icons.Add(id, sprite);
		}
		return sprite;
	}
}
