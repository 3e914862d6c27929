// Stand-in for the Unity engine's Physics2D (UnityEngine), for running the game's scripts without Unity.
// Circle colliders only. Queries and contacts use the colliders that are enabled on active objects;
// the layer collision matrix is not modelled (every layer meets every layer).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics2D
	{
		static readonly List<Collider2D> colliders = new List<Collider2D>();
		static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
		// Pairs overlapping since the last step, so enter messages go out only when contact starts
		static readonly HashSet<long> touching = new HashSet<long>();
		static int nextId;

		#region Registry
		internal static void Add(Collider2D c)
		{
			c.physicsId = ++nextId;
			colliders.Add(c);
		}

		internal static void Remove(Collider2D c)
		{
			colliders.Remove(c);
			touching.RemoveWhere(k => (int)(k >> 32) == c.physicsId || (int)k == c.physicsId);
		}

		internal static void Add(Rigidbody2D b) { bodies.Add(b); }
		internal static void Remove(Rigidbody2D b) { bodies.Remove(b); }

		static long Key(Collider2D a, Collider2D b)
		{
			int lo = Math.Min(a.physicsId, b.physicsId), hi = Math.Max(a.physicsId, b.physicsId);
			return ((long)lo << 32) | (uint)hi;
		}

		static bool InMask(Collider2D c, int layerMask)
		{
			return (layerMask & (1 << c.gameObject.layer)) != 0;
		}
		#endregion

		#region Queries
		// Nearest collider crossed by the segment from start to end (a start inside a circle hits at once)
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = -1)
		{
			RaycastHit2D best = new RaycastHit2D();
			foreach (Collider2D c in colliders)
			{
				RaycastHit2D hit;
				if (InMask(c, layerMask) && Cross(c, start, end, out hit) && (best.collider == null || hit.distance < best.distance))
					best = hit;
			}
			return best;
		}

		// Every collider crossed by the segment, nearest first
		public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask = -1)
		{
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			foreach (Collider2D c in colliders)
			{
				RaycastHit2D hit;
				if (InMask(c, layerMask) && Cross(c, start, end, out hit))
					hits.Add(hit);
			}
			hits.Sort((x, y) => x.distance.CompareTo(y.distance));
			return hits.ToArray();
		}

		// Where the segment first meets the circle of c
		static bool Cross(Collider2D c, Vector2 start, Vector2 end, out RaycastHit2D hit)
		{
			hit = new RaycastHit2D();
			Vector2 d = end - start;
			float a = Vector2.Dot(d, d);
			Vector2 f = start - c.worldCenter;
			float r = c.worldRadius;
			float cc = Vector2.Dot(f, f) - r * r;
			float t;
			if (cc <= 0f)
				t = 0f;
			else
			{
				float b = 2f * Vector2.Dot(f, d);
				float disc = b * b - 4f * a * cc;
				if (a == 0f || disc < 0f)
					return false;
				t = (-b - MathF.Sqrt(disc)) / (2f * a);
				if (t < 0f || t > 1f)
					return false;
			}
			hit = new RaycastHit2D { collider = c, distance = d.magnitude * t };
			return true;
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1)
		{
			List<Collider2D> found = new List<Collider2D>();
			foreach (Collider2D c in colliders)
			{
				float reach = radius + c.worldRadius;
				if (InMask(c, layerMask) && (c.worldCenter - point).sqrMagnitude <= reach * reach)
					found.Add(c);
			}
			return found.ToArray();
		}

		public static Collider2D OverlapPoint(Vector2 point, int layerMask = -1)
		{
			Collider2D[] found = OverlapCircleAll(point, 0f, layerMask);
			return found.Length > 0 ? found[0] : null;
		}
		#endregion

		#region Simulation
		// One step (the engine calls it once a frame with scaled time): move the bodies, then report
		// the pairs that started to overlap. A pair needs a body on at least one side, and two
		// colliders of the same body never meet.
		internal static void Simulate(float dt)
		{
			foreach (Rigidbody2D b in bodies.ToArray())
				b.transform.position += new Vector3(b.velocity.x * dt, b.velocity.y * dt, 0f);

			Collider2D[] cs = colliders.ToArray();
			Rigidbody2D[] rbs = Array.ConvertAll(cs, c => c.attachedRigidbody);
			Vector2[] centers = Array.ConvertAll(cs, c => c.worldCenter);
			float[] radii = Array.ConvertAll(cs, c => c.worldRadius);
			List<Collider2D> started = new List<Collider2D>();
			for (int i = 0; i < cs.Length; i++)
			{
				for (int j = i + 1; j < cs.Length; j++)
				{
					if (rbs[i] == rbs[j])
						continue;
					float reach = radii[i] + radii[j];
					long key = Key(cs[i], cs[j]);
					if ((centers[i] - centers[j]).sqrMagnitude <= reach * reach)
					{
						if (touching.Add(key))
						{
							started.Add(cs[i]);
							started.Add(cs[j]);
						}
					}
					else
						touching.Remove(key);
				}
			}

			for (int k = 0; k < started.Count; k += 2)
			{
				Collider2D a = started[k], b = started[k + 1];
				// An earlier message may have switched one of them off
				if (!touching.Contains(Key(a, b)))
					continue;
				if (a.isTrigger || b.isTrigger)
				{
					Send(a, "OnTriggerEnter2D", b);
					Send(b, "OnTriggerEnter2D", a);
				}
				else
				{
					Collision2D toA = new Collision2D(b, a), toB = new Collision2D(a, b);
					Send(a, "OnCollisionEnter2D", toA);
					Send(b, "OnCollisionEnter2D", toB);
				}
			}
		}

		// To the collider's object, and to its body's object when that is a parent
		static void Send(Collider2D c, string message, object arg)
		{
			c.gameObject.SendMessageInternal(message, arg);
			Rigidbody2D rb = c.attachedRigidbody;
			if (rb != null && rb.gameObject != c.gameObject)
				rb.gameObject.SendMessageInternal(message, arg);
		}
		#endregion
	}
}
