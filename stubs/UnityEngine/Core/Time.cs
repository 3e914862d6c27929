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

		public static float unscaledDeltaTime { get; private set; }

		public static float unscaledTime { get { return (float)unscaledNow; } }

		public static float realtimeSinceStartup { get { return (float)unscaledNow; } }

		public static float fixedDeltaTime { get; set; } = 0.02f;

		public static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			now += deltaTime;
			unscaledNow += dt;
		}

		internal static void Reset()
		{
			now = unscaledNow = 0;
			deltaTime = unscaledDeltaTime = 0f;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
			frameCount = 0;
		}
	}
}
