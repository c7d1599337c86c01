using UnityEngine;
using System.Collections;
	
	
	
/// <summary>
/// This cue has no sound of its own. Playing it stops ArmyRobot_ElectricLoop on the same game
/// object.
/// </summary>
public class ArmyRobot_ElectricLoopStop : AudioEvent {

	public static ArmyRobot_ElectricLoopStop instance;
	public bool init;//this is to make sure everything is ready to go before we start playing
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	
	private float volume = 1f;
	private float busVolume = 1f;
	
	private float pitch = 1f;
	private float busPitch = 1f;
	
	public void Awake(){
		
		instance = this;

		// The stop fires as soon as the component is added.
		init = true;
		
		PlayEvent();
	}

	public override void PlayEvent(){//the main event, plays all audio sources linked to this gameObject
		if(init){
			// SendMessage only reaches components on this same game object. DontRequireReceiver
			// means nothing happens when no loop is attached.
			gameObject.SendMessage("audioArmyRobot_ElectricLoop_Asset_Stop", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay){
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch){
		busPitch = newPitch;
	}
	
	
	public void AdjustVolumeFromBus(float newVolume){
		busVolume = newVolume;
	}
	
	
	public void StateUpdated(string group, string state){
		if(stateGroupName == group && lastSavedState != state){
			lastSavedState = state;
		}
	}
}
