// Stand-in for the Unity engine's YieldInstruction (UnityEngine), for running the game's scripts without Unity.

namespace UnityEngine
{
	/// <summary>
	/// Base of what a coroutine can yield to wait.
	/// </summary>
	public class YieldInstruction
	{
	}
}
