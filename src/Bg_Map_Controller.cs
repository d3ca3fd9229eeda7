/*
 * Drives the map-choice screen. On start it scales itself from saved factors, mutes its audio
 * unless music is on, decides from "player_level" which of the three maps are open, writes "map"
 * and grows the matching stage panel from the bgLevel prefab. Each map toggle writes "map" and
 * starts a coroutine that either replaces any open panel with a new one or shrinks and removes the
 * current one, keeping three flags that record which panel is open. Next turns a local "level"
 * into a global stage using "map" and loads GamePlay; Back and Escape return to MainMenu.
 */
using UnityEngine;
using System.Collections;

public class Bg_Map_Controller : MonoBehaviour {

	public GameObject btnBack;
	public GameObject btnNext;
	public GameObject btnMap1;
	public GameObject btnMap2;
	public GameObject btnMap3;
	public GameObject bgLevel;
	/// <summary>
	/// bgLevel1 to bgLevel3 hold the live panel instance for each map; opening a map destroys all
	/// three before creating a new one.
	/// </summary>
	private GameObject bgLevel1;
	private GameObject bgLevel2;
	private GameObject bgLevel3;
	/// <summary>
	/// One flag is true while its panel is open, and all three are false after a close; OnCLickNext
	/// only plays its sound while every flag is false.
	/// </summary>
	private bool bglevel1Enable;
	private bool bglevel2Enable;
	private bool bglevel3Enable;
	

	public AudioClip btnClick;

	// Use this for initialization
	void Start () {
		//由playerprefs取出螢幕f尺寸
		transform.localScale = new Vector3(PlayerPrefs.GetFloat("scaleX"),PlayerPrefs.GetFloat("scaleY"), 0);
		//判斷音樂是否關閉
		CheckSound();
		//判斷地圖可點選度
		CheckMap();

	}
	
	// Update is called once per frame
	void Update () {
		//android 上一頁按鈕功能
		if(Input.GetKeyDown(KeyCode.Escape)){

			// Checked every frame with GetKeyDown, so one press starts one load; unlike
			// OnCLickBack, it plays no click sound or punch animation.
			AutoFade.LoadLevel("MainMenu", 1f, 1f, Color.gray);
		
		}
	}
	/// <summary>
	/// 檢查是否聲音開啟
	/// </summary>
	void CheckSound(){
		// An unset "music" key reads as 0, so the screen starts muted unless the value is exactly
		// 1.
		if(PlayerPrefs.GetInt("music") == 1){
		
			GetComponent<AudioSource>().mute = false;
		}
		else {
			
			GetComponent<AudioSource>().mute = true;
		}
	}

