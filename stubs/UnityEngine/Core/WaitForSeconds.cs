// Stand-in for the Unity engine's WaitForSeconds (UnityEngine), for running the game's scripts without Unity.

namespace UnityEngine
{
	/// <summary>
	/// Yielded by a coroutine to wait the given seconds of scaled game time.
	/// </summary>
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
