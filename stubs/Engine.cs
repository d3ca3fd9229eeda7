// Stand-in for the Unity 4 player (namespace UnityEngine): the frame loop, scene loading, 2D
// trigger physics, Time, Screen and Input. Engine is the host's side of it, which Unity itself
// does not have: the start (example/) and the tests register scene builders, run frames of a
// fixed 1/30 s and press keys and touch the screen through it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const double frameTime = 1.0 / 30;
		internal static readonly List<GameObject> scene = new List<GameObject> ();
		internal static int frame;
		internal static double time;
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action> ();
		static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>> ();
		static readonly Dictionary<long, Collider2D[]> contacts = new Dictionary<long, Collider2D[]> ();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();
		static List<KeyCode> keys = new List<KeyCode> ();
		static List<Touch> touches = new List<Touch> ();
		static bool inFrame;
		static string nextScene;

		/// <summary>The name of the scene loaded last.</summary>
		public static string loadedScene { get; private set; }

		public static void RegisterScene (string name, Action builder)
		{
			builders [name] = builder;
		}

		/// <summary>Takes a builder's object and its children out of the scene: only copies play.</summary>
		public static GameObject Prefab (GameObject go)
		{
			scene.RemoveAll (o => o.transform.IsChildOf (go.transform));
			return go;
		}

		/// <summary>The active objects of the scene, in the order they were made.</summary>
		public static List<GameObject> Objects ()
		{
			return scene.FindAll (go => go.activeInHierarchy);
		}

		/// <summary>The key is down on the next frame.</summary>
		public static void PressKey (KeyCode key)
		{
			keys.Add (key);
		}

		/// <summary>A touch begins at screen pixel x, y on the next frame.</summary>
		public static void Touch (float x, float y)
		{
			touches.Add (new Touch { phase = TouchPhase.Began, position = new Vector2 (x, y) });
		}

		/// <summary>Runs the frames of so many seconds of unscaled time.</summary>
		public static void Run (double seconds)
		{
			for (long n = (long)Math.Round (seconds / frameTime); n > 0; n--)
				Frame ();
		}

		public static void Frame ()
		{
			inFrame = true;
			frame++;
			Input.keys = keys;
			Input.touches = touches.ToArray ();
			keys = new List<KeyCode> ();
			touches.Clear ();
			time += frameTime * Time.timeScale;
			Time.deltaTime = (float)(frameTime * Time.timeScale);

			List<MonoBehaviour> fresh;
			while ((fresh = Behaviours (false)).Count > 0) {
				foreach (MonoBehaviour b in fresh) {
					b.started = true;
					Call (b, "Start");
				}
			}
			List<MonoBehaviour> live = Behaviours (true);
			if (Time.timeScale > 0) {
				foreach (MonoBehaviour b in live)
					if (Runs (b))
						Call (b, "FixedUpdate");
				Physics ();
			}
			foreach (MonoBehaviour b in live)
				if (Runs (b))
					Call (b, "Update");
			foreach (GameObject go in Objects ())
				foreach (Animator a in go.components.FindAll (c => c is Animator))
					a.Advance (Time.deltaTime);
			foreach (GameObject go in scene.ToArray ())
				foreach (Component c in go.components.ToArray ())
					if (c is MonoBehaviour && !go.destroyed)
						((MonoBehaviour)c).RunTimers ();
			foreach (KeyValuePair<Object, double> d in doomed.ToArray ()) {
				if (Due (d.Value)) {
					doomed.Remove (d);
					DestroyNow (d.Key);
				}
			}
			Input.keys = new List<KeyCode> ();
			Input.touches = new Touch[0];
			inFrame = false;
			if (nextScene != null) {
				string name = nextScene;
				nextScene = null;
				Load (name);
			}
		}

		/// <summary>A scene loads at the end of the frame: every object of the old one goes.</summary>
		internal static void Load (string name)
		{
			if (inFrame) {
				nextScene = name;
				return;
			}
			foreach (GameObject go in scene)
				go.destroyed = true;
			scene.Clear ();
			doomed.Clear ();
			contacts.Clear ();
			loadedScene = name;
			Console.WriteLine ("scene " + name);
			builders [name] ();
		}

		internal static bool Due (double when)
		{
			return time >= when - 1e-6;
		}

		internal static void DestroyLater (Object obj, float t)
		{
			if (!obj.destroyed)
				doomed.Add (new KeyValuePair<Object, double> (obj, time + t));
		}

		static void DestroyNow (Object obj)
		{
			Component c = obj as Component;
			if (c != null) {
				c.gameObject.components.Remove (c);
				c.destroyed = true;
				return;
			}
			GameObject go = (GameObject)obj;
			foreach (GameObject o in scene.FindAll (o => o.transform.IsChildOf (go.transform)))
				o.destroyed = true;
			scene.RemoveAll (o => o.destroyed);
			go.transform.Attach (null);
		}

		static List<MonoBehaviour> Behaviours (bool started)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour> ();
			foreach (GameObject go in Objects ())
				foreach (Component c in go.components)
					if (c is MonoBehaviour && ((MonoBehaviour)c).enabled && ((MonoBehaviour)c).started == started)
						list.Add ((MonoBehaviour)c);
			return list;
		}

		static bool Runs (MonoBehaviour b)
		{
			return b.enabled && !b.gameObject.destroyed && b.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// Every two active colliders that begin to overlap each get OnTriggerEnter2D, then
		/// OnTriggerStay2D while they overlap and OnTriggerExit2D when they part.
		/// </summary>
		static void Physics ()
		{
			List<Collider2D> colliders = new List<Collider2D> ();
			foreach (GameObject go in Objects ())
				foreach (Component c in go.components)
					if (c is Collider2D && ((Collider2D)c).enabled)
						colliders.Add ((Collider2D)c);
			HashSet<long> touching = new HashSet<long> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders [i], b = colliders [j];
					if (Vector3.Distance (a.transform.position, b.transform.position) >= a.radius + b.radius)
						continue;
					long key = (long)a.id << 32 | (uint)b.id;
					touching.Add (key);
					string message = contacts.ContainsKey (key) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
					contacts [key] = new Collider2D[] { a, b };
					Send (a.gameObject, message, b);
					Send (b.gameObject, message, a);
				}
			}
			foreach (KeyValuePair<long, Collider2D[]> pair in new List<KeyValuePair<long, Collider2D[]>> (contacts)) {
				if (touching.Contains (pair.Key))
					continue;
				contacts.Remove (pair.Key);
				Send (pair.Value [0].gameObject, "OnTriggerExit2D", pair.Value [1]);
				Send (pair.Value [1].gameObject, "OnTriggerExit2D", pair.Value [0]);
			}
		}

		/// <summary>The colliders below root touch anew: the next overlap is a new OnTriggerEnter2D.</summary>
		internal static void Untouch (GameObject root)
		{
			foreach (KeyValuePair<long, Collider2D[]> pair in new List<KeyValuePair<long, Collider2D[]>> (contacts))
				foreach (Collider2D c in pair.Value)
					if (c.gameObject != root && c.transform.IsChildOf (root.transform))
						contacts.Remove (pair.Key);
		}

		/// <summary>Calls the method of that name on every behaviour of go that has one.</summary>
		internal static void Send (GameObject go, string method, params object[] args)
		{
			if (go.destroyed)
				return;
			foreach (Component c in go.components.ToArray ())
				if (c is MonoBehaviour)
					Call (c, method, args);
		}

		/// <summary>Calls a method by name, public or private, as Unity does; errors are logged.</summary>
		internal static void Call (object target, string method, params object[] args)
		{
			string key = target.GetType ().FullName + "." + method;
			MethodInfo m;
			if (!methods.TryGetValue (key, out m))
				methods [key] = m = target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return;
			try {
				m.Invoke (target, m.GetParameters ().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Report (e.InnerException);
			}
		}

		internal static void Report (Exception e)
		{
			Console.Error.WriteLine ("exception: " + e);
		}
	}

	public static class Application
	{
		public static void LoadLevel (string name)
		{
			Engine.Load (name);
		}
	}

	public static class Time
	{
		public static float timeScale = 1;

		public static float deltaTime { get; internal set; }
	}

	/// <summary>The screen's size in pixels, set by the host.</summary>
	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}

	public static class Input
	{
		internal static List<KeyCode> keys = new List<KeyCode> ();

		public static Touch[] touches { get; internal set; } = new Touch[0];

		public static bool GetKeyDown (KeyCode key)
		{
			return keys.Contains (key);
		}
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public enum TouchPhase
	{
		Began
	}

	public enum KeyCode
	{
		Escape
	}
}
