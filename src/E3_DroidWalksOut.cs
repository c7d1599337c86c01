/*
 * Plays one sound effect through an AudioSource added at runtime, with the clip, attenuation, bus
 * and state group all read from the static E3_DroidWalksOut_Asset class. Setup in Awake wires bus
 * volume and pitch callbacks and, if a state group is defined, an AudioWrapper state callback, and
 * then plays immediately. Output volume and pitch are kept as the stored clip value times the last
 * bus value. A state change crossfades by moving the old sound to a temporary source that fades
 * out while the main source fades in the new clip.
 */
using UnityEngine;
using System.Collections;


public class E3_DroidWalksOut : AudioEvent
{
    /// <summary>
    /// Each Awake overwrites this, so it refers to the last instance to wake.
    /// </summary>
    public static E3_DroidWalksOut instance;
    public bool init = false;

    AudioSource audioE3_DroidWalksOut_Asset;

    public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;

    /// <summary>
    /// Holds the clip values (volume, pitch) and the bus multipliers (busVolume, busPitch).
    /// Starting at 1 leaves products unchanged until a bus event: clip volume 0.7 times bus 1 is
    /// 0.7.
    /// </summary>
    float volume = 1f;
    float busVolume = 1f;
    float pitch = 1f;
    float busPitch = 1f;

    public void Awake()
    {
        instance = this;

        audioE3_DroidWalksOut_Asset = gameObject.AddComponent<AudioSource>();
        // The attenuation value becomes the max distance used with the custom rolloff curve.
        audioE3_DroidWalksOut_Asset.maxDistance = E3_DroidWalksOut_Asset.ReturnAttenuation();
        audioE3_DroidWalksOut_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioE3_DroidWalksOut_Asset.spread = 20f;
        // Play-on-awake is off because playback starts from the PlayEvent call at the end of
        // Awake.
        audioE3_DroidWalksOut_Asset.playOnAwake = false;

        AudioBus bus = E3_DroidWalksOut_Asset.ReturnBusInstance();
        bus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
        bus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);

