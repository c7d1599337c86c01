/*
 * Has no audio source of its own: on Awake, PlayEvent sends a message that stops the loop sound of
 * a UI_DialogueSystemLoopStart sharing this GameObject.
 */
using UnityEngine;
using System.Collections;

public class UI_DialogueSystemLoopEnd : AudioEvent
{
	public static UI_DialogueSystemLoopEnd instance;
	public bool init;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	
	private float volume   = 1;
	private float busVolume = 1;
	private float pitch    = 1;
	private float busPitch = 1;
	
	public void Awake()
	{
		instance              = this;
		
		init = true;

		PlayEvent();
	}
	
	public override void PlayEvent()
	{
	if (init)
		{
			// DontRequireReceiver keeps SendMessage from raising an error when no component here
			// has that method.
			gameObject.SendMessage("audiosfx_ui_dialogue_system_loop_Asset_Stop", SendMessageOptions.DontRequireReceiver);
		}
	}

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch)
	{
		busPitch  = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state)
	{
		// Only records the state; no sound changes here.
		if ((stateGroupName     == group    ) &&
		         (lastSavedState     != state    ))
		{
			lastSavedState = state;
		}
	}
}
