/*
 * Scales this object from the stored scaleX and scaleY, and sets the global volume from the sound
 * setting. Each frame it turns new touches into the hero's walking direction.
 */
using UnityEngine;

public class FixScreen : MonoBehaviour {

	// Use this for initialization
	void Start () {
		transform.localScale = new Vector3(PlayerPrefs.GetFloat("scaleX"),PlayerPrefs.GetFloat("scaleY"),0);
		CheckSound ();
	}
	
	// Update is called once per frame
	void Update () {
		DetectTouch ();
	}


	void CheckSound(){
		if (PlayerPrefs.GetInt ("sound") == 1) {
			AudioListener.volume = 1;
		}
		else{
			AudioListener.volume=0;
		}
	}

	void DetectTouch(){
		foreach (Touch touch in Input.touches) 
		{		
			if(touch.phase==TouchPhase.Began){
				GetComponent<UIScrollView>().enabled=true;
				
				Vector3 wp = GameObject.FindGameObjectWithTag("MainCamera").camera.ScreenToWorldPoint(touch.position);
				// A touch above the height threshold sets the direction by which side of the hero
				// it lands on. Touches at or below it, or exactly at the hero's x, leave the
				// direction unchanged.
				if(wp.x > GameObject.FindGameObjectWithTag("hero").transform.position.x && wp.y> -1.5250002f/3){
					Hero_Controller.moveForward=true;
				}
				else if(wp.x < GameObject.FindGameObjectWithTag("hero").transform.position.x && wp.y> -1.5250002f/3){
					Hero_Controller.moveForward=false;
				}

			}
		}
	}
	
	
}
