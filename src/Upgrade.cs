/*
 * Drives an upgrade screen for four unit types, each with a level from 0 to 5 stored in
 * PlayerPrefs under "level_sol1" to "level_sol4". Coins are stored under "coin", and each type's
 * current stats under "dameN", "healthN" and "costN". The fields solIndex and levelSol hold the
 * selected type and its level, and must be set before CheckUpgrade and CheckPrice run, since both
 * switch on them to fill the stat labels and the price label. Update redraws the stars and the
 * next-level labels from levelSol every frame. A purchase raises the level through AddStar,
 * charges price, writes the new stats through UpgradeSol and refreshes the labels, and delay1 sets
 * timeScale back to 0 a second later.
 */
using UnityEngine;
using System.Collections;

public class Upgrade : MonoBehaviour {

	/// <summary>
	/// star1 to star5 form a row in which the first levelSol stars are active; CheckStar sets them
	/// each frame and AddStar lights the newly earned one.
	/// </summary>
	public GameObject star1;

	public GameObject star2;

	public GameObject star3;

	public GameObject star4;

	public GameObject star5;

	/// <summary>
	/// The Current labels show the selected type's stored stats read from PlayerPrefs; the Next
	/// labels show table values for one level up.
	/// </summary>
	public GameObject lbl_Current_Dame;

	public GameObject lbl_Current_Health;

	public GameObject lbl_Current_Cost;

	/// <summary>
	/// lbl_Next_Dame, lbl_Next_Health and lbl_Next_Cost, together with label5 to label8, are hidden
	/// by Update once levelSol exceeds 4.
	/// </summary>
	public GameObject lbl_Next_Dame;

	public GameObject lbl_Next_Health;

	public GameObject lbl_Next_Cost;

	public GameObject label5;

	public GameObject label6;

	public GameObject label7;

	public GameObject label8;

	/// <summary>
	/// lbl_Monney shows the stored coin count; lbl_Monney_Up shows price, or "MAX" at level 5.
	/// </summary>
	public GameObject lbl_Monney;

	public GameObject lbl_Monney_Up;

	/// <summary>
	/// img_Sol shows the selected type by switching its sprite name between "it1" and "it4".
	/// </summary>
	public GameObject img_Sol;

	/// <summary>
	/// Spun in a loop from Start and shown only during the one second after a purchase.
	/// </summary>
	public GameObject effect;

	/// <summary>
	/// btn_Sol1 to btn_Sol4 select a type; the selected one is scaled to 1 and the others to 0.7.
	/// </summary>
	public GameObject btn_Sol1;

	public GameObject btn_Sol2;

	public GameObject btn_Sol3;

	public GameObject btn_Sol4;

	/// <summary>
	/// Hidden whenever the selected type is at level 5, and also during the purchase delay.
	/// </summary>
	public GameObject btn_Upgrade;

	public GameObject btn_Home;

	public GameObject btn_Replay;

	public GameObject btn_Resume;

	/// <summary>
	/// Level of the selected type, 0 to 5, copied from PlayerPrefs on selection and incremented by
	/// AddStar.
	/// </summary>
	private int levelSol;

	/// <summary>
	/// Selected type, 1 to 4; it picks the PlayerPrefs keys and tables used by CheckPrice,
	/// CheckUpgrade, UpgradeSol and AddStar.
	/// </summary>
	private int solIndex;

	/// <summary>
	/// Coins needed for the next level of the selected type, set by CheckPrice; at level 5 no case
	/// matches, so it keeps its last value.
	/// </summary>
	private int price;

	/// <summary>
	/// Per-type next-level stats, filled by CheckUpgrade for levels 0 to 4 and used only to fill
	/// the Next labels.
	/// </summary>
	private int nextCost1;

	private int nextCost2;

	private int nextCost3;

	private int nextCost4;

	private int nextDame1;

	private int nextDame2;

	private int nextDame3;

	private int nextDame4;

	private int nextHealth1;

	private int nextHealth2;

	private int nextHealth3;

	private int nextHealth4;

	/// <summary>
	/// Played on a successful purchase, on top of btnClick.
	/// </summary>
	public AudioClip upSound;

	public AudioClip btnClick;

