// Stand-in for the Unity engine's AudioSource (UnityEngine), for running the game's scripts without Unity.
// Nothing is heard; the source keeps play time on the unscaled clock, so isPlaying turns false once the
// clip's length has played (never for a looping source).
using UnityEngine.Audio;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public AudioMixerGroup outputAudioMixerGroup;

		bool playing;
		bool paused;
		float startedAt;	// unscaled time the clip would have started at, had it never paused
		float pausedAt;		// play position while paused
		float oneShotEnd;

		float length { get { return clip != null ? clip.length : 0f; } }
		float elapsed { get { return paused ? pausedAt : (Time.unscaledTime - startedAt) * pitch; } }

		// Play position in seconds
		public float time
		{
			get
			{
				if (!playing)
					return 0f;
				float t = elapsed;
				return loop && length > 0f ? t % length : System.Math.Min(t, length);
			}
		}

		public bool isPlaying
		{
			get
			{
				bool clipPlays = playing && !paused && (loop || elapsed < length);
				return clipPlays || Time.unscaledTime < oneShotEnd;
			}
		}

		public void Play()
		{
			playing = true;
			paused = false;
			startedAt = Time.unscaledTime;
		}

		public void Stop()
		{
			playing = false;
			paused = false;
			oneShotEnd = 0f;
		}

		public void Pause()
		{
			if (!playing || paused)
				return;
			pausedAt = elapsed;
			paused = true;
		}

		public void UnPause()
		{
			if (!paused)
				return;
			startedAt = Time.unscaledTime - pausedAt / pitch;
			paused = false;
		}

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

		// Plays over whatever the source plays; counts for isPlaying until it ends
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			oneShotEnd = System.Math.Max(oneShotEnd, Time.unscaledTime + clip.length);
		}

		internal override void OnEngineEnable()
		{
			if (playOnAwake && clip != null)
				Play();
		}

		internal override void OnEngineDisable() { Stop(); }
	}
}
