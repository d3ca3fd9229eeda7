// Stand-in for Unity 4's components and services (namespace UnityEngine): Collider2D (a circle),
// Animator (a clip of 1 s a cycle that sends the Attack and Idle events), AudioSource, AudioClip,
// AudioListener and Camera (no sound or picture), PlayerPrefs (kept in memory, and in the file
// that the environment variable PLAYERPREFS names) and the Android activity, which only prints
// what it is asked: no dialog or ad is shown.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public float radius = 0.1f;
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		string state = "idle";
		float clip;
		float nextEvent;

		/// <summary>A new state starts its clip; the same state goes on. A change to "idle" sends Idle.</summary>
		public void SetTrigger (string name)
		{
			if (name == state)
				return;
			state = name;
			clip = 0;
			nextEvent = 0;
			if (name == "idle")
				Engine.Send (gameObject, "Idle");
		}

		/// <summary>
		/// In "attack" each cycle sends Attack at its start, and lets the sword colliders below
		/// touch again, then Idle half a cycle later.
		/// </summary>
		internal void Advance (float deltaTime)
		{
			if (state != "attack" || deltaTime * speed <= 0)
				return;
			clip += deltaTime * speed;
			for (; clip >= nextEvent; nextEvent += 0.5f) {
				if (nextEvent % 1 == 0) {
					Engine.Untouch (gameObject);
					Engine.Send (gameObject, "Attack");
				} else {
					Engine.Send (gameObject, "Idle");
				}
			}
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public bool mute;

		public void PlayOneShot (AudioClip clip)
		{
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Camera : Behaviour
	{
		/// <summary>The screen's centre is the camera's position; half the screen height is one unit.</summary>
		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			float unit = Screen.height / 2f;
			Vector3 c = transform.position;
			return new Vector3 (c.x + (position.x - Screen.width / 2f) / unit, c.y + (position.y - unit) / unit, c.z);
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = Read ();

		public static bool HasKey (string key)
		{
			return values.ContainsKey (key);
		}

		public static int GetInt (string key)
		{
			int value;
			return values.ContainsKey (key) && int.TryParse (values [key], NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
		}

		public static float GetFloat (string key)
		{
			float value;
			return values.ContainsKey (key) && float.TryParse (values [key], NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
		}

		public static void SetInt (string key, int value)
		{
			Set (key, value.ToString (CultureInfo.InvariantCulture));
		}

		public static void SetFloat (string key, float value)
		{
			Set (key, value.ToString (CultureInfo.InvariantCulture));
		}

		public static void DeleteAll ()
		{
			values.Clear ();
		}

		static void Set (string key, string value)
		{
			values [key] = value;
			string file = Environment.GetEnvironmentVariable ("PLAYERPREFS");
			if (!string.IsNullOrEmpty (file)) {
				List<string> lines = new List<string> ();
				foreach (KeyValuePair<string, string> pair in values)
					lines.Add (pair.Key + "=" + pair.Value);
				File.WriteAllLines (file, lines);
			}
		}

		static Dictionary<string, string> Read ()
		{
			Dictionary<string, string> read = new Dictionary<string, string> ();
			string file = Environment.GetEnvironmentVariable ("PLAYERPREFS");
			if (!string.IsNullOrEmpty (file) && File.Exists (file)) {
				foreach (string line in File.ReadAllLines (file)) {
					int eq = line.IndexOf ('=');
					if (eq > 0)
						read [line.Substring (0, eq).Trim ()] = line.Substring (eq + 1).Trim ();
				}
			}
			return read;
		}
	}

	public class AndroidJavaObject
	{
		public void Call (string methodName)
		{
			Console.WriteLine ("android: " + methodName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className)
		{
		}

		public T GetStatic<T> (string fieldName) where T : AndroidJavaObject, new()
		{
			return new T ();
		}
	}
}