	// Use this for initialization
	private void Start () {
		// Runs first, so the positions it records are the ones the buttons have in the scene.
		ActionStart ();
		// Type 1 is shown first; its level has to be loaded before CheckPrice and CheckUpgrade,
		// which switch on levelSol.
		levelSol = PlayerPrefs.GetInt ("level_sol1");
		// At level 5 nothing can be bought, so the button starts hidden; otherwise Start leaves it
		// as set in the scene.
		if (levelSol == 5) {
			btn_Upgrade.SetActive (false);		
		}
		solIndex = 1;
		CheckPrice ();
		CheckUpgrade ();
		// The coin label is set here and again after each purchase; no other code in this class
		// updates it.
		lbl_Monney.GetComponent<UILabel> ().text = PlayerPrefs.GetInt ("coin").ToString ();
		// Loops a linear rotation to 180 degrees on z every second, so effect spins continuously.
		iTween.RotateTo (effect, iTween.Hash (
			"rotation", new Vector3 (0f, 0f, 180f),
			"time", 1,
			"easetype", "linear",
			"looptype", "loop"
		));
	}
	
	// Update is called once per frame
	private void Update () {
		// Stars and Next labels are resynced each frame from levelSol, so any change to it shows
		// on the next frame without an explicit refresh.
		CheckStar ();
		// Above level 4 there is no next level, so the Next values and their captions are hidden;
		// CheckUpgrade has no case for 5, so those values would be left over from an earlier
		// level.
		if (levelSol > 4) {
			this.lbl_Next_Dame.SetActive (false);
			this.lbl_Next_Health.SetActive (false);
			this.lbl_Next_Cost.SetActive (false);
			this.label5.SetActive (false);
			this.label6.SetActive (false);
			this.label7.SetActive (false);
			this.label8.SetActive (false);
		} else {
			this.lbl_Next_Dame.SetActive (true);
			this.lbl_Next_Health.SetActive (true);
			this.lbl_Next_Cost.SetActive (true);
			this.label5.SetActive (true);
			this.label6.SetActive (true);
			this.label7.SetActive (true);
			this.label8.SetActive (true);
		}
	}

	/// <summary>
	/// Slide-in: records each button's position, offsets the type buttons 1 unit left and home,
	/// resume and replay 1 unit right with z forced to 0, then tweens each back over 0.2 seconds.
	/// Example: a type button at x = 2 starts at x = 1 and moves back to 2.
	/// </summary>
	private void ActionStart ()
	{
		Vector3 sol1Pos = this.btn_Sol1.transform.position;
		Vector3 sol2Pos = this.btn_Sol2.transform.position;
		Vector3 sol3Pos = this.btn_Sol3.transform.position;
		Vector3 sol4Pos = this.btn_Sol4.transform.position;
		Vector3 homePos = this.btn_Home.transform.position;
		Vector3 resumePos = this.btn_Resume.transform.position;
		Vector3 replayPos = this.btn_Replay.transform.position;
		this.btn_Sol1.transform.position = new Vector3 (this.btn_Sol1.transform.position.x - 1f, this.btn_Sol1.transform.position.y, 0f);
		this.btn_Sol2.transform.position = new Vector3 (this.btn_Sol2.transform.position.x - 1f, this.btn_Sol2.transform.position.y, 0f);
		this.btn_Sol3.transform.position = new Vector3 (this.btn_Sol3.transform.position.x - 1f, this.btn_Sol3.transform.position.y, 0f);
		this.btn_Sol4.transform.position = new Vector3 (this.btn_Sol4.transform.position.x - 1f, this.btn_Sol4.transform.position.y, 0f);
		this.btn_Home.transform.position = new Vector3 (this.btn_Home.transform.position.x + 1f, this.btn_Home.transform.position.y, 0f);
		this.btn_Resume.transform.position = new Vector3 (this.btn_Resume.transform.position.x + 1f, this.btn_Resume.transform.position.y, 0f);
		this.btn_Replay.transform.position = new Vector3 (this.btn_Replay.transform.position.x + 1f, this.btn_Replay.transform.position.y, 0f);
		iTween.MoveTo (this.btn_Sol1, sol1Pos, 0.2f);
		iTween.MoveTo (this.btn_Sol2, sol2Pos, 0.2f);
		iTween.MoveTo (this.btn_Sol3, sol3Pos, 0.2f);
		iTween.MoveTo (this.btn_Sol4, sol4Pos, 0.2f);
		iTween.MoveTo (this.btn_Home, homePos, 0.2f);
		iTween.MoveTo (this.btn_Resume, resumePos, 0.2f);
		iTween.MoveTo (this.btn_Replay, replayPos, 0.2f);
	}

