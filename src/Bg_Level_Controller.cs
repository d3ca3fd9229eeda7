/*
 * Builds a five-button stage picker from saved progress. On start, CheckMap reads "player_level"
 * and the current "map", shows the unlocked buttons, moves the Lv_Selected highlight onto the
 * furthest one and saves that stage in "level". The OnClickLv handlers then move the highlight and
 * overwrite "level" with a local index from 1 to 5. The two paths share only PlayerPrefs, so
 * "level" ends up holding either a global stage written by CheckMap or a local index from a click,
 * which the map screen's Next handler later converts.
 */
using UnityEngine;

public class Bg_Level_Controller : MonoBehaviour {

	/// <summary>
	/// Lv1 to Lv5 are the five stage buttons: a button is shown once its stage within the current
	/// map is unlocked, and its position is where the highlight is placed.
	/// </summary>
	public GameObject Lv1;
	public GameObject Lv2;
	public GameObject Lv3;
	public GameObject Lv4;
	public GameObject Lv5;
	/// <summary>
	/// The highlight is never shown or hidden here, only moved onto the chosen button's position.
	/// </summary>
	public GameObject Lv_Selected;
	



	// Use this for initialization
	void Start () {
		// Runs once at start, so the layout reflects PlayerPrefs as they are at that moment; later
		// writes to "player_level" or "map" are not picked up by this instance.
		CheckMap();

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// 判斷關卡
	/// </summary>
	void CheckMap() {

		// A value with no matching case, such as 0 when the key was never saved or anything above
		// 15, changes nothing: the buttons keep their scene state and "level" is not written.
		switch(PlayerPrefs.GetInt("player_level")) {
		
		// Cases 1 to 5 ignore "map": for n from 1 to 5, buttons Lv1 to Lvn are shown, the
		// highlight sits on Lvn and "level" becomes n, so 3 shows Lv1 to Lv3 with the highlight on
		// Lv3.
		case 1: 
			Lv_Selected.transform.position = Lv1.transform.position;
			PlayerPrefs.SetInt("level",1);
			Lv1.SetActive(true);
			Lv2.SetActive(false);
			Lv3.SetActive(false);
			Lv4.SetActive(false);
			Lv5.SetActive(false);
			break;
		case 2:
			Lv_Selected.transform.position = Lv2.transform.position;
			PlayerPrefs.SetInt("level",2);
			Lv1.SetActive(true);
			Lv2.SetActive(true);
			Lv3.SetActive(false);
			Lv4.SetActive(false);
			Lv5.SetActive(false);
			break;
		case 3:
			Lv_Selected.transform.position = Lv3.transform.position;
			PlayerPrefs.SetInt("level",3);
			Lv1.SetActive(true);
			Lv2.SetActive(true);
			Lv3.SetActive(true);
			Lv4.SetActive(false);
			Lv5.SetActive(false);
			break;
		case 4:
			Lv_Selected.transform.position = Lv4.transform.position;
			PlayerPrefs.SetInt("level",4);
			Lv1.SetActive(true);
			Lv2.SetActive(true);
			Lv3.SetActive(true);
			Lv4.SetActive(true);
			Lv5.SetActive(false);
			break;
		case 5:
			Lv_Selected.transform.position = Lv5.transform.position;
			PlayerPrefs.SetInt("level",5);
			Lv1.SetActive(true);
			Lv2.SetActive(true);
			Lv3.SetActive(true);
			Lv4.SetActive(true);
			Lv5.SetActive(true);
			break;
		// From 6 on, a map the player has already passed shows all five buttons with the highlight
		// on Lv5, and "level" gets that stage, 5 on map 1 and 10 on map 2.
		case 6:
			// For cases 6 to 10, a "map" other than 1 or 2 (for instance 3) matches neither
			// branch, so the screen keeps its scene state.
			if(PlayerPrefs.GetInt("map") == 1) {
				Lv_Selected.transform.position = Lv5.transform.position;
				PlayerPrefs.SetInt("level",5);
				Lv1.SetActive(true);
				Lv2.SetActive(true);
				Lv3.SetActive(true);
				Lv4.SetActive(true);
				Lv5.SetActive(true);
			}
			else if(PlayerPrefs.GetInt("map") == 2) {
				Lv_Selected.transform.position = Lv1.transform.position;
				PlayerPrefs.SetInt("level",6);
				Lv1.SetActive(true);
				Lv2.SetActive(false);
				Lv3.SetActive(false);
				Lv4.SetActive(false);
				Lv5.SetActive(false);
			}
			
			break;
		case 7:
			if(PlayerPrefs.GetInt("map") == 1) {
				Lv_Selected.transform.position = Lv5.transform.position;
				PlayerPrefs.SetInt("level",5);
				Lv1.SetActive(true);
				Lv2.SetActive(true);
				Lv3.SetActive(true);
				Lv4.SetActive(true);
				Lv5.SetActive(true);
			}
			else if(PlayerPrefs.GetInt("map") == 2) {
				// 7 minus 5 gives two buttons, with the highlight on Lv2.
				Lv_Selected.transform.position = Lv2.transform.position;
				PlayerPrefs.SetInt("level",7);
				Lv1.SetActive(true);
				Lv2.SetActive(true);
				Lv3.SetActive(false);
				Lv4.SetActive(false);
				Lv5.SetActive(false);
			}
			
			break;
		case 8:
			if(PlayerPrefs.GetInt("map") == 1) {
				Lv_Selected.transform.position = Lv5.transform.position;
				PlayerPrefs.SetInt("level",5);
				Lv1.SetActive(true);
				Lv2.SetActive(true);
				Lv3.SetActive(true);
				Lv4.SetActive(true);
				Lv5.SetActive(true);
			}
			else if(PlayerPrefs.GetInt("map") == 2) {
				// 8 minus 5 gives three buttons, with the highlight on Lv3.
				Lv_Selected.transform.position = Lv3.transform.position;
				PlayerPrefs.SetInt("level", 8);
				Lv1.SetActive(true);
				Lv2.SetActive(true);
				Lv3.SetActive(true);
				Lv4.SetActive(false);
				Lv5.SetActive(false);
			}
			
			break;
		case 9:
			if(PlayerPrefs.GetInt("map") == 1) {
				Lv_Selected.transform.position = Lv5.transform.position;
				PlayerPrefs.SetInt("level",5);
				Lv1.SetActive(true);
				Lv2.SetActive(true);
				Lv3.SetActive(true);
				Lv4.SetActive(true);
				Lv5.SetActive(true);
			}
			else if(PlayerPrefs.GetInt("map") == 2) {
				// 9 minus 5 gives four buttons, with only Lv5 hidden.
				Lv_Selected.transform.position = Lv4.transform.position;
				PlayerPrefs.SetInt("level",9);
				Lv1.SetActive(true);
				Lv2.SetActive(true);
				Lv3.SetActive(true);
				Lv4.SetActive(true);
				Lv5.SetActive(false);
			}
			
			break;
		case 10:
			if(PlayerPrefs.GetInt("map") == 1) {
				Lv_Selected.transform.position = Lv5.transform.position;
				PlayerPrefs.SetInt("level",5);
				Lv1.SetActive(true);
				Lv2.SetActive(true);
				Lv3.SetActive(true);
				Lv4.SetActive(true);
				Lv5.SetActive(true);}
			else if(PlayerPrefs.GetInt("map") == 2) {
				// At 10, map 2 shows all five buttons like map 1 does, but saves 10, the last
				// stage of map 2.
				Lv_Selected.transform.position = Lv5.transform.position;
				PlayerPrefs.SetInt("level", 10);
				Lv1.SetActive(true);
				Lv2.SetActive(true);
				Lv3.SetActive(true);
				Lv4.SetActive(true);
				Lv5.SetActive(true);
			}
			break;
		// From 11 on, a third branch is checked, and map 2 counts as passed.
		case 11:
			if(PlayerPrefs.GetInt("map") == 1) {
				Lv_Selected.transform.position = Lv5.transform.position;
				PlayerPrefs.SetInt("level", 5);
				Lv1.SetActive(true);
				Lv2.SetActive(true);
				Lv3.SetActive(true);
				Lv4.SetActive(true);
				Lv5.SetActive(true);
			}
			else if(PlayerPrefs.GetInt("map") == 2) {
				// A passed map 2 always shows all five buttons with the highlight on Lv5 and
				// "level" 10.
				Lv_Selected.transform.position = Lv5.transform.position;
				PlayerPrefs.SetInt("level", 10);
				Lv1.SetActive(true);
				Lv2.SetActive(true);
				Lv3.SetActive(true);
				Lv4.SetActive(true);
				Lv5.SetActive(true);
			} else if(PlayerPrefs.GetInt("map") == 3) {
				Lv_Selected.transform.position = Lv1.transform.position;
				PlayerPrefs.SetInt("level", 11);
				Lv1.SetActive(true);
				Lv2.SetActive(false);
				Lv3.SetActive(false);
				Lv4.SetActive(false);
				Lv5.SetActive(false);
			}
			break;
		case 12:
			if(PlayerPrefs.GetInt("map") == 1) {
				Lv_Selected.transform.position = Lv5.transform.position;
				PlayerPrefs.SetInt("level", 5);
				Lv1.SetActive(true);
				Lv2.SetActive(true);
				Lv3.SetActive(true);
				Lv4.SetActive(true);
				Lv5.SetActive(true);
			}
			else if(PlayerPrefs.GetInt("map") == 2) {
				Lv_Selected.transform.position = Lv5.transform.position;
				PlayerPrefs.SetInt("level", 10);
				Lv1.SetActive(true);
				Lv2.SetActive(true);
				Lv3.SetActive(true);
				Lv4.SetActive(true);
				Lv5.SetActive(true);
			} else if(PlayerPrefs.GetInt("map") == 3) {
				// 12 minus 10 gives two buttons, with the highlight on Lv2.
				Lv_Selected.transform.position = Lv2.transform.position;
				PlayerPrefs.SetInt("level",12);
				Lv1.SetActive(true);
				Lv2.SetActive(true);
				Lv3.SetActive(false);
				Lv4.SetActive(false);
				Lv5.SetActive(false);
			}
			break;
		case 13:
			if(PlayerPrefs.GetInt("map") == 1) {
				Lv_Selected.transform.position = Lv5.transform.position;
				PlayerPrefs.SetInt("level",5);
				Lv1.SetActive(true);
				Lv2.SetActive(true);
				Lv3.SetActive(true);
				Lv4.SetActive(true);
				Lv5.SetActive(true);
			}
			else if(PlayerPrefs.GetInt("map") == 2) {
				Lv_Selected.transform.position = Lv5.transform.position;
				PlayerPrefs.SetInt("level", 10);
				Lv1.SetActive(true);
				Lv2.SetActive(true);
				Lv3.SetActive(true);
				Lv4.SetActive(true);
				Lv5.SetActive(true);
			} else if(PlayerPrefs.GetInt("map") == 3) {
				Lv_Selected.transform.position = Lv3.transform.position;
				PlayerPrefs.SetInt("level",13);
				Lv1.SetActive(true);
				Lv2.SetActive(true);
				Lv3.SetActive(true);
				Lv4.SetActive(false);
				Lv5.SetActive(false);
			}
			break;
		case 14:
			if(PlayerPrefs.GetInt("map") == 1) {
				Lv_Selected.transform.position = Lv5.transform.position;
				PlayerPrefs.SetInt("level",5);
				Lv1.SetActive(true);
				Lv2.SetActive(true);
				Lv3.SetActive(true);
				Lv4.SetActive(true);
				Lv5.SetActive(true);
			}
			else if(PlayerPrefs.GetInt("map") == 2) {
				Lv_Selected.transform.position = Lv5.transform.position;
				PlayerPrefs.SetInt("level", 10);
				Lv1.SetActive(true);
				Lv2.SetActive(true);
				Lv3.SetActive(true);
				Lv4.SetActive(true);
				Lv5.SetActive(true);
			} else if(PlayerPrefs.GetInt("map") == 3) {
				// 14 minus 10 gives four buttons, with only Lv5 hidden.
				Lv_Selected.transform.position = Lv4.transform.position;
				PlayerPrefs.SetInt("level", 14);
				Lv1.SetActive(true);
				Lv2.SetActive(true);
				Lv3.SetActive(true);
				Lv4.SetActive(true);
				Lv5.SetActive(false);
			}
			break;
		case 15:
			if(PlayerPrefs.GetInt("map") == 1) {
				Lv_Selected.transform.position = Lv5.transform.position;
				PlayerPrefs.SetInt("level",5);
				Lv1.SetActive(true);
				Lv2.SetActive(true);
				Lv3.SetActive(true);
				Lv4.SetActive(true);
				Lv5.SetActive(true);
			}
			else if(PlayerPrefs.GetInt("map") == 2) {
				Lv_Selected.transform.position = Lv5.transform.position;
				PlayerPrefs.SetInt("level", 10);
				Lv1.SetActive(true);
				Lv2.SetActive(true);
				Lv3.SetActive(true);
				Lv4.SetActive(true);
				Lv5.SetActive(true);
			} else if(PlayerPrefs.GetInt("map") == 3) {
				// At 15, map 3 shows all five buttons and saves 15; there is no case above 15, so
				// higher values fall through the switch.
				Lv_Selected.transform.position = Lv5.transform.position;
				PlayerPrefs.SetInt("level", 15);
				Lv1.SetActive(true);
				Lv2.SetActive(true);
				Lv3.SetActive(true);
				Lv4.SetActive(true);
				Lv5.SetActive(true);
			}
			break;
		}
	}

	/// <summary>
	/// 選擇第一關
	/// </summary>
	public void OnClickLv1(){
	
		// Writes the local index 1, not a global stage; on map 2 or 3, OnCLickNext turns it into 6
		// or 11. Nothing here checks progress, so which stages can be picked depends only on which
		// buttons CheckMap left active.
		Lv_Selected.transform.position = Lv1.transform.position;
		PlayerPrefs.SetInt("level",1);
	}
	/// <summary>
	/// 選擇第二關
	/// </summary>
	public void OnClickLv2(){
	
		// Local index 2, which becomes 7 on map 2 or 12 on map 3 when Next converts it.
		Lv_Selected.transform.position = Lv2.transform.position;
		PlayerPrefs.SetInt("level",2);
	}
	/// <summary>
	/// 選擇第三關
	/// </summary>
	public void OnClickLv3(){
	
		// Local index 3, which becomes 8 on map 2 or 13 on map 3.
		Lv_Selected.transform.position = Lv3.transform.position;
		PlayerPrefs.SetInt("level",3);
	}
	/// <summary>
	/// 選擇第四關
	/// </summary>
	public void OnClickLv4(){
	
		// Local index 4, which becomes 9 or 14 on the later maps.
		Lv_Selected.transform.position = Lv4.transform.position;
		PlayerPrefs.SetInt("level",4);
	}
	/// <summary>
	/// 選擇第五關
	/// </summary>
	public void OnClickLv5(){
	
		// Local index 5, which ends up as 5, 10 or 15 depending on "map".
		Lv_Selected.transform.position = Lv5.transform.position;
		PlayerPrefs.SetInt("level",5);
	}
}
