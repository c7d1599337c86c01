/*
 * After one frame, sets the area's ambience and music states by the player's height, then posts
 * the ambience and music events on this object.
 */
using UnityEngine;
using System.Collections;

public class Area1Ambience : MonoBehaviour {
	
	
	IEnumerator Start () {
		yield return null;
		// Above y = -6 picks "main". At y = -10 it picks "bottom". The states are set before the
		// events are posted.
		if(Samus.instance.myTransform.position.y > -6f){
			AudioWrapper.SetState("Area1_Ambience", "main");
			AudioWrapper.SetMusicState("Area1_Music", "main");
		}
		else{
			AudioWrapper.SetState("Area1_Ambience", "bottom");
			AudioWrapper.SetMusicState("Area1_Music", "bottom");
		}
		AudioWrapper.PostEvent("Area1_Ambience_Layer", gameObject);
		AudioWrapper.PostEvent("Area1_Ambience", gameObject);
		AudioWrapper.PostEvent("Area1_Music", gameObject);
	}
	
}