	/// <summary>
	/// 檢查當前玩家等級
	/// </summary>
	void CheckMap(){
		// Thresholds: 5 or less (including 0 when nothing is saved) opens map 1, 6 to 10 opens map
		// 2, and above 10 opens map 3; for example, 12 gives map 3 with the map 2 and map 3
		// buttons both shown.
		int l_player_level = PlayerPrefs.GetInt("player_level");
		//第一個場景
		if(l_player_level <= 5) {
			
			// "map" is written before the panel is instantiated, so anything the new panel reads
			// from it at start already sees this map.
			PlayerPrefs.SetInt("map", 1);
			bglevel1Enable = true;
			// btnMap1 is never hidden here; only the map 2 and map 3 buttons depend on progress.
			btnMap2.SetActive(false);
			btnMap3.SetActive(false);
			btnMap1.GetComponent<UIToggle>().value = true;
			
			// Each map's panel sits at a fixed world position; assigning the parent afterwards
			// keeps that world position, and the panel then grows from a tenth of its size to full
			// over 0.4 seconds.
			bgLevel1 = Instantiate(bgLevel, new Vector3(-0.30833334f,0.17083335f,0f), bgLevel.transform.rotation) as GameObject;
			bgLevel1.transform.parent = transform;
			bgLevel1.transform.localScale = new Vector3(0.1f,0.1f,0f);
			iTween.ScaleTo(bgLevel1, iTween.Hash("scale", new Vector3(1f, 1f, 0f), "time", 0.4f));  
		}
		//第二個場景
		else if(l_player_level > 5 && l_player_level <= 10) {

			PlayerPrefs.SetInt("map", 2);
			bglevel2Enable = true;
			btnMap2.SetActive(true);
			btnMap3.SetActive(false);
			btnMap2.GetComponent<UIToggle>().value = true;
			
			bgLevel2 = Instantiate(bgLevel, new Vector3(0f, -0.7666667f, 0f), bgLevel.transform.rotation) as GameObject;
			bgLevel2.transform.parent = transform;
			bgLevel2.transform.localScale = new Vector3(0.1f,0.1f,0f);
			iTween.ScaleTo(bgLevel2, iTween.Hash("scale", new Vector3(1f, 1f, 0f), "time", 0.4f));  
		}
		//第三個場景
		else if(l_player_level > 10) {

			PlayerPrefs.SetInt("map", 3);
			bglevel3Enable = true;
			btnMap2.SetActive(true);
			btnMap3.SetActive(true);
			btnMap3.GetComponent<UIToggle>().value = true;
			
			bgLevel3 = Instantiate(bgLevel, new Vector3(0.5166667f, 0.17083335f, 0f), bgLevel.transform.rotation) as GameObject;
			bgLevel3.transform.parent = transform;
			bgLevel3.transform.localScale = new Vector3(0.1f,0.1f,0f);
			iTween.ScaleTo(bgLevel3, iTween.Hash("scale", new Vector3(1f, 1f, 0f), "time", 0.4f));  
		}
	}
	/// <summary>
	/// 前往gameplay
	/// </summary>
	public void OnCLickNext(){
		
		GetComponent<AudioSource>().PlayOneShot(btnClick);

		// If the last toggle press closed its panel, every flag is false and the press only plays
		// the sound.
		if(bglevel1Enable || bglevel2Enable || bglevel3Enable) {

			iTween.PunchScale(btnNext, iTween.Hash("amount", new Vector3(1.5f, 1.5f, 0f), "time", 0.5f));   
			
			// Turns a local index into a global stage as (map minus 1) times 5 plus level, so map
			// 2 with level 3 becomes 8. A "level" outside 1 to 5, such as 12 already written by
			// the level panel, matches no branch and passes through unchanged.
			switch(PlayerPrefs.GetInt("map")) {
				
			// Map 1 writes back the same value, so it leaves "level" as it was.
			case 1:
				if(PlayerPrefs.GetInt("level") == 1) {
					
					PlayerPrefs.SetInt("level",1);
				}
				else if(PlayerPrefs.GetInt("level") == 2) {
					
					PlayerPrefs.SetInt("level",2);
				} 
				else if(PlayerPrefs.GetInt("level") == 3) {
					
					PlayerPrefs.SetInt("level",3);
				}
				else if(PlayerPrefs.GetInt("level") == 4) {
					
					PlayerPrefs.SetInt("level",4);
				}
				else if(PlayerPrefs.GetInt("level") == 5) {
					
					PlayerPrefs.SetInt("level",5);
				}
				break;
			case 2:
				if(PlayerPrefs.GetInt("level") == 1) {
					
					PlayerPrefs.SetInt("level",6);
				}
				else if(PlayerPrefs.GetInt("level") == 2) {
					
					PlayerPrefs.SetInt("level",7);
				} 
				else if(PlayerPrefs.GetInt("level") == 3) {
					
					PlayerPrefs.SetInt("level",8);
				}
				else if(PlayerPrefs.GetInt("level") == 4) {
					
					PlayerPrefs.SetInt("level",9);
				}
				else if(PlayerPrefs.GetInt("level") == 5) {
					
					PlayerPrefs.SetInt("level",10);
				}
				break;
			case 3:
				if(PlayerPrefs.GetInt("level") == 1) {
					
					PlayerPrefs.SetInt("level", 11);   
				}   
				else if(PlayerPrefs.GetInt("level") == 2) {
					
					PlayerPrefs.SetInt("level",12);
				}
				else if(PlayerPrefs.GetInt("level") == 3) {
					
					PlayerPrefs.SetInt("level",13);
				}
				else if(PlayerPrefs.GetInt("level") == 4) {
					
					PlayerPrefs.SetInt("level",14);
				}
				else if(PlayerPrefs.GetInt("level") == 5) {
					
					PlayerPrefs.SetInt("level",15);
				}
				break;
			}
			// The scene loads only inside the flag check, after "level" has been converted.
			AutoFade.LoadLevel("GamePlay", 1f, 1f, Color.black);
		}   


	} 
	/// <summary>
	/// 回上一頁
	/// </summary>
	public void OnCLickBack(){
		
		GetComponent<AudioSource>().PlayOneShot(btnClick);

		
		// Back does not check the flags, so it always leaves for MainMenu.
		iTween.PunchScale(btnBack, iTween.Hash("amount", new Vector3(0.5f, 0.5f, 0f), "time", 0.5f));   
		AutoFade.LoadLevel("MainMenu", 1f, 1f, Color.gray);
	}
	/// <summary>
	/// 選擇地圖1
	/// </summary>
	public void OnCLickMap1(){

		GetComponent<AudioSource>().PlayOneShot(btnClick);
		

		// With looptype loop, the Next button keeps pulsing after any map press; nothing in this
		// class stops it.
		iTween.PunchScale(btnNext, iTween.Hash("amount", new Vector3(0.5f, 0.5f, 0f), "time", 1.5f,"looptype","loop"));   


		// "map" is written before the coroutine runs, even when this press closes the panel, so
		// "map" can name a map whose panel is shut.
		PlayerPrefs.SetInt("map",1);

		// The opening branch of the coroutine never yields, so it finishes within this call; only
		// a close waits 0.4 seconds.
		StartCoroutine(ClickMap1 ());
	}
	/// <summary>
	/// 選擇地圖2
	/// </summary>
	public void OnCLickMap2(){
        
		GetComponent<AudioSource>().PlayOneShot(btnClick);
		
		iTween.PunchScale(btnNext, iTween.Hash("amount", new Vector3(0.5f, 0.5f, 0f), "time", 1.5f,"looptype","loop"));   

		PlayerPrefs.SetInt("map",2);
		StartCoroutine(ClickMap2());

	}
	/// <summary>
	/// 選擇地圖3
	/// </summary> 
	public void OnCLickmap3() {
		
		GetComponent<AudioSource>().PlayOneShot(btnClick);
		
		iTween.PunchScale(btnNext, iTween.Hash("amount", new Vector3(0.5f, 0.5f, 0f), "time", 1.5f,"looptype","loop"));   

		PlayerPrefs.SetInt("map",3);
		StartCoroutine(ClickMap3());
	}
	
