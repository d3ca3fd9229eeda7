/*
 * Runs one enemy that walks left, halts close to the first hero in the shared hero list to attack,
 * and dies when its health runs out. Start scales health and damage from the stored level. Update
 * recomputes speed and the shared animation trigger each frame from the ice and lightning flags.
 * The trigger callbacks apply hits or start ten-second effects, and the coroutines ending those
 * effects restore speed, animator speed and tint. Attack sets the static damage and records itself
 * as striker, and Idle on that same instance sets it back to zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Enemy3_Controller : MonoBehaviour {

	private float speed; 
	private float health;
	public GameObject blood_bar;
	public GameObject thunder_effect2;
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
	/// Static and shared by all instances. CheckInfo and Attack set it from the level, and Idle
	/// zeroes it when called on the striker.
	/// </summary>
	public static int damage;
	/// <summary>
	/// The Enemy3 whose Attack set damage last: only its Idle clears it.
	/// </summary>
	static Enemy3_Controller striker;
	public AudioClip attackSound2;
	public AudioClip attackSound;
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
	}
	/// <summary>
	/// Only a stored level from 1 to 15 matches. For level L, damage is 20L and health 300L, so
	/// level 2 gives 40 and 600. Any other level leaves both unchanged.
	/// </summary>
	void CheckInfo(){
		for(int i = 1;i<=15;i++){
			if(i == PlayerPrefs.GetInt("level")){
				damage = i*20;
				health = i*300;
			}
		}
	}

	// Update is called once per frame
	void Update () {
		// The fill is current over starting health, so 150 of 600 shows a quarter.
		blood_bar.GetComponent<UISprite> ().fillAmount = health/health_start;
		// Killing this enemy grants 10 experience. Destroy waits until the end of the frame, so
		// the rest of Update still runs once more.
		if (health <= 0) {
			Die();
			Hero_Controller.exp+=10;
			Hero_Controller.CheckLevel();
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
		}else if (Vector3.Distance (this.transform.position, GamePlay.listOfHero [0].transform.position) < 1f/2.4f) {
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
	/// <summary>
	/// The death effect sits 5/60 above the enemy at sprite depth 250 and is removed after one
	/// second.
	/// </summary>
	void Die(){
		GameObject e = Instantiate (die_effect, new Vector3 (this.transform.position.x, this.transform.position.y + 5f/60f, 0), die_effect.transform.rotation) as GameObject;
		e.transform.parent = GameObject.FindGameObjectWithTag ("bg").transform;
		e.transform.localScale = new Vector3 (1.4f , 1.4f , 1f);
		e.GetComponent<UISprite> ().depth = 250;
		Destroy (e, 1);
	}
	/// <summary>
	/// posY sets the splash height in steps of 1/240, so 90 puts it 0.375 above the enemy.
	/// </summary>
	void Blood(int posY){
		GameObject ef = Instantiate (blood_action, new Vector3 (this.transform.position.x-10f/60f, this.transform.position.y + posY *1f/240f, 0), blood_action.transform.rotation) as GameObject;
		ef.transform.parent = GameObject.FindGameObjectWithTag ("bg").transform;
		ef.transform.localScale = new Vector3 (0.8f , 0.8f , 1f);
		Destroy (ef, 0.5f);
	}
	/// <summary>
	/// Zeroing the shared static damage stops hits from landing outside the attack window. Only
	/// the enemy that set it clears it, so that another Enemy3's swing still lands.
	/// </summary>
	void Idle(){
		if(striker == this){
			damage = 0;
		}
	}
	/// <summary>
	/// Striker is set first so that a later Idle on this instance can clear the damage set here.
	/// The damage uses the same 20 per level as CheckInfo.
	/// </summary>
	void Attack(){
		striker = this;
		GetComponent<AudioSource> ().PlayOneShot (attackSound);
		// PlayOneShot lets both clips sound together on one source.
		GetComponent<AudioSource> ().PlayOneShot (attackSound2);
		for(int i = 1;i<=15;i++){
			if(i == PlayerPrefs.GetInt("level")){
				damage = i*20;
			}
		}
	}
	void OnTriggerEnter2D(Collider2D coll){
		// Lightning deals 20 per hero level once, so hero level 3 costs 60 health. It also freezes
		// movement and animation with a grey tint for ten seconds.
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
			// later, about 100 ticks or 20 per hero level.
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
	/// The thunder visual is removed after three seconds, before the ten-second stun ends.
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
		// A burn that is still running resumes at its 0.1-second interval.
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
