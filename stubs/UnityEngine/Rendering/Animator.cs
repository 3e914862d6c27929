// Stand-in for the Unity engine's Animator (UnityEngine), for running the game's scripts without Unity.
// There are no animation clips; the animator remembers the triggers it was given, in order.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public List<string> triggers = new List<string>();

		public void SetTrigger(string name) { triggers.Add(name); }
	}
}
