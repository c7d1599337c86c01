using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Cue component for one story moment; it owns one AudioSource, follows its bus for volume and
/// pitch, and crossfades when its state group changes.
/// </summary>
public class E3_ElevatorFadeIn : AudioEvent
{
    public static E3_ElevatorFadeIn instance;
    public bool init = false;
    AudioSource audioE3_ElevatorFadeIn_Asset;

    public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;
    private float volume = 1.0f;
    private float busVolume = 1.0f;
    private float pitch = 1.0f;
    private float busPitch = 1.0f;

    public void Awake()
    {
        instance = this;

        //
        //  AudioSource Initialization
        //

        audioE3_ElevatorFadeIn_Asset = gameObject.AddComponent<AudioSource>();
        // The AudioSource is added at runtime, so its range, rolloff and spread are set here
        // rather than in the inspector.
        audioE3_ElevatorFadeIn_Asset.maxDistance = E3_ElevatorFadeIn_Asset.ReturnAttenuation();
        audioE3_ElevatorFadeIn_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioE3_ElevatorFadeIn_Asset.spread = 20.0f;
        audioE3_ElevatorFadeIn_Asset.playOnAwake = false;
        AudioBus clipBus = E3_ElevatorFadeIn_Asset.ReturnBusInstance();
        // The bus pushes its level through these handlers; without them the source keeps the bus
        // level it had when the clip started.
        clipBus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
        clipBus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);

        //
        //  State Registration
        //
        stateGroupName = E3_ElevatorFadeIn_Asset.ReturnStateGroupName();

