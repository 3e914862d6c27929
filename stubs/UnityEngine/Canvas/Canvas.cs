// Stand-in for the Unity engine's Canvas (UnityEngine), for running the game's scripts without Unity.
namespace UnityEngine
{
	public class Canvas : Behaviour
	{
		public RenderMode renderMode = RenderMode.ScreenSpaceOverlay;
	}
}
