// Stand-in for the Unity engine's Collider2D (UnityEngine), for running the game's scripts without Unity.
// Shapes are circles (see CircleCollider2D); Physics2D keeps the colliders that are active and enabled.
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		internal int physicsId;

		// The body this collider moves with: on its own object or a parent
		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

		internal Vector2 worldCenter { get { return transform.TransformPoint(offset); } }

		internal virtual float worldRadius { get { return 0f; } }

		internal override void OnEngineEnable() { Physics2D.Add(this); }
		internal override void OnEngineDisable() { Physics2D.Remove(this); }
	}
}
