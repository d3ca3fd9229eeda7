// The host's stand-in for the game's three scene files, "MainMenu", "Level" and "GamePlay": each
// builder makes the objects that the scripts look up by tag and name, fills the scripts' public
// fields (an object named as a field fills it) and makes the prefabs they spawn. Positions are
// world units: 240 pixels a unit, so the 800x480 screen spans x -1.67..1.67 and y -1..1. Art is a
// blank placeholder: a UISprite with no atlas.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds each scene from code when the engine asks for it by name. Every builder resets the name
/// table, makes the objects, and then calls Wire last, because Wire can only fill a field from an
/// object that is already in the table.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Holds the objects made by the current builder, keyed by object name. Make fills it and Wire
	/// reads it. When two objects share a name, such as each unit's "Sprite" child, the later one
	/// replaces the earlier one.
	/// </summary>
	static Dictionary<string, GameObject> named;

	public static void Register ()
	{
		// Only pairs each scene name with its builder; the builder itself runs when that scene is
		// loaded.
		Engine.RegisterScene ("MainMenu", BuildMainMenu);
		Engine.RegisterScene ("Level", BuildLevel);
		Engine.RegisterScene ("GamePlay", BuildGamePlay);
	}

	static void BuildMainMenu ()
	{
		// A fresh table keeps Wire from filling a field with an object left over from the scene
		// built before.
		named = new Dictionary<string, GameObject> ();
		GameObject root = Make ("Menu", null, 0, 0);
		root.AddComponent<AudioSource> ();
		Menu_Controller menu = root.AddComponent<Menu_Controller> ();
		Make ("panel", null, 0, 0, "panel").AddComponent<UIPanel> ();
		Sprite ("bg", root, 0, 0);
		Sprite ("deco1", root, -1.2f, -0.5f);
		Sprite ("deco2", root, 1.2f, -0.5f);
		Sprite ("logo", root, 0, 0.5f);
		Button ("btnStart", root, 0, -0.2f, menu, "OnClickStart");
		Toggle ("btnMusic", root, 1.2f, 0.8f, menu, "OnClickMusic");
		Toggle ("btnSound", root, 1.45f, 0.8f, menu, "OnClickSound");
		Wire (menu);
	}

	static void BuildLevel ()
	{
		named = new Dictionary<string, GameObject> ();
		GameObject root = Make ("Map", null, 0, 0);
		root.AddComponent<AudioSource> ();
		Bg_Map_Controller map = root.AddComponent<Bg_Map_Controller> ();
		Sprite ("bg", root, 0, 0);
		// The method names are passed as strings, so they must match the script's methods letter
		// for letter, case included (for example "OnCLickBack" and "OnCLickmap3").
		Button ("btnBack", root, -1.4f, 0.8f, map, "OnCLickBack");
		Button ("btnNext", root, 1.4f, -0.8f, map, "OnCLickNext");
		Toggle ("btnMap1", root, -0.3f, 0.5f, map, "OnCLickMap1");
		Toggle ("btnMap2", root, 0, -0.4f, map, "OnCLickMap2");
		Toggle ("btnMap3", root, 0.5f, 0.5f, map, "OnCLickmap3");

		GameObject panel = Make ("bgLevel", null, 0, 0);
		Bg_Level_Controller stages = panel.AddComponent<Bg_Level_Controller> ();
		// For i = 1..5, x = -0.6 + 0.3i gives -0.3, 0, 0.3, 0.6 and 0.9, so Lv_Selected at -0.3
		// starts on top of Lv1.
		for (int i = 1; i <= 5; i++)
			Button ("Lv" + i, panel, -0.6f + 0.3f * i, 0, stages, "OnClickLv" + i);
		Sprite ("Lv_Selected", panel, -0.3f, 0);
		// The stage panel's script is wired and the panel is stored as a prefab before the map is
		// wired. The map is wired last, so it can pick up any object made in this builder,
		// including the panel.
		Wire (stages);
		Engine.Prefab (panel);
		Wire (map);
	}

	static void BuildGamePlay ()
	{
		named = new Dictionary<string, GameObject> ();
		// The camera root carries the MainCamera tag.
		GameObject root = Make ("Camera", null, 0, 0, "MainCamera");
		root.AddComponent<Camera> ();
		root.AddComponent<AudioSource> ();
		GamePlay game = root.AddComponent<GamePlay> ();
		Sprite ("topBar", root, 0, 0.9f);
		Sprite ("botbar", root, 0, -0.85f);
		Label ("lblMin", root, -0.15f, 0.9f);
		Label ("lblSec", root, 0.05f, 0.9f);
		Label ("lblCoin", root, -1.3f, 0.9f);
		Label ("lblLevelHero", root, 1.1f, 0.9f);
		Sprite ("health_bar_hero", root, -0.8f, 0.9f, "health_bar_hero");
		Sprite ("logo", root, 0, 1.5f, "logo");
		Button ("btnPause", root, 1.5f, 0.9f, game, "OnCLickPause");
		for (int i = 1; i <= 4; i++) {
			// For i = 1..4 the slots sit at x -1.4, -1.05, -0.7 and -0.35. The five stars spread
			// 0.06 apart around each slot (offsets -0.12 to 0.12).
			float x = -1.75f + 0.35f * i;
			Button ("btnNv" + i, root, x, -0.85f, game, "OnClickNv" + i);
			Label ("lblNv" + i, root, x, -0.95f);
			// The fill starts at 0, so each progress sprite begins empty.
			Sprite ("progressNv" + i, root, x, -0.85f).GetComponent<UISprite> ().fillAmount = 0;
			Sprite ("bg_dark" + i, root, x, -0.85f, "bg_dark" + i);
			for (int k = 1; k <= 5; k++)
				Sprite ("star" + i + "_" + k, root, x + 0.06f * (k - 3), -0.72f);
		}
		for (int i = 1; i <= 3; i++) {
			// The skill slots sit at x 0.6, 0.95 and 1.3. Their bg_dark names continue at 5..7,
			// after the four soldier slots.
			float x = 0.25f + 0.35f * i;
			Button ("btnSkill" + i, root, x, -0.85f, game, "OnClickSkill" + i);
			Sprite ("progressSkill" + i, root, x, -0.85f).GetComponent<UISprite> ().fillAmount = 0;
			Sprite ("bg_dark" + (i + 4), root, x, -0.85f, "bg_dark" + (i + 4));
		}

		// The battlefield goes under "scroll". Its child is tagged "bg" because that is the tag
		// the soldiers search for when they parent their blood and death effects.
		GameObject scroll = Make ("scroll", null, 0, 0, "scroll");
		scroll.AddComponent<UIPanel> ();
		scroll.AddComponent<UIScrollView> ();
		scroll.AddComponent<FixScreen> ();
		GameObject field = Make ("Bg", scroll, 0, 0, "bg");
		Sprite ("bg1", field, 0, 0);
		// 3.33 units is one 800-pixel screen width (800 / 240), so bg2 sits right after bg1.
		Sprite ("bg2", field, 3.33f, 0);
		Sprite ("tower_hero", field, -1.5f, -0.25f, "tower_hero").AddComponent<Collider2D> ();
		Sprite ("tower_enemy", field, 3f, -0.25f, "tower_enemy").AddComponent<Collider2D> ();

		// The effects are made with Sprite so that they carry a UISprite; a soldier's Die sets the
		// depth on that component.
		foreach (string effect in new string[] { "blood_action", "die_effect", "hero_die", "thunder_effect2", "bang", "loseEff" })
			Engine.Prefab (Sprite (effect, null, 0, 0));
		// Bullets use the tags "sword_enemy2" and "sword_enemy4", which the soldiers treat as
		// always hitting, without checking that the shooter's damage is above zero.
		GameObject bullet1 = Shot<Bull1> ("bullet1", "sword_enemy2");
		GameObject bullet2 = Shot<Bull2> ("bullet2", "sword_enemy4");
		// Facing 1 keeps the hero and the enemies as built. Facing -1 mirrors the soldiers on x,
		// which matches their walking right.
		Unit<Hero_Controller> ("hero", "hero", "sword_hero", 1);
		Unit<Enemy1_Controller> ("enemy1", "enemy", "sword_enemy1", 1);
		// Enemy2 and enemy4 get no sword. Their bullet field is set after Unit returns, because no
		// object is named "bullet", so Wire cannot fill it.
		Unit<Enemy2_Controller> ("enemy2", "enemy", null, 1).GetComponent<Enemy2_Controller> ().bullet = bullet1;
		Unit<Enemy3_Controller> ("enemy3", "enemy", "sword_enemy3", 1);
		Unit<Enemy4_Controller> ("enemy4", "enemy", null, 1).GetComponent<Enemy4_Controller> ().bullet = bullet2;
		Unit<Boss_Controller> ("boss", "enemy", "sword_boss", 1);
		Unit<Soldier1_Controller> ("soldier1", "soldier", "sword_sol1", -1);
		Unit<Soldier2_Controller> ("soldier2", "soldier", "sword_sol2", -1);
		Unit<Soldier3_Controller> ("soldier3", "soldier", "sword_sol3", -1);
		Unit<Soldier4_Controller> ("soldier4", "soldier", "sword_sol4", -1);
		// The collider radius is the skill's reach. Only the fire skill gets FireEffect.
		Skill ("fireSkill", "fire", 0.5f).AddComponent<FireEffect> ();
		Skill ("iceSkill", "ice", 1.3f);
		Skill ("thunderSkill", "lighting", 0.9f);
		// The upgrade panel is built before Wire(game) so that GamePlay's fields can find the
		// objects it makes.
		BuildUpgrade ();
		Wire (game);
	}

	/// <summary>The upgrade panel that pause opens, a prefab.</summary>
	static void BuildUpgrade ()
	{
		GameObject panel = Make ("bgUpgrade", null, 0, 0);
		panel.AddComponent<AudioSource> ();
		Upgrade upgrade = panel.AddComponent<Upgrade> ();
		for (int i = 1; i <= 5; i++)
			Sprite ("star" + i, panel, -0.4f + 0.1f * i, 0.5f);
		string[] labels = { "lbl_Current_Dame", "lbl_Current_Health", "lbl_Current_Cost", "lbl_Next_Dame", "lbl_Next_Health", "lbl_Next_Cost" };
		for (int i = 0; i < labels.Length; i++)
			Label (labels [i], panel, i < 3 ? 0 : 0.5f, 0.3f - 0.15f * (i % 3));
		for (int i = 5; i <= 8; i++)
			Label ("label" + i, panel, 0.35f, 0.45f - 0.15f * (i - 5));
		Label ("lbl_Monney", panel, -0.2f, 0.75f);
		Label ("lbl_Monney_Up", panel, 0.3f, -0.2f);
		Sprite ("img_Sol", panel, -0.3f, 0.2f).GetComponent<UISprite> ().spriteName = "it1";
		Sprite ("effect", panel, -0.3f, 0.2f);
		for (int i = 1; i <= 4; i++)
			Button ("btn_Sol" + i, panel, -0.9f, 0.6f - 0.25f * i, upgrade, "OnClickSol" + i);
		Button ("btn_Upgrade", panel, 0.3f, -0.35f, upgrade, "OnClickUpgrade");
		Button ("btn_Resume", panel, 0.9f, 0.3f, upgrade, "OnClickResume");
		Button ("btn_Home", panel, 0.9f, 0, upgrade, "OnClickHome");
		Button ("btn_Replay", panel, 0.9f, -0.3f, upgrade, "OnClickReplay");
		Wire (upgrade);
		Engine.Prefab (panel);
	}

	/// <summary>
	/// A unit prefab, facing left at scale 1: a body collider, the tint sprite, a sword collider
	/// 0.25 ahead tagged as the other side reads it, and the health bar, Blood_Progress. Its y is
	/// in pixels, as the game spawns it at y / 240.
	/// </summary>
	static GameObject Unit<T> (string name, string tag, string sword, float facing) where T : MonoBehaviour, new()
	{
		GameObject unit = Make (name, null, 0, -60, tag);
		unit.AddComponent<Collider2D> ();
		unit.AddComponent<AudioSource> ();
		unit.AddComponent<Animator> ();
		Sprite ("Sprite", unit, 0, -60);
		if (sword != null)
			Sprite ("Sword", unit, -0.25f, -60, sword).AddComponent<Collider2D> ().radius = 0.15f;
		GameObject bar = Sprite ("Blood_Progress", unit, 0, -59.7f);
		// The scale is set after the children exist, so the mirror flips the sword and the bar
		// along with the body.
		unit.transform.localScale = new Vector3 (facing, 1, 1);
		T script = unit.AddComponent<T> ();
		// T must declare a public field named blood_bar; otherwise GetField returns null and this
		// call throws. It is set by hand because no object carries that name.
		typeof(T).GetField ("blood_bar").SetValue (script, bar);
		Wire (script);
		return Engine.Prefab (unit);
	}

	static GameObject Shot<T> (string name, string tag) where T : MonoBehaviour, new()
	{
		GameObject shot = Sprite (name, null, 0, 0, tag);
		// A small 0.05 radius, so a shot touches only what it reaches.
		shot.AddComponent<Collider2D> ().radius = 0.05f;
		Wire (shot.AddComponent<T> ());
		return Engine.Prefab (shot);
	}

	static GameObject Skill (string name, string tag, float radius)
	{
		GameObject skill = Sprite (name, null, 0, 0, tag);
		skill.AddComponent<Collider2D> ().radius = radius;
		return Engine.Prefab (skill);
	}

	static GameObject Make (string name, GameObject parent, float x, float y, string tag = "Untagged")
	{
		GameObject go = new GameObject (name);
		go.tag = tag;
		if (parent != null)
			go.transform.parent = parent.transform;
		// The position is set after parenting and is a world position, so it does not depend on
		// where the parent sits.
		go.transform.position = new Vector3 (x, y, 0);
		// A repeated name overwrites the earlier entry: the last object made wins.
		named [name] = go;
		return go;
	}

	static GameObject Sprite (string name, GameObject parent, float x, float y, string tag = "Untagged")
	{
		GameObject go = Make (name, parent, x, y, tag);
		// The sprite name defaults to the object name, and Button and Toggle inherit this; img_Sol
		// replaces its own afterward.
		go.AddComponent<UISprite> ().spriteName = name;
		return go;
	}

	static GameObject Label (string name, GameObject parent, float x, float y)
	{
		// Labels always get the default tag.
		GameObject go = Make (name, parent, x, y);
		go.AddComponent<UILabel> ();
		return go;
	}

	static GameObject Button (string name, GameObject parent, float x, float y, MonoBehaviour target, string method)
	{
		GameObject go = Sprite (name, parent, x, y);
		// Clicking the object runs the named method on target through this onClick list.
		go.AddComponent<UIButton> ().onClick.Add (new EventDelegate (target, method));
		return go;
	}

	static GameObject Toggle (string name, GameObject parent, float x, float y, MonoBehaviour target, string method)
	{
		GameObject go = Sprite (name, parent, x, y);
		go.AddComponent<UIToggle> ().onChange.Add (new EventDelegate (target, method));
		return go;
	}

	/// <summary>
	/// Fills the script's public fields: an object made under the field's name, the script's own
	/// Animator, and a blank sound named as the field.
	/// </summary>
	static void Wire (MonoBehaviour script)
	{
		// GetFields() returns only public fields, static ones included. A GameObject field is
		// filled only if it is still null and its name is in the table. Every Animator field gets
		// this object's Animator, which is null where none was added. Every AudioClip field gets a
		// new blank clip named after the field, such as "attackSound".
		foreach (FieldInfo f in script.GetType ().GetFields ()) {
			if (f.FieldType == typeof(GameObject) && named.ContainsKey (f.Name) && f.GetValue (script) == null)
				f.SetValue (script, named [f.Name]);
			else if (f.FieldType == typeof(Animator))
				f.SetValue (script, script.GetComponent<Animator> ());
			else if (f.FieldType == typeof(AudioClip))
				f.SetValue (script, new AudioClip { name = f.Name });
		}
	}
}
