// Stand-in for the Unity engine's Image (UnityEngine.UI), for running the game's scripts without Unity.
using System;

namespace UnityEngine.UI
{
	public class Image : Graphic
	{
		public Sprite sprite;

		float fill = 1f;

		// Share of the image shown (0..1)
		public float fillAmount
		{
			get { return fill; }
			set { fill = Math.Clamp(value, 0f, 1f); }
		}
	}
}
