// Stand-in for the Unity engine's Random (UnityEngine), for running the game's scripts without Unity.

namespace UnityEngine
{
	/// <summary>
	/// Seedable random numbers. Range over ints leaves out the upper bound; over floats it takes it in.
	/// </summary>
	public static class Random
	{
		static System.Random rng = new System.Random(0);

		public static void InitState(int seed)
		{
			rng = new System.Random(seed);
		}

		public static int Range(int min, int max)
		{
			if (min == max) return min;
			return min < max ? rng.Next(min, max) : rng.Next(max + 1, min + 1);
		}

		public static float Range(float min, float max) { return min + (max - min) * value; }

		/// <summary>From 0 to 1, both included.</summary>
		public static float value { get { return (float)(rng.Next() / (double)(int.MaxValue - 1)); } }
	}
}
