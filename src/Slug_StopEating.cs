/*
 * Starts the fade-out of the eating sound when created: Awake marks the component ready and
 * PlayEvent sends a message to its own GameObject; the class holds no AudioSource itself.
 */
using UnityEngine;
using System.Collections;

public class Slug_StopEating : AudioEvent {
	public static Slug_StopEating instance;
	public bool init;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	float volume = 1f;
	float busVolume = 1f;
	float pitch = 1f;
	float busPitch = 1f;
	
	public void Awake()
	{
		instance = this;
		init = true;
		PlayEvent();
	}
	
	
	public override void PlayEvent () {
		if(init){
			// 0.5 is passed as the speed argument of _audioSlug_Eat_Asset_Stop, in seconds per
			// full unit of volume, and no error is raised if no component on the GameObject has
			// that method.
			gameObject.SendMessage("_audioSlug_Eat_Asset_Stop", 0.5f, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	
	
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	/// <summary>
	/// These only store values, and nothing in Awake here subscribes them.
	/// </summary>
	public void AdjustPitchFromBus(float newPitch)
	{
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state) {
		if(this.stateGroupName == group && lastSavedState != state){
			lastSavedState = state;
		}
	}

}
