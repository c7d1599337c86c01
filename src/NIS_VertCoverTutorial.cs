/*
 * Freezes time on trigger until the hide key is held, then restores the saved player state and
 * time scale. Destroying its own object afterwards means this prompt can only show once.
 */
using UnityEngine;
using System.Collections;

public class NIS_VertCoverTutorial : MonoBehaviour {
	
	IEnumerator TriggerEntered () {
		Time.timeScale = 0f;
		Samus.State recordedState = Samus.state;
		Samus.state = Samus.State.NIS;
		
		TutorialMessages.main.cancelDisable = true;
		TutorialMessages.Disable();
		TutorialMessages.DisplayMessage(Strings.TapToEnterVerticalCover,null,true);
		
		while (!Inputs.GetKey(Inputs.keyHide)) yield return null;
		
		TutorialMessages.Disable();
		Samus.state = recordedState;
		Time.timeScale = 1f;
		
		Destroy(gameObject);
	}
}
