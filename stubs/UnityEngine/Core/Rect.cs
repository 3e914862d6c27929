// Stand-in for the Unity engine's Rect (UnityEngine), for running the game's scripts without Unity.

namespace UnityEngine
{
	/// <summary>
	/// A rectangle's size.
	/// </summary>
	public struct Rect
	{
		public float width, height;

		public Rect(float width, float height)
		{
			this.width = width; this.height = height;
		}
	}
}
