/*
 * Controls one basic enemy that walks left toward the heroes, halts to attack the nearest one, and
 * dies when its health reaches zero. Start sizes health and damage from the stage level in
 * PlayerPrefs. Each frame, Update refreshes the health bar, handles death, brings the nearest hero
 * to the front of the shared list, and chooses a speed and an animation trigger. Trigger callbacks
 * subtract sword damage and apply lightning, fire and ice; each effect sets a flag, tints the
 * child sprites and starts a ten-second coroutine that reverses it. Damage over time from fire and
 * ice goes through one shared BloodCountDown, so ending either effect has to restart the other's
 * schedule.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy1_Controller : MonoBehaviour
{
    /// <summary>
    /// Units per second moved leftward: 0.18 by default, 0.09 under ice, 0 under lightning or while
    /// attacking.
    /// </summary>
    private float speed;
    private float health;
    /// <summary>
    /// Trigger name, "idle" or "attack". It is static, so every Enemy1 shares it and it holds the
    /// value from the instance that last ran Update.
    /// </summary>
    public static string trig;
    /// <summary>
    /// Damage of an Enemy1 swing, shared by all instances: Attack sets it to 10 × level.
    /// </summary>
    public static int damage;
    /// <summary>
    /// The Enemy1 whose Attack set damage last: only its Idle clears it.
    /// </summary>
    static Enemy1_Controller striker;
    public GameObject blood_bar;
    public GameObject thunder_effect2;
    public GameObject blood_action;
    public GameObject die_effect;
    public Animator anim;
    /// <summary>
    /// Set when an effect lands and cleared by the matching DeEffect coroutine; together these
    /// flags decide speed and tint.
    /// </summary>
    private bool iceEff;
    private bool fireEff;
    private bool lightEff;
    /// <summary>
    /// Spawn health, the denominator for the bar's fill fraction.
    /// </summary>
    private float health_start;
    public AudioClip attackSound2;
    public AudioClip attackSound;

    // Use this for initialization
    void Start()
    {
        // CheckInfo runs first because it is what gives health its value before health_start
        // copies it.
        CheckInfo();
        speed = 0.18f;
        health_start = health;
        trig = "idle";
        iceEff = false;
        fireEff = false;
        lightEff = false;
    }

    void CheckInfo()
    {
        for (int i = 1; i <= 15; i++)
        {
            // Only stage levels 1 to 15 match. Level 3, for example, yields damage 30 and health
            // 600. Any other level leaves health at 0, and the first Update kills the enemy.
            if (i == PlayerPrefs.GetInt("level"))
            {
                damage = i * 10;
                health = i * 200;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // For example, 300 of 600 health fills half the bar.
        blood_bar.GetComponent<UISprite>().fillAmount = health / health_start;

        // On death: spawn the effect, add 5 experience to the hero and let it re-check its level,
        // then destroy the object and take it out of the enemy list.
        if (health <= 0)
        {
            Die();
            //cong kinh nghiem m
            Hero_Controller.exp += 5;
            Hero_Controller.CheckLevel();

            Destroy(this.gameObject);                    //xoa anh...Ok
            GamePlay.listOfEnemy.Remove(this.gameObject);//xoa trong list
        }

        // Sorting is skipped with fewer than two heroes, since only index 0 is read below.
        if (GamePlay.listOfHero.Count > 1)
            SortList(GamePlay.listOfHero);

        if (GamePlay.listOfHero.Count == 0)
        {
            // Lightning stops movement whether or not ice is on; ice alone halves it; with neither
            // the enemy walks at full speed.
            if (!iceEff && !lightEff) speed = 0.18f;
            else if (iceEff && !lightEff) speed = 0.09f;
            else if (lightEff && !iceEff) speed = 0f;
            else if (iceEff && lightEff) speed = 0f;
            trig = "idle";
        }
        else if (Vector3.Distance(transform.position, GamePlay.listOfHero[0].transform.position) < 10f / 24)
        {
            // Closer than 10/24 (about 0.42) units to the nearest hero, the enemy stands still and
            // attacks.
            speed = 0;
            trig = "attack";
        }
        else
        {
            // The hero is out of reach, so the enemy walks using the same status ladder as the
            // no-hero case.
            if (!iceEff && !lightEff) speed = 0.18f;
            else if (iceEff && !lightEff) speed = 0.09f;
            else if (lightEff && !iceEff) speed = 0f;
            else if (iceEff && lightEff) speed = 0f;
            trig = "idle";
        }

        // Distance this frame is speed × deltaTime; at 0.18 and 30 fps that is 0.006 units.
        transform.Translate(Vector3.left * speed * Time.deltaTime);
        // The trigger is re-sent every frame.
        anim.SetTrigger(trig);
    }

    //sap xep list gan den xa
    void SortList(List<GameObject> l)
    {
        // Sorts the shared GamePlay list in place. The i = 0 pass swaps the head with any later
        // element that is closer, which leaves the nearest hero at index 0, the only one Update
        // uses.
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
        // The death effect spawns 2/24 units above the enemy, goes under "bg", is scaled to 1.4,
        // drawn at depth 450 and removed after a second.
        die_effect2 = Instantiate(die_effect, new Vector3(transform.position.x, transform.position.y + 2f / 24, 0f), die_effect.transform.rotation) as GameObject;
        //chuyen thanh con cua bg de ton tai trong scene
        die_effect2.transform.parent = GameObject.FindGameObjectWithTag("bg").transform;
        //scale lai kt
        die_effect2.transform.localScale = new Vector3(1.4f, 1.4f, 1f);
        die_effect2.GetComponent<UISprite>().depth = 450;
        //1s sau bien mat
        Destroy(die_effect2, 1f);
    }

    //hieu ung mau
    void Blood(int posY)
    {
        GameObject blood_effect;
        // The splash spawns 4/24 units to the left and posY/240 units up (90 gives 0.375, 50 about
        // 0.208), goes under "bg" and disappears after half a second.
        blood_effect = Instantiate(blood_action, new Vector3(transform.position.x - (1f/24) * 4f, transform.position.y + posY * (1f/240), 0), blood_action.transform.rotation) as GameObject;
        blood_effect.transform.parent = GameObject.FindGameObjectWithTag("bg").transform;
        blood_effect.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        Destroy(blood_effect, 0.5f);
    }

    void Idle()
    {
        // Clears the shared damage if this enemy set it, so that another Enemy1's swing still
        // lands. Attack sets it back to 10 × level.
        if (striker == this)
            damage = 0;
    }

    void Attack()
    {
        striker = this;
        // Plays both attack clips on this object's AudioSource, then sets the shared damage to 10
        // × level (level 5 gives 50).
        gameObject.GetComponent<AudioSource>().PlayOneShot(attackSound);
        gameObject.GetComponent<AudioSource>().PlayOneShot(attackSound2);

        for (int i = 1; i <= 15; i++)
        {
            if (i == PlayerPrefs.GetInt("level"))
            {
                damage = i * 10;
            }
        }

    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "lighting")
        {
            // A strike deals 20 × hero level at once (hero level 3 takes 60); hero levels outside
            // 1..15 deal nothing.
            for (int i = 1; i <= 15; i++)
            {
                if (i == PlayerPrefs.GetInt("hero_level"))
                {
                    health -= i * 20;
                }
            }
            // Every strike starts another DeEffectThunder, so after two strikes within ten seconds
            // the earlier coroutine clears lightEff at its own deadline.
            lightEff = true;
            speed = 0;
            anim.GetComponentInChildren<Animator>().speed = 0;
            //doi mau sprite
            foreach (Transform child in transform)
            {
                // Children named Blood_Progress are left untinted so the health bar keeps its
                // colour; every tint below follows the same rule.
                if (child.name != "Blood_Progress")
                    child.GetComponent<UISprite>().color = new Color32(60, 60, 60, 255);
            }
            EffectThunder(transform.position);
            StartCoroutine(DeEffectThunder());
        }
        else if (coll.gameObject.tag == "fire")
        {
            // Fire ticks BloodCountDown immediately and then every 0.1 s until DeEffectFire
            // cancels it.
            InvokeRepeating("BloodCountDown", 0, 0.1f);
            fireEff = true;
            //doi mau sprite
            foreach (Transform child in transform)
            {
                if (child.name != "Blood_Progress")
                    child.GetComponent<UISprite>().color = new Color32(255, 161, 161, 255);
            }
            StartCoroutine(DeEffectFire());
        }
        else if (coll.gameObject.tag == "ice")
        {
            // Ice ticks once a second. Fire and ice share BloodCountDown, so the one that ends
            // first starts the other's ticks again.
            InvokeRepeating("BloodCountDown", 0, 1f);
            // The ice flag and the slowdown come from OnTriggerStay2D, not from this call.
            StartCoroutine(DeEffectIce());
        }
        else if (coll.gameObject.tag == "sword_hero" && Hero_Controller.damage > 0)
        {
            // Swords of the hero, soldier 1 and soldier 3 hit only while their damage is positive;
            // soldier 2 and 4 swords always subtract. The Blood argument sets the splash height.
            health -= Hero_Controller.damage;
            Blood(90);
        }
        else if (coll.gameObject.tag == "sword_sol1" && Soldier1_Controller.damage > 0)
        {
            health -= Soldier1_Controller.damage;
            Blood(90);
        }
        else if (coll.gameObject.tag == "sword_sol2")
        {
            health -= Soldier2_Controller.damage;
            Blood(50);
        }
        else if (coll.gameObject.tag == "sword_sol3" && Soldier3_Controller.damage > 0)
        {
            health -= Soldier3_Controller.damage;
            Blood(90);
        }
        else if (coll.gameObject.tag == "sword_sol4")
        {
            health -= Soldier4_Controller.damage;
            Blood(50);
        }
    }

    void OnTriggerStay2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "ice")
        {
            // Re-applied every physics step while the enemy stays inside ice, so it overrides what
            // DeEffectThunder restores.
            iceEff = true;
            //doi mau sprite
            foreach (Transform child in transform)
            {
                if (child.name != "Blood_Progress")
                    child.GetComponent<UISprite>().color = new Color32(103, 173, 255, 255);
            }

            // Lightning with ice freezes everything. Ice alone halves the animation speed and,
            // while idle, the walking speed to 0.09.
            if (trig == "attack" && lightEff)
            {
                speed = 0;
                anim.GetComponentInChildren<Animator>().speed = 0;
            }
            else if (trig == "attack" && !lightEff)
            {
                speed = 0;
                anim.GetComponentInChildren<Animator>().speed = 0.5f;
            }
            else if (trig == "idle" && !lightEff)
            {
                speed = 0.09f;
                anim.GetComponentInChildren<Animator>().speed = 0.5f;
            }
            else if (trig == "idle" && lightEff)
            {
                speed = 0;
                anim.GetComponentInChildren<Animator>().speed = 0;
            }
        }
    }

    void BloodCountDown()
    {
        for (int i = 1; i <= 15; i++)
        {
            if (i == PlayerPrefs.GetInt("hero_level"))
            {
                // Each tick removes 0.2 × hero level. At hero level 2, fire removes about 4 health
                // a second and ice 0.4.
                health -= i * 0.2f;
            }
        }
    }

    void EffectThunder(Vector3 pos)
    {
        GameObject thunder;
        // Thunder appears 1/24 units right of pos and 1/4 units above it, goes under "bg" and
        // lasts three seconds.
        thunder = Instantiate(thunder_effect2, new Vector3(pos.x + (1f / 24), pos.y + (1f / 4), 0f), thunder_effect2.transform.rotation) as GameObject;
        thunder.transform.parent = GameObject.FindGameObjectWithTag("bg").transform;
        thunder.transform.localScale = new Vector3(1f, 1f, 1f);
        Destroy(thunder, 3f);
    }

    IEnumerator DeEffectIce()
    {
        yield return new WaitForSeconds(10f);
        // Cancelling removes every pending BloodCountDown, fire's included, so fire's 0.1 s ticks
        // start again if fire is still active.
        CancelInvoke("BloodCountDown");
        iceEff = false;
        if (fireEff)
            InvokeRepeating("BloodCountDown", 0.1f, 0.1f);
        // Lightning keeps the enemy frozen; otherwise movement and animation resume at normal
        // speed.
        if (lightEff)
        {
            speed = 0f;
            anim.GetComponentInChildren<Animator>().speed = 0;
        }
        else
        {
            speed = 0.18f;
            anim.GetComponentInChildren<Animator>().speed = 1f;
        }
        // Tint priority after ice: fire pink, then lightning grey, otherwise white.
        foreach (Transform child in transform)
        {
            if (fireEff)
            {
                if (child.name != "Blood_Progress")
                    child.GetComponent<UISprite>().color = new Color32(255, 161, 161, 255);
            }
            else if (lightEff)
            {
                if (child.name != "Blood_Progress")
                    child.GetComponent<UISprite>().color = new Color32(60, 60, 60, 255);
            }
            else
            {
                if (child.name != "Blood_Progress")
                    child.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
            }
        }
    }

    IEnumerator DeEffectFire()
    {
        yield return new WaitForSeconds(10f);
        // Same cancel-and-restart pattern as DeEffectIce, bringing back ice's one-second ticks if
        // ice is still on.
        CancelInvoke("BloodCountDown");
        fireEff = false;
        if (iceEff)
            InvokeRepeating("BloodCountDown", 1f, 1f);
        // Tint priority after fire: ice blue, then lightning grey, otherwise white.
        foreach (Transform child in transform)
        {
            if (iceEff)
            {
                if (child.name != "Blood_Progress")
                    child.GetComponent<UISprite>().color = new Color32(103, 173, 255, 255);
            }
            else if (lightEff)
            {
                if (child.name != "Blood_Progress")
                    child.GetComponent<UISprite>().color = new Color32(60, 60, 60, 255);
            }
            else
            {
                if (child.name != "Blood_Progress")
                    child.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
            }
        }
    }

    IEnumerator DeEffectThunder()
    {
        yield return new WaitForSeconds(10f);
        // Movement and animation return to normal even under ice; OnTriggerStay2D slows them again
        // while the enemy stays inside ice.
        speed = 0.18f;
        lightEff = false;
        anim.GetComponentInChildren<Animator>().speed = 1f;
        // Tint priority after lightning: ice, then fire, otherwise white.
        foreach (Transform child in transform)
        {
            if (iceEff)
            {
                if (child.name != "Blood_Progress")
                    child.GetComponent<UISprite>().color = new Color32(103, 173, 255, 255);
            }
            else if (fireEff)
            {
                if (child.name != "Blood_Progress")
                    child.GetComponent<UISprite>().color = new Color32(255, 161, 161, 255);
            }
            else
            {
                if (child.name != "Blood_Progress")
                    child.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
            }
        }
    }
}
