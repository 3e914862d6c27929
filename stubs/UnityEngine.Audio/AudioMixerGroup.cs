// Stand-in for the Unity engine's AudioMixerGroup (UnityEngine.Audio), for running the game's scripts without Unity.
namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object
	{
		public AudioMixer audioMixer;
	}
}
