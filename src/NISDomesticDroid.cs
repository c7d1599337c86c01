/*
 * Fades out over one second while OnGUI draws an "NIS" label, fades back in, returns control to
 * the player and destroys itself.
 */
using UnityEngine;
using System.Collections;
using Delegates;

public class NISDomesticDroid : NIS {

	bool canShowGUI;
	
	public override IEnumerator PlaySequence(){
		
		FadeInOut.instance.FadeOut(1.0f);
		
		canShowGUI = true;
		
		yield return new WaitForSeconds(1);
		
		
		FadeInOut.instance.FadeIn(1.0f);
		
		
		
		
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;
		
		Destroy(gameObject);
		
	}
	
	
	void OnGUI(){
		if(canShowGUI){
			GUI.depth = -10000;
			GUI.Label(new Rect(Screen.width/2 - 100, Screen.height* 0.5f - 50, 200, 100),  "NIS");
		}
	}
}
