/*
 * Types the title text after 1.5 seconds, clears it four seconds later, fades global audio to
 * silence, then loads Level1 unless the intro is being skipped.
 */
using UnityEngine;
using System.Collections;

public class AscentionTitle : MonoBehaviour {
	
	public TextMesh text;
	
	// Use this for initialization
	IEnumerator Start () {
	
		yield return new WaitForSeconds(1.5f);
		
		StartCoroutine(TextTyper.Type("The Fall", text, 0.05f, true));
		yield return new WaitForSeconds(4f);
		text.text = string.Empty;
		
		while(AudioListener.volume > 0f){
			// At 0.4 per second, fading from full volume takes 2.5 seconds.
			AudioListener.volume = Mathf.MoveTowards(AudioListener.volume, 0, Time.deltaTime * 0.4f);
			yield return null;
		}
		
		yield return new WaitForSeconds(0.5f);
		
		if(!IntroSkipper.skipping)
		LoadingScreen.LoadLevel("Level1");
		
	}
	
}
