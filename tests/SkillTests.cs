/*
 * Plays a stage up to a set moment, presses the hero's fire, ice or thunder button, and checks
 * where the skill appears and what it does to enemy1. The checks cover damage, slowdown, stop,
 * tint and cooldown, and that skills are refused below their hero level, while paused or while the
 * hero is down. Enemy, Bar and Tint read the first enemy1 clone and throw once it is gone.
 */
using UnityEngine;
using Xunit;

public class SkillTests : GameTest
{
	static GameObject Hero ()
	{
		return GameObject.FindGameObjectWithTag ("hero");
	}

	static GameObject Enemy ()
	{
		return Find ("enemy1(Clone)");
	}

	static float Bar ()
	{
		return Fill (Enemy ().GetComponent<Enemy1_Controller> ().blood_bar);
	}

	static Color Tint ()
	{
		// The tint is the colour of the enemy's first child sprite, kept apart from the blood_bar
		// sprite, which the theory below relies on.
		return Enemy ().transform.GetChild (0).GetComponent<UISprite> ().color;
	}

	[Fact]
	public void FireBurnsAndTheSkillComesBackWhenTheCooldownEnds ()
	{
		Play (1);
		Wait (9);
		float heroX = Hero ().transform.position.x;
		Click ("btnSkill1");
		// Fire spawns 1.25 ahead of the hero, which stands still in its "skill" state. The enemy
		// loses 2 of 200, and its tint's green drops to 161/255.
		Assert.Equal (heroX + 1.25f, X ("fireSkill(Clone)"), 3);
		Wait (1);
		Assert.Equal ("skill", Hero_Controller.trig);
		Assert.Equal (heroX, Hero ().transform.position.x, 3);
		Assert.Equal (1 - 2f / 200, Bar (), 2);
		Assert.Equal (161 / 255f, Tint ().g, 3);
		Wait (1.1);
		Assert.NotEqual ("skill", Hero_Controller.trig);
		Assert.True (Hero ().transform.position.x > heroX);

		// Fire lasts between 9.9 and 10.2 s from the click. A click at 11.4 s spawns nothing, and
		// the button is enabled again by 12.1 s.
		Wait (7.8);
		Assert.NotNull (Find ("fireSkill(Clone)"));
		Wait (0.3);
		Assert.Null (Find ("fireSkill(Clone)"));
		Wait (1.2);
		Assert.False (On ("btnSkill1"));
		Click ("btnSkill1");
		Wait (0.1);
		Assert.Null (Find ("fireSkill(Clone)"));
		Wait (0.6);
		Assert.True (On ("btnSkill1"));
		Click ("btnSkill1");
		Assert.NotNull (Find ("fireSkill(Clone)"));
	}

	[Fact]
	public void IceSlowsAndBurns ()
	{
		// exp 600 allows ice, which spawns at the hero's x.
		Play (1, exp: 600);
		Wait (10.8);
		float heroX = Hero ().transform.position.x;
		Click ("btnSkill2");
		Assert.Equal (heroX, X ("iceSkill(Clone)"), 3);
		Wait (0.2);
		float x = X ("enemy1(Clone)");
		Wait (1);
		// The slowed enemy moves only -0.09 in one second and loses 2 of 200.
		Assert.Equal (-0.09f, X ("enemy1(Clone)") - x, 3);
		Assert.Equal (173 / 255f, Tint ().g, 3);
		Assert.Equal (1 - 2f / 200, Bar (), 3);
	}

	[Fact]
	public void ThunderStopsAndStrikes ()
	{
		// On stage 2 with exp 2400, one strike takes the bar to 1 - 200/400 = 0.5, and the enemy
		// then stands still for a second.
		Play (2, exp: 2400);
		Wait (9);
		Click ("btnSkill3");
		Assert.NotNull (Find ("thunderSkill(Clone)"));
		Wait (0.1);
		float x = X ("enemy1(Clone)");
		Assert.Equal (1 - 200f / 400, Bar (), 3);
		Assert.NotNull (Find ("thunder_effect2(Clone)"));
		Wait (1);
		Assert.Equal (x, X ("enemy1(Clone)"));
		Assert.Equal (60 / 255f, Tint ().g, 3);
	}

	/// <summary>When fire, ice or thunder wears off, the tint goes but the health bar keeps its colour.</summary>
	[Theory]
	[InlineData (1, 0, 1, 9)]
	[InlineData (2, 600, 1, 10.8)]
	[InlineData (3, 2400, 2, 9)]
	public void AnEffectEndingLeavesTheHealthBarItsColour (int skill, int exp, int level, double wait)
	{
		Play (level, exp: exp);
		Wait (wait);
		UISprite bar = Enemy ().GetComponent<Enemy1_Controller> ().blood_bar.GetComponent<UISprite> ();
		// Blackening the bar first lets its colour be told apart. After 10.5 s the tint's green is
		// back to 1 while the bar's stays 0.
		bar.color = Color.black;
		Click ("btnSkill" + skill);
		Engine.Touch (0, 300);
		Wait (10.5);
		Assert.Equal (1, Tint ().g);
		Assert.Equal (0, bar.color.g);
	}

	[Fact]
	public void SkillsWaitForTheirLevelAndAreRefusedWhilePausedOrWhileTheHeroIsDown ()
	{
		// At stage 15 with exp 0, ice and thunder are refused for level and fire for the pause.
		// After Resume, fire is refused again once the hero is down.
		Play (15);
		Wait (0.5);
		Click ("btnSkill2");
		Click ("btnSkill3");
		Click ("btnPause");
		Wait (0.5);
		Click ("btnSkill1");
		Assert.Null (Find ("iceSkill(Clone)") ?? Find ("thunderSkill(Clone)") ?? Find ("fireSkill(Clone)"));
		Click ("btn_Resume");
		WaitUntil (() => !Hero_Controller.status, 20);
		Click ("btnSkill1");
		Assert.Null (Find ("fireSkill(Clone)"));
	}
}
