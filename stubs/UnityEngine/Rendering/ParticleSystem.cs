// Stand-in for the Unity engine's ParticleSystem (UnityEngine), for running the game's scripts without Unity.
// No particles exist; the system only keeps time: it plays from Play() until its duration has passed
// on the scaled clock (for ever when looping) or until Stop().
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		// Unity's defaults for a new system
		public float duration = 5f;
		public bool loop = true;
		public bool playOnAwake = true;
		public float startLifetime = 5f;
		public Color startColor = Color.white;
		public ParticleSystemSimulationSpace simulationSpace = ParticleSystemSimulationSpace.Local;

		bool playing;
		float playStart;

		public bool isPlaying
		{
			get { return playing && (loop || Time.time - playStart < duration); }
		}

		public void Play() { Play(true); }

		public void Play(bool withChildren)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
			{
				if (!ps.isPlaying)
					ps.playStart = Time.time;
				ps.playing = true;
			}
		}

		public void Stop() { Stop(true); }

		public void Stop(bool withChildren)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
				ps.playing = false;
		}

		ParticleSystem[] Systems(bool withChildren)
		{
			return withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };
		}

		// Unity restarts a play-on-awake system each time its object is activated
		internal override void OnEngineEnable()
		{
			if (playOnAwake)
				Play(false);
		}

		internal override void OnEngineDisable() { playing = false; }
	}
}
