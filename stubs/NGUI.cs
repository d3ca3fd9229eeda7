// Stand-in for NGUI (global namespace, as the game uses it): widgets that hold their state but
// draw nothing, and UICamera.Click, which does what NGUI's camera does on a click: an enabled
// UIButton runs its onClick; a UIToggle flips its value, then runs its onChange.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A placeholder: there is no art.</summary>
public class UIAtlas : Object
{
}

public class UISprite : Behaviour
{
	public UIAtlas atlas;
	public string spriteName;
	public float fillAmount = 1;
	public int depth;
	public Color color = Color.white;
}

public class UILabel : Behaviour
{
	public string text;
}

public class UIPanel : Behaviour
{
	public int depth;

	/// <summary>The view is the whole screen.</summary>
	public Vector2 GetViewSize ()
	{
		return new Vector2 (Screen.width, Screen.height);
	}
}

public class UIScrollView : Behaviour
{
}

/// <summary>A handler: a public method of a behaviour, by name.</summary>
public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;

	public EventDelegate (MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	internal static List<EventDelegate> Copy (List<EventDelegate> list, Dictionary<Object, Object> copies)
	{
		return list.ConvertAll (d => new EventDelegate (copies.ContainsKey (d.target) ? (MonoBehaviour)copies [d.target] : d.target, d.methodName));
	}

	internal static void Execute (List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray ())
			Engine.Call (d.target, d.methodName);
	}
}

public class UIButton : Behaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate> ();

	internal override void Remap (Dictionary<Object, Object> copies)
	{
		onClick = EventDelegate.Copy (onClick, copies);
	}
}

public class UIToggle : Behaviour
{
	public bool value;
	public List<EventDelegate> onChange = new List<EventDelegate> ();

	internal override void Remap (Dictionary<Object, Object> copies)
	{
		onChange = EventDelegate.Copy (onChange, copies);
	}
}

public static class UICamera
{
	public static void Click (GameObject go)
	{
		UIToggle toggle = go.GetComponent<UIToggle> ();
		if (toggle != null) {
			toggle.value = !toggle.value;
			EventDelegate.Execute (toggle.onChange);
		}
		UIButton button = go.GetComponent<UIButton> ();
		if (button != null && button.enabled)
			EventDelegate.Execute (button.onClick);
	}
}
