// Stand-in for the Unity engine's ScrollRect (UnityEngine.UI), for running the game's scripts without Unity.
// Nothing scrolls; the scroll positions are kept (0 = bottom/left, 1 = top/right).
namespace UnityEngine.UI
{
	public class ScrollRect : MonoBehaviour
	{
		public RectTransform content;
		public float verticalNormalizedPosition = 1f;
		public float horizontalNormalizedPosition;
	}
}
