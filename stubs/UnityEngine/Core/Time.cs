// Stand-in for the Unity engine's Time (UnityEngine), for running the game's scripts without Unity.

namespace UnityEngine
{
	/// <summary>
	/// The engine clock, advanced by Engine.Step. Scaled time stands still at timeScale 0.
	/// </summary>
	public static class Time
	{
		internal static double now, unscaledNow;

		public static float time { get { return (float)now; } }

		public static float deltaTime { get; private set; }

		public static float timeScale { get; set; } = 1f;

		public static float unscaledTime { get { return (float)unscaledNow; } }

		public static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			frameCount++;
			deltaTime = dt * timeScale;
			now += deltaTime;
			unscaledNow += dt;
		}

		internal static void Reset()
		{
			now = unscaledNow = 0;
			deltaTime = 0f;
			timeScale = 1f;
			frameCount = 0;
		}
	}
}
