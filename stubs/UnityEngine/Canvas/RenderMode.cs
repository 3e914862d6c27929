// Stand-in for the Unity engine's RenderMode (UnityEngine), for running the game's scripts without Unity.
namespace UnityEngine
{
	public enum RenderMode
	{
		ScreenSpaceOverlay,
		WorldSpace
	}
}