        // The asset's group name only decides whether state handling is wired up; the name then
        // used for matching is fixed to this cue's name.
        if (stateGroupName != string.Empty)
        {
            stateGroupName = "E3_ElevatorFadeIn";

            //  Set infinite loop
            audioE3_ElevatorFadeIn_Asset.loop = true;

            //  Attach state changing
            AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);
        }

        init = true;
        // The cue fires as soon as the component wakes, so adding it to the scene is what triggers
        // the sound.
        PlayEvent();
    }

    public void OnDestroy()
    {
        AudioBus clipBus = E3_ElevatorFadeIn_Asset.ReturnBusInstance();
        clipBus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
        clipBus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
        AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
    }

    public override void PlayEvent()
    {
        if (init)
        {
            //  Assign audio to clip
            WwiseClipInfo clipInfo = E3_ElevatorFadeIn_Asset.ReturnClip();

            //  If the script returns a null clip, don't play anything
            if (clipInfo.clipName != "NULL")
            {
                // Recording the initial state stops a state event that repeats the current state
                // from starting a crossfade.
                lastSavedState = clipInfo.initialStateName;
                audioE3_ElevatorFadeIn_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
                // Source volume is the clip volume times the last bus volume, for example 0.8 *
                // 0.5 = 0.4; the clip part is kept so later bus changes can rescale it.
                audioE3_ElevatorFadeIn_Asset.volume = clipInfo.volume * busVolume;
                volume = clipInfo.volume;
                audioE3_ElevatorFadeIn_Asset.pitch = clipInfo.pitch * busPitch;
                pitch = clipInfo.pitch;
                audioE3_ElevatorFadeIn_Asset.loop = clipInfo.loop;
                audioE3_ElevatorFadeIn_Asset.Play();
            }
        }
    }

    public void audioE3_ElevatorFadeIn_Asset_Stop()
    {
        if (audioE3_ElevatorFadeIn_Asset != null)
        {
            audioE3_ElevatorFadeIn_Asset.Stop();
        }
    }

    public IEnumerator _audioE3_ElevatorFadeIn_Asset_Stop(float speed)
    {
        float startVol = audioE3_ElevatorFadeIn_Asset.volume;

        // The loop ends only when volume reaches exactly 0, which MoveTowards guarantees; speed is
        // seconds per unit of volume, so from 1.0 with speed 2 the fade takes 2 seconds.
        while (audioE3_ElevatorFadeIn_Asset.volume != 0.0f)
        {
            startVol = Mathf.MoveTowards(startVol, 0.0f, Time.deltaTime * (1.0f / speed));
            audioE3_ElevatorFadeIn_Asset.volume = startVol;
            yield return null;
        }

        audioE3_ElevatorFadeIn_Asset.Stop();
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
        if (audioE3_ElevatorFadeIn_Asset != null)
        {
            audioE3_ElevatorFadeIn_Asset.pitch = newPitch * pitch;
        }

        //  Keep a record of the new pitch
        busPitch = newPitch;
    }

    //
    //  Incoming bus volume change
    //
    public void AdjustVolumeFromBus(float newVolume)
    {
        if (audioE3_ElevatorFadeIn_Asset != null)
        {
            // The bus volume multiplies the stored clip volume, never the current source volume,
            // so repeated bus changes do not compound.
            audioE3_ElevatorFadeIn_Asset.volume = newVolume * volume;
        }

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
            //  Start 2 coroutines, one that fades out the current audio source state into another audio source, and another
            //  that creates a new state and fades in said state -- for a nice fade transition
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            // Both coroutines run side by side: the copy fades out on a second source while the
            // main source restarts at zero and fades in over the same fade time.
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());

            //  Save this new state
            lastSavedState = state;
        }
    }

    //  Wwise state coroutine #1
    //
    //  Shifts current audio source 1 to audio source 2, then fades out audio source 2
    private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
    {
        var fadeTime = E3_ElevatorFadeIn_Asset.ReturnFadeInTime();

        //  Create new secondary audio source
        var source2 = gameObject.AddComponent<AudioSource>();
        source2.clip = audioE3_ElevatorFadeIn_Asset.clip;
        source2.Play();
        // The copy starts from the beginning of the clip; this assignment comes after Play and
        // takes the main source's current position.
        source2.time = audioE3_ElevatorFadeIn_Asset.time;  //  Currently not functional, but should sync audio time
        source2.volume = audioE3_ElevatorFadeIn_Asset.volume;
        source2.pitch = audioE3_ElevatorFadeIn_Asset.pitch;

        //  Fade out secondary
        var startTime = Time.realtimeSinceStartup;
        float t;
        var startVolume = source2.volume;
        while (source2.volume > 0)
        {
            // Real time is used so the fade keeps moving when Time.timeScale is 0; t passes 1
            // after fadeTime seconds, and Lerp clamps, so volume reaches 0 and the loop ends.
            t = (Time.realtimeSinceStartup - startTime) / fadeTime;
            source2.volume = Mathf.Lerp(startVolume, 0, t);
            yield return null;
        }

        // Only the temporary copy is destroyed; the main source stays for the next state.
        Destroy(source2);
    }

    //  Wwise state coroutine #2
    //
    //  Creates new audio source 1 for new state, then fades it back up
    private IEnumerator CreateNewStateAtSource1AndFadeIn()
    {
        //  Set up data by calling the audio clip getter in the audio script
        var info = E3_ElevatorFadeIn_Asset.ReturnClip();
        if (info.clipName != "NULL")
        {
            volume = info.volume;
            var fadeTime = E3_ElevatorFadeIn_Asset.ReturnFadeInTime();
            // The target uses the bus volume as it is when the fade starts; a bus change during
            // the fade is overwritten by the final assignment.
            var targetVolume = volume * busVolume;

            //  Update source1
            audioE3_ElevatorFadeIn_Asset.volume = 0;
            audioE3_ElevatorFadeIn_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
            audioE3_ElevatorFadeIn_Asset.Play();

            //  Fade source 1 in
            var startTime = Time.realtimeSinceStartup;
            float t;
            // If targetVolume is 0 the loop never runs and the source stays silent.
            while (audioE3_ElevatorFadeIn_Asset.volume < targetVolume)
            {
                t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                audioE3_ElevatorFadeIn_Asset.volume = Mathf.Lerp(0, targetVolume, t);
                yield return null;
            }

            // Snaps to the exact target, because the last Lerp step can fall short of it.
            audioE3_ElevatorFadeIn_Asset.volume = targetVolume;
        }
        else
        {
            //  Null clip, so just set everything to zero
            audioE3_ElevatorFadeIn_Asset.volume = 0;
            volume = 0;
        }
    }
}