	/// <summary>
	/// Price table indexed by type and current level. Each step costs double the previous step:
	/// type 1 goes 1000, 1500 (+500), 2500 (+1000), 4500 (+2000), 8500 (+4000).
	/// </summary>
	private void CheckPrice ()
	{
		if (solIndex == 1) {
			switch (levelSol) {
			case 0:
				price = 1000;
				break;
			case 1:
				price = 1500;
				break;
			case 2:
				price = 2500;
				break;
			case 3:
				price = 4500;
				break;
			case 4:
				price = 8500;
				break;
			}
		} else if (solIndex == 2) {
			switch (levelSol) {
			case 0:
				price = 1500;
				break;
			case 1:
				price = 2500;
				break;
			case 2:
				price = 4500;
				break;
			case 3:
				price = 8500;
				break;
			case 4:
				price = 16500;
				break;
			}
		} else if (solIndex == 3) {
			switch (levelSol) {
			case 0:
				price = 2000;
				break;
			case 1:
				price = 3500;
				break;
			case 2:
				price = 6500;
				break;
			case 3:
				price = 12500;
				break;
			case 4:
				price = 24500;
				break;
			}
		} else if (solIndex == 4) {
			switch (levelSol) {
			case 0:
				price = 2500;
				break;
			case 1:
				price = 4500;
				break;
			case 2:
				price = 8500;
				break;
			case 3:
				price = 16500;
				break;
			case 4:
				price = 32500;
				break;
			}
		}
		// At level 5 no case above matched and price holds an old value, so the label shows "MAX"
		// instead.
		if (levelSol < 5) {
			lbl_Monney_Up.GetComponent<UILabel> ().text = price.ToString ();
		} else {
			lbl_Monney_Up.GetComponent<UILabel> ().text = "MAX";
		}
	}

	/// <summary>
	/// Writes the stats for the level just reached, so it must run after AddStar has saved the new
	/// level. The values for level N equal the Next values CheckUpgrade shows at level N-1: type 1
	/// at level 0 shows 30, 600 and 200, and after the upgrade to 1 this stores dame1 = 30, health1
	/// = 600 and cost1 = 200. Level 0 has no case, so nothing is written for it.
	/// </summary>
	private void UpgradeSol ()
	{
		if (solIndex == 1) {
			// Read back from PlayerPrefs, which picks up the level AddStar just stored.
			levelSol = PlayerPrefs.GetInt ("level_sol1");
			switch (levelSol) {
			case 1:
				PlayerPrefs.SetInt ("dame1", 30);
				PlayerPrefs.SetInt ("health1", 600);
				PlayerPrefs.SetInt ("cost1", 200);
				break;
			case 2:
				PlayerPrefs.SetInt ("dame1", 60);
				PlayerPrefs.SetInt ("health1", 1000);
				PlayerPrefs.SetInt ("cost1", 350);
				break;
			case 3:
				PlayerPrefs.SetInt ("dame1", 100);
				PlayerPrefs.SetInt ("health1", 1500);
				PlayerPrefs.SetInt ("cost1", 550);
				break;
			case 4:
				PlayerPrefs.SetInt ("dame1", 150);
				PlayerPrefs.SetInt ("health1", 2100);
				PlayerPrefs.SetInt ("cost1", 800);
				break;
			case 5:
				PlayerPrefs.SetInt ("dame1", 210);
				PlayerPrefs.SetInt ("health1", 2800);
				PlayerPrefs.SetInt ("cost1", 1100);
				break;
			}
		} else if (solIndex == 2) {
			levelSol = PlayerPrefs.GetInt ("level_sol2");
			switch (levelSol) {
			case 1:
				PlayerPrefs.SetInt ("dame2", 35);
				PlayerPrefs.SetInt ("health2", 350);
				PlayerPrefs.SetInt ("cost2", 250);
				break;
			case 2:
				PlayerPrefs.SetInt ("dame2", 75);
				PlayerPrefs.SetInt ("health2", 650);
				PlayerPrefs.SetInt ("cost2", 400);
				break;
			case 3:
				PlayerPrefs.SetInt ("dame2", 115);
				PlayerPrefs.SetInt ("health2", 1050);
				PlayerPrefs.SetInt ("cost2", 600);
				break;
			case 4:
				PlayerPrefs.SetInt ("dame2", 165);
				PlayerPrefs.SetInt ("health2", 1550);
				PlayerPrefs.SetInt ("cost2", 850);
				break;
			case 5:
				PlayerPrefs.SetInt ("dame2", 225);
				PlayerPrefs.SetInt ("health2", 2150);
				PlayerPrefs.SetInt ("cost2", 1150);
				break;
			}
		} else if (solIndex == 3) {
			levelSol = PlayerPrefs.GetInt ("level_sol3");
			switch (levelSol) {
			case 1:
				PlayerPrefs.SetInt ("dame3", 50);
				PlayerPrefs.SetInt ("health3", 800);
				PlayerPrefs.SetInt ("cost3", 300);
				break;
			case 2:
				PlayerPrefs.SetInt ("dame3", 90);
				PlayerPrefs.SetInt ("health3", 1200);
				PlayerPrefs.SetInt ("cost3", 450);
				break;
			case 3:
				PlayerPrefs.SetInt ("dame3", 140);
				PlayerPrefs.SetInt ("health3", 1700);
				PlayerPrefs.SetInt ("cost3", 650);
				break;
			case 4:
				PlayerPrefs.SetInt ("dame3", 200);
				PlayerPrefs.SetInt ("health3", 2300);
				PlayerPrefs.SetInt ("cost3", 950);
				break;
			case 5:
				PlayerPrefs.SetInt ("dame3", 270);
				PlayerPrefs.SetInt ("health3", 3000);
				PlayerPrefs.SetInt ("cost3", 1250);
				break;
			}
		} else if (solIndex == 4) {
			levelSol = PlayerPrefs.GetInt ("level_sol4");
			switch (levelSol) {
			case 1:
				PlayerPrefs.SetInt ("dame4", 55);
				PlayerPrefs.SetInt ("health4", 450);
				PlayerPrefs.SetInt ("cost4", 350);
				break;
			case 2:
				PlayerPrefs.SetInt ("dame4", 95);
				PlayerPrefs.SetInt ("health4", 750);
				PlayerPrefs.SetInt ("cost4", 550);
				break;
			case 3:
				PlayerPrefs.SetInt ("dame4", 145);
				PlayerPrefs.SetInt ("health4", 1250);
				PlayerPrefs.SetInt ("cost4", 850);
				break;
			case 4:
				PlayerPrefs.SetInt ("dame4", 205);
				PlayerPrefs.SetInt ("health4", 1850);
				PlayerPrefs.SetInt ("cost4", 1250);
				break;
			case 5:
				PlayerPrefs.SetInt ("dame4", 275);
				PlayerPrefs.SetInt ("health4", 2550);
				PlayerPrefs.SetInt ("cost4", 1750);
				break;
			}
		}
	}

