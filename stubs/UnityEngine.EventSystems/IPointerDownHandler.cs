// Stand-in for the Unity engine's IPointerDownHandler (UnityEngine.EventSystems), for running the game's scripts without Unity.
namespace UnityEngine.EventSystems
{
	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}
}
