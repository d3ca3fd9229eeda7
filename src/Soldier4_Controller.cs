using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Soldier the player buys: walks right toward the nearest enemy, attacks when close, and dies
/// when its health runs out. Its damage and health come from the saved "dame4" and "health4".
/// </summary>
public class Soldier4_Controller : MonoBehaviour
{
    private float speed;
    private float health;
    private string trig;
    /// <summary>
    /// Static, so all Soldier4 instances share one damage value, which the enemies read.
    /// </summary>
    public static int damage;
    /// <summary>
    /// The Soldier4 whose Attack set damage last: only its Idle clears it.
    /// </summary>
    static Soldier4_Controller striker;
    public GameObject blood_bar;
    public GameObject blood_action;
    public GameObject die_effect;
    public Animator anim;
    private float health_start;
    public AudioClip attackSound;
    public AudioClip bang;

    // Use this for initialization
    void Start()
    {
        damage = PlayerPrefs.GetInt("dame4");
        health = PlayerPrefs.GetInt("health4");
        speed = 0.18f;
        // Taken after the saved health is read, so the health bar starts full.
        health_start = health;
        trig = "idle";
    }

    // Update is called once per frame
    void Update()
    {
        blood_bar.GetComponent<UISprite>().fillAmount = health / health_start;

        // No respawn: a bought soldier is gone once its health runs out.
        if (health <= 0)
        {
            Die();
            Destroy(this.gameObject);
            GamePlay.listOfHero.Remove(this.gameObject);
        }

        // Puts the nearest enemy at index 0 for the range check below.
        if (GamePlay.listOfEnemy.Count > 1)
            SortList(GamePlay.listOfEnemy);

        if (GamePlay.listOfEnemy.Count > 0 && Vector3.Distance(transform.position, GamePlay.listOfEnemy[0].transform.position) < 10f / 24)
        {
            speed = 0;
            trig = "attack";
        }
        else
        {
            speed = 0.18f;
            trig = "idle";
        }

        transform.Translate(Vector3.right * speed * Time.deltaTime);
        anim.SetTrigger(trig);
    }

    //sap xep list gan den xa
    void SortList(List<GameObject> l)
    {
        for (int i = 0; i < l.Count - 1; i++)
        {
            for (int j = 1; j < l.Count; j++)
            {
                if (Vector3.Distance(transform.position, l[i].transform.position) > Vector3.Distance(transform.position, l[j].transform.position))
                {
                    GameObject en = l[i];
                    l[i] = l[j];
                    l[j] = en;
                }
            }
        }
    }

    void Die()
    {
        GameObject die_effect2;
        die_effect2 = Instantiate(die_effect, new Vector3(transform.position.x, transform.position.y + 2f / 24, 0f), die_effect.transform.rotation) as GameObject;
        die_effect2.transform.parent = GameObject.FindGameObjectWithTag("bg").transform;
        die_effect2.transform.localScale = new Vector3(1.4f, 1.4f, 1f);
        die_effect2.GetComponent<UISprite>().depth = 450;
        Destroy(die_effect2, 1f);
    }

    void Blood()
    {
        GameObject blood = Instantiate(blood_action, new Vector3(transform.position.x + 15f / 90, transform.position.y + 27f / 72, 0), blood_action.transform.rotation) as GameObject;
        blood.transform.parent = GameObject.FindGameObjectWithTag("bg").transform;
        blood.transform.localScale = new Vector3(-.8f, .8f, 1f);
        Destroy(blood, 0.5f);
    }

    /// <summary>
    /// Zeroes damage between swings, so contact outside an attack deals nothing. Only the soldier
    /// that set it clears it, so that another Soldier4's swing still lands.
    /// </summary>
    void Idle()
    {
        if (striker == this)
            damage = 0;
    }

    void Attack()
    {
        striker = this;
        gameObject.GetComponent<AudioSource>().PlayOneShot(attackSound);
        damage = PlayerPrefs.GetInt("dame4");
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        // As for the hero, a sword counts only while that enemy's damage is above zero; bullets
        // from enemy2 and enemy4 always hit.
        if (coll.gameObject.tag == "sword_boss")
        {
            if (Boss_Controller.damage > 0)
            {
                health -= Boss_Controller.damage;
                Blood();
            }
        }
        else if (coll.gameObject.tag == "sword_enemy1")
        {
            if (Enemy1_Controller.damage > 0)
            {
                health -= Enemy1_Controller.damage;
                Blood();
            }
        }
        else if (coll.gameObject.tag == "sword_enemy2")
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot(bang);
            health -= Enemy2_Controller.damage;
        }
        else if (coll.gameObject.tag == "sword_enemy3")
        {
            if (Enemy3_Controller.damage > 0)
            {
                health -= Enemy3_Controller.damage;
                Blood();
            }
        }
        else if (coll.gameObject.tag == "sword_enemy4")
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot(bang);
            health -= Enemy4_Controller.damage;
        }
    }
}
