/*
 * Plays one sound effect on an AudioSource that this component adds to its GameObject, taking the
 * clip and its settings from the static E3_DroidRemovesArmAndDrags_Asset class. Awake configures
 * the source, subscribes to the asset's bus for volume and pitch changes and, when a state group
 * exists, to AudioWrapper state changes, and then starts playback. The source plays the product of
 * the clip value and the latest bus value, and these four values are kept in fields. On a state
 * change, the current sound moves to a temporary second source that fades out while the main
 * source fades in the new clip.
 */
using UnityEngine;
using System.Collections;


public class E3_DroidRemovesArmAndDrags : AudioEvent
{
    /// <summary>
    /// Holds the most recently awakened instance, because each Awake overwrites it.
    /// </summary>
    public static E3_DroidRemovesArmAndDrags instance;
    public bool init = false;

    AudioSource audioE3_DroidRemovesArmAndDrags_Asset;

    public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;

    /// <summary>
    /// Holds the clip-level volume and pitch alongside the latest bus values, and the source plays
    /// their products: clip volume 0.8 with bus volume 0.5 gives 0.4. All four start at 1, so the
    /// products are unchanged before any bus event.
    /// </summary>
    float volume = 1f;
    float busVolume = 1f;
    float pitch = 1f;
    float busPitch = 1f;

    public void Awake()
    {
        instance = this;

        audioE3_DroidRemovesArmAndDrags_Asset = gameObject.AddComponent<AudioSource>();
        // Max distance comes from the asset's attenuation, and with Custom rolloff Unity applies
        // the source's custom rolloff curve.
        audioE3_DroidRemovesArmAndDrags_Asset.maxDistance = E3_DroidRemovesArmAndDrags_Asset.ReturnAttenuation();
        audioE3_DroidRemovesArmAndDrags_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioE3_DroidRemovesArmAndDrags_Asset.spread = 20f;
        // Awake calls PlayEvent itself once setup is done, so play-on-awake is not needed.
        audioE3_DroidRemovesArmAndDrags_Asset.playOnAwake = false;

        // Both bus handlers are detached again in OnDestroy.
        AudioBus bus = E3_DroidRemovesArmAndDrags_Asset.ReturnBusInstance();
        bus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
        bus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);

