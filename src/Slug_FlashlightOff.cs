/*
 * Makes no sound itself. When it wakes it immediately sends a flashlight-on stop message to the
 * other components on its GameObject. The bus and state handlers only record values, and this
 * class never subscribes them.
 */
using UnityEngine;
using System.Collections;

public class Slug_FlashlightOff : AudioEvent {
	
	public static Slug_FlashlightOff instance;
	public bool init = false;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	float volume = 1;
	float busVolume = 1;
	float pitch = 1;
	float busPitch = 1;
	
	public void Awake() {
		
		instance = this; 
		
		init = true;
		PlayEvent();
	}
	
	public override void PlayEvent() {
		
		if(init) {
			
			// Stop all Slug_FlashlightOn
			gameObject.SendMessage("_audioSlug_FlashlightOn_Asset_Stop", 1f, SendMessageOptions.DontRequireReceiver);
			
		}
	}
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		
		yield return new WaitForSeconds(delay);
		s.Play();
		
	}
	
	//--------------
	// Utility
	//--------------
	
	public void AdjustPitchFromBus(float newPitch) {
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume) {
		busVolume = newVolume;
	}		
	
	public void StateUpdated(string group, string state) {
		
		// stateGroupName is never set here, so this only records the state when the group is
		// empty.
		if(stateGroupName == group) {
			
			if(lastSavedState != state) {	
				lastSavedState = state;
			}
		}
	}
}
