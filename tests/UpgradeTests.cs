/*
 * Opens the pause panel on stage 1 and checks the upgrade screen: the buttons sliding in, the
 * stats, stars and price of each soldier type, the price table, buying an upgrade, and Resume,
 * Home and Replay. Pause saves the coins, then waits out the panel's opening, so timeScale is
 * already 0 when later clicks arrive.
 */
using UnityEngine;
using Xunit;

public class UpgradeTests : GameTest
{
	static void Pause (int coin)
	{
		Play (1, coin: coin);
		Wait (0.1);
		Click ("btnPause");
		Wait (0.5);
	}

	[Fact]
	public void OpeningSlidesTheButtonsInAndShowsTheFirstType ()
	{
		PlayerPrefs.SetInt ("level_sol1", 2);
		PlayerPrefs.SetInt ("dame1", 60);
		PlayerPrefs.SetInt ("health1", 1000);
		PlayerPrefs.SetInt ("cost1", 350);
		Play (1, coin: 5000);
		// Pausing 1.1 s into play, the buttons are still sliding at 0.1 s. They settle at -0.1667
		// ∓ 0.9 by 0.5 s.
		Wait (1.1);
		Click ("btnPause");
		Wait (0.1);
		Assert.InRange (X ("btn_Sol1"), -2.1f, -1.2f);
		Assert.InRange (X ("btn_Home"), 0.8f, 1.7f);
		Wait (0.4);
		Assert.Equal (-0.1667f - 0.9f, X ("btn_Sol1"), 3);
		Assert.Equal (-0.1667f + 0.9f, X ("btn_Home"), 3);
		// Type one at level 2 shows its saved stats, next stats of 100, 1500 and 550, and a price
		// of 2500.
		Assert.Equal (new[] { "60", "1000", "350", "100", "1500", "550", "2500", "5011" }, new[] {
			Text ("lbl_Current_Dame"), Text ("lbl_Current_Health"), Text ("lbl_Current_Cost"),
			Text ("lbl_Next_Dame"), Text ("lbl_Next_Health"), Text ("lbl_Next_Cost"), Text ("lbl_Monney_Up"), Text ("lbl_Monney")
		});
		Assert.True (Find ("star2") != null && Find ("star3") == null);
	}

	[Fact]
	public void ChoosingATypeShowsItsStepAndHidesUpgradeAtTheTop ()
	{
		PlayerPrefs.SetInt ("level_sol3", 5);
		Pause (100);
		// Type three at level 5 is at the top: the price reads MAX, the upgrade button and next
		// stats are gone, and five stars show. The chosen button is scaled to 1 and the others to
		// 0.7.
		Click ("btn_Sol3");
		Wait (0.1);
		Assert.Equal ("it3", Find ("img_Sol").GetComponent<UISprite> ().spriteName);
		Assert.Equal ("MAX", Text ("lbl_Monney_Up"));
		Assert.Null (Find ("btn_Upgrade"));
		Assert.Null (Find ("lbl_Next_Dame"));
		Assert.True (Find ("star5") != null);
		Assert.Equal (1, Find ("btn_Sol3").transform.localScale.x);
		Assert.Equal (0.7f, Find ("btn_Sol1").transform.localScale.x);

		// Type two with no saved level shows its base stats, the level-one step and a price of
		// 1500, with no star.
		Click ("btn_Sol2");
		Wait (0.1);
		Assert.Equal (new[] { "it2", "15", "150", "35", "350", "250", "1500" }, new[] {
			Find ("img_Sol").GetComponent<UISprite> ().spriteName, Text ("lbl_Current_Dame"), Text ("lbl_Current_Health"),
			Text ("lbl_Next_Dame"), Text ("lbl_Next_Health"), Text ("lbl_Next_Cost"), Text ("lbl_Monney_Up")
		});
		Assert.NotNull (Find ("btn_Upgrade"));
		Assert.Null (Find ("star1"));
	}

	/// <summary>Upgrade.CheckPrice's table: the price of the next level of each type.</summary>
	[Theory]
	[InlineData (1, 4, "8500")]
	[InlineData (2, 4, "16500")]
	[InlineData (3, 3, "12500")]
	[InlineData (4, 1, "4500")]
	public void PriceDoublesItsStepForEachType (int type, int level, string price)
	{
		PlayerPrefs.SetInt ("level_sol" + type, level);
		Pause (100);
		// Only the type's level is saved, so the price label depends on that level alone.
		Click ("btn_Sol" + type);
		Assert.Equal (price, Text ("lbl_Monney_Up"));
	}

	[Fact]
	public void UpgradingTakesThePriceAndWritesTheNextStats ()
	{
		// 999 coins is one short of the 1000 price, so the click changes nothing.
		Pause (999);
		Click ("btn_Upgrade");
		Assert.Equal (0, PlayerPrefs.GetInt ("level_sol1"));
		Assert.Equal (999, PlayerPrefs.GetInt ("coin"));

		PlayerPrefs.SetInt ("coin", 1000);
		// With 1000 coins the upgrade spends them all and saves level 1, dame1 30, health1 600 and
		// cost1 200.
		Click ("btn_Upgrade");
		Assert.Equal (new[] { 1, 30, 600, 200, 0, 0 }, new[] {
			PlayerPrefs.GetInt ("level_sol1"), PlayerPrefs.GetInt ("dame1"), PlayerPrefs.GetInt ("health1"),
			PlayerPrefs.GetInt ("cost1"), PlayerPrefs.GetInt ("coin"), GamePlay.coin
		});
		Assert.Equal (new[] { "0", "30", "60", "1000", "350", "1500" }, new[] {
			Text ("lbl_Monney"), Text ("lbl_Current_Dame"), Text ("lbl_Next_Dame"), Text ("lbl_Next_Health"),
			Text ("lbl_Next_Cost"), Text ("lbl_Monney_Up")
		});
		Assert.NotNull (Find ("star1"));
		// The button hides at once and comes back within 1.1 s, even with time frozen.
		Assert.Null (Find ("btn_Upgrade"));
		Wait (1.1);
		Assert.Equal (0, Time.timeScale);
		Assert.NotNull (Find ("btn_Upgrade"));
	}

	[Fact]
	public void ResumeClosesThePanelAndLetsTimeRun ()
	{
		Pause (100);
		// Resume restores time, the scroll's depth -1 and scrolling, bg2's depth 1 and btnPause,
		// and the clock moves on to 59.
		Click ("btn_Resume");
		Wait (0.1);
		Assert.Null (Find ("bgUpgrade(Clone)"));
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (-1, Find ("scroll").GetComponent<UIPanel> ().depth);
		Assert.True (Find ("scroll").GetComponent<UIScrollView> ().enabled);
		Assert.Equal (1, Find ("bg2").GetComponent<UISprite> ().depth);
		Assert.True (On ("btnPause"));
		Wait (1);
		Assert.Equal ("59", Text ("lblSec"));
	}

	[Theory]
	[InlineData ("btn_Home", "MainMenu")]
	[InlineData ("btn_Replay", "GamePlay")]
	public void HomeAndReplayLeaveThePause (string button, string scene)
	{
		Pause (100);
		// Both buttons change the scene within 1.1 s and leave timeScale at 1.
		Click (button);
		Wait (1.1);
		Assert.Equal (scene, Engine.loadedScene);
		Assert.Equal (1, Time.timeScale);
	}
}
