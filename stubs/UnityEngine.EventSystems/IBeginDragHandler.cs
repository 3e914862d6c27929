// Stand-in for the Unity engine's IBeginDragHandler (UnityEngine.EventSystems), for running the game's scripts without Unity.
namespace UnityEngine.EventSystems
{
	public interface IBeginDragHandler
	{
		void OnBeginDrag(PointerEventData eventData);
	}
}
