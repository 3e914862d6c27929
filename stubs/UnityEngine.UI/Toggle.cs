// Stand-in for the Unity engine's Toggle (UnityEngine.UI), for running the game's scripts without Unity.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Toggle : Selectable, IPointerClickHandler
	{
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

		[SerializeField] bool on;

		// A change is reported to the listeners
		public bool isOn
		{
			get { return on; }
			set
			{
				if (on != value)
				{
					on = value;
					onValueChanged.Invoke(on);
				}
			}
		}

		// A click flips it, when enabled on an active object and interactable
		public void OnPointerClick(PointerEventData eventData)
		{
			if (isActiveAndEnabled && interactable)
				isOn = !isOn;
		}
	}
}
