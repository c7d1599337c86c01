using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Cue with no sound of its own; it fades out the end music on the same GameObject.
/// </summary>
public class E3_EndMusicStop : AudioEvent
{
    public static E3_EndMusicStop instance;
    public bool init = false;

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
        if (init)
        {
            // The fade runs only if an E3_EndMusic sits on this same GameObject; otherwise
            // DontRequireReceiver makes the call do nothing. The argument 1 is the fade speed, so
            // full volume fades out in about 1 second.
            gameObject.SendMessage("_audioE3_EndMusic_Asset_Stop", 1f, SendMessageOptions.DontRequireReceiver);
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
