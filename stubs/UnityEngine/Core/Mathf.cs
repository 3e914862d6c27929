// Stand-in for the Unity engine's Mathf (UnityEngine), for running the game's scripts without Unity.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Float maths.
	/// </summary>
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Rad2Deg = 180f / PI;

		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }

		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		/// <summary>
		/// Unlike Unity, no int Max exists here; ints reach this float overload and get a float
		/// back.
		/// </summary>
		public static float Max(float a, float b) { return a > b ? a : b; }

		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }

		public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
	}
}
