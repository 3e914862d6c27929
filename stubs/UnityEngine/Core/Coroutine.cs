// Stand-in for the Unity engine's Coroutine (UnityEngine), for running the game's scripts without Unity.
using System;
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// A running coroutine. It resumes after the frame's Updates: next frame for null, once the
	/// game time has passed for WaitForSeconds, when a yielded routine or coroutine has finished.
	/// </summary>
	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal bool finished;
		Coroutine waitingOn, waiter;
		int resumeFrame;
		double resumeTime;

		Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine(owner, routine);
			owner.coroutines.Add(c);
			Engine.coroutines.Add(c);
			c.Advance();
			return c;
		}

		internal bool Ready { get { return !finished && waitingOn == null && Time.frameCount >= resumeFrame && Time.now >= resumeTime; } }

		/// <summary>Runs the routine to its next yield (or its end).</summary>
		internal void Advance()
		{
			while (true)
			{
				bool more;
				try { more = routine.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); more = false; }
				if (finished) return;	// stopped from inside
				if (!more) { Finish(); return; }
				object y = routine.Current;
				Coroutine child = y is IEnumerator ? Start(owner, (IEnumerator)y) : y as Coroutine;
				if (child != null)
				{
					if (child.finished) continue;
					waitingOn = child;
					child.waiter = this;
					return;
				}
				resumeFrame = Time.frameCount + 1;
				WaitForSeconds wait = y as WaitForSeconds;
				resumeTime = wait != null ? Time.now + wait.seconds : 0;
				return;
			}
		}

		internal void Stop()
		{
			if (finished) return;
			finished = true;
			owner.coroutines.Remove(this);
		}

		// The coroutine waiting for this one goes on in the same frame.
		void Finish()
		{
			Stop();
			if (waiter != null && waiter.waitingOn == this && !waiter.finished)
			{
				waiter.waitingOn = null;
				waiter.Advance();
			}
		}
	}
}
