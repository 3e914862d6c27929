// Stand-in for the Unity engine's ColorBlock (UnityEngine.UI), for running the game's scripts without Unity.
namespace UnityEngine.UI
{
	public struct ColorBlock
	{
		public Color normalColor;
		public Color disabledColor;

		// Unity's defaults for a new selectable
		public static ColorBlock defaultColorBlock
		{
			get
			{
				return new ColorBlock
				{
					normalColor = new Color32(255, 255, 255, 255),
					disabledColor = new Color32(200, 200, 200, 128)
				};
			}
		}
	}
}
