// Stand-in for the Unity engine's SpriteRenderer (UnityEngine), for running the game's scripts without Unity.
namespace UnityEngine
{
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}
}
