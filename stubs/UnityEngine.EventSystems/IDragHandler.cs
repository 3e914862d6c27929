// Stand-in for the Unity engine's IDragHandler (UnityEngine.EventSystems), for running the game's scripts without Unity.
namespace UnityEngine.EventSystems
{
	public interface IDragHandler
	{
		void OnDrag(PointerEventData eventData);
	}
}