	/// <summary>
	/// Fills the Current labels from stored stats and the Next labels from a table keyed by
	/// levelSol; each table must match UpgradeSol's entries one level higher. At level 5 no case
	/// runs and the nextN fields keep old values, but Update hides those labels then.
	/// </summary>
	private void CheckUpgrade ()
	{
		if (solIndex == 1) {
			this.lbl_Current_Dame.GetComponent<UILabel> ().text = PlayerPrefs.GetInt ("dame1").ToString ();
			this.lbl_Current_Health.GetComponent<UILabel> ().text = PlayerPrefs.GetInt ("health1").ToString ();
			this.lbl_Current_Cost.GetComponent<UILabel> ().text = PlayerPrefs.GetInt ("cost1").ToString ();
			switch (this.levelSol) {
			case 0:
				this.nextDame1 = 30;
				this.nextHealth1 = 600;
				this.nextCost1 = 200;
				break;
			case 1:
				this.nextDame1 = 60;
				this.nextHealth1 = 1000;
				this.nextCost1 = 350;
				break;
			case 2:
				this.nextDame1 = 100;
				this.nextHealth1 = 1500;
				this.nextCost1 = 550;
				break;
			case 3:
				this.nextDame1 = 150;
				this.nextHealth1 = 2100;
				this.nextCost1 = 800;
				break;
			case 4:
				this.nextDame1 = 210;
				this.nextHealth1 = 2800;
				this.nextCost1 = 1100;
				break;
			}
			this.lbl_Next_Dame.GetComponent<UILabel> ().text = this.nextDame1.ToString ();
			this.lbl_Next_Health.GetComponent<UILabel> ().text = this.nextHealth1.ToString ();
			this.lbl_Next_Cost.GetComponent<UILabel> ().text = this.nextCost1.ToString ();
		} else {
			if (solIndex == 2) {
				this.lbl_Current_Dame.GetComponent<UILabel> ().text = PlayerPrefs.GetInt ("dame2").ToString ();
				this.lbl_Current_Health.GetComponent<UILabel> ().text = PlayerPrefs.GetInt ("health2").ToString ();
				this.lbl_Current_Cost.GetComponent<UILabel> ().text = PlayerPrefs.GetInt ("cost2").ToString ();
				switch (this.levelSol) {
				case 0:
					this.nextDame2 = 35;
					this.nextHealth2 = 350;
					this.nextCost2 = 250;
					break;
				case 1:
					this.nextDame2 = 75;
					this.nextHealth2 = 650;
					this.nextCost2 = 400;
					break;
				case 2:
					this.nextDame2 = 115;
					this.nextHealth2 = 1050;
					this.nextCost2 = 600;
					break;
				case 3:
					this.nextDame2 = 165;
					this.nextHealth2 = 1550;
					this.nextCost2 = 850;
					break;
				case 4:
					this.nextDame2 = 225;
					this.nextHealth2 = 2150;
					this.nextCost2 = 1150;
					break;
				}
				this.lbl_Next_Dame.GetComponent<UILabel> ().text = this.nextDame2.ToString ();
				this.lbl_Next_Health.GetComponent<UILabel> ().text = this.nextHealth2.ToString ();
				this.lbl_Next_Cost.GetComponent<UILabel> ().text = this.nextCost2.ToString ();
			} else {
				if (solIndex == 3) {
					this.lbl_Current_Dame.GetComponent<UILabel> ().text = PlayerPrefs.GetInt ("dame3").ToString ();
					this.lbl_Current_Health.GetComponent<UILabel> ().text = PlayerPrefs.GetInt ("health3").ToString ();
					this.lbl_Current_Cost.GetComponent<UILabel> ().text = PlayerPrefs.GetInt ("cost3").ToString ();
					switch (this.levelSol) {
					case 0:
						this.nextDame3 = 50;
						this.nextHealth3 = 800;
						this.nextCost3 = 300;
						break;
					case 1:
						this.nextDame3 = 90;
						this.nextHealth3 = 1200;
						this.nextCost3 = 450;
						break;
					case 2:
						this.nextDame3 = 140;
						this.nextHealth3 = 1700;
						this.nextCost3 = 650;
						break;
					case 3:
						this.nextDame3 = 200;
						this.nextHealth3 = 2300;
						this.nextCost3 = 950;
						break;
					case 4:
						this.nextDame3 = 270;
						this.nextHealth3 = 3000;
						this.nextCost3 = 1250;
						break;
					}
					this.lbl_Next_Dame.GetComponent<UILabel> ().text = this.nextDame3.ToString ();
					this.lbl_Next_Health.GetComponent<UILabel> ().text = this.nextHealth3.ToString ();
					this.lbl_Next_Cost.GetComponent<UILabel> ().text = this.nextCost3.ToString ();
				} else if (solIndex == 4) {
					this.lbl_Current_Dame.GetComponent<UILabel> ().text = PlayerPrefs.GetInt ("dame4").ToString ();
					this.lbl_Current_Health.GetComponent<UILabel> ().text = PlayerPrefs.GetInt ("health4").ToString ();
					this.lbl_Current_Cost.GetComponent<UILabel> ().text = PlayerPrefs.GetInt ("cost4").ToString ();
					switch (this.levelSol) {
					case 0:
						this.nextDame4 = 55;
						this.nextHealth4 = 450;
						this.nextCost4 = 350;
						break;
					case 1:
						this.nextDame4 = 95;
						this.nextHealth4 = 750;
						this.nextCost4 = 550;
						break;
					case 2:
						this.nextDame4 = 145;
						this.nextHealth4 = 1250;
						this.nextCost4 = 850;
						break;
					case 3:
						this.nextDame4 = 205;
						this.nextHealth4 = 1850;
						this.nextCost4 = 1250;
						break;
					case 4:
						this.nextDame4 = 275;
						this.nextHealth4 = 2550;
						this.nextCost4 = 1750;
						break;
					}
					this.lbl_Next_Dame.GetComponent<UILabel> ().text = this.nextDame4.ToString ();
					this.lbl_Next_Health.GetComponent<UILabel> ().text = this.nextHealth4.ToString ();
					this.lbl_Next_Cost.GetComponent<UILabel> ().text = this.nextCost4.ToString ();
				}
			}
		}
	}

