// Stand-in for the Unity engine's RequireComponent (UnityEngine), for running the game's scripts without Unity.
using System;

namespace UnityEngine
{
	/// <summary>
	/// AddComponent adds the named components first when the object lacks them.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
