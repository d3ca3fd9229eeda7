/*
 * Sets up the main menu when its scene starts. It scales this object to the panel's view size
 * against an 800x480 layout, fills in any missing saved settings with defaults, and sets the music
 * and sound toggles from the saved flags. Start records the decoration and logo positions, pushes
 * those objects off them, tweens them back over one second, and a coroutine shows the three
 * buttons after 1.5 seconds. The button handlers play a click and load the scene named Level, or
 * flip the saved music and sound flags. Escape calls showDialogGame on the current Android
 * activity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Menu_Controller : MonoBehaviour {

	public GameObject bg;
	public GameObject deco1;
	public GameObject deco2;
	public GameObject logo;
	public GameObject btnStart;
	public GameObject btnMusic;
	public GameObject btnSound;
	
	Vector3 deco1_pos;
	Vector3 deco2_pos;
	Vector3 logo_pos;
	public  AudioClip btnClick;

	void Start () {
		GameObject panel = GameObject.FindGameObjectWithTag ("panel");
		// Each scale factor is the view size divided by the 800x480 reference, so a 1600x960 view
		// gives (2, 2, 0); the z of 0 flattens the object's depth.
		Vector3 scale = new Vector3 (panel.GetComponent<UIPanel> ().GetViewSize ().x/800,panel.GetComponent<UIPanel> ().GetViewSize ().y/480,0);
		gameObject.transform.localScale = scale;
		// Stored under scaleX and scaleY so the factors can be read back from PlayerPrefs after
		// this scene.
		PlayerPrefs.SetFloat ("scaleX", scale.x);
		PlayerPrefs.SetFloat ("scaleY", scale.y);

		CheckInfo ();
		CheckSound ();

		// The positions are captured before the offsets below, so each tween returns its object to
		// where it was placed in the scene.
		deco1_pos = deco1.transform.position;
		deco2_pos = deco2.transform.position;
		logo_pos = logo.transform.position;

		// The buttons stay hidden during the entrance tweens, and startMenu enables them again.
		btnStart.SetActive (false);
		btnMusic.SetActive (false);
		btnSound.SetActive (false);

		deco1.transform.position = new Vector3 (deco1.transform.position.x - 20, deco1.transform.position.y, 0);
		deco2.transform.position = new Vector3 (deco2.transform.position.x + 20, deco2.transform.position.y, 0);
		logo.transform.position = new Vector3 (logo.transform.position.x, logo.transform.position.y + 10, 0);

		iTween.MoveTo (deco1,iTween.Hash("position",deco1_pos,"time",1));
		iTween.MoveTo (deco2,iTween.Hash("position",deco2_pos,"time",1));
		iTween.MoveTo (logo,iTween.Hash("position",logo_pos,"time",1));

		StartCoroutine (startMenu());
	}

	IEnumerator startMenu(){
		// Waiting 1.5 seconds leaves half a second after the one-second tweens end.
		yield return new WaitForSeconds(1.5f);
		btnStart.SetActive (true);
		btnMusic.SetActive (true);
		btnSound.SetActive (true);
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			ExitGame();	
		}
	}

	public void ExitGame(){
		// AndroidJavaClass needs the Android runtime, so this call only works in an Android
		// player.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call ("showDialogGame");
	}
	 
	/// <summary>
	/// A default is written only when its key is missing, so saved values are never overwritten; on
	/// the first run, for example, coin becomes 100 and every level_sol key becomes 0.
	/// </summary>
	private void CheckInfo(){
		if (!PlayerPrefs.HasKey ("player_level")) {
			PlayerPrefs.SetInt ("player_level",1);
		}
		if (!PlayerPrefs.HasKey ("level")) {
			PlayerPrefs.SetInt ("level",1);
		}	
		if (!PlayerPrefs.HasKey ("hero_level")) {
			PlayerPrefs.SetInt ("hero_level",1);
		}
		if (!PlayerPrefs.HasKey ("exp")) {
			PlayerPrefs.SetInt ("exp",0);
		}	
		if (!PlayerPrefs.HasKey ("coin")) {
			PlayerPrefs.SetInt ("coin",100);
		}		
		if (!PlayerPrefs.HasKey ("dame1")) {
			PlayerPrefs.SetInt ("dame1",10);
		}	
		if (!PlayerPrefs.HasKey ("dame2")) {
			PlayerPrefs.SetInt ("dame2",15);
		}	
		if (!PlayerPrefs.HasKey ("dame3")) {
			PlayerPrefs.SetInt ("dame3",20);
		}	
		if (!PlayerPrefs.HasKey ("dame4")) {
			PlayerPrefs.SetInt ("dame4",25);
		}		
		if (!PlayerPrefs.HasKey ("health1")) {
			PlayerPrefs.SetInt ("health1",300);
		}	
		if (!PlayerPrefs.HasKey ("health2")) {
			PlayerPrefs.SetInt ("health2",150);
		}	
		if (!PlayerPrefs.HasKey ("health3")) {
			PlayerPrefs.SetInt ("health3",500);
		}	
		if (!PlayerPrefs.HasKey ("health4")) {
			PlayerPrefs.SetInt ("health4",250);
		}	
		if (!PlayerPrefs.HasKey ("level_sol1")) {
			PlayerPrefs.SetInt ("level_sol1",0);
		}	
		if (!PlayerPrefs.HasKey ("level_sol2")) {
			PlayerPrefs.SetInt ("level_sol2",0);
		}	
		if (!PlayerPrefs.HasKey ("level_sol3")) {
			PlayerPrefs.SetInt ("level_sol3",0);
		}	
		if (!PlayerPrefs.HasKey ("level_sol4")) {
			PlayerPrefs.SetInt ("level_sol4",0);
		}	
		if (!PlayerPrefs.HasKey ("cost1")) {
			PlayerPrefs.SetInt ("cost1",100);
		}	
		if (!PlayerPrefs.HasKey ("cost2")) {
			PlayerPrefs.SetInt ("cost2",150);
		}	
		if (!PlayerPrefs.HasKey ("cost3")) {
			PlayerPrefs.SetInt ("cost3",200);
		}	
		if (!PlayerPrefs.HasKey ("cost4")) {
			PlayerPrefs.SetInt ("cost4",250);
		}
	}
	
	public void OnClickStart(){
		// The click plays on this object's AudioSource, so muting the music also silences it.
		gameObject.audio.PlayOneShot (btnClick);
		AutoFade.LoadLevel("Level" ,1,1,Color.black);
		iTween.PunchScale (btnStart,iTween.Hash("amount",new Vector3(0.5f,0.5f,0),"time",0.5f));
	}
	
	private void CheckSound(){
		if (!PlayerPrefs.HasKey ("music")) {
			PlayerPrefs.SetInt ("music",1);
		}
		if (!PlayerPrefs.HasKey ("sound")) {
			PlayerPrefs.SetInt ("sound",1);
		}
		
		// The toggle is the inverse of the flag: a music value of 1 turns the toggle off and
		// unmutes the audio, and 0 turns it on and mutes.
		if (PlayerPrefs.GetInt ("music") == 1) {
			btnMusic.GetComponent<UIToggle>().value = false;
			gameObject.audio.mute = false;
		} else {
			btnMusic.GetComponent<UIToggle>().value = true;
			gameObject.audio.mute = true;
		}
		
		// The sound flag only sets the toggle here; nothing in this class mutes audio because of
		// it.
		if (PlayerPrefs.GetInt ("sound") == 1) {
			btnSound.GetComponent<UIToggle>().value = false;
		} else {
			btnSound.GetComponent<UIToggle>().value = true;
		}
	}
	
	public void OnClickMusic(){
		
		// Reads the toggle's current value: true mutes and stores 0, false unmutes and stores 1,
		// which matches the mapping in CheckSound.
		if (btnMusic.GetComponent<UIToggle>().value == true) {
			gameObject.audio.mute = true;
			PlayerPrefs.SetInt ("music",0);
		} else {
			gameObject.audio.mute = false;
			PlayerPrefs.SetInt ("music",1);
		}
		
	}
	
	public void OnClickSound(){
		// Uses the same inverted mapping as the music toggle, but only the saved flag changes.
		if (btnSound.GetComponent<UIToggle>().value == true) {
			PlayerPrefs.SetInt ("sound",0);
		} else {
			PlayerPrefs.SetInt ("sound",1);
		}
	}
}
