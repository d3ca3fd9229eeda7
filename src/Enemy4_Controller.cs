/*
 * Runs one enemy that walks left, stops to attack the nearest hero in range, and takes damage and
 * status effects from colliding triggers. Level data from PlayerPrefs sets its health and shared
 * damage at Start, and Update turns health, hero distance and the ice, fire and lightning flags
 * into speed, an animator trigger and death. Trigger handlers set those flags and start timed
 * coroutines, and the coroutines clear them after 10 seconds. The fire and ice ticks share one
 * repeating BloodCountDown call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Enemy4_Controller : MonoBehaviour {

	float speed;
	float health;
	/// <summary>
	/// Static, so every instance shares it, and the last enemy to run Update decides the trigger
	/// that all of them see.
	/// </summary>
	public static string trig;
	public static int damage;

	public GameObject blood_bar;
	public GameObject thunder_effect2;
	public GameObject bullet;
	public GameObject blood_action;
	public GameObject die_effect;
	public Animator anim;
	bool iceEff,fireEff,lightEff;
	float health_start;
	GameObject bg;
	public AudioClip attackSound;

	// Use this for initialization
	void Start () {
		CheckInfo ();
		speed = 0.18f;
		health_start = health;
		trig="idle";
		iceEff = false;
		fireEff = false;
		lightEff = false;
		bg = GameObject.FindGameObjectWithTag ("bg");
	}

	void CheckInfo(){
		// For a stored level of 3 this gives damage 75 and health 1050. For a level outside 1 to
		// 15 neither field is set, so health stays 0 and the first Update takes the death branch.
		for (int i=1; i<=15; i++) {
			if(i == PlayerPrefs.GetInt("level")){
				damage = i * 25;
				health = i * 350;
			}
		}
	}

	// Update is called once per frame
	void Update () {
		// health_start is captured once in Start, so the bar shows the fraction of starting health
		// that is left.
		blood_bar.GetComponent<UISprite> ().fillAmount = health / health_start;
		if (health <= 0) {
			Die();
			Hero_Controller.exp+=12;
			Hero_Controller.CheckLevel();
			// Destroy takes effect at the end of the frame, so the rest of this Update still runs
			// on the dying object.
			Destroy (this.gameObject);
			GamePlay.listOfEnemy.Remove (this.gameObject);
		}

		// Sorting puts the nearest hero at listOfHero[0], the target below.
		if (GamePlay.listOfHero.Count > 1) {
			// The i = 0 pass compares index 0 with every other entry and swaps whenever a nearer
			// one is found. Later passes only touch indices from 1 upward, so only index 0 is
			// relied on.
			SortList (GamePlay.listOfHero);		
		}

		if (GamePlay.listOfHero.Count == 0) {
			// Speed table: 0.18 with no effect, halved to 0.09 under ice alone, and 0 whenever
			// lightning is active.
			if(!iceEff && !lightEff){
				speed = 0.18f;	
			}
			else if(iceEff && !lightEff){
				speed = 0.09f;
			}
			else if(lightEff && !iceEff){
				speed =0f;
			}
			else if(iceEff && lightEff){
				speed = 0f;
			}
			trig = "idle";
		} 

		else {
			// Inside this range the enemy stops and plays its attack. Otherwise it keeps walking
			// at the effect-adjusted speed.
			if(Vector3.Distance(transform.position,GamePlay.listOfHero[0].transform.position) < 2.9166667f){
				speed = 0f;
				trig = "attack";
			}
			else{
				if(!iceEff && !lightEff){
					speed = 0.18f;	
				}
				else if(iceEff && !lightEff){
					speed = 0.09f;
				}
				else if(lightEff && !iceEff){
					speed =0f;
				}
				else if(iceEff && lightEff){
					speed = 0f;
				}
				trig = "idle";
			}
		}
		
		// speed is in world units per second, because it is scaled by frame time.
		transform.Translate (Vector3.left * speed * Time.deltaTime);
		anim.SetTrigger (trig);
	}

	void SortList(List<GameObject> l){
		for (int i=0; i<l.Count-1; i++) {
			for(int j=1;j<l.Count;j++){
				if (Vector3.Distance (transform.position, l [i].transform.position) > Vector3.Distance (transform.position, l [j].transform.position)) {
					GameObject temp;
					temp = l[i];
					l[i]=l[j];
					l[j]=temp;
				}
					
			}
		}
	}

	void Attack(){
		gameObject.GetComponent<AudioSource> ().PlayOneShot (attackSound);
		// Spawns the shot a little left of and above the enemy. It is parented under the bg object
		// with unit local scale.
		GameObject obj_bullet=Instantiate(bullet,new Vector3(transform.position.x-0.16666667f,transform.position.y +0.16666667f, 0), bullet.transform.rotation) as GameObject;
		obj_bullet.transform.parent=bg.transform;
		obj_bullet.transform.localScale=new Vector3(1,1,1);

	}

	void Die(){
		GameObject obj_die=Instantiate(die_effect,new Vector3(transform.position.x, transform.position.y + 0.083333336f, 0), die_effect.transform.rotation) as GameObject;
		obj_die.transform.parent=GameObject.FindGameObjectWithTag ("bg").transform;
		obj_die.transform.localScale=new Vector3(1.4f,1.4f,1);
		// A depth of 150 draws the effect above lower-depth sprites. The effect removes itself
		// after one second.
		obj_die.GetComponent<UISprite> ().depth = 150;
		Destroy (obj_die, 1);
	}

	
	void Blood(int posY){
		// posY scales the vertical offset. For example, 90 puts the splash 0.375 above the enemy
		// and 50 puts it about 0.208 above.
		GameObject obj_blood=Instantiate(blood_action,new Vector3(transform.position.x -0.16666667f,transform.position.y + posY * 0.004166667f, 0), blood_action.transform.rotation) as GameObject;
		obj_blood.transform.parent=GameObject.FindGameObjectWithTag ("bg").transform;
		obj_blood.transform.localScale=new Vector3(0.8f,0.8f,1);
		Destroy (obj_blood, 0.5f);
	}    

	void OnTriggerEnter2D(Collider2D coll){
		if (coll.gameObject.tag == "lighting") {
			for (int i = 1; i <= 15; i++) {
				// At hero level 4 a lightning hit removes 80 health at once.
				if (i == PlayerPrefs.GetInt ("hero_level")) {
					health -= i * 20;
				}
			}
			lightEff=true;
			speed=0;
			// The animator is frozen and every child sprite except the health bar is tinted gray
			// until DeEffectThunder undoes it.
			anim.GetComponentInChildren<Animator> ().speed = 0;
			foreach (Transform child in transform) {
				if(child.name != "Blood_Progress"){
					child.GetComponent<UISprite>().color = new Color32(60,60,60,255);
				}
			}
			EffectThunder (transform.position);
			StartCoroutine (DeEffectThunder ());
			
		}
		else if (coll.gameObject.tag == "fire") {
			// At hero level 5 each tick removes 1 health, which comes to 10 per second at
			// 0.1-second ticks.
			InvokeRepeating ("BloodCountDown", 0, 0.1f);
			fireEff=true;
			foreach (Transform child in transform) {
				if(child.name != "Blood_Progress"){
					child.GetComponent<UISprite>().color = new Color32(255,161,161,255);
				}
			}
			StartCoroutine (DeEffectFire ());

		}
		else if (coll.gameObject.tag == "ice") {
			// Ice ticks once per second; DeEffectFire and DeEffectIce both cancel every
			// BloodCountDown, so the one that ends starts the other's ticks again.
			InvokeRepeating ("BloodCountDown", 0, 1);
			StartCoroutine (DeEffectIce ());

		}
		else if(coll.gameObject.tag == "sword_hero" && Hero_Controller.damage > 0){
			health-=Hero_Controller.damage;
			Blood (90);
		}
		else if(coll.gameObject.tag == "sword_sol1" && Soldier1_Controller.damage > 0){
			health-=Soldier1_Controller.damage;
			Blood (90);
		}
		else if(coll.gameObject.tag == "sword_sol2"){
			health-=Soldier2_Controller.damage;
			Blood (50);
		}
		else if(coll.gameObject.tag == "sword_sol3" && Soldier3_Controller.damage > 0 ){
			health-=Soldier3_Controller.damage;
			Blood (90);
		}
		else if(coll.gameObject.tag == "sword_sol4"){
			health-=Soldier4_Controller.damage;
			Blood (50);
		}
	}
	
	void OnTriggerStay2D(Collider2D coll){
		// Runs on every physics step while overlapping ice, so iceEff and the blue tint are set
		// again even after DeEffectIce has cleared them.
		if (coll.gameObject.tag == "ice") {	
			iceEff = true;
			foreach (Transform child in transform) {
				if (child.name != "Blood_Progress") {
					child.GetComponent<UISprite> ().color = new Color32 (103, 173, 255, 255);
				}
			}

			if (trig == "attack" && lightEff) {
				speed = 0f;
				anim.GetComponentInChildren<Animator> ().speed = 0;
			}
			else if (trig == "attack" && !lightEff) {
				speed = 0f;
				// Ice alone halves the animation speed, and lightning freezes it completely.
				anim.GetComponentInChildren<Animator> ().speed = 0.5f;
			}
			else if (trig == "idle" && !lightEff) {
				speed = 0.09f;
				anim.GetComponentInChildren<Animator> ().speed = 0.5f;
			}
			else if (trig == "idle" && lightEff) {
				speed = 0f;
				anim.GetComponentInChildren<Animator> ().speed = 0;
			}
		}
	}

	void BloodCountDown(){
		for (int i=1; i<=15; i++) {
			if(i == PlayerPrefs.GetInt("hero_level")){
				// Each call removes hero_level × 0.2 health. Outside hero levels 1 to 15 it
				// removes nothing.
				health-=i*0.2f;
			}
		}
	}
	
	void EffectThunder(Vector3 pos){
		GameObject ob=Instantiate(thunder_effect2,new Vector3(pos.x +0.041666668f, pos.y + 0.25f , 0),thunder_effect2.transform.rotation) as GameObject;
		ob.transform.parent=GameObject.FindGameObjectWithTag ("bg").transform;
		ob.transform.localScale=new Vector3(1,1,1);
		Destroy (ob, 3);
	}

	IEnumerator DeEffectIce(){
		yield return new WaitForSeconds (10);
		// This cancels every pending BloodCountDown, including fire's, which is why fire's
		// 0.1-second ticks are restarted just below.
		CancelInvoke ("BloodCountDown");
		iceEff = false;
		if (fireEff) {
			InvokeRepeating ("BloodCountDown", 0.1f, 0.1f);
		}
		if (lightEff) {
			speed = 0;
			anim.GetComponentInChildren<Animator> ().speed = 0;
		} 
		else {
			speed = 0.18f;
			anim.GetComponentInChildren<Animator> ().speed = 1;
		}
		foreach (Transform child in transform) {
			// Tint priority after ice ends: fire first, then lightning, then plain white.
			if(fireEff){
				if (child.name != "Blood_Progress") {
					child.GetComponent<UISprite> ().color = new Color32 (255, 161, 161, 255);
				}
			}
			else if(lightEff){
				if (child.name != "Blood_Progress") {
					child.GetComponent<UISprite> ().color = new Color32 (60, 60, 60, 255);
				}
			}
			else{
				if (child.name != "Blood_Progress") {
					child.GetComponent<UISprite> ().color = new Color32 (255, 255, 255, 255);
				}
			}
		}
	}
	
	IEnumerator DeEffectFire(){
		yield return new WaitForSeconds (10);
		CancelInvoke ("BloodCountDown");
		fireEff = false;
		if (iceEff) {
			// Restores the one-second ice ticks that the cancel above also removed.
			InvokeRepeating ("BloodCountDown", 1, 1);
		}
		foreach (Transform child in transform) {
			if(iceEff){
				if (child.name != "Blood_Progress") {
					child.GetComponent<UISprite> ().color = new Color32 (103, 173, 255, 255);
				}
			}
			else if(lightEff){
				if (child.name != "Blood_Progress") {
					child.GetComponent<UISprite> ().color = new Color32 (60, 60, 60, 255);
				}
			}
			else{
				if (child.name != "Blood_Progress") {
					child.GetComponent<UISprite> ().color = new Color32 (255, 255, 255, 255);
				}
			}
		}
	}

	IEnumerator DeEffectThunder(){
		yield return new WaitForSeconds (10);
		// Resets speed and the animator regardless of ice. Update then recomputes speed from the
		// flags on the next frame.
		speed=0.18f;
		lightEff=false;
		anim.GetComponentInChildren<Animator> ().speed = 1;
		foreach (Transform child in transform) {				
			if(iceEff){
				if (child.name != "Blood_Progress") {
					child.GetComponent<UISprite> ().color = new Color32 (103, 173, 255, 255);
				}
			}
			else if(fireEff){
				if (child.name != "Blood_Progress") {
					child.GetComponent<UISprite> ().color = new Color32 (255, 161, 161, 255);
				}
			}
			else{
				if (child.name != "Blood_Progress") {
					child.GetComponent<UISprite> ().color = new Color32 (255, 255, 255, 255);
				}
			}
		}
	}

}
