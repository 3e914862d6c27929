// Stand-in for the Unity engine's HeaderAttribute (UnityEngine), for running the game's scripts without Unity.
using System;

namespace UnityEngine
{
	/// <summary>
	/// An inspector heading above a field. No effect here.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}
}
