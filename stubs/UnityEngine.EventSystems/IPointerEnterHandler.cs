// Stand-in for the Unity engine's IPointerEnterHandler (UnityEngine.EventSystems), for running the game's scripts without Unity.
namespace UnityEngine.EventSystems
{
	public interface IPointerEnterHandler
	{
		void OnPointerEnter(PointerEventData eventData);
	}
}
