// The start: does the host's part that Unity would. It registers the scene builders, loads
// "MainMenu", then reads commands, one a line, from standard input until it ends:
//   wait S       run S seconds of frames (unscaled time, so it also runs while paused)
//   click N      click the active object named N, as NGUI's camera does
//   touch X Y    a touch begins at screen pixel X, Y on the next frame
//   key escape   the back key on the next frame
//   show         the scene, its active objects and the sound settings
// Optional arguments give the screen size in pixels (default 800 480).
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Program
{
	public static void Main (string[] args)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		if (args.Length == 2) {
			Screen.width = int.Parse (args [0]);
			Screen.height = int.Parse (args [1]);
		}
		Scenes.Register ();
		Application.LoadLevel ("MainMenu");
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Split (new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 2 && words [0] == "wait")
				Engine.Run (double.Parse (words [1]));
			else if (words.Length == 2 && words [0] == "click" && GameObject.Find (words [1]) != null)
				UICamera.Click (GameObject.Find (words [1]));
			else if (words.Length == 3 && words [0] == "touch")
				Engine.Touch (float.Parse (words [1]), float.Parse (words [2]));
			else if (words.Length == 2 && words [0] == "key" && words [1] == "escape")
				Engine.PressKey (KeyCode.Escape);
			else if (words.Length == 1 && words [0] == "show")
				Show ();
			else if (words.Length > 0)
				Console.WriteLine ("? " + line + " (commands: wait S, click NAME, touch X Y, key escape, show)");
		}
	}

	static void Show ()
	{
		Console.WriteLine ("scene " + Engine.loadedScene);
		AudioSource audio = null;
		foreach (GameObject go in Engine.Objects ()) {
			StringBuilder line = new StringBuilder (string.Format ("{0} {1:0.00} {2:0.00}", go.name, go.transform.position.x, go.transform.position.y));
			UILabel label = go.GetComponent<UILabel> ();
			UIButton button = go.GetComponent<UIButton> ();
			UIToggle toggle = go.GetComponent<UIToggle> ();
			UISprite sprite = go.GetComponent<UISprite> ();
			if (label != null)
				line.Append (" label \"" + label.text + "\"");
			if (button != null)
				line.Append (" button " + (button.enabled ? "on" : "off"));
			if (toggle != null)
				line.Append (" toggle " + (toggle.value ? "on" : "off"));
			if (sprite != null)
				line.Append (string.Format (" sprite {0} fill {1:0.##}", sprite.spriteName, sprite.fillAmount));
			Console.WriteLine (line);
			if (audio == null)
				audio = go.GetComponent<AudioSource> ();
		}
		if (audio != null)
			Console.WriteLine ("audio " + (audio.mute ? "muted" : "on"));
		Console.WriteLine ("volume " + AudioListener.volume);
	}
}
