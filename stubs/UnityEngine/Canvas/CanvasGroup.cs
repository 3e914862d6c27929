// Stand-in for the Unity engine's CanvasGroup (UnityEngine), for running the game's scripts without Unity.
namespace UnityEngine
{
	public class CanvasGroup : Component
	{
		public float alpha = 1f;
	}
}
