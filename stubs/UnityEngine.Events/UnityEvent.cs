// Stand-in for the Unity engine's UnityEvent (UnityEngine.Events), for running the game's scripts without Unity.
// The listeners stand for the inspector's persistent calls: Instantiate copies them, pointed at the copy.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		internal readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray())
				call();
		}
	}
}
