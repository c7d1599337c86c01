using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Stops the E2_1_WireSpark loop on Awake, or whenever PlayEvent is called.

public class E2_1_WireStopSparking : AudioEvent
{
	public static E2_1_WireStopSparking instance;

	public bool init = false;

	// For Events with State Changes.
	[HideInInspector] public string stateGroupName = string.Empty;
	[HideInInspector] public string lastSavedState = string.Empty;

	// Bus data.
	private float volume = 1;
	private float busVolume = 1;
	private float pitch = 1;
	private float busPitch = 1;

	/// <summary>
	/// This component has no AudioSource of its own; it only reaches the wire-spark loop on the
	/// same GameObject.
	/// </summary>
	public void Awake()
	{
		instance = this;

		init = true;

		PlayEvent();
	}

	public override void PlayEvent()
	{
		if (init == true)
		{
			// The method is found by name on this GameObject's components, so renaming it there
			// breaks the link without an error; DontRequireReceiver makes this a no-op when no
			// component has it, and 1 is passed as the fade speed.
			gameObject.SendMessage("_audioE2_1_WireSpark_loop_Asset_Stop", 1f, SendMessageOptions.DontRequireReceiver);
		}
	}

	// Plays a source after a delay.
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) 
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}

	// Bus control.
	
	public void AdjustPitchFromBus(float newPitch)
	{
		busPitch = newPitch;
	}

	public void AdjustVolumeFromBus(float newVolume)
	{
		busVolume = newVolume;
	}

	// Remembers the last State of this group.

	public void StateUpdated(string group, string state)
	{
		// With stateGroupName left empty here, only an empty group name can match.
		if(stateGroupName == group && lastSavedState != state)
		{					
			lastSavedState = state;
		}
	}
}
