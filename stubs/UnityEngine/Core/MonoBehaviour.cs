// Stand-in for the Unity engine's MonoBehaviour (UnityEngine), for running the game's scripts without Unity.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Base of the game's scripts. The engine calls their messages (Awake, Start, Update...) by name,
	/// and runs their coroutines and delayed calls.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, startQueued;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		#region Coroutines
		/// <summary>Runs the routine at once up to its first yield. Not on an inactive object.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Coroutine.Start(this, routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null) routine.Stop();
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray()) c.Stop();
		}
		#endregion

		#region Invoke
		/// <summary>Calls the named method after time seconds of game time.</summary>
		public void Invoke(string methodName, float time) { Engine.invokes.Add((this, methodName, Time.now + time)); }
		#endregion

		public static void print(object message) { Debug.Log(message); }
	}
}
