// Stand-in for the Unity engine's Texture (UnityEngine), for running the game's scripts without Unity.
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width;
	}
}
