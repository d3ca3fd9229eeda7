/*
 * Drives the GamePlay scene through GameTest's Play, Wait, WaitUntil, Click and Touch helpers and
 * checks what a stage shows and saves. The tests cover the opening layout, the countdown and the
 * loss at zero, buying soldiers and their cooldown, fights, hero levels and revival, steering by
 * touch, exp per enemy, pause and the back key. Each test starts from the empty save that
 * GameTest's constructor leaves, so any PlayerPrefs set before Play are the only progress the
 * stage sees. Hero and Bar look objects up live, so they must run while those objects exist.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GamePlayTests : GameTest
{
	/// <summary>
	/// Looks the hero up by its "hero" tag on each call, so the result follows whichever object
	/// carries that tag at that moment.
	/// </summary>
	static GameObject Hero ()
	{
		return GameObject.FindGameObjectWithTag ("hero");
	}

	/// <summary>
	/// Reads the fill of a unit's blood_bar sprite by object name, where 1 is a full bar. A
	/// destroyed unit makes Find return null and this throw, which is why the tests check for death
	/// with Find rather than Bar.
	/// </summary>
	static float Bar (string unit)
	{
		return Fill (Find (unit).GetComponent<Enemy1_Controller> ().blood_bar);
	}

	/// <summary>Screen pixels of a touch above the bar, left or right of the hero.</summary>
	static void Steer (bool forward)
	{
		// With the 800-pixel width that GameTest sets, x 780 is at the right edge and x 0 at the
		// left. Both touches use height 300.
		Engine.Touch (forward ? 780 : 0, 300);
	}

	[Fact]
	public void OpeningSetsTheStageFromTheSave ()
	{
		// These values are saved before Play so the stage reads them instead of defaults. health2
		// must still be 999 afterwards.
		PlayerPrefs.SetInt ("level_sol1", 2);
		PlayerPrefs.SetInt ("health2", 999);
		// Play writes sound 1, and sound 0 is written right after it, yet the camera ends up
		// muted. The scene therefore reads the setting during the waited frames, not when the load
		// is called.
		string printed = Output (() => {
			Play (7, exp: 600);
			PlayerPrefs.SetInt ("sound", 0);
			Wait (1.1);
		});
		Assert.Contains ("android: showFullAdsNormal", printed);
		// Stage 7 uses the second map's background sprites.
		Assert.Equal ("map2_1", Find ("bg1").GetComponent<UISprite> ().spriteName);
		Assert.Equal ("map2_2", Find ("bg2").GetComponent<UISprite> ().spriteName);
		Assert.Equal (0f, Find ("Camera").transform.localScale.z);
		Assert.Equal ("09 :", Text ("lblMin"));
		// The 100 coins that Play saved become 123, both on the label and in the save.
		Assert.Equal ("123", Text ("lblCoin"));
		Assert.Equal (123, PlayerPrefs.GetInt ("coin"));
		Assert.Equal (-1.5f + 0.3333f + 0.2f, Hero ().transform.position.x, 2);
		// The tower is the first entry in listOfEnemy, with a spawned enemy1 clone after it.
		Assert.Same (Find ("tower_enemy"), GamePlay.listOfEnemy [0]);
		Assert.Equal ("enemy1(Clone)", GamePlay.listOfEnemy [1].name);
		Assert.Null (Find ("bg_dark5"));
		Assert.Null (Find ("bg_dark6"));
		Assert.NotNull (Find ("bg_dark7"));
		// Absent keys get defaults (dame1 10, health1 100, cost4 250), while the health2 set above
		// keeps 999. Defaults therefore only fill keys that are missing.
		Assert.Equal (new[] { 10, 100, 999, 250 }, new[] {
			PlayerPrefs.GetInt ("dame1"), PlayerPrefs.GetInt ("health1"), PlayerPrefs.GetInt ("health2"), PlayerPrefs.GetInt ("cost4")
		});
		// Soldier type one at its saved level 2 shows star1_2 but not star1_3. Type two has no
		// saved level and shows no star.
		Assert.True (Find ("star1_2") != null && Find ("star1_3") == null && Find ("star2_1") == null);
		Assert.True (Find ("Camera").GetComponent<AudioSource> ().mute);
	}

	[Fact]
	public void ClockCountsDownAndTheStageIsLostAtZero ()
	{
		Play (1);
		Wait (1.1);
		Assert.Equal ("09 :", Text ("lblMin"));
		Assert.Equal ("59", Text ("lblSec"));
		// 590 s more brings the clock to 00 : 09 with no lose effect yet. The last 9 s reach 00
		// and spawn the effect under the camera.
		Wait (590);
		Assert.Equal ("00 :", Text ("lblMin"));
		Assert.Equal ("09", Text ("lblSec"));
		Assert.Null (Find ("loseEff(Clone)"));
		Wait (9);
		Assert.Equal ("00", Text ("lblSec"));
		Assert.Same (Find ("Camera").transform, Find ("loseEff(Clone)").transform.parent);
		// The lose effect disables map scrolling.
		Assert.False (Find ("scroll").GetComponent<UIScrollView> ().enabled);
		Wait (1.6);
		Assert.Equal (0f, Find ("logo").transform.position.y, 3);
		Wait (3.3);
		// The scene change lags the clock: GamePlay is still loaded 4.9 s after zero, and Level is
		// loaded 0.2 s later.
		Assert.Equal ("GamePlay", Engine.loadedScene);
		Wait (0.2);
		Assert.Equal ("Level", Engine.loadedScene);
	}

	[Fact]
	public void BuyingTakesTheCostAndSpawnsTheSoldierOnceItsCooldownEnds ()
	{
		// 300 coins against the price of 100 shown on lblNv1 allow one buy with coins to spare.
		Play (1, coin: 300);
		Wait (0.1);
		Assert.Equal ("100", Text ("lblNv1"));
		Click ("btnNv1");
		// The price is taken at once: 300 - 100 = 200, both in GamePlay.coin and on the label.
		Assert.Equal (200, GamePlay.coin);
		Assert.Equal ("200", Text ("lblCoin"));
		Wait (0.1);
		// By 0.1 s btnNv1 is disabled for its cooldown and bg_dark1 is gone. btnNv3 stays enabled,
		// while btnNv4 stays disabled with bg_dark4 in place.
		Assert.False (On ("btnNv1"));
		Assert.Null (Find ("bg_dark1"));
		Assert.True (On ("btnNv3"));
		Assert.False (On ("btnNv4"));
		Assert.NotNull (Find ("bg_dark4"));
		Click ("btnNv1");
		// A click during the cooldown charges nothing.
		Assert.Equal (200, GamePlay.coin);

		// The soldier appears about 1 s after the buy, joins listOfHero and stands at -1.5 -
		// 0.4167.
		Wait (0.9);
		GameObject soldier = Find ("soldier1(Clone)");
		Assert.Contains (soldier, GamePlay.listOfHero);
		Assert.Equal (-1.5f - 0.4167f, soldier.transform.position.x, 2);
		Wait (0.1);
		// After 1.1 s in total the button is enabled again, and a second buy spawns a second
		// soldier1 clone.
		Assert.True (On ("btnNv1"));
		Click ("btnNv1");
		Wait (1.1);
		Assert.Equal (2, GamePlay.listOfHero.FindAll (go => go.name == "soldier1(Clone)").Count);
	}

	[Fact]
	public void SoldierFightsTheEnemyInReach ()
	{
		// These values are stronger than the defaults of 10 and 100, so the soldier outlasts the
		// enemy, as the final bar range checks.
		PlayerPrefs.SetInt ("dame1", 30);
		PlayerPrefs.SetInt ("health1", 600);
		Play (1);
		// Sending the hero back keeps its hits out of the enemy's bar, so only the soldier's
		// damage is measured.
		Steer (false);
		Wait (0.1);
		Click ("btnNv1");
		WaitUntil (() => Bar ("enemy1(Clone)") < 1, 20);
		// The first hit gives 1 - 30/200 = 0.85. One second later a second hit gives 0.70, with
		// the soldier within 10/24 of the enemy.
		Assert.Equal (1 - 30f / 200, Bar ("enemy1(Clone)"), 3);
		Wait (1);
		GameObject soldier = Find ("soldier1(Clone)");
		Assert.True (X ("enemy1(Clone)") - soldier.transform.position.x < 10f / 24);
		Assert.Equal (1 - 60f / 200, Bar ("enemy1(Clone)"), 3);
		WaitUntil (() => Find ("enemy1(Clone)") == null, 10);
		// The soldier ends the fight hurt, but it keeps at least 0.8 of its bar.
		Assert.InRange (Fill (soldier.GetComponent<Soldier1_Controller> ().blood_bar), 0.8f, 0.99f);
	}

	/// <summary>The second soldier swings half a cycle after the first: both land their hits.</summary>
	[Fact]
	public void TwoSoldiersOfOneTypeBothHit ()
	{
		// Each of the two default soldiers deals dame1 10. Over 3 s the bar must drop by 3 ×
		// 20/200 = 0.3, which holds only if both land one hit a second.
		Play (1, coin: 1000);
		Steer (false);
		Wait (0.1);
		Click ("btnNv1");
		Wait (1.5);
		Click ("btnNv1");
		WaitUntil (() => Bar ("enemy1(Clone)") < 0.8f, 20);
		float bar = Bar ("enemy1(Clone)");
		Wait (3);
		Assert.Equal (bar - 3 * 20f / 200, Bar ("enemy1(Clone)"), 3);
	}

	[Fact]
	public void SoldierWhoseHealthRunsOutLeavesTheHeroList ()
	{
		// With health1 at 20 the soldier dies in the fight.
		PlayerPrefs.SetInt ("health1", 20);
		Play (1);
		Steer (false);
		Wait (0.1);
		Click ("btnNv1");
		Wait (1);
		GameObject soldier = Find ("soldier1(Clone)");
		// The soldier leaves listOfHero before it is destroyed: the die effect exists at that
		// point, the soldier is gone 0.1 s later, and the enemy is still alive.
		WaitUntil (() => !GamePlay.listOfHero.Contains (soldier), 20);
		Assert.NotNull (Find ("die_effect(Clone)"));
		Wait (0.1);
		Assert.Null (Find ("soldier1(Clone)"));
		Assert.NotNull (Find ("enemy1(Clone)"));
	}

	[Fact]
	public void HeroAttacksTheNearestEnemyAndKillsGiveExp ()
	{
		// exp 600 gives hero level 5, which is written to hero_level.
		Play (1, exp: 600);
		Wait (0.1);
		Assert.Equal (5, PlayerPrefs.GetInt ("hero_level"));
		WaitUntil (() => Bar ("enemy1(Clone)") < 1, 15);
		// The hero's first hit halves a fresh enemy1.
		Assert.Equal (0.5f, Bar ("enemy1(Clone)"), 3);
		WaitUntil (() => Find ("enemy1(Clone)") == null, 2);
		// The kill adds 5 to the 600 exp. The hero took 20 of 2500, shown alike on its own bar and
		// on the HUD bar.
		Assert.Equal (605, PlayerPrefs.GetInt ("exp"));
		Assert.Equal (1 - 20f / 2500, Fill (Hero ().GetComponent<Hero_Controller> ().blood_bar), 4);
		Assert.Equal (1 - 20f / 2500, Fill (Find ("health_bar_hero")), 4);
		Assert.Equal ("Level.5", Text ("lblLevelHero"));
	}

	/// <summary>Hero_Controller.CheckLevel's table at its bounds, as lblLevelHero shows it.</summary>
	[Theory]
	[InlineData (100, "Level.1")]
	[InlineData (101, "Level.2")]
	[InlineData (5300, "Level.14")]
	[InlineData (5301, "Level.15(MAX)")]
	public void HeroLevelFollowsExpUpToTheMaximum (int exp, string label)
	{
		// 100 and 5300 are the highest exp for levels 1 and 14, and one more point moves up a
		// level. Level 15 is labelled MAX.
		Play (1, exp: exp);
		Wait (0.1);
		Assert.Equal (label, Text ("lblLevelHero"));
	}

	[Fact]
	public void DownedHeroComesBackAfterTenSecondsBehindItsTower ()
	{
		// At stage 15 with exp 0 the hero is downed within 20 s.
		Play (15);
		WaitUntil (() => !Hero_Controller.status, 20);
		// On falling, the hero is moved behind its tower to -1.5 - 10/24 ≈ -1.917.
		Assert.Equal (-1.5f - 10f / 24, Hero ().transform.position.x, 3);
		// status stays false at 9.9 s and is true by 10.1 s, with the HUD bar full again.
		Wait (9.9);
		Assert.False (Hero_Controller.status);
		Wait (0.2);
		Assert.True (Hero_Controller.status);
		Assert.Equal (1, Fill (Find ("health_bar_hero")));
	}

	[Fact]
	public void TouchesAboveTheBarSteerTheHero ()
	{
		Play (1);
		Wait (1);
		// Steering back walks the hero until it stops at the same -1.5 - 10/24 point that revival
		// uses.
		Steer (false);
		Wait (7);
		Assert.False (Hero_Controller.moveForward);
		Assert.Equal (-1.5f - 10f / 24, Hero ().transform.position.x, 3);
		// A touch at y 100 on the right does not turn the hero. The Steer touch at y 300 that
		// follows does.
		Engine.Touch (780, 100);
		Wait (1);
		Assert.False (Hero_Controller.moveForward);
		Steer (true);
		Wait (1);
		Assert.True (Hero_Controller.moveForward);
		// One second forward moves the hero 0.18 from where it stopped.
		Assert.Equal (-1.5f - 10f / 24 + 0.18f, Hero ().transform.position.x, 2);
	}

	/// <summary>
	/// A strong hero fights a whole first stage, sent back and forth so that ranged enemies come
	/// within its reach: each kind of enemy dies, gives its exp and leaves the enemy list.
	/// </summary>
	[Fact]
	public void EnemiesAndTheBossDieForTheirExp ()
	{
		// exp 6000 is past the bound of level 14, so the hero plays at MAX.
		Play (1, exp: 6000);
		Dictionary<string, int> given = new Dictionary<string, int> ();
		bool exploded = false;
		List<GameObject> enemies = new List<GameObject> ();
		// The run lasts 250 s at 30 frames a second. Every 20 s the direction changes: back at 0,
		// 40, 80 s and so on, forward at 20, 60, 100 s and so on.
		for (int second = 0; second < 250; second++) {
			if (second % 20 == 0)
				Steer (second % 40 == 20);
			for (int f = 0; f < 30; f++) {
				// The list is copied before each frame so that an enemy removed during the frame
				// can be spotted. The exp gained in that frame is credited to its name, and a
				// later kill of the same kind overwrites the entry.
				enemies = new List<GameObject> (GamePlay.listOfEnemy);
				int exp = Hero_Controller.exp;
				Engine.Frame ();
				// A bang(Clone) seen in any frame counts as an explosion.
				exploded |= Find ("bang(Clone)") != null;
				foreach (GameObject enemy in enemies)
					if (!GamePlay.listOfEnemy.Contains (enemy))
						given [enemy.name] = Hero_Controller.exp - exp;
			}
		}
		Assert.True (exploded);
		Assert.Equal (5, given ["enemy1(Clone)"]);
		Assert.Equal (7, given ["enemy2(Clone)"]);
		Assert.Equal (10, given ["enemy3(Clone)"]);
		Assert.Equal (12, given ["enemy4(Clone)"]);
		Assert.Equal (50, given ["boss(Clone)"]);
	}

	[Fact]
	public void PauseOpensTheUpgradePanelAndFreezesTime ()
	{
		Play (1);
		Wait (1);
		// The panel and the scroll stop appear at once. timeScale is still 1 at 0.1 s and is 0 by
		// 0.3 s, after which the seconds label stays fixed.
		Click ("btnPause");
		Assert.NotNull (Find ("bgUpgrade(Clone)"));
		Assert.False (Find ("scroll").GetComponent<UIScrollView> ().enabled);
		Wait (0.1);
		Assert.Equal (1, Time.timeScale);
		Wait (0.2);
		Assert.Equal (0, Time.timeScale);
		Assert.False (On ("btnPause"));
		string sec = Text ("lblSec");
		Wait (3);
		Assert.Equal (sec, Text ("lblSec"));
	}

	[Fact]
	public void BackKeyDuringPlayReturnsToTheMap ()
	{
		Play (1);
		Wait (1);
		// Escape during play reaches the Level scene within 1.1 s.
		Engine.PressKey (KeyCode.Escape);
		Wait (1.1);
		Assert.Equal ("Level", Engine.loadedScene);
	}
}