	/// <summary>
	/// Shows exactly levelSol stars, lowest first; a levelSol outside 0 to 5 leaves them as they
	/// were.
	/// </summary>
	private void CheckStar ()
	{
		switch (this.levelSol) {
		case 0:
			this.star1.SetActive (false);
			this.star2.SetActive (false);
			this.star3.SetActive (false);
			this.star4.SetActive (false);
			this.star5.SetActive (false);
			break;
		case 1:
			this.star1.SetActive (true);
			this.star2.SetActive (false);
			this.star3.SetActive (false);
			this.star4.SetActive (false);
			this.star5.SetActive (false);
			break;
		case 2:
			this.star1.SetActive (true);
			this.star2.SetActive (true);
			this.star3.SetActive (false);
			this.star4.SetActive (false);
			this.star5.SetActive (false);
			break;
		case 3:
			this.star1.SetActive (true);
			this.star2.SetActive (true);
			this.star3.SetActive (true);
			this.star4.SetActive (false);
			this.star5.SetActive (false);
			break;
		case 4:
			this.star1.SetActive (true);
			this.star2.SetActive (true);
			this.star3.SetActive (true);
			this.star4.SetActive (true);
			this.star5.SetActive (false);
			break;
		case 5:
			this.star1.SetActive (true);
			this.star2.SetActive (true);
			this.star3.SetActive (true);
			this.star4.SetActive (true);
			this.star5.SetActive (true);
			break;
		}
	}

