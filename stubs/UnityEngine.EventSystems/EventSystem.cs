// Stand-in for the Unity engine's EventSystem (UnityEngine.EventSystems), for running the game's scripts without Unity.
// No input modules: the host sends pointer events to the handlers itself.
namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get; set; }

		void OnEnable() { current = this; }

		void OnDisable()
		{
			if (current == this)
				current = null;
		}
	}
}
