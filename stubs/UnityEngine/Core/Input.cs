// Stand-in for the Unity engine's Input (UnityEngine), for running the game's scripts without Unity.

namespace UnityEngine
{
	/// <summary>
	/// The pointer, placed by the host (Engine.SetMousePosition), in screen pixels.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition { get; internal set; }
	}
}