	public void OnClickSol1 ()
	{
		// audio refers to the AudioSource on this GameObject, which every click handler uses for
		// its sound.
		audio.PlayOneShot (this.btnClick);
		this.solIndex = 1;
		// The level must be loaded before CheckUpgrade and CheckPrice, because both switch on
		// levelSol.
		this.levelSol = PlayerPrefs.GetInt ("level_sol1");
		this.img_Sol.GetComponent<UISprite> ().spriteName = "it1";
		this.CheckUpgrade ();
		this.CheckPrice ();
		// Only levels 0 to 4 can be bought, so the button is shown just for them.
		if (this.levelSol > 4) {
			this.btn_Upgrade.SetActive (false);
		} else {
			this.btn_Upgrade.SetActive (true);
		}
		// The selected button is full size and the others shrink to 0.7 to mark the choice.
		this.btn_Sol1.transform.localScale = new Vector3 (1f, 1f, 1f);
		this.btn_Sol2.transform.localScale = new Vector3 (0.7f, 0.7f, 1f);
		this.btn_Sol3.transform.localScale = new Vector3 (0.7f, 0.7f, 1f);
		this.btn_Sol4.transform.localScale = new Vector3 (0.7f, 0.7f, 1f);
	}

	/// <summary>
	/// Same steps as OnClickSol1 for type 2, using key "level_sol2" and sprite "it2".
	/// </summary>
	public void OnClickSol2 ()
	{
		audio.PlayOneShot (this.btnClick);
		this.solIndex = 2;
		this.levelSol = PlayerPrefs.GetInt ("level_sol2");
		this.img_Sol.GetComponent<UISprite> ().spriteName = "it2";
		this.CheckUpgrade ();
		this.CheckPrice ();
		if (this.levelSol > 4) {
			this.btn_Upgrade.SetActive (false);
		} else {
			this.btn_Upgrade.SetActive (true);
		}
		this.btn_Sol2.transform.localScale = new Vector3 (1f, 1f, 1f);
		this.btn_Sol1.transform.localScale = new Vector3 (0.7f, 0.7f, 1f);
		this.btn_Sol3.transform.localScale = new Vector3 (0.7f, 0.7f, 1f);
		this.btn_Sol4.transform.localScale = new Vector3 (0.7f, 0.7f, 1f);
	}

	/// <summary>
	/// Same steps as OnClickSol1 for type 3, using key "level_sol3" and sprite "it3".
	/// </summary>
	public void OnClickSol3 ()
	{
		audio.PlayOneShot (this.btnClick);
		this.solIndex = 3;
		this.levelSol = PlayerPrefs.GetInt ("level_sol3");
		this.img_Sol.GetComponent<UISprite> ().spriteName = "it3";
		this.CheckUpgrade ();
		this.CheckPrice ();
		if (this.levelSol > 4) {
			this.btn_Upgrade.SetActive (false);
		} else {
			this.btn_Upgrade.SetActive (true);
		}
		this.btn_Sol3.transform.localScale = new Vector3 (1f, 1f, 1f);
		this.btn_Sol1.transform.localScale = new Vector3 (0.7f, 0.7f, 1f);
		this.btn_Sol2.transform.localScale = new Vector3 (0.7f, 0.7f, 1f);
		this.btn_Sol4.transform.localScale = new Vector3 (0.7f, 0.7f, 1f);
	}

