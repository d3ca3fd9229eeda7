// Stand-in for Unity 4's object model (namespace UnityEngine): Object, GameObject, Component,
// Behaviour, Transform. Instantiate copies a whole tree and points the copy's inner references
// at the copy's own objects; Destroy takes effect at the end of the frame.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		internal bool destroyed;
		internal int id = ++ids;
		internal static int ids;

		/// <summary>
		/// Only a GameObject can be copied here, so a component as original throws
		/// InvalidCastException; Unity also copies a component, with its object.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object> ();
			GameObject copy = ((GameObject)original).Copy (null, copies);
			foreach (Object c in copies.Values) {
				if (c is Component)
					((Component)c).Remap (copies);
			}
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy (Object obj)
		{
			Destroy (obj, 0);
		}

		public static void Destroy (Object obj, float t)
		{
			if (obj != null)
				Engine.DestroyLater (obj, t);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.scene.Add (this);
		}

		public Transform transform { get; private set; }

		/// <summary>
		/// Internal here, unlike Unity, where activeInHierarchy is public.
		/// </summary>
		internal bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public AudioSource audio { get { return GetComponent<AudioSource> (); } }

		public Camera camera { get { return GetComponent<Camera> (); } }

		public void SetActive (bool value)
		{
			active = value;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components) {
				if (c is T)
					return (T)(object)c;
			}
			return default(T);
		}

		public T GetComponentInChildren<T> ()
		{
			if (!activeInHierarchy)
				return default(T);
			T found = GetComponent<T> ();
			foreach (Transform child in transform) {
				if (found != null)
					break;
				found = child.gameObject.GetComponentInChildren<T> ();
			}
			return found;
		}

		/// <summary>
		/// A tag that is not defined gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Engine.scene.Find (go => go.tag == tag && go.activeInHierarchy);
		}

		public static GameObject Find (string name)
		{
			return Engine.scene.Find (go => go.name == name && go.activeInHierarchy);
		}

		internal GameObject Copy (Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject (name);
			copies [this] = copy;
			copy.tag = tag;
			copy.active = active;
			copy.transform.Adopt (transform, parent);
			copies [transform] = copy.transform;
			foreach (Component c in components) {
				if (c is Transform)
					continue;
				Component cc = c.Clone ();
				cc.gameObject = copy;
				copy.components.Add (cc);
				copies [c] = cc;
			}
			foreach (Transform child in transform)
				child.gameObject.Copy (copy.transform, copies);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public AudioSource audio { get { return gameObject.audio; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> ()
		{
			return gameObject.GetComponentInChildren<T> ();
		}

		internal Component Clone ()
		{
			// The copy is shallow: unless Copied or Remap replaces it, a list or array field stays
			// shared with the original, whereas Unity gives each copy its own serialized lists.
			Component c = (Component)MemberwiseClone ();
			c.id = ++ids;
			c.Copied ();
			return c;
		}

		/// <summary>Fresh per-copy state; a prefab's copy starts as if new.</summary>
		internal virtual void Copied ()
		{
		}

		/// <summary>Points fields that name objects of the copied tree at their copies.</summary>
		internal virtual void Remap (Dictionary<Object, Object> copies)
		{
			// Only fields that hold an Object directly are remapped; references inside lists or
			// arrays still point at the original tree, unlike in Unity.
			for (System.Type t = GetType (); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					Object value = f.GetValue (this) as Object;
					if (value != null && copies.ContainsKey (value))
						f.SetValue (this, copies [value]);
				}
			}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Transform : Component, IEnumerable
	{
		internal Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation;
		Transform up;
		readonly List<Transform> children = new List<Transform> ();

		public Vector3 position {
			// The parent's rotation is ignored, unlike in Unity; only its scale and position
			// apply.
			get { return up == null ? localPosition : up.position + Scaled (localPosition, up.lossyScale, false); }
			set { localPosition = up == null ? value : Scaled (value - up.position, up.lossyScale, true); }
		}

		internal Vector3 lossyScale {
			get { return up == null ? localScale : Scaled (localScale, up.lossyScale, false); }
		}

		/// <summary>Setting the parent keeps the world position.</summary>
		public Transform parent {
			get { return up; }
			set {
				Vector3 world = position;
				Attach (value);
				position = world;
			}
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public void Translate (Vector3 translation)
		{
			position = position + translation;
		}

		public IEnumerator GetEnumerator ()
		{
			return children.ToArray ().GetEnumerator ();
		}

		internal bool IsChildOf (Transform other)
		{
			return this == other || (up != null && up.IsChildOf (other));
		}

		internal void Attach (Transform parent)
		{
			if (up != null)
				up.children.Remove (this);
			up = parent;
			if (up != null)
				up.children.Add (this);
		}

		internal void Adopt (Transform original, Transform parent)
		{
			Attach (parent);
			localPosition = original.localPosition;
			localScale = original.localScale;
			rotation = original.rotation;
		}

		static Vector3 Scaled (Vector3 v, Vector3 s, bool divide)
		{
			return divide ? new Vector3 (Div (v.x, s.x), Div (v.y, s.y), Div (v.z, s.z)) : new Vector3 (v.x * s.x, v.y * s.y, v.z * s.z);
		}

		static float Div (float a, float b)
		{
			return b == 0 ? 0 : a / b;
		}
	}
}