	private IEnumerator ClickMap1(){

		// A true toggle opens this map's panel; a false one shrinks it and removes it.
		if(btnMap1.GetComponent<UIToggle>().value) {
			
			// All three panels are destroyed first so that a panel left from another map does not
			// stay on screen.
			Destroy (bgLevel1);
			Destroy (bgLevel2);
			Destroy (bgLevel3);
			bgLevel1 = Instantiate(bgLevel, new Vector3(-0.30833334f,0.17083335f,0f), bgLevel.transform.rotation) as GameObject;
			bgLevel1.transform.parent = transform;
			bgLevel1.transform.localScale = new Vector3(0.1f,0.1f,0f);
			iTween.ScaleTo(bgLevel1, iTween.Hash("scale", new Vector3(1f, 1f, 0f), "time", 0.4f));  
			
			// The other toggles are turned off in code so that only this map appears selected, and
			// the flags are set to match.
			btnMap2.GetComponent<UIToggle>().value = false;
			btnMap3.GetComponent<UIToggle>().value = false;
			bglevel1Enable = true;
			bglevel2Enable = false;
			bglevel3Enable = false;
		}
		else {
			
			// The panel that closes is kept, and the flags are cleared now, so that a panel opened
			// during the shrink is neither destroyed nor blocked.
			GameObject closing = bgLevel1;
			bglevel1Enable = false;
			bglevel2Enable = false;
			bglevel3Enable = false;
			iTween.ScaleTo(bgLevel1, iTween.Hash("scale", new Vector3(0.1f, 0.1f, 0f), "time", 0.4f));        
			// The wait equals the tween time, so the panel is destroyed only once its shrink has
			// finished.
			yield return new WaitForSeconds(0.4f);
			Destroy (closing);
			
		}
	}
	
