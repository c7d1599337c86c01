/*
 * Has no AudioSource of its own: Awake marks it ready and calls PlayEvent, which sends
 * audioE2_2_BabyCries_Asset_Stop to its GameObject so a cries source there stops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class E2_2_BabyStop : AudioEvent
{
    public static E2_2_BabyStop instance;
	public bool init = false;
    public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;
    float volume = 1.0f;
    float busVolume = 1.0f;
    float pitch = 1.0f;
    float busPitch = 1.0f;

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

            // DontRequireReceiver avoids an error when no component on the object has that method.
            gameObject.SendMessage("audioE2_2_BabyCries_Asset_Stop", SendMessageOptions.DontRequireReceiver);
        }
    }

    public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
    {
        yield return new WaitForSeconds(delay);
        s.Play();
    }

    /// <summary>
    /// Only records the bus value; nothing in this class plays sound with it.
    /// </summary>
    public void AdjustPitchFromBus(float newPitch)
    {
        busPitch = newPitch;
    }
    
    public void AdjustVolumeFromBus(float newVolume)
    {
        busVolume = newVolume;
    }

    /// <summary>
    /// Only records a changed state; nothing in this class subscribes it to an event.
    /// </summary>
    public void StateUpdated(string group, string state)
    {
        if (stateGroupName == group)
        {
            if (lastSavedState != state)
            {
                
                lastSavedState = state;
            }
        }
    }

}
