// Stand-in for the Unity engine's IEndDragHandler (UnityEngine.EventSystems), for running the game's scripts without Unity.
namespace UnityEngine.EventSystems
{
	public interface IEndDragHandler : IEventSystemHandler
	{
		void OnEndDrag(PointerEventData eventData);
	}
}
