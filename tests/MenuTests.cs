/*
 * Loads MainMenu directly and checks its first seconds. The tests cover scale values taken from
 * the screen size, defaults written only where keys are missing, the art sliding in before the
 * buttons appear, toggles writing music and sound, Start fading into Level, and Escape printing a
 * platform dialog call.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void OpeningScalesWritesOnlyMissingKeysAndBringsTheArtIn ()
	{
		// Double the 800 × 480 set by GameTest gives a scale of 2 on both axes.
		Screen.width = 1600;
		Screen.height = 960;
		// The coin and music values set here must survive. music 0 shows that the saved value
		// drives both the mute and the toggle.
		PlayerPrefs.SetInt ("coin", 555);
		PlayerPrefs.SetInt ("music", 0);
		Application.LoadLevel ("MainMenu");
		Wait (0.5);
		Assert.Equal (2, PlayerPrefs.GetFloat ("scaleX"));
		Assert.Equal (2, PlayerPrefs.GetFloat ("scaleY"));
		Assert.Equal (555, PlayerPrefs.GetInt ("coin"));
		Assert.Equal (new[] { 1, 1, 1, 0, 10, 300, 0, 250, 1 }, new[] {
			PlayerPrefs.GetInt ("player_level"), PlayerPrefs.GetInt ("level"), PlayerPrefs.GetInt ("hero_level"),
			PlayerPrefs.GetInt ("exp"), PlayerPrefs.GetInt ("dame1"), PlayerPrefs.GetInt ("health1"),
			PlayerPrefs.GetInt ("level_sol4"), PlayerPrefs.GetInt ("cost4"), PlayerPrefs.GetInt ("sound")
		});
		// At 0.5 s the art has not reached its place. It settles at deco1 x -2.4 and logo y 1 by 1
		// s, and btnStart and btnMusic appear between 1 and 1.6 s.
		Assert.True (X ("deco1") < -2.5f && Find ("logo").transform.position.y > 1.1f);
		Assert.Null (Find ("btnStart"));
		Assert.True (Find ("btnMusic") == null && Find ("Menu").GetComponent<AudioSource> ().mute);

		Wait (0.5);
		Assert.Equal (-2.4f, X ("deco1"), 3);
		Assert.Equal (1f, Find ("logo").transform.position.y, 3);
		Assert.Null (Find ("btnStart"));
		Wait (0.6);
		Assert.NotNull (Find ("btnStart"));
		// A checked toggle means 0: btnMusic is on while music is 0, and btnSound is off while
		// sound is 1.
		Assert.True (Find ("btnMusic").GetComponent<UIToggle> ().value);
		Assert.False (Find ("btnSound").GetComponent<UIToggle> ().value);
	}

	[Fact]
	public void TogglesSaveZeroWhenCheckedAndMuteTheMenuForMusic ()
	{
		Application.LoadLevel ("MainMenu");
		Wait (1.6);
		AudioSource audio = Find ("Menu").GetComponent<AudioSource> ();
		Assert.False (audio.mute);
		// Each click flips the toggle. Checked saves 0 and mutes the menu; unchecked saves 1.
		Click ("btnMusic");
		Assert.True (PlayerPrefs.GetInt ("music") == 0 && audio.mute);
		Click ("btnMusic");
		Assert.True (PlayerPrefs.GetInt ("music") == 1 && !audio.mute);
		Click ("btnSound");
		Assert.Equal (0, PlayerPrefs.GetInt ("sound"));
		Click ("btnSound");
		Assert.Equal (1, PlayerPrefs.GetInt ("sound"));
	}

	[Fact]
	public void StartFadesIntoTheMapScene ()
	{
		Application.LoadLevel ("MainMenu");
		Wait (1.6);
		Click ("btnStart");
		// Start changes the scene between 0.9 and 1.1 s after the click.
		Wait (0.9);
		Assert.Equal ("MainMenu", Engine.loadedScene);
		Wait (0.2);
		Assert.Equal ("Level", Engine.loadedScene);
	}

	[Fact]
	public void BackKeyAsksTheActivityForItsDialog ()
	{
		Application.LoadLevel ("MainMenu");
		Wait (0.1);
		string printed = Output (() => {
			Engine.PressKey (KeyCode.Escape);
			Wait (0.1);
		});
		Assert.Equal ("android: showDialogGame", printed.Trim ());
	}
}
