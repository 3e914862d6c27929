// Stand-in for the Unity engine's Button (UnityEngine.UI), for running the game's scripts without Unity.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Button : Selectable, IPointerClickHandler
	{
		public UnityEvent onClick = new UnityEvent();

		public void OnPointerClick(PointerEventData eventData)
		{
			if (isActiveAndEnabled && interactable)
				onClick.Invoke();
		}
	}
}
