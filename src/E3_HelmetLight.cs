using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Cue for the helmet light; it owns one AudioSource, follows its bus for volume and pitch, and
/// crossfades when its state group changes.
/// </summary>
public class E3_HelmetLight : AudioEvent
{
    public static E3_HelmetLight instance;
    public bool init = false;
    AudioSource audioE3_HelmetLight_Asset;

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

        audioE3_HelmetLight_Asset = gameObject.AddComponent<AudioSource>();
        // The AudioSource is added at runtime, so its range, rolloff and spread are set here.
        audioE3_HelmetLight_Asset.maxDistance = E3_HelmetLight_Asset.ReturnAttenuation();
        audioE3_HelmetLight_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioE3_HelmetLight_Asset.spread = 20.0f;
        audioE3_HelmetLight_Asset.playOnAwake = false;
        AudioBus clipBus = E3_HelmetLight_Asset.ReturnBusInstance();
        // The bus pushes its level through these handlers; without them the source keeps its
        // starting bus level.
        clipBus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
        clipBus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);

        //
        //  State Registration
        //
        stateGroupName = E3_HelmetLight_Asset.ReturnStateGroupName();

        // The asset's group name only decides whether state handling is wired up; the name then
        // used for matching is fixed to this cue's name.
        if (stateGroupName != string.Empty)
        {
            stateGroupName = "E3_HelmetLight";

            //  Set infinite loop
            audioE3_HelmetLight_Asset.loop = true;

            //  Attach state changing
            AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);
        }

        init = true;
        PlayEvent();
    }

    public void OnDestroy()
    {
        AudioBus clipBus = E3_HelmetLight_Asset.ReturnBusInstance();
        clipBus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
        clipBus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
        AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
    }

    public override void PlayEvent()
    {
        if (init)
        {
            //  Assign audio to clip
            WwiseClipInfo clipInfo = E3_HelmetLight_Asset.ReturnClip();

            //  If the script returns a null clip, don't play anything
            if (clipInfo.clipName != "NULL")
            {
                // Recording the initial state stops a repeated state from starting a crossfade.
                lastSavedState = clipInfo.initialStateName;
                audioE3_HelmetLight_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
                // Source volume is the clip volume times the last bus volume, for example 0.8 *
                // 0.5 = 0.4.
                audioE3_HelmetLight_Asset.volume = clipInfo.volume * busVolume;
                volume = clipInfo.volume;
                audioE3_HelmetLight_Asset.pitch = clipInfo.pitch * busPitch;
                pitch = clipInfo.pitch;
                audioE3_HelmetLight_Asset.loop = clipInfo.loop;
                audioE3_HelmetLight_Asset.Play();
            }
        }
    }

    public void audioE3_HelmetLight_Asset_Stop()
    {
        if (audioE3_HelmetLight_Asset != null)
        {
            audioE3_HelmetLight_Asset.Stop();
        }
    }

    public IEnumerator _audioE3_HelmetLight_Asset_Stop(float speed)
    {
        float startVol = audioE3_HelmetLight_Asset.volume;

        // The loop ends only when volume reaches exactly 0; with speed 2, a volume of 1.0 fades
        // out in 2 seconds.
        while (audioE3_HelmetLight_Asset.volume != 0.0f)
        {
            startVol = Mathf.MoveTowards(startVol, 0.0f, Time.deltaTime * (1.0f / speed));
            audioE3_HelmetLight_Asset.volume = startVol;
            yield return null;
        }

        audioE3_HelmetLight_Asset.Stop();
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
        if (audioE3_HelmetLight_Asset != null)
        {
            audioE3_HelmetLight_Asset.pitch = newPitch * pitch;
        }

        //  Keep a record of the new pitch
        busPitch = newPitch;
    }

    //
    //  Incoming bus volume change
    //
    public void AdjustVolumeFromBus(float newVolume)
    {
        if (audioE3_HelmetLight_Asset != null)
        {
            // Rescales from the stored clip volume, so repeated bus changes do not compound.
            audioE3_HelmetLight_Asset.volume = newVolume * volume;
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
            // The copy fades out while the main source restarts at zero and fades in over the same
            // fade time.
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
        var fadeTime = E3_HelmetLight_Asset.ReturnFadeInTime();

        //  Create new secondary audio source
        var source2 = gameObject.AddComponent<AudioSource>();
        source2.clip = audioE3_HelmetLight_Asset.clip;
        source2.Play();
        source2.time = audioE3_HelmetLight_Asset.time;  //  Currently not functional, but should sync audio time
        source2.volume = audioE3_HelmetLight_Asset.volume;
        source2.pitch = audioE3_HelmetLight_Asset.pitch;

        //  Fade out secondary
        var startTime = Time.realtimeSinceStartup;
        float t;
        var startVolume = source2.volume;
        while (source2.volume > 0)
        {
            // Real time keeps the fade moving while the game is paused; Lerp clamps t at 1, so
            // volume reaches 0.
            t = (Time.realtimeSinceStartup - startTime) / fadeTime;
            source2.volume = Mathf.Lerp(startVolume, 0, t);
            yield return null;
        }

        Destroy(source2);
    }

    //  Wwise state coroutine #2
    //
    //  Creates new audio source 1 for new state, then fades it back up
    private IEnumerator CreateNewStateAtSource1AndFadeIn()
    {
        //  Set up data by calling the audio clip getter in the audio script
        var info = E3_HelmetLight_Asset.ReturnClip();
        if (info.clipName != "NULL")
        {
            volume = info.volume;
            var fadeTime = E3_HelmetLight_Asset.ReturnFadeInTime();
            // The target uses the bus volume at the moment the fade starts.
            var targetVolume = volume * busVolume;

            //  Update source1
            audioE3_HelmetLight_Asset.volume = 0;
            audioE3_HelmetLight_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
            audioE3_HelmetLight_Asset.Play();

            //  Fade source 1 in
            var startTime = Time.realtimeSinceStartup;
            float t;
            // If targetVolume is 0 the loop never runs.
            while (audioE3_HelmetLight_Asset.volume < targetVolume)
            {
                t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                audioE3_HelmetLight_Asset.volume = Mathf.Lerp(0, targetVolume, t);
                yield return null;
            }

            // Snaps to the exact target after the last Lerp step.
            audioE3_HelmetLight_Asset.volume = targetVolume;
        }
        else
        {
            //  Null clip, so just set everything to zero
            audioE3_HelmetLight_Asset.volume = 0;
            volume = 0;
        }
    }
}
