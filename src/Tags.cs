using System;

/// <summary>
/// The project's Unity tags. GameTags is in the order of TagValues, so (int)GameTags.X indexes its
/// tag string; the names equal the Unity tag names. Weapon (1) is the tag enemies crash into and
/// Enemy (3) the enemy ships' tag; WeaponModule (0) and WeaponObjective (22) go on weapon-pod units
/// that an enemy's touch leaves alone (mines, wormholes, objectives).
/// </summary>
public class Tags
{
	public enum GameTags
	{
		WeaponModule, Weapon, UI, Enemy, Ammo, FX, Building, Module, Pest, Predator, UpgradeItem,
		WeaponShield, LevelElement,
		// lanes, the planet and dropped pickups, then Unity's own tags
		Planet2D, Lane, Pickup, Untagged, Respawn, Finish, EditorOnly, MainCamera, Player,
		WeaponObjective
	}

	public enum TagType { UI }

	public static readonly string[] TagValues = Enum.GetNames(typeof(GameTags));

	public static string GetName(TagType tagType)
	{
		return tagType.ToString();
	}
}
