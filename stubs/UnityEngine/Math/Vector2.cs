// Stand-in for the Unity engine's Vector2 (UnityEngine), for running the game's scripts without Unity.
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity's Vector2, this stub has no == operator, no float-times-vector or unary minus
	/// operator, and of the constants only zero.
	/// </summary>
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		#region Constants
		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
		#endregion

		#region Length
		public float sqrMagnitude { get { return x * x + y * y; } }
		public float magnitude { get { return MathF.Sqrt(x * x + y * y); } }

		public Vector2 normalized
		{
			get { Vector2 v = this; v.Normalize(); return v; }
		}

		public void Normalize()
		{
			float m = magnitude;
			this = m > 1E-05f ? this / m : zero;
		}
		#endregion

		#region Static helpers
		public static float Distance(Vector2 a, Vector2 b) { return (a - b).magnitude; }
		public static float Dot(Vector2 a, Vector2 b) { return a.x * b.x + a.y * b.y; }

		#endregion

		#region Operators
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }

		// Both conversions live here, as in Unity (z is dropped / set to 0)
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
		#endregion

		public override bool Equals(object other) { return other is Vector2 v && x.Equals(v.x) && y.Equals(v.y); }
		public override int GetHashCode() { return HashCode.Combine(x, y); }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
		}
	}
}
