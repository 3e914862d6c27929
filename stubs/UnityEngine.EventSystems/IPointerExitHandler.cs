// Stand-in for the Unity engine's IPointerExitHandler (UnityEngine.EventSystems), for running the game's scripts without Unity.
namespace UnityEngine.EventSystems
{
	public interface IPointerExitHandler
	{
		void OnPointerExit(PointerEventData eventData);
	}
}
