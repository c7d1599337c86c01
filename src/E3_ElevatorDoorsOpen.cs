/*
 * Plays one sound effect on an AudioSource created in Awake, using the clip, attenuation, bus and
 * state group provided by the static E3_ElevatorDoorsOpen_Asset class. After configuring the
 * source, Awake subscribes to bus volume and pitch changes and, when a state group exists, to
 * AudioWrapper state changes, and then calls PlayEvent. Playing volume and pitch are kept as
 * stored clip values times the latest bus values. A state change runs two coroutines together: one
 * fades a temporary copy of the old sound out, the other fades the new clip in on the main source.
 */
using UnityEngine;
using System.Collections;


public class E3_ElevatorDoorsOpen : AudioEvent
{
    /// <summary>
    /// Reassigned by every Awake, so it holds the latest instance.
    /// </summary>
    public static E3_ElevatorDoorsOpen instance;
    public bool init = false;

    AudioSource audioE3_ElevatorDoorsOpen_Asset;

    public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;

    /// <summary>
    /// Clip values and bus values are kept apart and multiplied when applied: clip 0.5 with bus 0.8
    /// gives 0.4. Their default of 1 leaves the other factor unchanged.
    /// </summary>
    float volume = 1f;
    float busVolume = 1f;
    float pitch = 1f;
    float busPitch = 1f;

    public void Awake()
    {
        instance = this;

        audioE3_ElevatorDoorsOpen_Asset = gameObject.AddComponent<AudioSource>();
        // Max distance is taken from the asset's attenuation and used with the custom rolloff
        // mode.
        audioE3_ElevatorDoorsOpen_Asset.maxDistance = E3_ElevatorDoorsOpen_Asset.ReturnAttenuation();
        audioE3_ElevatorDoorsOpen_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioE3_ElevatorDoorsOpen_Asset.spread = 20f;
        // Playback is started explicitly by PlayEvent at the end of Awake instead of on awake.
        audioE3_ElevatorDoorsOpen_Asset.playOnAwake = false;

        AudioBus bus = E3_ElevatorDoorsOpen_Asset.ReturnBusInstance();
        bus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
        bus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);

