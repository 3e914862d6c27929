// Stand-in for the Unity engine's Toggle (UnityEngine.UI), for running the game's scripts without Unity.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Toggle : Selectable, IPointerClickHandler
	{
		public bool isOn;

		// A click flips it, when enabled on an active object and interactable
		public void OnPointerClick(PointerEventData eventData)
		{
			if (isActiveAndEnabled && interactable)
				isOn = !isOn;
		}
	}
}
