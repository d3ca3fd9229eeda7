/*
 * Runs one battle scene. At Start it reads the stage and hero levels from PlayerPrefs to pick the
 * background, coin income and enemy spawn schedule, spawns the hero, and starts once-per-second
 * timers for the match clock, income and skill cooldown. Enemies come from repeating invokes set
 * up by a per-level coroutine, and soldiers are bought through the OnClickNv buttons and appear
 * one second later. Every frame Update recomputes labels, button availability and upgrade stars
 * from the coin total, PlayerPrefs and progress-bar fill amounts, which double as cooldown flags.
 * When the clock reaches zero the match is lost and the "Level" scene is loaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Expects a camera component (used by DetectTouch) and an audio source (used by CheckSound and the
/// click sounds) on the same GameObject; the public GameObject fields are scene objects or prefabs
/// assigned in the Inspector.
/// </summary>
public class GamePlay : MonoBehaviour
{	public GameObject Bg;
	public GameObject topBar;
	public GameObject botbar;
	public GameObject lblMin;
	public GameObject lblSec;
	public GameObject lblCoin;
	public GameObject lblNv1;
	public GameObject lblNv2;
	public GameObject lblNv3;
	public GameObject lblNv4;
	public GameObject lblLevelHero;
	
	/// <summary>
	/// bgDark1 to bgDark4 darken the four soldier buttons while their cost can't be paid (see
	/// checkCoin); bgDark5 to bgDark7 cover the three skill buttons during the shared cooldown and
	/// for skills the hero level has not unlocked.
	/// </summary>
	private GameObject bgDark1;
	private GameObject bgDark2;
	private GameObject bgDark3;
	private GameObject bgDark4;
	private GameObject bgDark5;
	private GameObject bgDark6;
	private GameObject bgDark7;
	
	public GameObject btnNv1;
	public GameObject btnNv2;
	public GameObject btnNv3;
	public GameObject btnNv4;
	public GameObject btnPause;
	public GameObject btnSkill1;
	public GameObject btnSkill2;
	public GameObject btnSkill3;
	
	/// <summary>
	/// Each UISprite.fillAmount here is both display and state: 1 means that purchase or skill is
	/// cooling down, 0 means ready, and checkCoin and checkSkill enable the buttons from it.
	/// </summary>
	public GameObject progressNv1;
	public GameObject progressNv2;
	public GameObject progressNv3;
	public GameObject progressNv4;
	public GameObject progressSkill1;
	public GameObject progressSkill2;
	public GameObject progressSkill3;
	
	public GameObject fireSkill;
	public GameObject iceSkill;
	public GameObject thunderSkill;
	
	/// <summary>
	/// Prefabs cloned by AddHero, AddEnemy1 to AddEnemy4, AddBoss and AddSol1 to AddSol4; each
	/// clone is parented under Bg and then given the prefab's localScale.
	/// </summary>
	public GameObject hero;
	public GameObject enemy1;
	public GameObject enemy2;
	public GameObject enemy3;
	public GameObject enemy4;
	public GameObject boss;
	public GameObject soldier1;
	public GameObject soldier2;
	public GameObject soldier3;
	public GameObject soldier4;
	
	/// <summary>
	/// Five star sprites per soldier type; CheckStarSol shows as many of them as the stored
	/// level_sol value for that type.
	/// </summary>
	public GameObject star1_1;
	public GameObject star1_2;
	public GameObject star1_3;
	public GameObject star1_4;
	public GameObject star1_5;
	public GameObject star2_1;
	public GameObject star2_2;
	public GameObject star2_3;
	public GameObject star2_4;
	public GameObject star2_5;
	public GameObject star3_1;
	public GameObject star3_2;
	public GameObject star3_3;
	public GameObject star3_4;
	public GameObject star3_5;		
	public GameObject star4_1;
	public GameObject star4_2;
	public GameObject star4_3;
	public GameObject star4_4;
	public GameObject star4_5;
	
	public GameObject bgUpgrade;
	public GameObject loseEff;
	
	/// <summary>
	/// Public static so other code can reach them without a reference to this component; Start
	/// replaces both with new lists on every scene load. listOfHero holds the hero, the hero tower
	/// and bought soldiers, listOfEnemy the enemy tower, spawned enemies and the boss, and nothing
	/// in this class removes entries.
	/// </summary>
	public static List<GameObject> listOfEnemy;
	public static List<GameObject> listOfHero;
	
	/// <summary>
	/// Each flag is set while its skill's two-second animation runs so that skill can't fire again;
	/// keepMoving clears all three together. Start resets them because static values survive scene
	/// loads.
	/// </summary>
	public static bool skill_enable1 = false;
	public static bool skill_enable2 = false;
	public static bool skill_enable3 = false;
	/// <summary>
	/// Set by Pause. While true, Update no longer forces Time.timeScale back to 1 and the soldier
	/// and skill handlers ignore clicks.
	/// </summary>
	public static bool pause = false;
	/// <summary>
	/// While true, Update cancels every invoke on this component each frame, which stops the clock,
	/// income, enemy spawns and skill countdown.
	/// </summary>
	public static bool win = false;

	/// <summary>
	/// Match clock in seconds, set to 600 in Start and lowered by TimeCountDown; min and sec are
	/// its split for the two labels.
	/// </summary>
	public static int timeOut ;
	public static int min;
	public static int sec;
	
	/// <summary>
	/// coin is the wallet, loaded from and saved back to the PlayerPrefs key "coin"; coinPlus is
	/// the income added each second, chosen by stage in CoinPlus.
	/// </summary>
	public static int coin;
	public static int coinPlus;
	
	/// <summary>
	/// Seconds left on the cooldown shared by all three skills; no skill can fire unless it is 0.
	/// </summary>
	private int timeSkill;
	
	private float posTowerHero;
	private float posTowerEnemy;
	
	/// <summary>
	/// Sprite atlases for bg1 and bg2; CheckBG picks one of the three by stage.
	/// </summary>
	public UIAtlas at1;
	public UIAtlas at2;
	public UIAtlas at3;
	
	public GameObject bg1;
	public GameObject bg2;
	
	public AudioClip skillSound;
	public AudioClip btnClick;
	
	public void ExitGame( )
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
		jo.Call("showDialogGame"); 
	}
	
	/// <summary>
	/// Calls showFullAdsNormal on the Android activity that hosts the Unity player, reached through
	/// the UnityPlayer class's static currentActivity field. Start wraps the call in a try, so a
	/// failure here can't escape Start.
	/// </summary>
	public void ShowAdmobFull()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("showFullAdsNormal");
	}

	/// <summary>
	/// Order matters: listOfHero must exist before AddHero adds to it, the enemy tower must be in
	/// listOfEnemy before spawning starts, and the bgDark objects must be found by tag before any
	/// of them is deactivated.
	/// </summary>
	void Start ()
	{
		//Background
		CheckBG();
		
		//Resolution Scale
		gameObject.transform.localScale = new Vector3(PlayerPrefs.GetFloat("scaleX"), PlayerPrefs.GetFloat("scaleY"), 0);
		
		//Timer
		timeOut = 600;
		
		//Money
		coin = PlayerPrefs.GetInt("coin");
		CoinPlus();
		
		//Skill Timer
		timeSkill = 0;
		
		// Both timers first fire after one second and then every second of scaled time, so they
		// halt while Time.timeScale is 0 during a pause.
		InvokeRepeating("TimeCountDown", 1.0f, 1.0f); // decrease 1 after 1.0f time
		InvokeRepeating("coinUp", 1.0f, 1.0f);
		
		//Character
		listOfHero = new List<GameObject>();
		// The hero is added before its tower, so listOfHero starts as [hero, tower].
		AddHero();
		listOfHero.Add(GameObject.FindGameObjectWithTag("tower_hero"));
		
		listOfEnemy = new List<GameObject>();
		// The enemy tower goes in first, so it counts toward the 15-entry check in AddEnemy1 to
		// AddEnemy4.
		listOfEnemy.Add(GameObject.FindGameObjectWithTag("tower_enemy"));
		AutoInsEnemy();
		
		// Skill dark
		bgDark1 = GameObject.FindGameObjectWithTag("bg_dark1");
		// FindGameObjectWithTag only finds active objects, so all seven overlays are looked up
		// here while still active, and the references are kept for later toggling.
		bgDark2 = GameObject.FindGameObjectWithTag("bg_dark2");
		bgDark3 = GameObject.FindGameObjectWithTag("bg_dark3");
		bgDark4 = GameObject.FindGameObjectWithTag("bg_dark4");
		bgDark5 = GameObject.FindGameObjectWithTag("bg_dark5");
		bgDark6 = GameObject.FindGameObjectWithTag("bg_dark6");
		bgDark7 = GameObject.FindGameObjectWithTag("bg_dark7");
		// The first skill overlay is cleared at once; the second clears from hero_level 5 and the
		// third from 10, the same thresholds OnClickSkill2 and OnClickSkill3 check.
		bgDark5.SetActive(false);
		if(PlayerPrefs.GetInt("hero_level") >= 5)
		{
			bgDark6.SetActive(false);
		}
		if(PlayerPrefs.GetInt("hero_level") >= 10)
		{
			bgDark7.SetActive(false);
		}
		
		// Starts with no delay. While timeSkill is 0, each tick runs the reset branch, which
		// reapplies the overlays by hero level every second.
		InvokeRepeating("timeSkillCountDown", 0.0f, 1.0f);
		
		//Disable skill
		skill_enable1 = false;
		// Static flags keep their values across scene loads, so those left by an earlier match are
		// cleared here.
		skill_enable2 = false;
		skill_enable3 = false;
		pause = false;
		win = false;
		
		//Check playerPrefs
		CheckInfo();
		
		// Runs after CheckInfo has written default stats, costs and star levels for any keys that
		// were missing.
		CheckSound();
		
		// Any exception from the Android call is caught and dropped; it is the last step of Start,
		// so nothing after it depends on the call.
		try
		{
			ShowAdmobFull();
		}
		catch(System.Exception)
		{
		}
	}
	
	/// <summary>
	/// Picks the background by stage: level 5 or lower (including a missing key, read as 0) uses
	/// map1, 6 to 10 uses map2, above 10 uses map3. For example, level 7 gives map2_1 and map2_2
	/// from at2.
	/// </summary>
	void CheckBG()
	{
		if(PlayerPrefs.GetInt("level") <= 5)
		{
			bg1.GetComponent<UISprite>().atlas = at1;
			bg1.GetComponent<UISprite>().spriteName = "map1_1";
			bg2.GetComponent<UISprite>().atlas = at1;
			bg2.GetComponent<UISprite>().spriteName = "map1_2";
		}
		else if(PlayerPrefs.GetInt("level") > 5 && PlayerPrefs.GetInt("level") <= 10)
		{
			bg1.GetComponent<UISprite>().atlas = at2;
			bg1.GetComponent<UISprite>().spriteName = "map2_1";
			bg2.GetComponent<UISprite>().atlas = at2;
			bg2.GetComponent<UISprite>().spriteName = "map2_2";
		}
		else if(PlayerPrefs.GetInt("level") > 10)
		{
			bg1.GetComponent<UISprite>().atlas = at3;
			bg1.GetComponent<UISprite>().spriteName = "map3_1";
			bg2.GetComponent<UISprite>().atlas = at3;
			bg2.GetComponent<UISprite>().spriteName = "map3_2";
		}
	}
	
	/// <summary>
	/// Only a stored sound value of exactly 1 unmutes; a missing key reads as 0 and leaves the
	/// audio muted.
	/// </summary>
	void CheckSound()
	{
		if(PlayerPrefs.GetInt("sound") == 1)
		{
			gameObject.audio.mute = false;
		}
		else
		{
			gameObject.audio.mute = true;
		}
	}
	
	/// <summary>
	/// Sets income to 9 + 2 × level for stages 1 to 15, so level 3 gives 15 coins a second and
	/// level 15 gives 39. For any other level, coinPlus is not assigned and keeps its earlier
	/// static value.
	/// </summary>
	void CoinPlus()
	{
		for(int i = 1; i<=15; i++)
		{
			if( i == PlayerPrefs.GetInt("level") )
			{
				coinPlus = 9 + i*2;
			}
		}
	}
	
	/// <summary>
	/// Spawns 0.33333334 to the right of the tower tagged tower_hero, at the prefab's own y
	/// multiplied by 0.0041666…, z 0. Assigning a parent keeps world scale, so the prefab's
	/// localScale is copied back afterwards.
	/// </summary>
	void AddHero()
	{
		GameObject h = Instantiate(hero, new Vector3(GameObject.FindGameObjectWithTag("tower_hero").transform.position.x+0.33333334f, hero.transform.position.y*0.00416666666666666f, 0), hero.transform.rotation)as GameObject;	
		h.transform.parent = Bg.transform;
		h.transform.localScale = hero.transform.localScale;
		listOfHero.Add(h);
	}
	
	/// <summary>
	/// Waits one second of scaled time, spawns the soldier 0.4166667 left of the hero tower and
	/// adds it to listOfHero. Setting the fill back to 0 ends the cooldown OnClickNv1 started, so
	/// checkCoin can enable the button again.
	/// </summary>
	IEnumerator AddSol1()
	{
		yield return new WaitForSeconds(1);
		GameObject sol = Instantiate(soldier1, new Vector3(GameObject.FindGameObjectWithTag("tower_hero").transform.position.x-0.4166667f, soldier1.transform.position.y*0.00416666666666666f, 0), soldier1.transform.rotation)as GameObject;	
		sol.transform.parent = Bg.transform;
		sol.transform.localScale = soldier1.transform.localScale;
		listOfHero.Add(sol);
		progressNv1.GetComponent<UISprite>().fillAmount = 0;
	}
	
	/// <summary>
	/// Same as AddSol1, using soldier2 and progressNv2; AddSol3 and AddSol4 follow the same pattern
	/// for their types.
	/// </summary>
	IEnumerator AddSol2()
	{
		yield return new WaitForSeconds(1);
		GameObject sol = Instantiate(soldier2, new Vector3(GameObject.FindGameObjectWithTag("tower_hero").transform.position.x-0.4166667f, soldier2.transform.position.y*0.00416666666666666f, 0), soldier2.transform.rotation)as GameObject;	
		sol.transform.parent = Bg.transform;
		sol.transform.localScale = soldier2.transform.localScale;
		listOfHero.Add(sol);
		progressNv2.GetComponent<UISprite>().fillAmount = 0;
	}
	
	IEnumerator AddSol3()
	{
		yield return new WaitForSeconds(1);
		GameObject sol = Instantiate(soldier3, new Vector3(GameObject.FindGameObjectWithTag("tower_hero").transform.position.x-0.4166667f, soldier3.transform.position.y*0.00416666666666666f, 0), soldier3.transform.rotation)as GameObject;	
		sol.transform.parent = Bg.transform;
		sol.transform.localScale = soldier3.transform.localScale;
		listOfHero.Add(sol);
		progressNv3.GetComponent<UISprite>().fillAmount = 0;
	}
	
	IEnumerator AddSol4()
	{
		yield return new WaitForSeconds(1);
		GameObject sol = Instantiate(soldier4, new Vector3(GameObject.FindGameObjectWithTag("tower_hero").transform.position.x-0.4166667f, soldier4.transform.position.y*0.00416666666666666f, 0), soldier4.transform.rotation)as GameObject;	
		sol.transform.parent = Bg.transform;
		sol.transform.localScale = soldier4.transform.localScale;
		listOfHero.Add(sol);
		progressNv4.GetComponent<UISprite>().fillAmount = 0;
	}
	
	/// <summary>
	/// Spawns 0.4166667 right of the enemy tower like the regular enemies, but without the 15-entry
	/// check.
	/// </summary>
	void AddBoss()
	{
		GameObject b = Instantiate(boss, new Vector3(GameObject.FindGameObjectWithTag("tower_enemy").transform.position.x+0.4166667f, boss.transform.position.y*0.00416666666666666f, 0), boss.transform.rotation)as GameObject;	
		b.transform.parent = Bg.transform;
		b.transform.localScale = boss.transform.localScale;
		listOfEnemy.Add(b);
	}
	
	/// <summary>
	/// Spawns only while listOfEnemy has 15 entries or fewer, so the list can reach 16 entries: the
	/// tower plus 15 enemies. AddEnemy2 to AddEnemy4 apply the same check.
	/// </summary>
	void AddEnemy1()
	{
		if(listOfEnemy.Count <= 15)
		{
			GameObject e1 = Instantiate(enemy1, new Vector3(GameObject.FindGameObjectWithTag("tower_enemy").transform.position.x+0.4166667f, enemy1.transform.position.y*0.00416666666666666f, 0), enemy1.transform.rotation)as GameObject;	
			e1.transform.parent = Bg.transform;
			e1.transform.localScale = enemy1.transform.localScale;
			listOfEnemy.Add(e1);
		}	
	}
	
	void AddEnemy2()
	{
		if(listOfEnemy.Count <= 15)
		{
			GameObject e2 = Instantiate(enemy2, new Vector3(GameObject.FindGameObjectWithTag("tower_enemy").transform.position.x+0.4166667f, enemy2.transform.position.y*0.00416666666666666f, 0), enemy2.transform.rotation)as GameObject;	
			e2.transform.parent = Bg.transform;
			e2.transform.localScale = enemy2.transform.localScale;
			listOfEnemy.Add(e2);
		}	
	}
	
	void AddEnemy3()
	{
		if(listOfEnemy.Count <= 15)
		{
			GameObject e3 = Instantiate(enemy3, new Vector3(GameObject.FindGameObjectWithTag("tower_enemy").transform.position.x+0.4166667f, enemy3.transform.position.y*0.00416666666666666f, 0), enemy3.transform.rotation)as GameObject;	
			e3.transform.parent = Bg.transform;
			e3.transform.localScale = enemy3.transform.localScale;
			listOfEnemy.Add(e3);
		}	
	}
	
	void AddEnemy4()
	{
		if(listOfEnemy.Count <= 15)
		{
			GameObject e4 = Instantiate(enemy4, new Vector3(GameObject.FindGameObjectWithTag("tower_enemy").transform.position.x+0.4166667f, enemy4.transform.position.y*0.00416666666666666f, 0), enemy4.transform.rotation)as GameObject;	
			e4.transform.parent = Bg.transform;
			e4.transform.localScale = enemy4.transform.localScale;
			listOfEnemy.Add(e4);
		}	
	}
	
	/// <summary>
	/// Each enemy type gets two independent InvokeRepeating schedules on the same method, so their
	/// spawns interleave. For level 1, AddEnemy1 fires at 0, 40, 80 s and also at 30, 60, 90 s;
	/// AddEnemy4 has a single schedule, and the boss appears once after the wait.
	/// </summary>
	IEnumerator InsEnemy1()
	{
		InvokeRepeating("AddEnemy1", 0.0f, 40.0f);
		InvokeRepeating("AddEnemy1", 30.0f, 30.0f);
		
		InvokeRepeating("AddEnemy2", 52.0f, 40.0f);
		InvokeRepeating("AddEnemy2", 85.0f, 30.0f);
		InvokeRepeating("AddEnemy3", 152.0f, 40.0f);
		InvokeRepeating("AddEnemy3", 202.0f, 30.0f);
		InvokeRepeating("AddEnemy4", 212.0f, 40.0f);

		// This wait runs in scaled time, so a pause also delays the boss.
		yield return new WaitForSeconds(220.0f);
		AddBoss();
	}
	
	/// <summary>
	/// Same timetable as InsEnemy1, with both periods one second shorter (39 and 29) and the boss
	/// 10 s earlier.
	/// </summary>
	IEnumerator InsEnemy2()
	{
		InvokeRepeating("AddEnemy1", 0.0f, 39.0f);
		InvokeRepeating("AddEnemy1", 30.0f, 29.0f);
		
		InvokeRepeating("AddEnemy2", 52.0f, 39.0f);
		InvokeRepeating("AddEnemy2", 85.0f, 29.0f);
		InvokeRepeating("AddEnemy3", 152.0f, 39.0f);
		InvokeRepeating("AddEnemy3", 202.0f, 29.0f);
		InvokeRepeating("AddEnemy4", 212.0f, 39.0f);
		
		yield return new WaitForSeconds(210.0f);
		AddBoss();
	}
	
	/// <summary>
	/// InsEnemy3 to InsEnemy14 keep the pattern: for level N the periods are 41 − N and 31 − N
	/// seconds, and the boss comes after 230 − 10N seconds. Level 3 therefore uses 38, 28 and 200.
	/// </summary>
	IEnumerator InsEnemy3()
	{
		InvokeRepeating("AddEnemy1", 0.0f, 38.0f);
		InvokeRepeating("AddEnemy1", 30.0f, 28.0f);
		
		InvokeRepeating("AddEnemy2", 52.0f, 38.0f);
		InvokeRepeating("AddEnemy2", 85.0f, 28.0f);
		InvokeRepeating("AddEnemy3", 152.0f, 38.0f);
		InvokeRepeating("AddEnemy3", 202.0f, 28.0f);
		InvokeRepeating("AddEnemy4", 212.0f, 38.0f);
		
		yield return new WaitForSeconds(200.0f);
		AddBoss();
	}
	
	IEnumerator InsEnemy4()
	{
		InvokeRepeating("AddEnemy1", 0.0f, 37.0f);
		InvokeRepeating("AddEnemy1", 30.0f, 27.0f);
		
		InvokeRepeating("AddEnemy2", 52.0f, 37.0f);
		InvokeRepeating("AddEnemy2", 85.0f, 27.0f);
		InvokeRepeating("AddEnemy3", 152.0f, 37.0f);
		InvokeRepeating("AddEnemy3", 202.0f, 27.0f);
		InvokeRepeating("AddEnemy4", 212.0f, 37.0f);
		yield return new WaitForSeconds(190.0f);
		AddBoss();
	}
	
	IEnumerator InsEnemy5()
	{
		InvokeRepeating("AddEnemy1", 0.0f, 36.0f);
		InvokeRepeating("AddEnemy1", 30.0f, 26.0f);
		
		InvokeRepeating("AddEnemy2", 52.0f, 36.0f);
		InvokeRepeating("AddEnemy2", 85.0f, 26.0f);
		InvokeRepeating("AddEnemy3", 152.0f, 36.0f);
		InvokeRepeating("AddEnemy3", 202.0f, 26.0f);
		InvokeRepeating("AddEnemy4", 212.0f, 36.0f);
		yield return new WaitForSeconds(180.0f);
		AddBoss();
	}
	
	IEnumerator InsEnemy6()
	{
		InvokeRepeating("AddEnemy1", 0.0f, 35.0f);
		InvokeRepeating("AddEnemy1", 30.0f, 25.0f);
		
		InvokeRepeating("AddEnemy2", 52.0f, 35.0f);
		InvokeRepeating("AddEnemy2", 85.0f, 25.0f);
		InvokeRepeating("AddEnemy3", 152.0f, 35.0f);
		InvokeRepeating("AddEnemy3", 202.0f, 25.0f);
		InvokeRepeating("AddEnemy4", 212.0f, 35.0f);
		yield return new WaitForSeconds(170.0f);
		AddBoss();
	}
	
	IEnumerator InsEnemy7()
	{
		InvokeRepeating("AddEnemy1", 0.0f, 34.0f);
		InvokeRepeating("AddEnemy1", 30.0f, 24.0f);
		
		InvokeRepeating("AddEnemy2", 52.0f, 34.0f);
		InvokeRepeating("AddEnemy2", 85.0f, 24.0f);
		InvokeRepeating("AddEnemy3", 152.0f, 34.0f);
		InvokeRepeating("AddEnemy3", 202.0f, 24.0f);
		InvokeRepeating("AddEnemy4", 212.0f, 34.0f);
		yield return new WaitForSeconds(160.0f);
		AddBoss();
	}
	
	/// <summary>
	/// From this level on, the boss (150 s here) arrives before AddEnemy3 and AddEnemy4 first fire
	/// at 152 and 212 s.
	/// </summary>
	IEnumerator InsEnemy8()
	{
		InvokeRepeating("AddEnemy1", 0.0f, 33.0f);
		InvokeRepeating("AddEnemy1", 30.0f, 23.0f);
		
		InvokeRepeating("AddEnemy2", 52.0f, 33.0f);
		InvokeRepeating("AddEnemy2", 85.0f, 23.0f);
		InvokeRepeating("AddEnemy3", 152.0f, 33.0f);
		InvokeRepeating("AddEnemy3", 202.0f, 23.0f);
		InvokeRepeating("AddEnemy4", 212.0f, 33.0f);
		yield return new WaitForSeconds(150.0f);
		AddBoss();
	}
	
	IEnumerator InsEnemy9()
	{
		InvokeRepeating("AddEnemy1", 0.0f, 32.0f);
		InvokeRepeating("AddEnemy1", 30.0f, 22.0f);
		
		InvokeRepeating("AddEnemy2", 52.0f, 32.0f);
		InvokeRepeating("AddEnemy2", 85.0f, 22.0f);
		InvokeRepeating("AddEnemy3", 152.0f, 32.0f);
		InvokeRepeating("AddEnemy3", 202.0f, 22.0f);
		InvokeRepeating("AddEnemy4", 212.0f, 32.0f);
		yield return new WaitForSeconds(140.0f);
		AddBoss();
	}
	
	IEnumerator InsEnemy10()
	{
		InvokeRepeating("AddEnemy1", 0.0f, 31.0f);
		InvokeRepeating("AddEnemy1", 30.0f, 21.0f);
		
		InvokeRepeating("AddEnemy2", 52.0f, 31.0f);
		InvokeRepeating("AddEnemy2", 85.0f, 21.0f);
		InvokeRepeating("AddEnemy3", 152.0f, 31.0f);
		InvokeRepeating("AddEnemy3", 202.0f, 21.0f);
		InvokeRepeating("AddEnemy4", 212.0f, 31.0f);
		yield return new WaitForSeconds(130.0f);
		AddBoss();
	}
	
	IEnumerator InsEnemy11()
	{
		InvokeRepeating("AddEnemy1", 0.0f, 30.0f);
		InvokeRepeating("AddEnemy1", 30.0f, 20.0f);
		
		InvokeRepeating("AddEnemy2", 52.0f, 30.0f);
		InvokeRepeating("AddEnemy2", 85.0f, 20.0f);
		InvokeRepeating("AddEnemy3", 152.0f, 30.0f);
		InvokeRepeating("AddEnemy3", 202.0f, 20.0f);
		InvokeRepeating("AddEnemy4", 212.0f, 30.0f);
		yield return new WaitForSeconds(120.0f);
		AddBoss();
	}
	
	IEnumerator InsEnemy12()
	{
		InvokeRepeating("AddEnemy1", 0.0f, 29.0f);
		InvokeRepeating("AddEnemy1", 30.0f, 19.0f);
		
		InvokeRepeating("AddEnemy2", 52.0f, 29.0f);
		InvokeRepeating("AddEnemy2", 85.0f, 19.0f);
		InvokeRepeating("AddEnemy3", 152.0f, 29.0f);
		InvokeRepeating("AddEnemy3", 202.0f, 19.0f);
		InvokeRepeating("AddEnemy4", 212.0f, 29.0f);
		yield return new WaitForSeconds(110.0f);
		AddBoss();
	}
	
	IEnumerator InsEnemy13()
	{
		InvokeRepeating("AddEnemy1", 0.0f, 28.0f);
		InvokeRepeating("AddEnemy1", 30.0f, 18.0f);
		
		InvokeRepeating("AddEnemy2", 52.0f, 28.0f);
		InvokeRepeating("AddEnemy2", 85.0f, 18.0f);
		InvokeRepeating("AddEnemy3", 152.0f, 28.0f);
		InvokeRepeating("AddEnemy3", 202.0f, 18.0f);
		InvokeRepeating("AddEnemy4", 212.0f, 28.0f);
		yield return new WaitForSeconds(100.0f);
		AddBoss();
	}
	
	IEnumerator InsEnemy14()
	{
		InvokeRepeating("AddEnemy1", 0.0f, 27.0f);
		InvokeRepeating("AddEnemy1", 30.0f, 17.0f);
		
		InvokeRepeating("AddEnemy2", 52.0f, 27.0f);
		InvokeRepeating("AddEnemy2", 85.0f, 17.0f);
		InvokeRepeating("AddEnemy3", 152.0f, 27.0f);
		InvokeRepeating("AddEnemy3", 202.0f, 17.0f);
		InvokeRepeating("AddEnemy4", 212.0f, 27.0f);
		yield return new WaitForSeconds(90.0f);
		AddBoss();
	}
	
	/// <summary>
	/// The periods follow the pattern (26 and 16), but the boss wait is 90 s, the same as level 14.
	/// </summary>
	IEnumerator InsEnemy15()
	{
		InvokeRepeating("AddEnemy1", 0.0f, 26.0f);
		InvokeRepeating("AddEnemy1", 30.0f, 16.0f);
		
		InvokeRepeating("AddEnemy2", 52.0f, 26.0f);
		InvokeRepeating("AddEnemy2", 85.0f, 16.0f);
		InvokeRepeating("AddEnemy3", 152.0f, 26.0f);
		InvokeRepeating("AddEnemy3", 202.0f, 16.0f);
		InvokeRepeating("AddEnemy4", 212.0f, 26.0f);
		yield return new WaitForSeconds(90.0f);
		AddBoss();
	}
	
	/// <summary>
	/// Starts the schedule for the stored stage. Any level outside 1 to 15, including a missing
	/// key, starts no spawning, so listOfEnemy holds only the tower.
	/// </summary>
	void AutoInsEnemy()
	{
		switch(PlayerPrefs.GetInt("level") )
		{
			case 1:			
				StartCoroutine(InsEnemy1());
				break;
			case 2:			
				StartCoroutine(InsEnemy2());
				break;
			case 3:			
				StartCoroutine(InsEnemy3());
				break;
			case 4:			
				StartCoroutine(InsEnemy4());
				break;
			case 5:			
				StartCoroutine(InsEnemy5());
				break;
			case 6:			
				StartCoroutine(InsEnemy6());
				break;
			case 7:			
				StartCoroutine(InsEnemy7());
				break;
			case 8:			
				StartCoroutine(InsEnemy8());
				break;
			case 9:			
				StartCoroutine(InsEnemy9());
				break;
			case 10:			
				StartCoroutine(InsEnemy10());
				break;
			case 11:			
				StartCoroutine(InsEnemy11());
				break;
			case 12:			
				StartCoroutine(InsEnemy12());
				break;
			case 13:			
				StartCoroutine(InsEnemy13());
				break;
			case 14:			
				StartCoroutine(InsEnemy14());
				break;
			case 15:			
				StartCoroutine(InsEnemy15());
				break;
			default:			
				break;
		}
	}
	
	/// <summary>
	/// Writes starting values only for keys that don't exist yet, so stats and costs saved in
	/// earlier sessions are kept. Defaults rise by type: damage 10/15/20/25, health and cost
	/// 100/150/200/250, star level 0.
	/// </summary>
	void CheckInfo()
	{
		if(!PlayerPrefs.HasKey("dame1"))
		{
			PlayerPrefs.SetInt("dame1", 10);
		}
		if(!PlayerPrefs.HasKey("dame2"))
		{
			PlayerPrefs.SetInt("dame2", 15);
		}
		if(!PlayerPrefs.HasKey("dame3"))
		{
			PlayerPrefs.SetInt("dame3", 20);
		}
		if(!PlayerPrefs.HasKey("dame4"))
		{
			PlayerPrefs.SetInt("dame4", 25);
		}
		
		if(!PlayerPrefs.HasKey("health1"))
		{
			PlayerPrefs.SetInt("health1", 100);
		}
		if(!PlayerPrefs.HasKey("health2"))
		{
			PlayerPrefs.SetInt("health2", 150);
		}
		if(!PlayerPrefs.HasKey("health3"))
		{
			PlayerPrefs.SetInt("health3", 200);
		}
		if(!PlayerPrefs.HasKey("health4"))
		{
			PlayerPrefs.SetInt("health4", 250);
		}
		
		// star dame and health
		if(!PlayerPrefs.HasKey("level_sol1"))
		{
			PlayerPrefs.SetInt("level_sol1", 0);
		}
		if(!PlayerPrefs.HasKey("level_sol2"))
		{
			PlayerPrefs.SetInt("level_sol2", 0);
		}
		if(!PlayerPrefs.HasKey("level_sol3"))
		{
			PlayerPrefs.SetInt("level_sol3", 0);
		}
		if(!PlayerPrefs.HasKey("level_sol4"))
		{
			PlayerPrefs.SetInt("level_sol4", 0);
		}
		
		// cost
		if(!PlayerPrefs.HasKey("cost1"))
		{
			PlayerPrefs.SetInt("cost1", 100);
		}
		if(!PlayerPrefs.HasKey("cost2"))
		{
			PlayerPrefs.SetInt("cost2", 150);
		}
		if(!PlayerPrefs.HasKey("cost3"))
		{
			PlayerPrefs.SetInt("cost3", 200);
		}
		if(!PlayerPrefs.HasKey("cost4"))
		{
			PlayerPrefs.SetInt("cost4", 250);
		}
	}
	
	/// <summary>
	/// Called every frame from Update. A level_sol value from 0 to 5 shows that many leading stars;
	/// for example, level_sol2 = 3 shows star2_1 to star2_3 and hides star2_4 and star2_5. Any
	/// other value hits default and leaves the stars as they were.
	/// </summary>
	void CheckStarSol()
	{
		//star1
		switch(PlayerPrefs.GetInt("level_sol1"))
		{
			case 0:
				star1_1.SetActive(false);
				star1_2.SetActive(false);
				star1_3.SetActive(false);
				star1_4.SetActive(false);
				star1_5.SetActive(false);	
				break;
				
			case 1:
			star1_1.SetActive(true);
				star1_2.SetActive(false);
				star1_3.SetActive(false);
				star1_4.SetActive(false);
				star1_5.SetActive(false);	
				break;
				
			case 2:
				star1_1.SetActive(true);
				star1_2.SetActive(true);
				star1_3.SetActive(false);
				star1_4.SetActive(false);
				star1_5.SetActive(false);	
				break;
				
			case 3:
				star1_1.SetActive(true);
				star1_2.SetActive(true);
				star1_3.SetActive(true);
				star1_4.SetActive(false);
				star1_5.SetActive(false);	
				break;
				
			case 4:
				star1_1.SetActive(true);
				star1_2.SetActive(true);
				star1_3.SetActive(true);
				star1_4.SetActive(true);
				star1_5.SetActive(false);	
				break;
				
			case 5:
				star1_1.SetActive(true);
				star1_2.SetActive(true);
				star1_3.SetActive(true);
				star1_4.SetActive(true);
				star1_5.SetActive(true);	
				break;
			default:
				break;
		}
		
		// star2
		switch(PlayerPrefs.GetInt("level_sol2"))
		{
			case 0:
				star2_1.SetActive(false);
				star2_2.SetActive(false);
				star2_3.SetActive(false);
				star2_4.SetActive(false);
				star2_5.SetActive(false);	
				break;
				
			case 1:
			star2_1.SetActive(true);
				star2_2.SetActive(false);
				star2_3.SetActive(false);
				star2_4.SetActive(false);
				star2_5.SetActive(false);	
				break;
				
			case 2:
				star2_1.SetActive(true);
				star2_2.SetActive(true);
				star2_3.SetActive(false);
				star2_4.SetActive(false);
				star2_5.SetActive(false);	
				break;
				
			case 3:
				star2_1.SetActive(true);
				star2_2.SetActive(true);
				star2_3.SetActive(true);
				star2_4.SetActive(false);
				star2_5.SetActive(false);	
				break;
				
			case 4:
				star2_1.SetActive(true);
				star2_2.SetActive(true);
				star2_3.SetActive(true);
				star2_4.SetActive(true);
				star2_5.SetActive(false);	
				break;
				
			case 5:
				star2_1.SetActive(true);
				star2_2.SetActive(true);
				star2_3.SetActive(true);
				star2_4.SetActive(true);
				star2_5.SetActive(true);	
				break;
			default:
				break;
		}
		
		//star3
		switch(PlayerPrefs.GetInt("level_sol3"))
		{
			case 0:
				star3_1.SetActive(false);
				star3_2.SetActive(false);
				star3_3.SetActive(false);
				star3_4.SetActive(false);
				star3_5.SetActive(false);	
				break;
				
			case 1:
			star3_1.SetActive(true);
				star3_2.SetActive(false);
				star3_3.SetActive(false);
				star3_4.SetActive(false);
				star3_5.SetActive(false);	
				break;
				
			case 2:
				star3_1.SetActive(true);
				star3_2.SetActive(true);
				star3_3.SetActive(false);
				star3_4.SetActive(false);
				star3_5.SetActive(false);	
				break;
				
			case 3:
				star3_1.SetActive(true);
				star3_2.SetActive(true);
				star3_3.SetActive(true);
				star3_4.SetActive(false);
				star3_5.SetActive(false);	
				break;
				
			case 4:
				star3_1.SetActive(true);
				star3_2.SetActive(true);
				star3_3.SetActive(true);
				star3_4.SetActive(true);
				star3_5.SetActive(false);	
				break;
				
			case 5:
				star3_1.SetActive(true);
				star3_2.SetActive(true);
				star3_3.SetActive(true);
				star3_4.SetActive(true);
				star3_5.SetActive(true);	
				break;
			default:
				break;
		}
		
		// star4
		switch(PlayerPrefs.GetInt("level_sol4"))
		{
			case 0:
				star4_1.SetActive(false);
				star4_2.SetActive(false);
				star4_3.SetActive(false);
				star4_4.SetActive(false);
				star4_5.SetActive(false);	
				break;
				
			case 1:
			star4_1.SetActive(true);
				star4_2.SetActive(false);
				star4_3.SetActive(false);
				star4_4.SetActive(false);
				star4_5.SetActive(false);	
				break;
				
			case 2:
				star4_1.SetActive(true);
				star4_2.SetActive(true);
				star4_3.SetActive(false);
				star4_4.SetActive(false);
				star4_5.SetActive(false);	
				break;
				
			case 3:
				star4_1.SetActive(true);
				star4_2.SetActive(true);
				star4_3.SetActive(true);
				star4_4.SetActive(false);
				star4_5.SetActive(false);	
				break;
				
			case 4:
				star4_1.SetActive(true);
				star4_2.SetActive(true);
				star4_3.SetActive(true);
				star4_4.SetActive(true);
				star4_5.SetActive(false);	
				break;
				
			case 5:
				star4_1.SetActive(true);
				star4_2.SetActive(true);
				star4_3.SetActive(true);
				star4_4.SetActive(true);
				star4_5.SetActive(true);	
				break;
			default:
				break;
		}
		
	}
	
	/// <summary>
	/// Adds the income once a second and saves the wallet to PlayerPrefs, so a purchase in
	/// OnClickNv1 to OnClickNv4 is persisted on the next tick.
	/// </summary>
	void coinUp()
	{
		coin += coinPlus;
		lblCoin.GetComponent<UILabel>().text = coin.ToString();
		PlayerPrefs.SetInt("coin", coin);
	}
	
	/// <summary>
	/// For each soldier type, the button ends up enabled only when coin covers the stored cost and
	/// that type's fill is 0, and the overlay shows when the cost can't be met. For example, with
	/// coin 120, cost1 100 and cost2 150, type 1 is available and type 2 is darkened.
	/// </summary>
	void checkCoin()
	{
		if(PlayerPrefs.GetInt("cost1") <= coin)
		{
			bgDark1.SetActive(false);
			if(progressNv1.GetComponent<UISprite>().fillAmount == 0)
			{
				btnNv1.GetComponent<UIButton>().enabled = true;
			}
			else
			{
				btnNv1.GetComponent<UIButton>().enabled = false;
			}
		}
		else
		{
			bgDark1.SetActive(true);
			btnNv1.GetComponent<UIButton>().enabled = false;
		}
		
		if(PlayerPrefs.GetInt("cost2") <= coin)
		{
			bgDark2.SetActive(false);
			btnNv2.GetComponent<UIButton>().enabled = true;
			if(progressNv2.GetComponent<UISprite>().fillAmount == 0)
			{
				btnNv2.GetComponent<UIButton>().enabled = true;
			}
			else
			{
				btnNv2.GetComponent<UIButton>().enabled = false;
			}
		}
		else
		{
			bgDark2.SetActive(true);
			btnNv2.GetComponent<UIButton>().enabled = false;
		}
		
		if(PlayerPrefs.GetInt("cost3") <= coin)
		{
			bgDark3.SetActive(false);
			btnNv3.GetComponent<UIButton>().enabled = true;
			if(progressNv3.GetComponent<UISprite>().fillAmount == 0)
			{
				btnNv3.GetComponent<UIButton>().enabled = true;
			}
			else
			{
				btnNv3.GetComponent<UIButton>().enabled = false;
			}
		}
		else
		{
			bgDark3.SetActive(true);
			btnNv3.GetComponent<UIButton>().enabled = false;
		}
		
		if(PlayerPrefs.GetInt("cost4") <= coin)
		{
			bgDark4.SetActive(false);
			btnNv4.GetComponent<UIButton>().enabled = true;
			if(progressNv4.GetComponent<UISprite>().fillAmount == 0)
			{
				btnNv4.GetComponent<UIButton>().enabled = true;
			}
			else
			{
				btnNv4.GetComponent<UIButton>().enabled = false;
			}
		}
		else
		{
			bgDark4.SetActive(true);
			btnNv4.GetComponent<UIButton>().enabled = false;
		}
	}
	
	/// <summary>
	/// A skill button is off while its fill is above 0. OnClickSkill1 to OnClickSkill3 set the fill
	/// to 1, and timeSkillCountDown clears all three fills when the shared cooldown ends.
	/// </summary>
	void checkSkill()
	{
		if(progressSkill1.GetComponent<UISprite>().fillAmount > 0)
		{
			btnSkill1.GetComponent<UIButton>().enabled = false;
		}
		
		else
		{
			btnSkill1.GetComponent<UIButton>().enabled = true;
		}
		
		if(progressSkill2.GetComponent<UISprite>().fillAmount > 0)
		{
			btnSkill2.GetComponent<UIButton>().enabled = false;
		}	
		else
		{
			btnSkill2.GetComponent<UIButton>().enabled = true;
		}	
		if(progressSkill3.GetComponent<UISprite>().fillAmount > 0)
		{
			btnSkill3.GetComponent<UIButton>().enabled = false;
		}		
		else
		{
			btnSkill3.GetComponent<UIButton>().enabled = true;
		}
	}
	
	/// <summary>
	/// Ignored while paused. The cost is taken now, but the soldier only appears one second later
	/// from AddSol1.
	/// </summary>
	public void OnClickNv1()
	{
		if(!pause)
		{
			audio.PlayOneShot(btnClick);
			StartCoroutine(AddSol1());
			coin -= PlayerPrefs.GetInt("cost1");
			lblCoin.GetComponent<UILabel>().text = coin.ToString();
			// A full progress bar marks this soldier as cooling down. checkCoin keeps the button
			// off until AddSol1 has spawned the soldier and brought fillAmount back to 0.
			progressNv1.GetComponent<UISprite>().fillAmount = 1;
			btnNv1.GetComponent<UIButton>().enabled = false;
		}
	}
	/// <summary>
	/// Same flow as OnClickNv1, with cost2, AddSol2 and progressNv2; OnClickNv3 and OnClickNv4
	/// follow the same pattern for their types.
	/// </summary>
	public void OnClickNv2()
	{
		if(!pause)
		{
			audio.PlayOneShot(btnClick);
			StartCoroutine(AddSol2());
			coin -= PlayerPrefs.GetInt("cost2");
			lblCoin.GetComponent<UILabel>().text = coin.ToString();
			progressNv2.GetComponent<UISprite>().fillAmount = 1;
			btnNv2.GetComponent<UIButton>().enabled = false;
		}
	}
	public void OnClickNv3()
	{
		if(!pause)
		{
			audio.PlayOneShot(btnClick);
			StartCoroutine(AddSol3());
			coin -= PlayerPrefs.GetInt("cost3");
			lblCoin.GetComponent<UILabel>().text = coin.ToString();
			progressNv3.GetComponent<UISprite>().fillAmount = 1;
			btnNv3.GetComponent<UIButton>().enabled = false;
		}
	}
	public void OnClickNv4()
	{
		if(!pause)
		{
			audio.PlayOneShot(btnClick);
			StartCoroutine(AddSol4());
			coin -= PlayerPrefs.GetInt("cost4");
			lblCoin.GetComponent<UILabel>().text = coin.ToString();
			progressNv4.GetComponent<UISprite>().fillAmount = 1;
			btnNv4.GetComponent<UIButton>().enabled = false;
		}
	}
	
	/// <summary>
	/// Called every second. While the cooldown runs it only counts down. At 0 it re-shows overlays
	/// by hero level: 1 to 4 unlocks skill 1, 5 to 9 skills 1 and 2, 10 and up all three. A
	/// hero_level of 0 or less matches no branch and leaves the overlays as they were.
	/// </summary>
	void timeSkillCountDown()
	{
		if(timeSkill > 0)
		{
			timeSkill --;
		}
		else
		{
			// The used skill's fill is back at 0 as the cooldown ends, so checkSkill lets it go.
			progressSkill1.GetComponent<UISprite>().fillAmount = 0;
			progressSkill2.GetComponent<UISprite>().fillAmount = 0;
			progressSkill3.GetComponent<UISprite>().fillAmount = 0;
			if(PlayerPrefs.GetInt("hero_level") >= 1 && PlayerPrefs.GetInt("hero_level")  < 5)
			{
				bgDark5.SetActive(false);
				bgDark6.SetActive(true);
				bgDark7.SetActive(true);
			}
			else if(PlayerPrefs.GetInt("hero_level") >= 5 && PlayerPrefs.GetInt("hero_level")  < 10)
			{
				bgDark5.SetActive(false);
				bgDark6.SetActive(false);
				bgDark7.SetActive(true);
			}
			else if(PlayerPrefs.GetInt("hero_level")  >= 10)
			{
				bgDark5.SetActive(false);
				bgDark6.SetActive(false);
				bgDark7.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Fires only when skill 1 is not animating, the shared cooldown is 0, Hero_Controller.status
	/// is true and the game is not paused. The countdown is restarted with no delay, so its first
	/// tick runs at once (12 → 11) and the reset branch runs 12 seconds after the click.
	/// </summary>
	public void OnClickSkill1()
	{
		if(!skill_enable1 && timeSkill==0 && Hero_Controller.status && !pause)
		{
			audio.PlayOneShot(skillSound);
			bgDark5.SetActive(true);
			bgDark6.SetActive(true);
			bgDark7.SetActive(true);
			CancelInvoke ("timeSkillCountDown");
			timeSkill = 12;
			InvokeRepeating("timeSkillCountDown", 0.0f, 1.0f);
			skill_enable1 = true;
			// The fire effect goes 1.2500001 ahead of the hero in the direction it faces, at y 0.
			if(Hero_Controller.moveForward)
			{
				skill1(new Vector3(GameObject.FindGameObjectWithTag("hero").transform.position.x + 1.2500001f, 0, 0));
			}
			else
			{
				skill1(new Vector3(GameObject.FindGameObjectWithTag("hero").transform.position.x - 1.2500001f, 0, 0));
			}
			
			
			progressSkill1.GetComponent<UISprite>().fillAmount = 1;
			// The hero stops and plays its skill animation; keepMoving restores it two seconds
			// later.
			Hero_Controller.speed = 0;
			Hero_Controller.trig = "skill";
			StartCoroutine(keepMoving());
		}
	}
	
	/// <summary>
	/// Has the same conditions as skill 1, plus hero_level 5 or more; the ice effect spawns at the
	/// hero's x and y 0.8333334, and skill2 sets which way it faces.
	/// </summary>
	public void OnClickSkill2()
	{
		if(!skill_enable2 && timeSkill==0 && PlayerPrefs.GetInt("hero_level") >= 5 && Hero_Controller.status && !pause)
		{
			audio.PlayOneShot(skillSound);
			bgDark5.SetActive(true);
			bgDark6.SetActive(true);
			bgDark7.SetActive(true);
			CancelInvoke ("timeSkillCountDown");
			timeSkill = 12;
			InvokeRepeating("timeSkillCountDown", 0.0f, 1.0f);
			skill_enable2=true;
			skill2(new Vector3(GameObject.FindGameObjectWithTag("hero").transform.position.x,0.8333334f, 0));
			
			progressSkill2.GetComponent<UISprite>().fillAmount = 1;
			Hero_Controller.speed = 0;
			Hero_Controller.trig = "skill";
			StartCoroutine(keepMoving());
		}
	}
	
	/// <summary>
	/// Has the same conditions as skill 1, plus hero_level 10 or more; the thunder effect goes
	/// 1.2500001 ahead of the hero at y 0.4166667.
	/// </summary>
	public void OnClickSkill3()
	{
		if(!skill_enable3 && timeSkill==0 && PlayerPrefs.GetInt("hero_level") >= 10 && Hero_Controller.status && !pause)
		{
			audio.PlayOneShot(skillSound);
			bgDark5.SetActive(true);
			bgDark6.SetActive(true);
			bgDark7.SetActive(true);
			CancelInvoke ("timeSkillCountDown");
			timeSkill = 12;
			InvokeRepeating("timeSkillCountDown", 0.0f, 1.0f);
			skill_enable3=true;
			if(Hero_Controller.moveForward)
			{
				skill3(new Vector3(GameObject.FindGameObjectWithTag("hero").transform.position.x + 1.2500001f, 0.4166667f, 0));
			}
			else
			{
				skill3(new Vector3(GameObject.FindGameObjectWithTag("hero").transform.position.x - 1.2500001f, 0.4166667f, 0));
			}
			
			progressSkill3.GetComponent<UISprite>().fillAmount = 1;
			Hero_Controller.speed = 0;
			Hero_Controller.trig = "skill";
			StartCoroutine(keepMoving());
		}
	}
	
	/// <summary>
	/// After two seconds of scaled time, returns the hero to idle and clears all three skill flags.
	/// Speed goes back to 0.18 only if Hero_Controller.status is still true; otherwise it stays 0.
	/// </summary>
	IEnumerator keepMoving()
	{
		yield return new WaitForSeconds(2);
		Hero_Controller.trig = "idle";
		skill_enable1 = false;
		skill_enable2 = false;
		skill_enable3 = false;
		if(Hero_Controller.status)
		{
			Hero_Controller.speed = 0.18f;
		}
		else
		{
			Hero_Controller.speed = 0f;
		}
	}	
	
	/// <summary>
	/// Each skill effect is parented under Bg like the units and destroyed 10 seconds after
	/// spawning.
	/// </summary>
	void skill1(Vector3 pos)
	{
		GameObject f = Instantiate(fireSkill, pos, fireSkill.transform.rotation)as GameObject;	
		f.transform.parent = Bg.transform;
		f.transform.localScale = fireSkill.transform.localScale;
		Destroy(f, 10.0f);
	}
	
	/// <summary>
	/// The x scale is 1 or −1 depending on Hero_Controller.moveForward, so the effect faces the
	/// hero's direction; the rotation comes from the fireSkill prefab.
	/// </summary>
	void skill2(Vector3 pos)
	{
		GameObject f = Instantiate(iceSkill, pos, fireSkill.transform.rotation)as GameObject;	
		f.transform.parent = Bg.transform;
		if(Hero_Controller.moveForward)
		{
			f.transform.localScale = new Vector3(1, 1, 1);
		}
		else
		{
			f.transform.localScale = new Vector3(-1, 1, 1);
		}
		Destroy(f, 10.0f);
	}
	
	void skill3(Vector3 pos)
	{
		GameObject f = Instantiate(thunderSkill, pos, fireSkill.transform.rotation)as GameObject;	
		f.transform.parent = Bg.transform;
		f.transform.localScale = thunderSkill.transform.localScale;
		Destroy(f, 10.0f);
	}
	
	/// <summary>
	/// Sets pause first so Update stops resetting Time.timeScale. Then it lowers the scroll panel
	/// depth, disables scrolling, spawns bgUpgrade under Bg and raises the sprites under Bg's first
	/// two children to depth 1500. After 0.2 s at normal speed, time is frozen, and invokes and
	/// scaled waits stop.
	/// </summary>
	IEnumerator Pause()
	{
		pause = true;
		GameObject.FindGameObjectWithTag("scroll").GetComponent<UIPanel>().depth = 0;
		GameObject.FindGameObjectWithTag("scroll").GetComponent<UIScrollView>().enabled = false;
		GameObject bgUp = Instantiate(bgUpgrade, new Vector3(-0.16666667f, 0, 0), bgUpgrade.transform.rotation)as GameObject;	
		bgUp.transform.parent = Bg.transform;
		bgUp.transform.localScale = bgUpgrade.transform.localScale;
		Bg.transform.GetChild(0).GetComponentInChildren<UISprite>().depth = 1500;
		Bg.transform.GetChild(1).GetComponentInChildren<UISprite>().depth = 1500;
		yield return new WaitForSeconds(0.2f);
		Time.timeScale = 0;
	}
	
	public void OnCLickPause()
	{
		// Pause runs as a coroutine so the 0.2-second delay before freezing can elapse.
		StartCoroutine(Pause());
	}
	
	// Time Count Down
	private void TimeCountDown()
	{
		//Decrese timeOut after each second
		if(timeOut >= 0)
			timeOut --;
		
		//Calculate min and sec value
		//Nine minute
		if( timeOut >= 540 )
		{
			// Each band subtracts its minute's start, so timeOut 545 gives min 9 and sec 5. The
			// first tick after Start takes 600 to 599, so 9:59 is the first time shown.
			min = 9;
			sec = timeOut - 540;
		}
			
		//Eight minute
		else if(timeOut < 540 && timeOut >= 480)
		{
			min = 8;
			sec = timeOut - 480;
		}
		
		//Seven minute
		else if(timeOut < 480 && timeOut >= 420)
		{
			min = 7;
			sec = timeOut - 420;
		}
		//Six minute
		else if(timeOut < 420 && timeOut >= 360)
		{
			min = 6;
			sec = timeOut - 360;
		}
		
		//Five minute
		else if(timeOut < 360 && timeOut >= 300)
		{
			min = 5;
			sec = timeOut - 300;
		}
		
		//Four minute
		else if(timeOut < 300 && timeOut >= 240)
		{
			min = 4;
			sec = timeOut - 240;
		}
		
		//Three minute
		else if(timeOut < 240 && timeOut >= 180)
		{
			min = 3;
			sec = timeOut - 180;
		}
		
		//Two minute
		else if(timeOut < 180 && timeOut >= 120)
		{
			min = 2;
			sec = timeOut - 120;
		}
		
		//One minute
		else if(timeOut < 120 && timeOut >= 60)
		{
			min = 1;
			sec = timeOut - 60;
		}
		
		//Zero minute
		else if(timeOut < 60 && timeOut > 0)
		{
			min = 0;
			sec = timeOut;
		}
		
		else if(timeOut == 0)
		{
			// timeOut reaches exactly 0 once, so lose runs once. The next tick moves it to −1, and
			// because the decrement needs timeOut ≥ 0, it stays there and the display holds at
			// 00:00.
			min =0;
			sec = 0;
			lose();
		}
		else if(timeOut < 0)
		{
			min =0;
			sec = 0;
		}
		
		//Update label
		if( sec>=10 )
		{
			// Seconds are padded to two digits, so 5 is shown as "05".
			lblSec.GetComponent<UILabel>().text = sec.ToString();
		}
		else
		{
			lblSec.GetComponent<UILabel>().text = "0" + sec.ToString();
		}
		
		// min is at most 9, so one leading zero always gives two digits, such as "09 :".
		lblMin.GetComponent<UILabel>().text = "0" + min.ToString() + " :";
	}
	
	/// <summary>
	/// Disables scrolling, shows loseEff under the main camera for 5 seconds, slides the object
	/// tagged logo to the origin with iTween at speed 1 and linear easing, and has AutoFade load
	/// the "Level" scene.
	/// </summary>
	void lose()
	{
		GameObject.FindGameObjectWithTag("scroll").GetComponent<UIScrollView>().enabled = false;
		GameObject loseAnim = Instantiate(loseEff, new Vector3(0, 0, 0), loseEff.transform.rotation)as GameObject;	
		loseAnim.transform.parent = GameObject.FindGameObjectWithTag("MainCamera").transform;
		loseAnim.transform.localScale = loseEff.transform.localScale;
		iTween.MoveTo(GameObject.FindGameObjectWithTag("logo"), iTween.Hash("position", new Vector3(0, 0, 0), "speed", 1, "easetype", "linear" ) );
		Destroy(loseAnim, 5);
		AutoFade.LoadLevel("Level", 5, 1, Color.black);
	}
	
	/// <summary>
	/// Polls instead of reacting to events: touch direction, button availability, stars and labels
	/// are all recomputed each frame from coin, PlayerPrefs and fill amounts.
	/// </summary>
	void Update ()
	{
		DetectTouch();
		checkCoin();
		checkSkill();
		CheckStarSol();
		
		
		lblCoin.GetComponent<UILabel>().text = coin.ToString();
		lblNv1.GetComponent<UILabel>().text = PlayerPrefs.GetInt("cost1").ToString();
		lblNv2.GetComponent<UILabel>().text = PlayerPrefs.GetInt("cost2").ToString();
		lblNv3.GetComponent<UILabel>().text = PlayerPrefs.GetInt("cost3").ToString();
		lblNv4.GetComponent<UILabel>().text = PlayerPrefs.GetInt("cost4").ToString();
		// Hero levels below 15 are shown as "Level.N"; 15 and above show the capped text.
		if(PlayerPrefs.GetInt("hero_level") < 15)
		{
			lblLevelHero.GetComponent<UILabel>().text ="Level." + PlayerPrefs.GetInt("hero_level");
		}
		else
		{
			lblLevelHero.GetComponent<UILabel>().text ="Level.15(MAX)";
		}
		
		if(pause)
		{
			btnPause.GetComponent<UIButton>().enabled = false;
		}
		else
		{
			btnPause.GetComponent<UIButton>().enabled = true;
			// Because timeScale is restored on every unpaused frame, a freeze only lasts while
			// pause stays true.
			Time.timeScale = 1;
		}
		
		if(win)
		{
			// CancelInvoke with no arguments stops every repeating invoke on this component,
			// including TimeCountDown, so lose can no longer be reached.
			CancelInvoke();
		}
		
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Time is unfrozen first, because Time.timeScale persists across scene loads and
			// leaving from the pause screen would otherwise keep it at 0.
			Time.timeScale = 1;
			AutoFade.LoadLevel("Level", 1, 1, Color.gray);
		}
	}
	
	/// <summary>
	/// For each new touch, converts its screen position with this object's camera and turns the
	/// hero toward it: right of the hero means forward, left means back. Touches at or below world
	/// y −0.5083334, or exactly at the hero's x, leave the direction unchanged.
	/// </summary>
	void DetectTouch()
	{
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began)
			{
				Vector3 wp = gameObject.camera.ScreenToWorldPoint(touch.position);
				// This compares against the spawned hero, the one object tagged "hero" in the scene.
				if(wp.x > GameObject.FindGameObjectWithTag("hero").transform.position.x && wp.y > -0.5083334f)
				{
					Hero_Controller.moveForward = true;
				}
				else if(wp.x < GameObject.FindGameObjectWithTag("hero").transform.position.x && wp.y > -0.5083334f)
				{
					Hero_Controller.moveForward = false;
				}
			}
        }
	}
}
