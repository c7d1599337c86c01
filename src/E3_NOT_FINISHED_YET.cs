using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cue with no sound of its own; it fades the ambience bus when it wakes.
/// </summary>
public class E3_NOT_FINISHED_YET : AudioEvent
{

    public static E3_NOT_FINISHED_YET instance;
    public bool init = false;
    public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;
    private float volume = 1.0f;
    private float busVolume = 1.0f;
    private float pitch = 1.0f;
    private float busPitch = 1.0f;
    // Use this for initialization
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
			// Ambience_Bus.instance must exist before this cue wakes, or the call throws.
			Ambience_Bus.instance.SetVolume(0f,3f,1f);
	    }
    }

    public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
    {
        yield return new WaitForSeconds(delay);
        s.Play();
    }

    //
    //  Incoming bus pitch change
    //
    public void AdjustPitchFromBus(float newPitch)
    {
            //  Keep a record of the new pitch
            busPitch = newPitch;
    }

    //
    //  Incoming bus volume change
    //
    public void AdjustVolumeFromBus(float newVolume)
    {
            // The value is only stored; this cue has no source to apply it to.
            busVolume = newVolume;
    }

    //
    //  Wwise state managment
    //
    public void StateUpdated(string group, string state)
    {
        //  Check if group and state are the ones we're looking for
        if (stateGroupName == group && lastSavedState != state)
        {
			//  Save this new state
			lastSavedState = state;
        }
    }
}
