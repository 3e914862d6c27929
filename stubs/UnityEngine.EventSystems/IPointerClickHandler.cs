// Stand-in for the Unity engine's IPointerClickHandler (UnityEngine.EventSystems), for running the game's scripts without Unity.
namespace UnityEngine.EventSystems
{
	public interface IPointerClickHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}
}
