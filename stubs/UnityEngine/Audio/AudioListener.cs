// Stand-in for the Unity engine's AudioListener (UnityEngine), for running the game's scripts without Unity.
namespace UnityEngine
{
	public class AudioListener : Behaviour
	{
		// Global pause, kept for whoever reads it back (nothing is heard anyway)
		public static bool pause;
	}
}
