using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Sound event that owns one AudioSource on this object, plays the clip chosen by its exported
/// asset and follows the bus volume and pitch through delegates. Awake both sets it up and starts
/// playback.
/// </summary>
public class Area1_EvaluatorDoorOpen : AudioEvent
{
    //Audio Event Instance
    public static Area1_EvaluatorDoorOpen instance;
    public bool init = false;

    //Wwise Audio Sources
    private AudioSource audioArea1_EvalutatorDoorOpen_Asset;

    //State Information
    public string stateGroupName = "";
    public string lastSavedState = "";
    float volume = 1f;
    float busVolume = 1f;
    float pitch = 1f;
    float busPitch = 1f;

    public void Awake()
    {
        //Audio Asset Creation
        instance = this; //Instance
        //Init the audio asset
        audioArea1_EvalutatorDoorOpen_Asset = this.gameObject.AddComponent<AudioSource>();

        //Wwise property exports
        audioArea1_EvalutatorDoorOpen_Asset.maxDistance = Area1_EvalutatorDoorOpen_Asset.ReturnAttenuation();
        audioArea1_EvalutatorDoorOpen_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioArea1_EvalutatorDoorOpen_Asset.spread = 20f;
        audioArea1_EvalutatorDoorOpen_Asset.playOnAwake = false;

        //Sound Bus check
        AudioBus bus = Area1_EvalutatorDoorOpen_Asset.ReturnBusInstance();
        //Add our adjuster functions to the bus adjuster delegates
        bus.OnVolumeAdjustment += AdjustVolumeFromBus;
        bus.OnPitchAdjustment += AdjustPitchFromBus;

        //State Information Check
        stateGroupName = Area1_EvalutatorDoorOpen_Asset.ReturnStateGroupName();
        if (stateGroupName != "") //There is a group 
        {
            // The asset's group name only decides whether to subscribe; the name matched against
            // state changes is replaced by this fixed string.
            stateGroupName = "Area1_EvaluatorDoorOpen";                                         //Set the group
            // Looping here is overwritten by the clip's own loop flag once PlayEvent runs.
            audioArea1_EvalutatorDoorOpen_Asset.loop = true;                                  //Set the event to loop, to hear state switching
            AudioWrapper.OnStateChange += StateUpdated;                         //Add our state switching function to the state switching delegate
        }
        // Must be set before PlayEvent, which does nothing while init is false.
        init = true;
        PlayEvent(); //Play our initial state
    }

    public void OnDestroy()
    {
        AudioBus bus = Area1_EvalutatorDoorOpen_Asset.ReturnBusInstance();
        bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
        bus.OnPitchAdjustment -= AdjustPitchFromBus;
        AudioWrapper.OnStateChange -= StateUpdated;
    }


    public override void PlayEvent()
    {
        if (init)
        {
            WwiseClipInfo clipInfo = Area1_EvalutatorDoorOpen_Asset.ReturnClip();
            // A clip name of "NULL" means nothing is played and the previous clip and state are
            // left as they were.
            if (clipInfo.clipName != "NULL")
            {
                //Set initial state of audio object
                lastSavedState = clipInfo.initialStateName;
                //Set clip details
                audioArea1_EvalutatorDoorOpen_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip; ;
                //Set the volume from Wwise
                audioArea1_EvalutatorDoorOpen_Asset.volume = clipInfo.volume * busVolume;
                // The effective volume is this asset volume times the bus volume, so both are kept
                // for the bus callbacks to recombine.
                volume = clipInfo.volume;
                //Set the pitch from Wwise
                audioArea1_EvalutatorDoorOpen_Asset.pitch = clipInfo.pitch * busPitch;
                pitch = clipInfo.pitch;
                //Play the sound
                audioArea1_EvalutatorDoorOpen_Asset.loop = clipInfo.loop;
                audioArea1_EvalutatorDoorOpen_Asset.Play();
            }
        }
    }
    public void audioArea1_EvalutatorDoorOpen_Asset_Stop()
    {

        if (audioArea1_EvalutatorDoorOpen_Asset != null)
        {
            audioArea1_EvalutatorDoorOpen_Asset.Stop();
        }
    }

