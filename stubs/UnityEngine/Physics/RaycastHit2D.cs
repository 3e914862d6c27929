// Stand-in for the Unity engine's RaycastHit2D (UnityEngine), for running the game's scripts without Unity.
namespace UnityEngine
{
	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public float distance { get; internal set; }
	}
}
