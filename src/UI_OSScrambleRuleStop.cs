/*
 * On Awake, calls audioUI_OSScrambleRuleLoop_Asset_Stop on any component of the same GameObject
 * that has it, such as UI_OSScrambleRuleLoop; the bus and state handlers only record values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_OSScrambleRuleStop : AudioEvent 
{
	public static UI_OSScrambleRuleStop instance;
	
	public bool init = false;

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
	
	public override void PlayEvent()
	{
		if (init)
		{
			// DontRequireReceiver makes this a no-op when no component on the object has that
			// method.
			gameObject.SendMessage("audioUI_OSScrambleRuleLoop_Asset_Stop", SendMessageOptions.DontRequireReceiver);
		}
	}

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}

	public void AdjustPitchFromBus(float newPitch)
	{
		busPitch = newPitch;
	}

	public void AdjustVolumeFromBus(float newVolume)
	{
		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state)
	{
		if (stateGroupName == group && lastSavedState != state)
		{

			lastSavedState = state;
		}
	}
}//class
