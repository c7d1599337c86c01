/*
 * Stops a crawl sound when created: Awake marks the component ready and calls PlayEvent, which
 * sends a stop message to its own GameObject; the class holds no AudioSource of its own.
 */
using UnityEngine;
using System.Collections;

public class Slug_Idle : AudioEvent {
	public static Slug_Idle instance;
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
			// SendMessage calls the named method on every component of this GameObject that has
			// it, and DontRequireReceiver means no error is raised if none does.
			gameObject.SendMessage("audioSlug_Crawl_Asset_Stop", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	
	
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	/// <summary>
	/// These handlers only record values, and Awake here subscribes them to nothing.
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