        stateGroupName = E3_DroidRemovesArmAndDrags_Asset.ReturnStateGroupName();
        // Only a non-empty state group enables state handling. StateUpdated then matches against
        // this class-name literal, not against the value the asset returned.
        if (stateGroupName != string.Empty)
        {
            stateGroupName = "E3_DroidRemovesArmAndDrags";
            audioE3_DroidRemovesArmAndDrags_Asset.loop = true;

            AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);
        }

        // Must be set before PlayEvent, which does nothing while init is false.
        init = true;
        PlayEvent();
    }

    public void OnDestroy()
    {
        // Removing a freshly created delegate works because delegates compare equal when target
        // and method match. Removing the state handler when it was never added is allowed for C#
        // events.
        AudioBus bus = E3_DroidRemovesArmAndDrags_Asset.ReturnBusInstance();
        bus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
        bus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
        AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
    }

    public override void PlayEvent()
    {
        if (init)
        {
            WwiseClipInfo clipInfo = E3_DroidRemovesArmAndDrags_Asset.ReturnClip();
            // A clip name equal to the literal "NULL" skips playback and leaves the source as it
            // was.
            if (clipInfo.clipName != "NULL")
            {
                // Records the starting state so that StateUpdated ignores a notification for this
                // same state.
                lastSavedState = clipInfo.initialStateName;
                // Loads from the Resources path "SFX/" plus the clip name, and the as cast yields
                // null if nothing is found.
                audioE3_DroidRemovesArmAndDrags_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
                audioE3_DroidRemovesArmAndDrags_Asset.volume = clipInfo.volume * busVolume;
                // The unscaled clip values are stored so later bus adjustments can multiply them
                // afresh.
                volume = clipInfo.volume;
                audioE3_DroidRemovesArmAndDrags_Asset.pitch = clipInfo.pitch * busPitch;
                pitch = clipInfo.pitch;
                audioE3_DroidRemovesArmAndDrags_Asset.loop = clipInfo.loop;
                audioE3_DroidRemovesArmAndDrags_Asset.Play();
            }
        }
    }

    public void audioE3_DroidRemovesArmAndDrags_Asset_Stop()
    {
        if (audioE3_DroidRemovesArmAndDrags_Asset != null) audioE3_DroidRemovesArmAndDrags_Asset.Stop();
    }

    /// <summary>
    /// Fades the main source to zero and then stops it. Volume drops by deltaTime / speed each
    /// frame, so speed is the seconds a fade from 1 takes: with speed 2 and 0.02 s frames the step
    /// is 0.01, which takes 100 frames. MoveTowards lands exactly on 0, ending the loop.
    /// </summary>
    public IEnumerator _audioE3_DroidRemovesArmAndDrags_Asset_Stop(float speed)
    {
        float startVol = audioE3_DroidRemovesArmAndDrags_Asset.volume;
        while (audioE3_DroidRemovesArmAndDrags_Asset.volume != 0f)
        {
            startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1f / speed));
            audioE3_DroidRemovesArmAndDrags_Asset.volume = startVol;
            yield return null;
        }
        audioE3_DroidRemovesArmAndDrags_Asset.Stop();
    }

    /// <summary>
    /// Waits delay seconds of scaled game time, then plays the given source.
    /// </summary>
    public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
    {
        yield return new WaitForSeconds(delay);
        s.Play();
    }
    public void AdjustPitchFromBus(float newPitch)
    {
        // The null check guards only the pitch assignment, and busPitch is stored in every case. A
        // bus pitch of 1.5 with clip pitch 0.9 gives 1.35.
        if (audioE3_DroidRemovesArmAndDrags_Asset != null) audioE3_DroidRemovesArmAndDrags_Asset.pitch = newPitch * pitch; busPitch = newPitch;
    }
    public void AdjustVolumeFromBus(float newVolume)
    {
        // Same pattern for volume: a bus value of 0.25 with clip volume 0.8 gives 0.2.
        if (audioE3_DroidRemovesArmAndDrags_Asset != null) audioE3_DroidRemovesArmAndDrags_Asset.volume = newVolume * volume; busVolume = newVolume;
    }

    public void StateUpdated(string group, string state)
    {
        // Reacts only to its own group and only to a state different from the last one, so
        // repeated notifications of the same state do nothing.
        if (stateGroupName == group && lastSavedState != state)
        {
            // The order matters because StartCoroutine runs each body up to its first yield
            // immediately. The fade-out copy therefore captures the current clip, time and volume
            // before the fade-in zeroes the volume and swaps the clip.
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());

            lastSavedState = state;
        }
    }

    IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
    {
        // Both halves of the crossfade use the fade-in time, so they last equally long.
        float fadeTime = E3_DroidRemovesArmAndDrags_Asset.ReturnFadeInTime();
        AudioSource source2 = gameObject.AddComponent<AudioSource>();

        source2.clip = audioE3_DroidRemovesArmAndDrags_Asset.clip;
        source2.Play();
        source2.time = audioE3_DroidRemovesArmAndDrags_Asset.time;
        source2.volume = audioE3_DroidRemovesArmAndDrags_Asset.volume;
        source2.pitch = audioE3_DroidRemovesArmAndDrags_Asset.pitch;

        // Uses real time, so the fade ignores Time.timeScale. Lerp clamps t at 1: with fadeTime 2
        // and start volume 0.6, the volume is 0.3 after 1 s and 0 after 2 s, when the copy is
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
    /// Loads the clip for the current state into the main source and fades it from 0 up to clip
    /// volume times bus volume.
    /// </summary>
    IEnumerator CreateNewStateAtSource1AndFadeIn()
    {
        WwiseClipInfo info = E3_DroidRemovesArmAndDrags_Asset.ReturnClip();
        if (info.clipName != "NULL")
        {
            volume = info.volume;
            float fadeTime = E3_DroidRemovesArmAndDrags_Asset.ReturnFadeInTime();
            // With info.volume 0.8 and busVolume 0.5 the target is 0.4, and with fadeTime 2 the
            // volume is 0.2 after 1 s.
            float targetVolume = volume * busVolume;

            audioE3_DroidRemovesArmAndDrags_Asset.volume = 0f;
            audioE3_DroidRemovesArmAndDrags_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;

            audioE3_DroidRemovesArmAndDrags_Asset.Play();

            float startTime = Time.realtimeSinceStartup;

            // A target of 0 skips the loop at once. The target is fixed here, so a bus change
            // during the fade is replaced by the next frame's Lerp.
            while (audioE3_DroidRemovesArmAndDrags_Asset.volume < targetVolume)
            {
                float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                audioE3_DroidRemovesArmAndDrags_Asset.volume = Mathf.Lerp(0f, targetVolume, t);

                yield return null;
            }

            audioE3_DroidRemovesArmAndDrags_Asset.volume = targetVolume;
        }
        else
        {
            // For a "NULL" clip the source is muted and the stored clip volume becomes 0, so later
            // bus adjustments keep it at zero while the previous clip keeps running.
            audioE3_DroidRemovesArmAndDrags_Asset.volume = 0f;
            volume = 0f;
        }
    }
}
