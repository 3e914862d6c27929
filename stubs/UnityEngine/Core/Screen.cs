// Stand-in for the Unity engine's Screen (UnityEngine), for running the game's scripts without Unity.

namespace UnityEngine
{
	/// <summary>
	/// The screen, a fixed 1280 x 720 landscape.
	/// </summary>
	public static class Screen
	{
		public static int width { get { return 1280; } }

		public static int height { get { return 720; } }
	}
}
