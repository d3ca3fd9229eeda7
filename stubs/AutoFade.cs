// Stand-in for AutoFade (global namespace, as the game uses it): LoadLevel loads the scene once
// fadeOut seconds of scaled time have passed; a call while a fade is under way is ignored. No
// fade is drawn.
using System.Collections;
using UnityEngine;

public class AutoFade : MonoBehaviour
{
	static AutoFade fading;

	public static void LoadLevel (string level, float fadeOut, float fadeIn, Color color)
	{
		if (fading != null && !fading.gameObject.destroyed)
			return;
		fading = new GameObject ("AutoFade").AddComponent<AutoFade> ();
		fading.StartCoroutine (fading.Fade (level, fadeOut));
	}

	IEnumerator Fade (string level, float fadeOut)
	{
		yield return new WaitForSeconds (fadeOut);
		Application.LoadLevel (level);
	}
}
