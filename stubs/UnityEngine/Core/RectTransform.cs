// Stand-in for the Unity engine's RectTransform (UnityEngine), for running the game's scripts without Unity.

namespace UnityEngine
{
	/// <summary>
	/// The transform of a UI element: a size. The anchored position is the local position
	/// (anchors are not laid out; the host's pointer takes an element anchored 0,0 to 1,1 to cover
	/// its parent).
	/// </summary>
	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100f, 100f);
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f);

		public Vector2 anchoredPosition
		{
			get { return new Vector2(lp.x, lp.y); }
			set { lp = new Vector3(value.x, value.y, lp.z); }
		}

		/// <summary>The element's rectangle, as large as sizeDelta.</summary>
		public Rect rect { get { return new Rect(sizeDelta.x, sizeDelta.y); } }
	}
}