	/// <summary>
	/// Same steps as OnClickSol1 for type 4, using key "level_sol4" and sprite "it4".
	/// </summary>
	public void OnClickSol4 ()
	{
		audio.PlayOneShot (this.btnClick);
		this.solIndex = 4;
		this.levelSol = PlayerPrefs.GetInt ("level_sol4");
		this.img_Sol.GetComponent<UISprite> ().spriteName = "it4";
		this.CheckUpgrade ();
		this.CheckPrice ();
		if (this.levelSol > 4) {
			this.btn_Upgrade.SetActive (false);
		} else {
			this.btn_Upgrade.SetActive (true);
		}
		this.btn_Sol4.transform.localScale = new Vector3 (1f, 1f, 1f);
		this.btn_Sol1.transform.localScale = new Vector3 (0.7f, 0.7f, 1f);
		this.btn_Sol2.transform.localScale = new Vector3 (0.7f, 0.7f, 1f);
		this.btn_Sol3.transform.localScale = new Vector3 (0.7f, 0.7f, 1f);
	}

	/// <summary>
	/// Lights and punches the star for the level being reached (star1 when going from 0 to 1, star5
	/// when going from 4 to 5), then increments levelSol and saves it under the selected type's
	/// key. UpgradeSol reads that key, so this has to run before it.
	/// </summary>
	private void AddStar ()
	{
		switch (solIndex) {
		case 1:
			if (levelSol == 0) {
				star1.SetActive (true);
				iTween.PunchScale (star1, new Vector3 (0.5f, 0.5f, 0), 1);
			} else if (levelSol == 1) {
				star2.SetActive (true);
				iTween.PunchScale (star2, new Vector3 (0.5f, 0.5f, 0), 1);
			} else if (levelSol == 2) {
				star3.SetActive (true);
				iTween.PunchScale (star3, new Vector3 (0.5f, 0.5f, 0), 1);
			} else if (levelSol == 3) {
				star4.SetActive (true);
				iTween.PunchScale (star4, new Vector3 (0.5f, 0.5f, 0), 1);
			} else if (levelSol == 4) {
				star5.SetActive (true);
				iTween.PunchScale (star5, new Vector3 (0.5f, 0.5f, 0), 1);
			}
			levelSol++;
			PlayerPrefs.SetInt ("level_sol1", levelSol);
			break;
		case 2:
			if (levelSol == 0) {
				star1.SetActive (true);
				iTween.PunchScale (star1, new Vector3 (0.5f, 0.5f, 0), 1);
			} else if (levelSol == 1) {
				star2.SetActive (true);
				iTween.PunchScale (star2, new Vector3 (0.5f, 0.5f, 0), 1);
			} else if (levelSol == 2) {
				star3.SetActive (true);
				iTween.PunchScale (star3, new Vector3 (0.5f, 0.5f, 0), 1);
			} else if (levelSol == 3) {
				star4.SetActive (true);
				iTween.PunchScale (star4, new Vector3 (0.5f, 0.5f, 0), 1);
			} else if (levelSol == 4) {
				star5.SetActive (true);
				iTween.PunchScale (star5, new Vector3 (0.5f, 0.5f, 0), 1);
			}
			levelSol++;
			PlayerPrefs.SetInt ("level_sol2", levelSol);
			break;
		case 3:
			if (levelSol == 0) {
				star1.SetActive (true);
				iTween.PunchScale (star1, new Vector3 (0.5f, 0.5f, 0), 1);
			} else if (levelSol == 1) {
				star2.SetActive (true);
				iTween.PunchScale (star2, new Vector3 (0.5f, 0.5f, 0), 1);
			} else if (levelSol == 2) {
				star3.SetActive (true);
				iTween.PunchScale (star3, new Vector3 (0.5f, 0.5f, 0), 1);
			} else if (levelSol == 3) {
				star4.SetActive (true);
				iTween.PunchScale (star4, new Vector3 (0.5f, 0.5f, 0), 1);
			} else if (levelSol == 4) {
				star5.SetActive (true);
				iTween.PunchScale (star5, new Vector3 (0.5f, 0.5f, 0), 1);
			}
			levelSol++;
			PlayerPrefs.SetInt ("level_sol3", levelSol);
			break;
		case 4:
			if (levelSol == 0) {
				star1.SetActive (true);
				iTween.PunchScale (star1, new Vector3 (0.5f, 0.5f, 0), 1);
			} else if (levelSol == 1) {
				star2.SetActive (true);
				iTween.PunchScale (star2, new Vector3 (0.5f, 0.5f, 0), 1);
			} else if (levelSol == 2) {
				star3.SetActive (true);
				iTween.PunchScale (star3, new Vector3 (0.5f, 0.5f, 0), 1);
			} else if (levelSol == 3) {
				star4.SetActive (true);
				iTween.PunchScale (star4, new Vector3 (0.5f, 0.5f, 0), 1);
			} else if (levelSol == 4) {
				star5.SetActive (true);
				iTween.PunchScale (star5, new Vector3 (0.5f, 0.5f, 0), 1);
			}
			levelSol++;
			PlayerPrefs.SetInt ("level_sol4", levelSol);
			break;
		}
	}

