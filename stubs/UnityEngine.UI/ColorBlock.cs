// Stand-in for the Unity engine's ColorBlock (UnityEngine.UI), for running the game's scripts without Unity.
namespace UnityEngine.UI
{
	public struct ColorBlock
	{
		public Color normalColor;
		public Color highlightedColor;
		public Color pressedColor;
		public Color disabledColor;
		public float colorMultiplier;
		public float fadeDuration;

		// Unity's defaults for a new selectable
		public static ColorBlock defaultColorBlock
		{
			get
			{
				return new ColorBlock
				{
					normalColor = new Color32(255, 255, 255, 255),
					highlightedColor = new Color32(245, 245, 245, 255),
					pressedColor = new Color32(200, 200, 200, 255),
					disabledColor = new Color32(200, 200, 200, 128),
					colorMultiplier = 1f,
					fadeDuration = 0.1f
				};
			}
		}
	}
}
