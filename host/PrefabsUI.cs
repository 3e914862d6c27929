using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The pool's UI prefabs: menus, panels, slots, cards and texts.
/// </summary>
public static partial class Prefabs
{
	static void RegisterUI()
	{
	}
}
