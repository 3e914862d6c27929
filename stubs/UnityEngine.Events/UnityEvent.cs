// Stand-in for the Unity engine's UnityEvent (UnityEngine.Events), for running the game's scripts without Unity.
// The listeners stand for the inspector's persistent calls: Instantiate copies them, pointed at the copy.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public abstract class UnityEventBase
	{
		internal readonly List<Delegate> listeners = new List<Delegate>();
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { listeners.Add(call); }

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray())
				call();
		}
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

		public void Invoke(T0 arg)
		{
			foreach (UnityAction<T0> call in listeners.ToArray())
				call(arg);
		}
	}
}
