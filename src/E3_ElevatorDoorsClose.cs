/*
 * Drives one sound effect from an AudioSource that the component adds to itself, with the clip and
 * its settings supplied by the static E3_ElevatorDoorsClose_Asset class. Awake sets up the source,
 * hooks the asset's bus volume and pitch events and, when a state group is defined, the
 * AudioWrapper state event, and then plays. Effective volume and pitch are kept as the stored clip
 * value multiplied by the latest bus value. Switching state crossfades: a temporary copy of the
 * old sound fades out while the main source fades the new clip in.
 */
using UnityEngine;
using System.Collections;


public class E3_ElevatorDoorsClose : AudioEvent
{
    /// <summary>
    /// Points to whichever instance ran Awake most recently.
    /// </summary>
    public static E3_ElevatorDoorsClose instance;
    public bool init = false;

    AudioSource audioE3_ElevatorDoorsClose_Asset;

    public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;

    /// <summary>
    /// Stores the clip-level and bus-level values separately so either can change without losing
    /// the other: clip 0.9 times bus 0.5 plays at 0.45. Each starts at 1, a neutral multiplier.
    /// </summary>
    float volume = 1f;
    float busVolume = 1f;
    float pitch = 1f;
    float busPitch = 1f;

    public void Awake()
    {
        instance = this;

        audioE3_ElevatorDoorsClose_Asset = gameObject.AddComponent<AudioSource>();
        // Uses the asset's attenuation as max distance, together with the custom rolloff mode set
        // next.
        audioE3_ElevatorDoorsClose_Asset.maxDistance = E3_ElevatorDoorsClose_Asset.ReturnAttenuation();
        audioE3_ElevatorDoorsClose_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioE3_ElevatorDoorsClose_Asset.spread = 20f;
        // Awake starts playback explicitly through PlayEvent, so play-on-awake is disabled.
        audioE3_ElevatorDoorsClose_Asset.playOnAwake = false;

        AudioBus bus = E3_ElevatorDoorsClose_Asset.ReturnBusInstance();
        bus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
        bus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);

