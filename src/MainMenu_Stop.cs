using UnityEngine;
using System.Collections;

/// <summary>
/// This event plays nothing itself; it only sends stop messages to sound events on the same
/// GameObject.
/// </summary>
public class MainMenu_Stop : AudioEvent {
	
	//Here we create a static instance of our class so that we can easily access it from scripts
	
	public static MainMenu_Stop instance;
	
	//----------------------------------------------------------------------------------
	
	public bool init = false;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	
	float volume = 1f;
	float busVolume = 1f;//for busses, setting intial values to 1 as this is mutliplicative
	float pitch = 1f;
	float busPitch = 1f;//for busses, setting intial values to 1 as this is mutliplicative
	
	
	
	public void Awake() {
		instance = this;		
		
		//----------------------------------------------------------------------------------
		
		init = true;
		PlayEvent();
		
		//End of Awake()
	}
	
	//----------------------------------------------------------------------------------
	public override void PlayEvent() {
		if(init) {
			// DontRequireReceiver makes each message a silent no-op when no component on this
			// object has a method of that name.
			gameObject.SendMessage("audioMainMenu_Start_Asset_Stop", SendMessageOptions.DontRequireReceiver);
			// This calls the plain stop, so the loop cuts off at once with no fade.
			gameObject.SendMessage("audioMainMenu_AmbientLoop_Asset_Stop", SendMessageOptions.DontRequireReceiver);
		}
	//end of PlayEvent
	}
	
	
	//----------------------------------------------------------------------------------
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {	
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	//----------------------------------------------------------------------------------
	//Time to create our bus subsscriber events
	public void AdjustPitchFromBus(float newPitch) {
		// The bus values are only stored, since this event owns no source to apply them to.
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume) {
	
		busVolume = newVolume;
	}
	
	//----------------------------------------------------------------------------------
	//State Change Event Going AudioSource to AudioSource
	public void StateUpdated(string group, string state) {
		// The group name here is never set by this class, so only a caller that sets it can make
		// this match.
		if(stateGroupName == group && lastSavedState != state) {//only respond if this SwitchGroup was updated, and to a different state
			
			lastSavedState = state;
		}
	}//Switch event change
	
	//------------

//end of MainMenu_Stop
}
