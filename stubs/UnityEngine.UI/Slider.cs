// Stand-in for the Unity engine's Slider (UnityEngine.UI), for running the game's scripts without Unity.
using System;

namespace UnityEngine.UI
{
	public class Slider : Selectable
	{
		float min;
		float max = 1f;
		float val;

		public float minValue { get { return min; } set { min = value; this.value = val; } }
		public float maxValue { get { return max; } set { max = value; this.value = val; } }

		// Kept within minValue..maxValue
		public float value
		{
			get { return val; }
			set { val = Math.Clamp(value, Math.Min(min, max), Math.Max(min, max)); }
		}
	}
}
