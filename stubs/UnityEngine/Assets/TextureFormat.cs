// Stand-in for the Unity engine's TextureFormat (UnityEngine), for running the game's scripts without Unity.
namespace UnityEngine
{
	public enum TextureFormat
	{
		RGB24 = 3
	}
}
