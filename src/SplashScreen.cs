/*
 * Logs the build version, plays the splash movie with its sound 0.4 seconds later, fades out four
 * seconds after that, then loads MainMenu.
 */
using UnityEngine;
using System.Collections;

public class SplashScreen : MonoBehaviour {

	public MovieTexture mov;
	
	IEnumerator Start () {
		Debug.Log("Build v. " + Settings.version);
		mov.Play();
		yield return new WaitForSeconds(0.4f);
		audio.Play();

		yield return new WaitForSeconds(4f);
		FadeInOut.instance.FadeOut(1f);
		yield return new WaitForSeconds(1);
		Application.LoadLevel("MainMenu");
	}


}
