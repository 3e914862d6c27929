// Stand-in for the Unity engine's Toggle (UnityEngine.UI), for running the game's scripts without Unity.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Toggle : Selectable, IPointerClickHandler
	{
		public class ToggleEvent : UnityEvent<bool> { }

		public ToggleEvent onValueChanged = new ToggleEvent();

		bool on;

		// Raises onValueChanged when the value changes
		public bool isOn
		{
			get { return on; }
			set
			{
				if (on == value)
					return;
				on = value;
				onValueChanged.Invoke(on);
			}
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			if (isActiveAndEnabled && IsInteractable())
				isOn = !isOn;
		}
	}
}
