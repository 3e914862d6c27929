// Stand-in for the Unity engine's IEventSystemHandler (UnityEngine.EventSystems), for running the game's scripts without Unity.
namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler
	{
	}
}
