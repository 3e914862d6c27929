// Stand-in for the Unity engine's Slider (UnityEngine.UI), for running the game's scripts without Unity.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Slider : Selectable
	{
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();

		// Kept with the object, as the inspector does
		[SerializeField] float min;
		[SerializeField] float max = 1f;
		[SerializeField] float val;

		public float minValue { get { return min; } set { min = value; this.value = val; } }
		public float maxValue { get { return max; } set { max = value; this.value = val; } }

		// Kept within minValue..maxValue; a change is reported to the listeners
		public float value
		{
			get { return val; }
			set
			{
				float old = val;
				val = Math.Clamp(value, Math.Min(min, max), Math.Max(min, max));
				if (val != old)
					onValueChanged.Invoke(val);
			}
		}
	}
}
