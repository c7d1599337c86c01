using System.Collections;
using UnityEngine;
/// <summary>
/// Stop event: on wake it asks the sibling cue on the same GameObject to fade out.
/// </summary>
public class Area2_MainframeEscapeStop : AudioEvent {
	public static Area2_MainframeEscapeStop instance;
	public bool init;
	public string stateGroupName = string.Empty;			
	public string lastSavedState = string.Empty; 			
	private float volume = 1;
	private float busVolume = 1;
	private float pitch = 1;
	private float busPitch = 1;
	
	public void Awake () {
		//Init has to be a thing due to the way that Awake works
		instance = this;
		
		// PlayEvent does nothing until init is true, so this must come before the call.
		init = true;
		PlayEvent();
	} //End Awake.
	
	public override void PlayEvent() {
		if(init) {
			// The 2 is the fade speed, about 2 seconds from full volume. DontRequireReceiver
			// avoids an error when no component here has that method.
			gameObject.SendMessage("_audioArea2_MainframeEscape_Asset_Stop", 2f, SendMessageOptions.DontRequireReceiver);		
		
		}
	} //End PlayEvent.
	
	//This exists to play the next sound after a brief delay.
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	//Pitch and Volume adjustment.
	public void AdjustPitchFromBus(float newPitch) {
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume) {
		busVolume = newVolume;
	}
	
	//For Two Channel Crossfade.
	public void StateUpdated(string group, string state) {
		if(stateGroupName == group) {
			if(lastSavedState != state) {
				lastSavedState = state;
			}
		}
	}
}
