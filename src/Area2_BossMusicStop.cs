/*
 * Fades out the boss music on the same GameObject by message. Awake sets init and calls PlayEvent,
 * which sends the fade-stop method name with speed 2. The volume, pitch and state fields here are
 * only stored and affect nothing.
 */
using System.Collections;
using UnityEngine;

public class Area2_BossMusicStop : AudioEvent
{
	public static Area2_BossMusicStop instance;
	public bool init;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	
	private float volume = 1.0f;
	private float busVolume = 1.0f;
	private float pitch = 1.0f;
	private float busPitch = 1.0f;
	
	public void Awake()
	{
		instance = this;
		
		init = true;
		
		PlayEvent();
	}
	
	
	public override void PlayEvent()
	{
		
		if(init)
		{
			
			// DontRequireReceiver lets the message go unanswered without an error when no
			// component has this method.
			gameObject.SendMessage("_audioArea2_BossMusic_Asset_Stop", 2f, SendMessageOptions.DontRequireReceiver);
			
			
		}
		
	}
	
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	
	// Mixer Bus Volume Adjust
	
	public void AdjustPitchFromBus(float newPitch)
	{
		
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{

		busVolume = newVolume;	
	}
	
	
	// States code
	
	
	public void StateUpdated(string group, string state)
	{
		
		// This class never subscribes this handler, and stateGroupName stays empty unless it is
		// set from outside.
		if(stateGroupName == group && lastSavedState != state)
		{
			lastSavedState = state;
		}
		
	}
	
}
