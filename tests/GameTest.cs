using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh save and drives the game as the start does: scenes by name,
/// frames, clicks, keys and touches.
/// </summary>
public abstract class GameTest
{
	protected GameTest ()
	{
		Scenes.Register ();
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		Screen.width = 800;
		Screen.height = 480;
	}

	/// <summary>The save a stage is played from, as the menu and the map leave it.</summary>
	protected static void Play (int level, int exp = 0, int coin = 100)
	{
		PlayerPrefs.SetFloat ("scaleX", 1);
		PlayerPrefs.SetFloat ("scaleY", 1);
		PlayerPrefs.SetInt ("sound", 1);
		PlayerPrefs.SetInt ("level", level);
		PlayerPrefs.SetInt ("exp", exp);
		PlayerPrefs.SetInt ("coin", coin);
		Application.LoadLevel ("GamePlay");
	}

	protected static void Wait (double seconds)
	{
		Engine.Run (seconds);
	}

	/// <summary>Runs frames until done, failing after most seconds.</summary>
	protected static void WaitUntil (Func<bool> done, double most)
	{
		for (double t = 0; !done (); t += Engine.frameTime) {
			Assert.True (t < most, "not done in " + most + " s");
			Engine.Frame ();
		}
	}

	protected static GameObject Find (string name)
	{
		return GameObject.Find (name);
	}

	protected static void Click (string name)
	{
		Assert.NotNull (Find (name));
		UICamera.Click (Find (name));
	}

	protected static string Text (string name)
	{
		return Find (name).GetComponent<UILabel> ().text;
	}

	protected static float Fill (GameObject go)
	{
		return go.GetComponent<UISprite> ().fillAmount;
	}

	protected static bool On (string button)
	{
		return Find (button).GetComponent<UIButton> ().enabled;
	}

	protected static float X (string name)
	{
		return Find (name).transform.position.x;
	}

	/// <summary>What the game prints while the action runs.</summary>
	protected static string Output (Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		try {
			action ();
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}
}
