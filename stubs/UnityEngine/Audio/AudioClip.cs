// Stand-in for the Unity engine's AudioClip (UnityEngine), for running the game's scripts without Unity.
// A clip has no samples, only a name and a length in seconds.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}
}