	/// <summary>
	/// Order matters: AddStar saves the new level, UpgradeSol reads it, then CheckUpgrade and
	/// CheckPrice refresh the labels and the price for the following level.
	/// </summary>
	public void OnClickUpgrade ()
	{
		audio.PlayOneShot (this.btnClick);
		// Coins equal to the price are enough: for type 1 at level 0 the price is 1000. The price
		// comes from the last CheckPrice, which ran for the current level.
		if (PlayerPrefs.GetInt ("coin") >= price) {
			// WaitForSeconds in delay1 counts scaled time, so time is restored here; at timeScale
			// 0 the wait would never end.
			Time.timeScale = 1;
			audio.PlayOneShot (this.upSound);
			this.AddStar ();
			// price is still the cost of the level just bought, because CheckPrice only reruns
			// below. Example: with 1200 coins, buying type 1 at level 0 leaves 200.
			PlayerPrefs.SetInt ("coin", PlayerPrefs.GetInt ("coin") - price);
			// Keeps the gameplay coin count in step with the stored one.
			GamePlay.coin = PlayerPrefs.GetInt ("coin");
			this.lbl_Monney.GetComponent<UILabel> ().text = PlayerPrefs.GetInt ("coin").ToString ();
			this.UpgradeSol ();
			this.CheckUpgrade ();
			this.CheckPrice ();
			effect.SetActive (true);
			// Hidden during the one-second effect so that a second purchase can't start before
			// delay1 finishes.
			btn_Upgrade.SetActive (false);
			StartCoroutine (delay1 ());
		}
	}

	/// <summary>
	/// After one second of game time, hides the effect, shows the upgrade button again unless the
	/// new level is 5, and pauses time.
	/// </summary>
	private IEnumerator delay1 ()
	{
		yield return new WaitForSeconds (1f);
		effect.SetActive (false);
		if (levelSol < 5) {
			btn_Upgrade.SetActive (true);
		}
		// Sets time back to 0; Home, Resume and Replay each set timeScale to 1 again.
		Time.timeScale = 0;
	}

	/// <summary>
	/// Restores timeScale to 1 before loading, since delay1 can leave it at 0, then hands the
	/// "MainMenu" scene to AutoFade.LoadLevel.
	/// </summary>
	public void OnClickHome ()
	{
		audio.PlayOneShot (this.btnClick);
		Time.timeScale = 1;
		iTween.PunchScale (this.btn_Home, new Vector3 (0.5f, 0.5f, 0f), 1f);
		AutoFade.LoadLevel ("MainMenu", 1f, 1f, Color.black);
	}

	/// <summary>
	/// Closes the screen and resumes play: restores time, clears GamePlay.pause, sends the "scroll"
	/// panel back to depth -1 with scrolling enabled, sets the sprite depth under the first two
	/// children of "bg" to 1, then destroys this GameObject. Each tagged object must exist and "bg"
	/// needs at least two children, or a lookup throws before Destroy runs.
	/// </summary>
	public void OnClickResume ()
	{
		audio.PlayOneShot (this.btnClick);
		Time.timeScale = 1;
		GamePlay.pause = false;
		GameObject.FindGameObjectWithTag ("scroll").GetComponent<UIPanel> ().depth = -1;
		GameObject.FindGameObjectWithTag ("scroll").GetComponent<UIScrollView> ().enabled = true;
		GameObject.FindGameObjectWithTag ("bg").transform.GetChild (0).GetComponentInChildren<UISprite> ().depth = 1;
		GameObject.FindGameObjectWithTag ("bg").transform.GetChild (1).GetComponentInChildren<UISprite> ().depth = 1;
		Destroy (this.gameObject);
	}

	/// <summary>
	/// Like OnClickHome, but loads "GamePlay" instead.
	/// </summary>
	public void OnClickReplay ()
	{
		audio.PlayOneShot (this.btnClick);
		Time.timeScale = 1;
		iTween.PunchScale (this.btn_Replay, new Vector3 (0.5f, 0.5f, 0f), 1f);
		AutoFade.LoadLevel ("GamePlay", 1f, 1f, Color.black);
	}
}
