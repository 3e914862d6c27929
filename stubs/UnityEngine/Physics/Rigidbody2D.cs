// Stand-in for the Unity engine's Rigidbody2D (UnityEngine), for running the game's scripts without Unity.
// Physics2D.Simulate moves each active body by its velocity; there are no forces, gravity or resolution.
namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;

		internal override void OnEngineEnable() { Physics2D.Add(this); }
		internal override void OnEngineDisable() { Physics2D.Remove(this); }
	}
}
