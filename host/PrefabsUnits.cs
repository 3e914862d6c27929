using UnityEngine;

/// <summary>
/// The pool's world prefabs: weapons, modules, enemies, ammo, lines, effects and pickups.
/// </summary>
public static partial class Prefabs
{
	static void RegisterUnits()
	{
	}
}
