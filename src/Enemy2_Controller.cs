/*
 * Runs one enemy that walks left, stops near the first hero in the shared hero list to play its
 * attack, and dies when its health runs out. Start scales health and damage from the stored level.
 * Update recomputes speed and the animation trigger every frame from the ice and lightning flags.
 * The trigger callbacks apply hits or start ten-second effects, and the coroutines ending those
 * effects restore speed, animator speed and tint by checking which other flags are still set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Enemy2_Controller : MonoBehaviour {

	private float speed; 
	private float health;
	public GameObject blood_bar;
	public GameObject thunder_effect2;
	public GameObject bullet;
	public GameObject blood_action;
	public GameObject die_effect;
	public Animator anim;
	/// <summary>
	/// Static, so every instance shares one value; each Update overwrites it, and OnTriggerStay2D
	/// reads whatever was written last.
	/// </summary>
	public static string trig;
	private bool iceEff ;
	private bool fireEff ;
	private bool lightEff ;
	private float health_start;
	/// <summary>
	/// Static and set from the level in CheckInfo, so all instances share the value from the one
	/// started last.
	/// </summary>
	public static int damage;
	/// <summary>
	/// Found once in Start and used as the parent for spawned bullets; Die, Blood and EffectThunder
	/// look it up again by tag.
	/// </summary>
	GameObject bg;
	void Start () {
		CheckInfo ();
		speed = 0.18f;
		// Must follow CheckInfo, which sets health; Update divides by this value to size the
		// health bar.
		health_start = health;
		trig = "idle";
		iceEff = false;
		fireEff = false;
		lightEff = false;
		bg = GameObject.FindGameObjectWithTag ("bg");
	}
	/// <summary>
	/// Only a stored level from 1 to 15 matches. For level L, damage is 15L and health 250L, so
	/// level 3 gives 45 and 750. Any other level leaves both unchanged.
	/// </summary>
	void CheckInfo(){
		for(int i = 1;i<=15;i++){
			if(i == PlayerPrefs.GetInt("level")){
				damage = i*15;
				health = i*250;
			}
		}
	}

	// Update is called once per frame
	void Update () {
		// The fill is current over starting health, so 500 of 750 shows two thirds.
		blood_bar.GetComponent<UISprite> ().fillAmount = health/health_start;
		// Destroy takes effect at the end of the frame, so the rest of Update still runs this
		// frame after the enemy dies.
		if (health <= 0) {
			Die();
			Hero_Controller.exp+=7;
			Hero_Controller.CheckLevel ();
			Destroy(this.gameObject);
			GamePlay.listOfEnemy.Remove (this.gameObject);
		}
		// Reorders the shared hero list in place, so other readers of that list see the new order;
		// index 0 is the target used below.
		if (GamePlay.listOfHero.Count > 1) {
			SortList(GamePlay.listOfHero);
		}
		if (GamePlay.listOfHero.Count == 0) {
			// Lightning stops movement whatever the ice state; ice alone halves the base 0.18 to
			// 0.09.
			if(!iceEff && !lightEff){
				speed = 0.18f;
			}
			else if(iceEff && !lightEff){
				speed = 0.09f;
			}
			else if(lightEff && !iceEff){
				speed = 0;
			}
			else if(iceEff && lightEff){
				speed = 0;
			}
			trig = "idle";
		}else if (Vector3.Distance (this.transform.position, GamePlay.listOfHero [0].transform.position) < 2.0833335f) {
				speed = 0;
				trig = "attack";
		}else {
			if(!iceEff && !lightEff){
				speed = 0.18f;
			}
			else if(iceEff && !lightEff){
				speed = 0.09f;
			}
			else if(lightEff && !iceEff){
				speed = 0;
			}
			else if(iceEff && lightEff){
				speed = 0;
			}
			trig = "idle";
		}

		// Speed is scaled by frame time, so it is in units per second, moving left in local space.
		this.transform.Translate (Vector3.left * speed * Time.deltaTime);

		anim.SetTrigger (trig);
	}
	void SortList(List<GameObject> l){
		for (int i = 0; i<l.Count-1; i++) {
			for(int j = 1;j<l.Count;j++){
				if(Vector3.Distance(this.transform.position,l[i].transform.position)>Vector3.Distance(this.transform.position,l[j].transform.position)){
					GameObject temp = l[i];
					l[i] = l[j];
					l[j] = temp;
				}
			}
		}
	}
	public AudioClip attackSound;
	/// <summary>
	/// Spawns a bullet 1/8 left of and 1/48 above the enemy, parented to bg and scaled to 0.8.
	/// </summary>
	void Attack(){
		GetComponent<AudioSource> ().PlayOneShot (attackSound);
		GameObject b = Instantiate(bullet, new Vector3(this.transform.position.x-1f/8f, this.transform.position.y+1f/48f, 0), bullet.transform.rotation) as GameObject;
		b.transform.parent = bg.transform;
		b.transform.localScale = new Vector3(0.8f,0.8f,1);
	}
	void Die(){
		GameObject e = Instantiate (die_effect, new Vector3 (this.transform.position.x, this.transform.position.y + 5f/60f, 0), die_effect.transform.rotation) as GameObject;
		e.transform.parent = GameObject.FindGameObjectWithTag ("bg").transform;
		e.transform.localScale = new Vector3 (1.4f , 1.4f , 1f);
		e.GetComponent<UISprite> ().depth = 350;
		Destroy (e, 1);
	}
	/// <summary>
	/// posY sets the splash height in steps of 1/240, so 90 puts it 0.375 above the enemy and 50
	/// about 0.208 above.
	/// </summary>
	void Blood(int posY){
		GameObject ef = Instantiate (blood_action, new Vector3 (this.transform.position.x-10f/60f, this.transform.position.y + posY *1f/240f, 0), blood_action.transform.rotation) as GameObject;
		ef.transform.parent = GameObject.FindGameObjectWithTag ("bg").transform;
		ef.transform.localScale = new Vector3 (0.8f , 0.8f , 1f);
		Destroy (ef, 0.5f);
	}
	/// <summary>
	/// Lightning deals 20 per hero level once, so hero level 4 costs 80 health. It also freezes
	/// movement and animation with a grey tint for ten seconds.
	/// </summary>
	void OnTriggerEnter2D(Collider2D coll){
		if (coll.gameObject.tag == "lighting") {
			for(int i = 1;i<=15;i++){
				if(i == PlayerPrefs.GetInt("hero_level")){
					health-=i*20;
				}
			}
			lightEff = true;
			speed = 0;
			anim.GetComponentInChildren<Animator>().speed = 0;
			foreach(Transform child in transform){
				if(child.name != "Blood_Progress"){
					child.GetComponent<UISprite>().color = new Color32(60,60,60,255);
				}
			}
			EffectThunder(transform.position);
			StartCoroutine(DeEffectThunder());
		}
		else if(coll.gameObject.tag == "fire"){
			// Burns 0.2 per hero level every 0.1 seconds until DeEffectFire cancels it ten seconds
			// later, about 100 ticks or 20 per hero level in total.
			InvokeRepeating("BloodCountDown",0,0.1f);
			fireEff = true;
			foreach(Transform child in transform){
				if(child.name != "Blood_Progress"){
					child.GetComponent<UISprite>().color = new Color32(255,161,161,255);
				}
			}
			StartCoroutine(DeEffectFire());
		}
		else if(coll.gameObject.tag == "ice"){
			// Ice ticks once a second for 0.2 per hero level; the slowing is applied in
			// OnTriggerStay2D while the enemy stays in the ice.
			InvokeRepeating("BloodCountDown",0,1);
			StartCoroutine(DeEffectIce());
		}
		else if(coll.gameObject.tag == "sword_hero" && Hero_Controller.damage > 0){
			health-=Hero_Controller.damage;
			Blood(90);
		}
		else if(coll.gameObject.tag == "sword_sol1" && Soldier1_Controller.damage > 0){
			health-=Soldier1_Controller.damage;
			Blood(90);
		}
		else if (coll.gameObject.tag == "sword_sol2"){
			health -= Soldier2_Controller.damage;
			Blood(50);
		}
		else if(coll.gameObject.tag == "sword_sol3" && Soldier3_Controller.damage > 0){
			health -= Soldier3_Controller.damage;
			Blood(90);
		}
		else if(coll.gameObject.tag == "sword_sol4"){
			health -= Soldier4_Controller.damage;
			Blood(50);
		}
	}
	/// <summary>
	/// Runs every physics step inside ice and sets iceEff, which Update uses to halve walking
	/// speed. Animation runs at half speed unless lightning has stopped it.
	/// </summary>
	void OnTriggerStay2D(Collider2D coll){
		if (coll.gameObject.tag == "ice"){
			iceEff = true;
			foreach(Transform child in transform){
				if(child.name != "Blood_Progress"){
					child.GetComponent<UISprite>().color = new Color32(103,173,255,255);
				}
			}
			if(trig == "attack" && lightEff){
				speed = 0;
				anim.GetComponentInChildren<Animator>().speed = 0;
			}
			else if(trig == "attack" && !lightEff){
				speed = 0;
				anim.GetComponentInChildren<Animator>().speed = 0.5f;
			}
			else if (trig == "idle" && !lightEff){
				speed = 0.09f;
				anim.GetComponentInChildren<Animator>().speed = 0.5f;

			}
			else if (trig == "idle" && lightEff){
				speed = 0;
				anim.GetComponentInChildren<Animator>().speed = 0;
			}
		}
	}
	/// <summary>
	/// Only hero levels 1 to 15 deal damage; at level 5 each tick removes 1.
	/// </summary>
	void BloodCountDown(){
		for(int i = 1; i<=15; i++){
			if(i == PlayerPrefs.GetInt("hero_level")){
				health -= i * 0.2f;
			}
		}
	}
	/// <summary>
	/// The thunder visual is removed after three seconds, well before the ten-second stun ends.
	/// </summary>
	void EffectThunder(Vector3 pos){
		GameObject e = Instantiate(thunder_effect2, new Vector3(pos.x+1f/24, pos.y+0.25f, 0), thunder_effect2.transform.rotation) as GameObject;
		e.transform.parent = GameObject.FindGameObjectWithTag("bg").transform;
		e.transform.localScale = new Vector3(1,1,1);
		Destroy(e, 3);
	}
	IEnumerator DeEffectIce(){
		yield return new WaitForSeconds (10f);
		// Also cancels any fire burn, because both share one repeating method; a burn still
		// running starts again below.
		CancelInvoke ("BloodCountDown");
		iceEff = false;
		if(fireEff){
			InvokeRepeating("BloodCountDown",0.1f,0.1f);
		}
		if(lightEff){
			speed = 0;
			anim.GetComponentInChildren<Animator>().speed = 0;
		}
		else{
			speed = 0.18f;
			anim.GetComponentInChildren<Animator>().speed = 1;
		}
		foreach(Transform child in transform){
			if(fireEff){
				if(child.name != "Blood_Progress"){
					child.GetComponent<UISprite>().color = new Color32(255,161,161,255);
				}
			}
			else if(lightEff){
				if(child.name != "Blood_Progress"){
					child.GetComponent<UISprite>().color = new Color32(60,60,60,255);
				}
			}
			else{
				if(child.name != "Blood_Progress"){
					child.GetComponent<UISprite>().color = new Color32(255,255,255,255);
				}
			}
		}
	}
	IEnumerator DeEffectFire(){
		yield return new WaitForSeconds (10f);
		CancelInvoke ("BloodCountDown");
		fireEff = false;
		// Ice ticking restarts only if ice is still active, after a one-second delay that matches
		// its usual interval.
		if(iceEff){
			InvokeRepeating("BloodCountDown",1,1);
		}
		foreach(Transform child in transform){
			if(iceEff){
				if(child.name != "Blood_Progress"){
					child.GetComponent<UISprite>().color = new Color32(103,173,255,255);
				}
			}
			else if(lightEff){
				if(child.name != "Blood_Progress"){
					child.GetComponent<UISprite>().color = new Color32(60,60,60,255);
				}
			}
			else{
				if(child.name != "Blood_Progress"){
					child.GetComponent<UISprite>().color = new Color32(255,255,255,255);
				}
			}
		}
	}
	IEnumerator DeEffectThunder(){
		yield return new WaitForSeconds (10f);
		// Sets the base speed without checking ice; Update recomputes speed from the flags on the
		// next frame.
		speed = 0.18f;
		lightEff = false;
		anim.GetComponentInChildren<Animator>().speed = 1;
		// On recovery the tint falls back to ice first, then fire, then none.
		foreach(Transform child in transform){
			if(iceEff){
				if(child.name != "Blood_Progress"){
					child.GetComponent<UISprite>().color = new Color32(103,173,255,255);
				}
			}
			else if(fireEff){
				if(child.name != "Blood_Progress"){
					child.GetComponent<UISprite>().color = new Color32(255,161,161,255);
				}
			}
			else{
				if(child.name != "Blood_Progress"){
					child.GetComponent<UISprite>().color = new Color32(255,255,255,255);
				}
			}
		}
	}

}
