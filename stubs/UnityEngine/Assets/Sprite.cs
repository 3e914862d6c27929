// Stand-in for the Unity engine's Sprite (UnityEngine), for running the game's scripts without Unity.
// Sprites carry no image; a name is enough to tell them apart. Resources.Load makes them.
namespace UnityEngine
{
	public class Sprite : Object
	{
	}
}
