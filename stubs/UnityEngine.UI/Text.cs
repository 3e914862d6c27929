// Stand-in for the Unity engine's Text (UnityEngine.UI), for running the game's scripts without Unity.
namespace UnityEngine.UI
{
	public class Text : Graphic
	{
		public string text = "";
	}
}
