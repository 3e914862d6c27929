// Stand-in for the Unity engine's AudioSource (UnityEngine), for running the game's scripts without Unity.
// Nothing is heard; the source keeps play time on the unscaled clock, so isPlaying turns false once the
// clip's length has played (never for a looping source) and stays false while paused.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool playOnAwake = true;

		bool playing;
		bool paused;
		float startedAt;	// unscaled time the clip would have started at, had it never paused
		float pausedAt;		// play position while paused

		float elapsed { get { return paused ? pausedAt : Time.unscaledTime - startedAt; } }

		public bool isPlaying
		{
			get { return playing && !paused && (loop || elapsed < (clip != null ? clip.length : 0f)); }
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
			startedAt = Time.unscaledTime - pausedAt;
			paused = false;
		}

		// Unity plays a play-on-awake source each time it is enabled
		internal override void OnEngineEnable()
		{
			if (playOnAwake && clip != null)
				Play();
		}

		internal override void OnEngineDisable() { Stop(); }
	}
}
