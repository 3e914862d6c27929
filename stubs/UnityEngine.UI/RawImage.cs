// Stand-in for the Unity engine's RawImage (UnityEngine.UI), for running the game's scripts without Unity.
namespace UnityEngine.UI
{
	public class RawImage : Graphic
	{
		public Texture texture;
	}
}
