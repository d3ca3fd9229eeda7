/*
 * Drives the player hero in a side-scrolling battle. At start it reads experience from
 * PlayerPrefs, works out the hero level, and derives damage and health from that level. Each frame
 * it updates the health bars, sorts GamePlay.listOfEnemy so index 0 is the nearest enemy, and
 * either advances toward enemies or retreats toward the hero tower, picking an animation trigger
 * as it goes. Tagged weapon colliders reduce health, and at zero health the die coroutine respawns
 * the hero by the tower. Start must call CheckLevel before CheckInfo, because CheckInfo reads the
 * "hero_level" key that CheckLevel writes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Hero_Controller : MonoBehaviour
{
	public static bool moveForward;
	/// <summary>
	/// True while the hero is alive. die clears it for ten seconds, and while it is false the
	/// movement code keeps speed at 0 and sets no new skill or attack triggers.
	/// </summary>
	public static bool status;
	public static float speed;
	public static string trig;
	/// <summary>
	/// Outgoing damage. Attack and CheckInfo set it to level times 20, and Idle and die set it to
	/// 0.
	/// </summary>
	public static int damage;

	public static int level;
	public static int exp;

	public GameObject blood_bar;
	public GameObject hero_die;
	public GameObject blood_action;

	public Animator anim;

	/// <summary>
	/// Full health, used as the denominator of both health-bar fill ratios.
	/// </summary>
	float health_start;
	float health;

	public AudioClip attackSound;
	public AudioClip bang;
	public AudioClip attackSound2;

	void Start()
	{
		exp = PlayerPrefs.GetInt("exp");
		CheckLevel();
		CheckInfo();

		moveForward = true;
		status = true;
		speed = 0.18f;
		trig = "idle";
		// Copies the health CheckInfo just set (level 3 gives 1500), so both bars start full. If
		// the stored level is outside 1 to 15, CheckInfo assigns nothing and both values stay 0.
		health_start = health;
	}

	void CheckInfo()
	{
		// Only the iteration that matches the stored level assigns anything. For example,
		// hero_level 4 gives damage 80 and health 2000.
		for(int i = 1; i <= 15; i++)
		{
			if(i == PlayerPrefs.GetInt("hero_level"))
			{
				damage = i * 20;
				health = i * 500;
			}
		}
	} // end CheckInfo

	public static void CheckLevel()
	{
		// Each band maps an exp range to a level. For example, exp 600 falls in 551 to 800 and
		// gives level 5. Negative exp matches no band and leaves level unchanged.
		if(exp >= 0 && exp <= 100)
		{
			level = 1;
		}
		else if(exp > 100 && exp <= 200)
		{
			level = 2;
		}
		else if(exp > 200 && exp <= 350)
		{
			level = 3;
		}
		else if(exp > 350 && exp <= 550)
		{
			level = 4;
		}
		else if(exp > 550 && exp <= 800)
		{
			level = 5;
		}
		else if(exp > 800 && exp <= 1100)
		{
			level = 6;
		}
		else if(exp > 1100 && exp <= 1450)
		{
			level = 7;
		}
		else if(exp > 1450 && exp <= 1850)
		{
			level = 8;
		}
		else if(exp > 1850 && exp <= 2300)
		{
			level = 9;
		}
		else if(exp > 2300 && exp <= 2800)
		{
			level = 10;
		}
		else if(exp > 2800 && exp <= 3350)
		{
			level = 11;
		}
		else if(exp > 3350 && exp <= 3950)
		{
			level = 12;
		}
		else if(exp > 3950 && exp <= 4600)
		{
			level = 13;
		}
		else if(exp > 4600 && exp <= 5300)
		{
			level = 14;
		}
		else if(exp > 5300)
		{
			level = 15;
		}
		// Saving the level is what lets CheckInfo, Attack and die read it back from "hero_level".
		PlayerPrefs.SetInt("exp", exp);
		PlayerPrefs.SetInt("hero_level", level);
	} // end CheckLevel

	void Update () 
	{
		blood_bar.GetComponent<UISprite>().fillAmount = health / health_start;
		GameObject.FindGameObjectWithTag("health_bar_hero").GetComponent<UISprite>().fillAmount = health / health_start;

		// die restores health before its first yield, so this check starts the coroutine only once
		// per death.
		if(health <= 0)
		{
			StartCoroutine(die());
		}

		// The decisions below only look at listOfEnemy[0], so that slot must hold the nearest
		// enemy.
		if(GamePlay.listOfEnemy.Count > 1)
		{
			SortList(GamePlay.listOfEnemy);
		}

		if(moveForward)
		{
			// Forward mode walks right and flips the sprite to negative x scale. Within 10/24
			// units of the nearest enemy it stops to attack. Any enabled skill flag stops the hero
			// and triggers "skill". Otherwise it walks at 0.18 with "idle".
			transform.Translate(Vector3.right * speed * Time.deltaTime);

			if(transform.localScale.x > 0)
			{
				transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
			}
			
			if(GamePlay.listOfEnemy.Count == 0)
			{
				if((GamePlay.skill_enable1 || GamePlay.skill_enable2 || GamePlay.skill_enable3) && status)
				{
					speed = 0;
					trig = "skill";
					anim.SetTrigger(trig);
				}
				else
					if(!GamePlay.skill_enable1 && !GamePlay.skill_enable2 && !GamePlay.skill_enable3 && status)
				{
					speed = .18f;
					trig = "idle";
					anim.SetTrigger(trig);
				}
			}
			else
				if(Vector3.Distance(transform.position, GamePlay.listOfEnemy[0].transform.position) < 10f / 24
				   && (GamePlay.skill_enable1 || GamePlay.skill_enable2 || GamePlay.skill_enable3))
			{
				if(status)
				{
					speed = 0;
					trig = "skill";
					anim.SetTrigger(trig);
				}
			}
			else
				if(Vector3.Distance(transform.position, GamePlay.listOfEnemy[0].transform.position) < 10f / 24
				   && !GamePlay.skill_enable1 && !GamePlay.skill_enable2 && !GamePlay.skill_enable3 && status)
			{
				speed = 0;
				trig = "attack";
				anim.SetTrigger(trig);
			}
			else
				if(Vector3.Distance(transform.position, GamePlay.listOfEnemy[0].transform.position) >= 10f / 24
				   && (GamePlay.skill_enable1 || GamePlay.skill_enable2 || GamePlay.skill_enable3))
			{
				if(status)
				{
					speed = 0;
					trig = "skill";
					anim.SetTrigger(trig);
				}
			}
			else
				if(Vector3.Distance(transform.position, GamePlay.listOfEnemy[0].transform.position) >= 10f / 24
				   && !GamePlay.skill_enable1 && !GamePlay.skill_enable2 && !GamePlay.skill_enable3 && status)
			{
				speed = .18f;
				trig = "idle";
				anim.SetTrigger(trig);
			}
		}
		else
		{
			// Retreat mode walks left at 0.18, or stands still while dead, and always triggers
			// "idle".
			transform.Translate(Vector3.left * speed * Time.deltaTime);

			trig = "idle";

			if(status == true)
			{
				speed = .18f;
			}
			else
			{
				speed = 0;
			}
			anim.SetTrigger(trig);

			if(transform.localScale.x < 0)
			{
				transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
			}

			// Clamps the hero so it never passes 10/24 left of the tower. With the tower at x = 2,
			// the hero stops near x = 1.583.
			if(transform.position.x < GameObject.FindGameObjectWithTag("tower_hero").transform.position.x - 10f / 24)
			{
				transform.position = new Vector3(GameObject.FindGameObjectWithTag("tower_hero").transform.position.x - 10f / 24, transform.position.y, 0);
			}
		}
	} // end Update

	void SortList(List<GameObject> l)
	{
		// The i = 0 pass compares slot 0 against every other slot, which leaves the nearest enemy
		// there. Later passes start j at 1, so they never move slot 0.
		for(int i = 0; i < l.Count - 1; i++)
		{
			for(int j = 1; j < l.Count; j++)
			{
				if(Vector3.Distance(transform.position, l[i].transform.position) > Vector3.Distance(transform.position, l[j].transform.position))
				{
					GameObject s = l[i];
					l[i] = l[j];
					l[j] = s;
				}
			}
		}
	} // end SortList
	
	void Blood()
	{
		// The splash is offset above and beside the hero, mirrored through its negative x scale,
		// and removed after half a second.
		GameObject blood = Instantiate(blood_action, new Vector3(transform.position.x + 15f / 90, transform.position.y + 27f / 72, 0), blood_action.transform.rotation) as GameObject;
		blood.transform.parent = GameObject.FindGameObjectWithTag("bg").transform;
		blood.transform.localScale = new Vector3(-.8f, .8f, 1f);
		Destroy(blood, 0.5f);
	}

	IEnumerator die()
	{
		status = false;
		speed = 0;
		damage = 0;
		trig = "idle";

		// Freezes the animation until the respawn delay ends.
		anim.GetComponentInChildren<Animator>().speed = 0;
		Vector3 pos = transform.position;
		GameObject hd = Instantiate(hero_die, new Vector3(pos.x, pos.y + 15f / 72, 0), hero_die.transform.rotation) as GameObject;
		hd.transform.parent = GameObject.FindGameObjectWithTag("bg").transform;
		hd.transform.localScale = new Vector3(.5f, .5f, 1);
		hd.GetComponent<UISprite>().depth = 550;
		Destroy(hd, 1);

		// Refills health to level times 500 before yielding, so Update does not start die again.
		for(int i = 1; i <= 15; i++)
		{
			if(i == PlayerPrefs.GetInt("hero_level"))
			{
				health = i * 500;
			}
		}

		// Moves the hero to the respawn point beside the hero tower.
		gameObject.transform.position = new Vector3(GameObject.FindGameObjectWithTag("tower_hero").transform.position.x - 10f / 24
		                                            , -3f / 36, 0);
		// During these ten seconds status stays false, which holds speed at 0.
		yield return new WaitForSeconds(10);

		status = true;
		anim.GetComponentInChildren<Animator>().speed = 1;
	}

	void Idle()
	{
		// Because of this, damage is nonzero only between an Attack call and the next Idle or die.
		damage = 0;
	} // end Idle
	
	void Attack()
	{
		// Plays both attack sounds and restores damage to level times 20.
		gameObject.GetComponent<AudioSource>().PlayOneShot(attackSound);
		gameObject.GetComponent<AudioSource>().PlayOneShot(attackSound2);
		for(int i = 1; i <= 15; i++)
		{
			if(i == PlayerPrefs.GetInt("hero_level"))
			{
				damage = i * 20;
			}
		}
	} // end Attack

	void OnTriggerEnter2D(Collider2D coll)
	{
		// Boss, enemy1 and enemy3 weapons deal damage only while their static damage is above 0,
		// and they spawn blood. Enemy2 and enemy4 weapons always subtract their damage and play
		// the bang sound, with no blood.
		if(coll.gameObject.tag == "sword_boss")
		{
			if(Boss_Controller.damage > 0)
			{
				health -= Boss_Controller.damage;
				Blood();
			}
		}
		else
			if(coll.gameObject.tag == "sword_enemy1")
		{
			if(Enemy1_Controller.damage > 0)
			{
				health -= Enemy1_Controller.damage;
				Blood();
			}
		}
		else
			if(coll.gameObject.tag == "sword_enemy2")
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(bang);
			health -= Enemy2_Controller.damage;
		}
		else
			if(coll.gameObject.tag == "sword_enemy3")
		{
			if(Enemy3_Controller.damage > 0)
			{
				health -= Enemy3_Controller.damage;
				Blood();
			}
		}
		else
			if(coll.gameObject.tag == "sword_enemy4")
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(bang);
			health -= Enemy4_Controller.damage;
		}
	} // end OnTriggerEnter2D

	void OnTriggerStay2D(Collider2D coll)
	{
		
	} // end OnTriggerStay2D

	void OnTriggerExit2D(Collider2D coll)
	{

	} // end OnTriggerExit2D
}
