// Stand-in for the Unity engine's Behaviour (UnityEngine), for running the game's scripts without Unity.

namespace UnityEngine
{
	/// <summary>
	/// A component that can be enabled and disabled.
	/// </summary>
	public class Behaviour : Component
	{
		internal bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				Engine.Refresh(this);
			}
		}

		public bool isActiveAndEnabled { get { return live; } }

		internal override bool IsEnabled { get { return isEnabled; } }
	}
}
