// Stand-in for the Unity engine's Slider (UnityEngine.UI), for running the game's scripts without Unity.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }

		public SliderEvent onValueChanged = new SliderEvent();

		float min;
		float max = 1f;
		bool whole;
		float val;

		public float minValue { get { return min; } set { min = value; Set(val); } }
		public float maxValue { get { return max; } set { max = value; Set(val); } }
		public bool wholeNumbers { get { return whole; } set { whole = value; Set(val); } }

		// Kept within minValue..maxValue (rounded with wholeNumbers); raises onValueChanged when it changes
		public float value { get { return val; } set { Set(value); } }

		void Set(float v)
		{
			v = Math.Clamp(v, Math.Min(min, max), Math.Max(min, max));
			if (whole)
				v = MathF.Round(v);
			if (v == val)
				return;
			val = v;
			onValueChanged.Invoke(val);
		}
	}
}
