// Stand-in for the Unity engine's TextMesh (UnityEngine), for running the game's scripts without Unity.
namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text = "";
		public int fontSize;
		public Color color = Color.white;
	}
}
