// Stand-in for Unity 4's MonoBehaviour (namespace UnityEngine): coroutines (yield null, or
// WaitForSeconds in scaled time) and InvokeRepeating / CancelInvoke by method name, run by
// Engine once a frame after Update.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		List<Routine> routines = new List<Routine> ();
		List<Repeat> invokes = new List<Repeat> ();

		class Routine
		{
			public IEnumerator body;
			public int frame;
			public double time;
		}

		class Repeat
		{
			public string method;
			public double due;
			public float rate;
		}

		/// <summary>
		/// Returns nothing here, unlike Unity, which returns a Coroutine that another coroutine can
		/// yield to wait for it.
		/// </summary>
		public void StartCoroutine (IEnumerator routine)
		{
			Routine r = new Routine { body = routine };
			if (Step (r))
				routines.Add (r);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			invokes.Add (new Repeat { method = methodName, due = Engine.time + time, rate = repeatRate });
		}

		public void CancelInvoke ()
		{
			invokes.Clear ();
		}

		public void CancelInvoke (string methodName)
		{
			invokes.RemoveAll (i => i.method == methodName);
		}

		internal override void Copied ()
		{
			started = false;
			routines = new List<Routine> ();
			invokes = new List<Repeat> ();
		}

		internal void RunTimers ()
		{
			foreach (Repeat i in invokes.ToArray ()) {
				while (invokes.Contains (i) && Engine.Due (i.due)) {
					i.due += i.rate;
					Engine.Call (this, i.method);
				}
			}
			foreach (Routine r in routines.ToArray ()) {
				if (Engine.frame >= r.frame && Engine.Due (r.time) && !Step (r))
					routines.Remove (r);
			}
		}

		bool Step (Routine r)
		{
			try {
				if (!r.body.MoveNext ())
					return false;
			} catch (System.Exception e) {
				Engine.Report (e);
				return false;
			}
			// Any yielded object but WaitForSeconds waits just one frame here, whereas Unity waits
			// until a yielded Coroutine ends.
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.frame = Engine.frame + 1;
			r.time = wait == null ? 0 : Engine.time + wait.seconds;
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}
}
