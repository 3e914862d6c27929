// Stand-in for the Unity engine's EventSystem (UnityEngine.EventSystems), for running the game's scripts without Unity.
// No input modules: the host sends pointer events to the handlers itself.
namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
	}
}