        stateGroupName = E3_DroidWalksOut_Asset.ReturnStateGroupName();
        // State handling is enabled only for a non-empty group name, which is then replaced by
        // this class-name literal for matching in StateUpdated.
        if (stateGroupName != string.Empty)
        {
            stateGroupName = "E3_DroidWalksOut";
            audioE3_DroidWalksOut_Asset.loop = true;

            AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);
        }

        // PlayEvent checks init, so init is set first.
        init = true;
        PlayEvent();
    }

    public void OnDestroy()
    {
        // Delegate equality by target and method lets a new delegate instance remove the one added
        // in Awake. Removing an unsubscribed handler is allowed.
        AudioBus bus = E3_DroidWalksOut_Asset.ReturnBusInstance();
        bus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
        bus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
        AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
    }

    public override void PlayEvent()
    {
        if (init)
        {
            WwiseClipInfo clipInfo = E3_DroidWalksOut_Asset.ReturnClip();
            // Nothing plays when the clip name is the literal "NULL".
            if (clipInfo.clipName != "NULL")
            {
                // Stores the initial state so that a notification for it does not trigger a
                // crossfade.
                lastSavedState = clipInfo.initialStateName;
                // A missing resource under "SFX/" produces null through the as cast.
                audioE3_DroidWalksOut_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
                audioE3_DroidWalksOut_Asset.volume = clipInfo.volume * busVolume;
                volume = clipInfo.volume;
                audioE3_DroidWalksOut_Asset.pitch = clipInfo.pitch * busPitch;
                pitch = clipInfo.pitch;
                audioE3_DroidWalksOut_Asset.loop = clipInfo.loop;
                audioE3_DroidWalksOut_Asset.Play();
            }
        }
    }

    public void audioE3_DroidWalksOut_Asset_Stop()
    {
        if (audioE3_DroidWalksOut_Asset != null) audioE3_DroidWalksOut_Asset.Stop();
    }

    /// <summary>
    /// Steps volume toward 0 by deltaTime / speed per frame, then stops. With speed 0.5 and 0.02 s
    /// frames the step is 0.04, so a volume of 1 fades in 25 frames. MoveTowards reaches exactly 0,
    /// ending the loop.
    /// </summary>
    public IEnumerator _audioE3_DroidWalksOut_Asset_Stop(float speed)
    {
        float startVol = audioE3_DroidWalksOut_Asset.volume;
        while (audioE3_DroidWalksOut_Asset.volume != 0f)
        {
            startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1f / speed));
            audioE3_DroidWalksOut_Asset.volume = startVol;
            yield return null;
        }
        audioE3_DroidWalksOut_Asset.Stop();
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so a zero timeScale delays the Play call.
    /// </summary>
    public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
    {
        yield return new WaitForSeconds(delay);
        s.Play();
    }
    public void AdjustPitchFromBus(float newPitch)
    {
        // The null check guards only the pitch assignment, and busPitch is stored in every case.
        // Bus 2 with clip pitch 0.5 gives 1.
        if (audioE3_DroidWalksOut_Asset != null) audioE3_DroidWalksOut_Asset.pitch = newPitch * pitch; busPitch = newPitch;
    }
    public void AdjustVolumeFromBus(float newVolume)
    {
        // Likewise for volume: bus 0.5 with clip volume 0.6 gives 0.3.
        if (audioE3_DroidWalksOut_Asset != null) audioE3_DroidWalksOut_Asset.volume = newVolume * volume; busVolume = newVolume;
    }

    public void StateUpdated(string group, string state)
    {
        // Ignores other groups and repeats of the current state.
        if (stateGroupName == group && lastSavedState != state)
        {
            // The fade-out coroutine runs to its first yield before the next line, so it copies
            // the old clip and volume before the fade-in coroutine swaps the clip and zeroes the
            // volume.
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());

            lastSavedState = state;
        }
    }

    IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
    {
        // Reuses the fade-in time so both sources change over the same span.
        float fadeTime = E3_DroidWalksOut_Asset.ReturnFadeInTime();
        AudioSource source2 = gameObject.AddComponent<AudioSource>();

        source2.clip = audioE3_DroidWalksOut_Asset.clip;
        source2.Play();
        // Copying the time keeps the duplicate at the main source's playback position.
        source2.time = audioE3_DroidWalksOut_Asset.time;
        source2.volume = audioE3_DroidWalksOut_Asset.volume;
        source2.pitch = audioE3_DroidWalksOut_Asset.pitch;

        // Real time makes the fade independent of Time.timeScale. Lerp clamps t at 1: with
        // fadeTime 4 and start 0.8 the volume is 0.4 after 2 s and 0 after 4 s, when the loop ends
        // and the temporary source is destroyed.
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
    /// Swaps in the current state's clip and fades the main source from silence to clip volume
    /// times bus volume.
    /// </summary>
    IEnumerator CreateNewStateAtSource1AndFadeIn()
    {
        WwiseClipInfo info = E3_DroidWalksOut_Asset.ReturnClip();
        if (info.clipName != "NULL")
        {
            volume = info.volume;
            float fadeTime = E3_DroidWalksOut_Asset.ReturnFadeInTime();
            // With info.volume 1 and busVolume 0.6 the target is 0.6, which after half of fadeTime
            // reaches 0.3.
            float targetVolume = volume * busVolume;

            audioE3_DroidWalksOut_Asset.volume = 0f;
            audioE3_DroidWalksOut_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;

            audioE3_DroidWalksOut_Asset.Play();

            float startTime = Time.realtimeSinceStartup;

            // A zero target skips the loop. A bus volume change mid-fade is overwritten by the
            // next Lerp step toward the fixed target.
            while (audioE3_DroidWalksOut_Asset.volume < targetVolume)
            {
                float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                audioE3_DroidWalksOut_Asset.volume = Mathf.Lerp(0f, targetVolume, t);

                yield return null;
            }

            // Sets the exact target once the loop exits.
            audioE3_DroidWalksOut_Asset.volume = targetVolume;
        }
        else
        {
            // For a "NULL" clip both the source volume and the stored clip volume go to 0, so bus
            // changes keep the source silent.
            audioE3_DroidWalksOut_Asset.volume = 0f;
            volume = 0f;
        }
    }
}
