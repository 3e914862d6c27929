// Stand-in for the Unity engine's HideInInspector (UnityEngine), for running the game's scripts without Unity.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Hides a field from the inspector; it is still copied by Instantiate.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}
}
