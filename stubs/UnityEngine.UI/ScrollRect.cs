// Stand-in for the Unity engine's ScrollRect (UnityEngine.UI), for running the game's scripts without Unity.
// Nothing scrolls; the scroll position is kept (0 = bottom, 1 = top).
namespace UnityEngine.UI
{
	public class ScrollRect : MonoBehaviour
	{
		public float verticalNormalizedPosition = 1f;
	}
}
