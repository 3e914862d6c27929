// Stand-in for the Unity engine's IPointerUpHandler (UnityEngine.EventSystems), for running the game's scripts without Unity.
namespace UnityEngine.EventSystems
{
	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}
}
