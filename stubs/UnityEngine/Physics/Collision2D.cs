// Stand-in for the Unity engine's Collision2D (UnityEngine), for running the game's scripts without Unity.
namespace UnityEngine
{
	public class Collision2D
	{
		// The other collider, as Unity reports it to the object receiving the message
		public Collider2D collider { get; private set; }
		public ContactPoint2D[] contacts { get; private set; }

		internal Collision2D(Collider2D other, Collider2D self)
		{
			collider = other;
			Vector2 normal = (self.worldCenter - other.worldCenter).normalized;
			contacts = new[] { new ContactPoint2D { normal = normal } };
		}
	}
}
