// Stand-in for the Unity engine's UnityAction delegates (UnityEngine.Events), for running the game's scripts without Unity.
namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);
}