        stateGroupName = E3_ElevatorDoorsOpen_Asset.ReturnStateGroupName();
        // State handling is enabled only for a non-empty group. StateUpdated then compares
        // incoming groups with this class-name literal.
        if (stateGroupName != string.Empty)
        {
            stateGroupName = "E3_ElevatorDoorsOpen";
            audioE3_ElevatorDoorsOpen_Asset.loop = true;

            AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);
        }

        // Set first because PlayEvent does nothing until init is true.
        init = true;
        PlayEvent();
    }

    public void OnDestroy()
    {
        // A new delegate with the same target and method equals the one added in Awake, so these
        // lines detach it. Removing a state handler that was never added is allowed.
        AudioBus bus = E3_ElevatorDoorsOpen_Asset.ReturnBusInstance();
        bus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
        bus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
        AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
    }

    public override void PlayEvent()
    {
        if (init)
        {
            WwiseClipInfo clipInfo = E3_ElevatorDoorsOpen_Asset.ReturnClip();
            // Playback is skipped when the clip name is the literal "NULL".
            if (clipInfo.clipName != "NULL")
            {
                // Saves the starting state so StateUpdated ignores a repeat of it.
                lastSavedState = clipInfo.initialStateName;
                // Loads from Resources under "SFX/", and a missing clip becomes null through the
                // as cast.
                audioE3_ElevatorDoorsOpen_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
                audioE3_ElevatorDoorsOpen_Asset.volume = clipInfo.volume * busVolume;
                volume = clipInfo.volume;
                audioE3_ElevatorDoorsOpen_Asset.pitch = clipInfo.pitch * busPitch;
                pitch = clipInfo.pitch;
                audioE3_ElevatorDoorsOpen_Asset.loop = clipInfo.loop;
                audioE3_ElevatorDoorsOpen_Asset.Play();
            }
        }
    }

    public void audioE3_ElevatorDoorsOpen_Asset_Stop()
    {
        if (audioE3_ElevatorDoorsOpen_Asset != null) audioE3_ElevatorDoorsOpen_Asset.Stop();
    }

    /// <summary>
    /// Fades to zero at deltaTime / speed per frame, then stops the source. With speed 4 and 0.02 s
    /// frames the step is 0.005, so a volume of 1 needs 200 frames. MoveTowards ends exactly on 0,
    /// which ends the loop.
    /// </summary>
    public IEnumerator _audioE3_ElevatorDoorsOpen_Asset_Stop(float speed)
    {
        float startVol = audioE3_ElevatorDoorsOpen_Asset.volume;
        while (audioE3_ElevatorDoorsOpen_Asset.volume != 0f)
        {
            startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1f / speed));
            audioE3_ElevatorDoorsOpen_Asset.volume = startVol;
            yield return null;
        }
        audioE3_ElevatorDoorsOpen_Asset.Stop();
    }

    /// <summary>
    /// Waits in scaled time before calling Play on the given source.
    /// </summary>
    public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
    {
        yield return new WaitForSeconds(delay);
        s.Play();
    }
    public void AdjustPitchFromBus(float newPitch)
    {
        // The null check applies only to the pitch assignment, and busPitch is stored in every
        // case. Bus 1.2 with clip pitch 1 gives 1.2.
        if (audioE3_ElevatorDoorsOpen_Asset != null) audioE3_ElevatorDoorsOpen_Asset.pitch = newPitch * pitch; busPitch = newPitch;
    }
    public void AdjustVolumeFromBus(float newVolume)
    {
        // Volume follows the same pattern: bus 0.5 with clip volume 0.4 gives 0.2.
        if (audioE3_ElevatorDoorsOpen_Asset != null) audioE3_ElevatorDoorsOpen_Asset.volume = newVolume * volume; busVolume = newVolume;
    }

    public void StateUpdated(string group, string state)
    {
        // Filters out other groups and a state equal to the last saved one.
        if (stateGroupName == group && lastSavedState != state)
        {
            // StartCoroutine runs each coroutine to its first yield at once, so the fade-out copy
            // takes the old clip and volume before the fade-in swaps the clip and sets the volume
            // to 0.
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());

            lastSavedState = state;
        }
    }

    IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
    {
        // The fade-out shares the fade-in time, so both sources change over the same span.
        float fadeTime = E3_ElevatorDoorsOpen_Asset.ReturnFadeInTime();
        AudioSource source2 = gameObject.AddComponent<AudioSource>();

        source2.clip = audioE3_ElevatorDoorsOpen_Asset.clip;
        source2.Play();
        // Matching the time lets the copy continue from the main source's position.
        source2.time = audioE3_ElevatorDoorsOpen_Asset.time;
        source2.volume = audioE3_ElevatorDoorsOpen_Asset.volume;
        source2.pitch = audioE3_ElevatorDoorsOpen_Asset.pitch;

        // Real time keeps the fade independent of Time.timeScale. Lerp clamps t at 1: with
        // fadeTime 2 and start 1 the volume is 0.5 after 1 s and 0 after 2 s, and then the copy is
        // destroyed.
        float startTime = Time.realtimeSinceStartup;
        float startVolume = source2.volume;

        while (source2.volume > 0f)
        {
            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
            source2.volume = Mathf.Lerp(startVolume, 0f, t);

            yield return null;
        }

        Destroy(source2);
    }

    /// <summary>
    /// Loads the current state's clip into the main source and fades it in to clip volume times bus
    /// volume.
    /// </summary>
    IEnumerator CreateNewStateAtSource1AndFadeIn()
    {
        WwiseClipInfo info = E3_ElevatorDoorsOpen_Asset.ReturnClip();
        if (info.clipName != "NULL")
        {
            volume = info.volume;
            float fadeTime = E3_ElevatorDoorsOpen_Asset.ReturnFadeInTime();
            // With info.volume 0.9 and busVolume 0.5 the target is 0.45, and with fadeTime 1.5 it
            // is reached after 1.5 s.
            float targetVolume = volume * busVolume;

            audioE3_ElevatorDoorsOpen_Asset.volume = 0f;
            audioE3_ElevatorDoorsOpen_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;

            audioE3_ElevatorDoorsOpen_Asset.Play();

            float startTime = Time.realtimeSinceStartup;

            // A zero target skips the loop. A bus volume change during the fade is replaced by the
            // next Lerp toward the fixed target.
            while (audioE3_ElevatorDoorsOpen_Asset.volume < targetVolume)
            {
                float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                audioE3_ElevatorDoorsOpen_Asset.volume = Mathf.Lerp(0f, targetVolume, t);

                yield return null;
            }

            // Sets the exact target after the loop.
            audioE3_ElevatorDoorsOpen_Asset.volume = targetVolume;
        }
        else
        {
            // For a "NULL" clip the volume and the stored clip volume go to 0, keeping the source
            // silent under later bus changes.
            audioE3_ElevatorDoorsOpen_Asset.volume = 0f;
            volume = 0f;
        }
    }
}
