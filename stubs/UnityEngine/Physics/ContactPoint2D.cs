// Stand-in for the Unity engine's ContactPoint2D (UnityEngine), for running the game's scripts without Unity.
namespace UnityEngine
{
	public struct ContactPoint2D
	{
		// Points from the other collider towards the one receiving the message
		public Vector2 normal { get; internal set; }
	}
}