        stateGroupName = E3_ElevatorDoorsClose_Asset.ReturnStateGroupName();
        // An empty group name leaves state handling off. Otherwise the group is set to this
        // class-name literal, which StateUpdated compares against.
        if (stateGroupName != string.Empty)
        {
            stateGroupName = "E3_ElevatorDoorsClose";
            audioE3_ElevatorDoorsClose_Asset.loop = true;

            AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);
        }

        // Set before PlayEvent, whose body runs only when init is true.
        init = true;
        PlayEvent();
    }

    public void OnDestroy()
    {
        // Delegates compare equal by target and method, so these new instances detach the handlers
        // added in Awake. The state handler may be removed even if it was never added.
        AudioBus bus = E3_ElevatorDoorsClose_Asset.ReturnBusInstance();
        bus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
        bus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
        AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
    }

    public override void PlayEvent()
    {
        if (init)
        {
            WwiseClipInfo clipInfo = E3_ElevatorDoorsClose_Asset.ReturnClip();
            // The literal clip name "NULL" means nothing is played.
            if (clipInfo.clipName != "NULL")
            {
                // Remembers the initial state so StateUpdated skips a notification for it.
                lastSavedState = clipInfo.initialStateName;
                // Clips come from Resources under "SFX/", and a missing one becomes null through
                // the as cast.
                audioE3_ElevatorDoorsClose_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
                audioE3_ElevatorDoorsClose_Asset.volume = clipInfo.volume * busVolume;
                volume = clipInfo.volume;
                audioE3_ElevatorDoorsClose_Asset.pitch = clipInfo.pitch * busPitch;
                pitch = clipInfo.pitch;
                audioE3_ElevatorDoorsClose_Asset.loop = clipInfo.loop;
                audioE3_ElevatorDoorsClose_Asset.Play();
            }
        }
    }

    public void audioE3_ElevatorDoorsClose_Asset_Stop()
    {
        if (audioE3_ElevatorDoorsClose_Asset != null) audioE3_ElevatorDoorsClose_Asset.Stop();
    }

    /// <summary>
    /// Lowers volume by deltaTime / speed per frame until it is 0, then stops. With speed 1 and
    /// 0.02 s frames the step is 0.02, so a volume of 0.5 needs 25 frames. MoveTowards hits 0
    /// exactly, which ends the loop.
    /// </summary>
    public IEnumerator _audioE3_ElevatorDoorsClose_Asset_Stop(float speed)
    {
        float startVol = audioE3_ElevatorDoorsClose_Asset.volume;
        while (audioE3_ElevatorDoorsClose_Asset.volume != 0f)
        {
            startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1f / speed));
            audioE3_ElevatorDoorsClose_Asset.volume = startVol;
            yield return null;
        }
        audioE3_ElevatorDoorsClose_Asset.Stop();
    }

    /// <summary>
    /// The delay is measured in scaled game time.
    /// </summary>
    public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
    {
        yield return new WaitForSeconds(delay);
        s.Play();
    }
    public void AdjustPitchFromBus(float newPitch)
    {
        // The null check covers only the pitch assignment, and busPitch is updated in every case.
        // Bus pitch 0.8 with clip pitch 1.25 gives 1.
        if (audioE3_ElevatorDoorsClose_Asset != null) audioE3_ElevatorDoorsClose_Asset.pitch = newPitch * pitch; busPitch = newPitch;
    }
    public void AdjustVolumeFromBus(float newVolume)
    {
        // Same for volume: bus 0.4 with clip volume 0.5 gives 0.2.
        if (audioE3_ElevatorDoorsClose_Asset != null) audioE3_ElevatorDoorsClose_Asset.volume = newVolume * volume; busVolume = newVolume;
    }

    public void StateUpdated(string group, string state)
    {
        // Responds only to this class's group and to a state other than the last saved one.
        if (stateGroupName == group && lastSavedState != state)
        {
            // The fade-out starts first, and StartCoroutine runs it up to its first yield
            // immediately. It therefore copies the old clip, position and volume before the
            // fade-in replaces the clip and zeroes the volume.
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());

            lastSavedState = state;
        }
    }

    IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
    {
        // The fade-in time also times the fade-out, keeping both sides of the crossfade equal.
        float fadeTime = E3_ElevatorDoorsClose_Asset.ReturnFadeInTime();
        AudioSource source2 = gameObject.AddComponent<AudioSource>();

        source2.clip = audioE3_ElevatorDoorsClose_Asset.clip;
        source2.Play();
        source2.time = audioE3_ElevatorDoorsClose_Asset.time;
        source2.volume = audioE3_ElevatorDoorsClose_Asset.volume;
        source2.pitch = audioE3_ElevatorDoorsClose_Asset.pitch;

        // Timing by realtimeSinceStartup ignores Time.timeScale. Lerp clamps t at 1: with fadeTime
        // 1 and start 0.5 the volume is 0.25 at 0.5 s and 0 at 1 s, after which the temporary
        // source is destroyed.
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
    /// Puts the current state's clip on the main source and fades it from 0 to clip volume times
    /// bus volume.
    /// </summary>
    IEnumerator CreateNewStateAtSource1AndFadeIn()
    {
        WwiseClipInfo info = E3_ElevatorDoorsClose_Asset.ReturnClip();
        if (info.clipName != "NULL")
        {
            volume = info.volume;
            float fadeTime = E3_ElevatorDoorsClose_Asset.ReturnFadeInTime();
            // With info.volume 0.6 and busVolume 1 the target is 0.6, and with fadeTime 3 the
            // volume is 0.2 after 1 s.
            float targetVolume = volume * busVolume;

            audioE3_ElevatorDoorsClose_Asset.volume = 0f;
            audioE3_ElevatorDoorsClose_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;

            audioE3_ElevatorDoorsClose_Asset.Play();

            float startTime = Time.realtimeSinceStartup;

            // A target of 0 never enters the loop. Because the target is fixed here, a bus volume
            // change during the fade is overwritten on the next frame.
            while (audioE3_ElevatorDoorsClose_Asset.volume < targetVolume)
            {
                float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                audioE3_ElevatorDoorsClose_Asset.volume = Mathf.Lerp(0f, targetVolume, t);

                yield return null;
            }

            // Sets the exact target after the loop ends.
            audioE3_ElevatorDoorsClose_Asset.volume = targetVolume;
        }
        else
        {
            // For a "NULL" clip the main source and the stored clip volume are both set to 0, so
            // later bus changes keep it silent.
            audioE3_ElevatorDoorsClose_Asset.volume = 0f;
            volume = 0f;
        }
    }
}
