// Stand-in for the Unity engine's AudioMixer (UnityEngine.Audio), for running the game's scripts without Unity.
// Only the exposed float parameters exist. A mixer is an asset: the host, which builds the scenes, creates it,
// exposes its parameters (name -> value in dB) and assigns it where the inspector would.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		public Dictionary<string, float> exposedParameters = new Dictionary<string, float>();

		// False, and value 0, for a name that is not exposed
		public bool GetFloat(string name, out float value)
		{
			return exposedParameters.TryGetValue(name, out value);
		}

		public bool SetFloat(string name, float value)
		{
			if (!exposedParameters.ContainsKey(name))
				return false;
			exposedParameters[name] = value;
			return true;
		}
	}
}
