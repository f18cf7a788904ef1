// Stand-in for the Unity engine's API: coroutines (Coroutine, WaitForSeconds) and their scheduler.
using System;
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	// Waits this many seconds of scaled game time.
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;          // set when started by method name
		internal bool done;
		internal int yieldFrame;       // frame of the last yield: resumes on a later frame
		internal float resumeTime;     // WaitForSeconds: game time to wait for
		internal Coroutine child;      // nested routine being waited for
		internal Coroutine waiter;     // the routine that waits for this one
		internal Coroutine() { }
	}

	internal static class Coroutines
	{
		// Runs the routine at once up to its first yield.
		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (!owner.go.Findable)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, name = name };
			owner.routines.Add(c);
			Advance(c);
			return c;
		}

		internal static void Stop(Coroutine c)
		{
			c.done = true;
			c.owner.routines.Remove(c);
		}

		internal static bool Ready(Coroutine c)
		{
			return !c.done && Time.frameCount > c.yieldFrame && Time.time + Time.Margin >= c.resumeTime && (c.child == null || c.child.done);
		}

		internal static void Advance(Coroutine c)
		{
			c.child = null;
			c.resumeTime = 0;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Host.LogException(e, c.owner, "coroutine"); more = false; }
			if (c.done) return; // stopped from inside
			if (!more)
			{
				Stop(c);
				Coroutine w = c.waiter;
				if (w != null && !w.done && w.child == c && w.yieldFrame < Time.frameCount) Advance(w);
				return;
			}
			c.yieldFrame = Time.frameCount;
			object y = c.routine.Current;
			if (y is WaitForSeconds) c.resumeTime = Time.time + ((WaitForSeconds)y).seconds;
			else if (y is Coroutine) c.child = (Coroutine)y;
			else if (y is IEnumerator) c.child = Start(c.owner, (IEnumerator)y, null);
			// null, WWW (already done: it loads in its constructor) and any other value wait a frame.
			if (c.child != null) c.child.waiter = c;
		}

		// One pass over every behaviour's routines, after Update.
		internal static void Run()
		{
			foreach (MonoBehaviour b in Host.behaviours.ToArray())
			{
				if (b.routines.Count == 0) continue;
				foreach (Coroutine c in b.routines.ToArray())
					if (Ready(c)) Advance(c);
			}
		}
	}
}
