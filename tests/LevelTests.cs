/*
 * Opens the Level scene, the stage map, from a save that holds only the scale values and
 * player_level. The tests check which map is picked, which stage buttons show, where Lv_Selected
 * sits and which level is saved. They also check how map toggles, stage buttons, Next and Back
 * move the panel and change scenes. Shown reports Lv1 to Lv5 by whether Find sees them, so it
 * counts only active buttons.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	static void Open (int playerLevel)
	{
		// Writes the scale values that Play also writes, then player_level, before loading Level.
		PlayerPrefs.SetFloat ("scaleX", 1);
		PlayerPrefs.SetFloat ("scaleY", 1);
		PlayerPrefs.SetInt ("player_level", playerLevel);
		Application.LoadLevel ("Level");
	}

	static bool[] Shown ()
	{
		// Entry i holds whether Lv(i+1) is active, so the number of true entries is the number of
		// stages shown.
		bool[] shown = new bool[5];
		for (int i = 0; i < 5; i++)
			shown [i] = Find ("Lv" + (i + 1)) != null;
		return shown;
	}

	[Fact]
	public void OpeningShowsThePlayersMapAndStagesInAGrowingPanel ()
	{
		PlayerPrefs.SetInt ("music", 0);
		Open (8);
		// At 0.2 s the panel is still growing, with a scale between 0.2 and 0.9. It is full size
		// and centred by 0.4 s.
		Wait (0.2);
		Transform panel = Find ("bgLevel(Clone)").transform;
		Assert.InRange (panel.localScale.x, 0.2f, 0.9f);
		Wait (0.2);
		Assert.Equal (1f, panel.localScale.x, 3);
		Assert.Equal (0f, panel.position.x, 3);
		// player_level 8 opens map 2 with three stages and the third selected, and the saved level
		// stays 8.
		Assert.Equal (2, PlayerPrefs.GetInt ("map"));
		Assert.True (Find ("btnMap2").GetComponent<UIToggle> ().value);
		Assert.False (Find ("btnMap1").GetComponent<UIToggle> ().value);
		Assert.Null (Find ("btnMap3"));
		Assert.Equal (new[] { true, true, true, false, false }, Shown ());
		Assert.Equal (X ("Lv3"), X ("Lv_Selected"), 4);
		Assert.Equal (8, PlayerPrefs.GetInt ("level"));
		Assert.True (Find ("Map").GetComponent<AudioSource> ().mute);
	}

	[Fact]
	public void MapTogglesSwapThePanelAndSwitchingOffClosesIt ()
	{
		Open (12);
		Wait (0.5);
		// player_level 12 opens a panel at x 0.517. Clicking map 1 replaces it with one at -0.308
		// and never leaves two panels.
		Assert.Equal (0.517f, X ("bgLevel(Clone)"), 3);
		Click ("btnMap1");
		Wait (0.5);
		Assert.Single (Engine.Objects ().FindAll (go => go.name == "bgLevel(Clone)"));
		Assert.Equal (-0.308f, X ("bgLevel(Clone)"), 3);
		Assert.False (Find ("btnMap3").GetComponent<UIToggle> ().value);
		Assert.Equal (1, PlayerPrefs.GetInt ("map"));
		// On map 1 all five stages show, and its last stage, 5, is saved as the level.
		Assert.Equal (new[] { true, true, true, true, true }, Shown ());
		Assert.Equal (5, PlayerPrefs.GetInt ("level"));

		// Clicking the active toggle again shrinks the panel away between 0.3 and 0.5 s. Next then
		// keeps the scene on Level.
		Click ("btnMap1");
		Wait (0.3);
		Assert.NotNull (Find ("bgLevel(Clone)"));
		Wait (0.2);
		Assert.Null (Find ("bgLevel(Clone)"));
		Click ("btnNext");
		Wait (1.5);
		Assert.Equal ("Level", Engine.loadedScene);

		// A map switched on again, or another map switched on, while a panel shrinks.
		Click ("btnMap1");
		Wait (0.5);
		Click ("btnMap1");
		Wait (0.2);
		Click ("btnMap1");
		Wait (0.5);
		// Switching map 1 back on while its panel shrinks still leaves a panel.
		Assert.NotNull (Find ("bgLevel(Clone)"));
		Click ("btnMap2");
		Wait (0.5);
		Click ("btnMap2");
		Wait (0.2);
		Click ("btnMap1");
		Wait (0.5);
		// After another map was switched on mid-shrink, Next loads GamePlay within 1.1 s.
		Click ("btnNext");
		Wait (1.1);
		Assert.Equal ("GamePlay", Engine.loadedScene);
	}

	[Fact]
	public void StageButtonsMoveTheHighlightAndSetTheStage ()
	{
		Open (3);
		Wait (0.5);
		// Each click moves the highlight to that button's x and saves the button's number as the
		// level.
		Click ("Lv1");
		Assert.Equal (X ("Lv1"), X ("Lv_Selected"), 4);
		Assert.Equal (1, PlayerPrefs.GetInt ("level"));
		Click ("Lv2");
		Assert.Equal (X ("Lv2"), X ("Lv_Selected"), 4);
		Assert.Equal (2, PlayerPrefs.GetInt ("level"));
	}

	[Fact]
	public void NextTurnsTheMapsStageIntoTheOverallStageAndPlaysIt ()
	{
		Open (8);
		Wait (0.5);
		Click ("Lv2");
		Click ("btnNext");
		// On map 2, stage 2 becomes overall level 7, which matches map 1's five stages coming
		// first.
		Assert.Equal (7, PlayerPrefs.GetInt ("level"));
		Wait (1.1);
		Assert.Equal ("GamePlay", Engine.loadedScene);
	}

	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void BackAndTheBackKeyReturnToTheMenu (bool key)
	{
		Open (1);
		Wait (0.5);
		// Either the Back button or Escape reaches MainMenu within 1.1 s.
		if (key)
			Engine.PressKey (KeyCode.Escape);
		else
			Click ("btnBack");
		Wait (1.1);
		Assert.Equal ("MainMenu", Engine.loadedScene);
	}

	/// <summary>Bg_Level_Controller.CheckMap's table, for the map the player opens.</summary>
	[Theory]
	[InlineData (3, null, 3, 3, 3)]
	[InlineData (0, null, 0, 5, 1)]
	[InlineData (8, "btnMap1", 5, 5, 5)]
	[InlineData (14, "btnMap1", 5, 5, 5)]
	[InlineData (14, "btnMap2", 10, 5, 5)]
	[InlineData (14, null, 14, 4, 4)]
	public void StagePanelFollowsProgressOnEachMap (int playerLevel, string map, int level, int shown, int selected)
	{
		// At player_level 3, map 1 shows three stages. At 0 it still shows stage 1 but saves level
		// 0. At 14 the map opened by default shows four and keeps 14, while maps 1 and 2 show all
		// five and save their last stage, 5 and 10.
		Open (playerLevel);
		Wait (0.5);
		if (map != null) {
			Click (map);
			Wait (0.5);
		}
		Assert.Equal (level, PlayerPrefs.GetInt ("level"));
		Assert.Equal (shown, System.Array.FindAll (Shown (), s => s).Length);
		Assert.Equal (X ("Lv" + selected), X ("Lv_Selected"), 4);
	}
}
