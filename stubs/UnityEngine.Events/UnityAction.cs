// Stand-in for the Unity engine's UnityAction delegate (UnityEngine.Events), for running the game's scripts without Unity.
namespace UnityEngine.Events
{
	public delegate void UnityAction();
}
