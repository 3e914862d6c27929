// Stand-in for the Unity engine's CircleCollider2D (UnityEngine), for running the game's scripts without Unity.
using System;

namespace UnityEngine
{
	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		// Scaled like Unity does for a circle: by the larger of the x/y world scales
		internal override float worldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
			}
		}
	}
}