	/// <summary>
	/// Same flow as ClickMap1 for map 2, using its own panel position.
	/// </summary>
	private IEnumerator ClickMap2() {

		if(btnMap2.GetComponent<UIToggle>().value) {
			
			Destroy (bgLevel1);
			Destroy (bgLevel2);
			Destroy (bgLevel3);
			bgLevel2 = Instantiate(bgLevel, new Vector3(0f, -0.7666667f, 0f), bgLevel.transform.rotation) as GameObject;
			bgLevel2.transform.parent = transform;
			bgLevel2.transform.localScale = new Vector3(0.1f,0.1f,0f);
			iTween.ScaleTo(bgLevel2, iTween.Hash("scale", new Vector3(1f, 1f, 0f), "time", 0.4f));  
			btnMap1.GetComponent<UIToggle>().value = false;
			btnMap3.GetComponent<UIToggle>().value = false;
			bglevel1Enable = false;
			bglevel2Enable = true;
			bglevel3Enable = false;
		}
		else {
			
			GameObject closing = bgLevel2;
			bglevel1Enable = false;
			bglevel2Enable = false;
			bglevel3Enable = false;
			iTween.ScaleTo(bgLevel2, iTween.Hash("scale", new Vector3(0.1f, 0.1f, 0f), "time", 0.4f));        
			yield return new WaitForSeconds(0.4f);
			Destroy (closing);
			
		}
	}
	
	/// <summary>
	/// Same flow as ClickMap1 for map 3, using its own panel position.
	/// </summary>
	private IEnumerator ClickMap3() {

		if(btnMap3.GetComponent<UIToggle>().value) {
			
			Destroy (bgLevel1);
			Destroy (bgLevel2);
			Destroy (bgLevel3);
			bgLevel3 = Instantiate(bgLevel, new Vector3(0.5166667f, 0.17083335f, 0f), bgLevel.transform.rotation) as GameObject;
			bgLevel3.transform.parent = transform;
			bgLevel3.transform.localScale = new Vector3(0.1f,0.1f,0f);
			iTween.ScaleTo(bgLevel3, iTween.Hash("scale", new Vector3(1f, 1f, 0f), "time", 0.4f));  
			btnMap1.GetComponent<UIToggle>().value = false;
			btnMap2.GetComponent<UIToggle>().value = false;
			bglevel1Enable = false;
			bglevel2Enable = false;
			bglevel3Enable = true;
		}
		else {
			
			// The panel reference is captured before the wait, so the panel that gets destroyed is
			// the one being shrunk.
			GameObject closing = bgLevel3;
			bglevel1Enable = false;
			bglevel2Enable = false;
			bglevel3Enable = false;
			iTween.ScaleTo(bgLevel3, iTween.Hash("scale", new Vector3(0.1f, 0.1f, 0f), "time", 0.4f));        
			yield return new WaitForSeconds(0.4f);
			Destroy (closing);
			
		}
	}
}
