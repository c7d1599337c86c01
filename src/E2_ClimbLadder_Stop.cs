/*
 * Stops the AudioSource of an E2_ClimbLadder_Start on the same GameObject as soon as this
 * component wakes, by sending that component's stop method name. Nothing here subscribes the bus
 * or state handlers, so they only store what they receive.
 */
using System.Collections;
using UnityEngine;

public class E2_ClimbLadder_Stop : AudioEvent {
	
	public static E2_ClimbLadder_Stop instance;
	
	public bool init = false;
	
	public string stateGroupName = string.Empty;
	
	public string lastSavedState = string.Empty;
	
	private float volume = 1f;
	
	private float busVolume = 1f;
	
	private float pitch = 1f;
	
	private float busPitch = 1f;
	
	public void Awake() {
		instance = this;
		this.init = true;
		this.PlayEvent();
	}
	
	public override void PlayEvent() {
		if (this.init) {
			// DontRequireReceiver makes this a silent no-op when no component on this GameObject
			// has that method.
			this.gameObject.SendMessage("audioE2_ClimbLadder_Start_Asset_Stop", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch) {
		this.busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume) {
		this.busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state) {
		if ((this.stateGroupName == group) 
					&& (this.lastSavedState != state)) {
			this.lastSavedState = state;
		}
	}
}
