// Stand-in for the Unity engine's SerializeField (UnityEngine), for running the game's scripts without Unity.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Marks a private field as saved with the object, so Instantiate copies it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}
}
