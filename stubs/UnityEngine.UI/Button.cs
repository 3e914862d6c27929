// Stand-in for the Unity engine's Button (UnityEngine.UI), for running the game's scripts without Unity.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public void OnPointerClick(PointerEventData eventData)
		{
			if (isActiveAndEnabled && interactable)
				onClick.Invoke();
		}
	}
}
