// Stand-in for the Unity engine's Sprite (UnityEngine), for running the game's scripts without Unity.
// Sprites carry no image; a name is enough to tell them apart.
namespace UnityEngine
{
	public class Sprite : Object
	{
		// Blank named art for the host and Resources.Load
		public static Sprite Create(string name) { return new Sprite { name = name }; }
	}
}