    public IEnumerator _audioArea1_EvalutatorDoorOpen_Asset_Stop(float speed)
    {
        float startVol = audioArea1_EvalutatorDoorOpen_Asset.volume;
        // Ends only when the volume reaches exactly zero; MoveTowards lands on 0 exactly, so the
        // loop finishes. With speed 2 the volume drops 0.5 per second, so a full volume fades in 2
        // seconds.
        while (audioArea1_EvalutatorDoorOpen_Asset.volume != 0)
        {
            startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1f / speed));
            audioArea1_EvalutatorDoorOpen_Asset.volume = startVol;
            yield return null;
        }
        audioArea1_EvalutatorDoorOpen_Asset.Stop();
        yield break;
    }

    public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
    {
        yield return new WaitForSeconds(delay);
        s.Play();
        yield break;
    }


    public void AdjustPitchFromBus(float newPitch)
    {
        //Adjust the pitch using the newPitch multiplied by our Wwise Pitch settings
        if (audioArea1_EvalutatorDoorOpen_Asset != null)
        {
            //Adjust the pitch using the newPitch multiplied by our Wwise Pitch settings
            audioArea1_EvalutatorDoorOpen_Asset.pitch = (newPitch * pitch);
        }
        busPitch = newPitch;



    }
    public void AdjustVolumeFromBus(float newVolume)
    {

        if (audioArea1_EvalutatorDoorOpen_Asset != null)
        {
            //Adjust the volume using the newVolume multiplied by our Wwise Volume settings
            audioArea1_EvalutatorDoorOpen_Asset.volume = (newVolume * volume);
        }
        busVolume = newVolume;


    }

    public void StateUpdated(string group, string state)
    {
        // Ignores other groups and repeats of the current state, so each real change starts
        // exactly one crossfade.
        if (stateGroupName == group && lastSavedState != state)
        {
            // Both coroutines start in the same frame: the copy takes the old clip before the
            // fade-in replaces it.
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());
            lastSavedState = state;
        }

    }

    IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
    {
        float fadeTime = Area1_EvalutatorDoorOpen_Asset.ReturnFadeInTime();

        AudioSource source2 = this.gameObject.AddComponent<AudioSource>();
        source2.clip = audioArea1_EvalutatorDoorOpen_Asset.clip; //copy the clip
        // Play comes before the time is copied so the copy resumes at the old playback position.
        source2.Play();
        source2.time = audioArea1_EvalutatorDoorOpen_Asset.time;                                //Copy the state start time
                                                                        //copy initial details (same as before)
        source2.volume = audioArea1_EvalutatorDoorOpen_Asset.volume;
        source2.pitch = audioArea1_EvalutatorDoorOpen_Asset.pitch;
        //Fade out
        float startTime = Time.realtimeSinceStartup;
        float startVolume = source2.volume;
        while (source2.volume > 0)
        {
            // Uses real time, so the fade is unaffected by Time.timeScale. Example: a fade time of
            // 2 after 1 second gives t = 0.5, half the starting volume.
            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
            source2.volume = Mathf.Lerp(startVolume, 0f, t);
            yield return null;
        }
        // Removes the temporary source so repeated state changes don't pile up AudioSources.
        Destroy(source2);
    }
    IEnumerator CreateNewStateAtSource1AndFadeIn()
    {
        WwiseClipInfo info = Area1_EvalutatorDoorOpen_Asset.ReturnClip();
        if (info.clipName != "NULL")
        {
            volume = info.volume;
            float fadeTime = Area1_EvalutatorDoorOpen_Asset.ReturnFadeInTime();

            float targetVolume = volume * busVolume;

            //Create new state 
            audioArea1_EvalutatorDoorOpen_Asset.volume = 0;         //begin 
            audioArea1_EvalutatorDoorOpen_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;  //set the clip to the new state
            audioArea1_EvalutatorDoorOpen_Asset.Play();                    //Play the new state
                                                                           //Fade in
            float startTime = Time.realtimeSinceStartup;
            // If the target is 0 the loop is skipped and the volume stays silent.
            while (audioArea1_EvalutatorDoorOpen_Asset.volume < targetVolume)
            {
                float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                audioArea1_EvalutatorDoorOpen_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
                yield return null;
            }
            // Snaps to the exact target after the last Lerp step.
            audioArea1_EvalutatorDoorOpen_Asset.volume = targetVolume;
        }
        else
        {
            //Stop the event
            audioArea1_EvalutatorDoorOpen_Asset.volume = 0;
            // With no clip for the new state the event goes silent, and later bus volume changes
            // keep it silent because they multiply by this zero.
            volume = 0;
        }
    }
}
