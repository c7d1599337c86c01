/*
 * Drives one AudioSource that the component adds to its GameObject, reading distance, bus, state
 * group, fade time and clip info from the static Area1_DroidStalk_Evaluator_Asset class. Awake
 * creates the source and hooks AdjustVolumeFromBus and AdjustPitchFromBus to the bus. When a state
 * group is reported, it also hooks StateUpdated to AudioWrapper.OnStateChange. PlayEvent then
 * prepares the clip and starts it one second later through PlaySourceOnDelay. Volume and pitch on
 * the source are the clip's stored level times the last bus factor. On a new state, a temporary
 * copy fades out while the main source restarts on freshly fetched clip info and fades in.
 */
using UnityEngine;
using System.Collections;

public class Area1_DroidStalk_Evaluator : AudioEvent
{
    /// <summary>
    /// Holds whichever instance ran Awake last.
    /// </summary>
    public static Area1_DroidStalk_Evaluator instance;
    /// <summary>
    /// Turns true only at the end of Awake; until then PlayEvent returns without doing anything.
    /// </summary>
    public bool init;
    AudioSource audioArea1_DroidStalk_Evaluator_Asset;
    public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;
    /// <summary>
    /// The source always gets clip level times bus factor: volume and pitch come from the clip
    /// info, busVolume and busPitch from the last bus event, and all four start at 1.
    /// </summary>
    float volume = 1;
    float busVolume = 1;
    float pitch = 1;
	float busPitch = 1;

    public void Awake()
    {
        instance = this;
        audioArea1_DroidStalk_Evaluator_Asset = gameObject.AddComponent<AudioSource>();
        audioArea1_DroidStalk_Evaluator_Asset.maxDistance = Area1_DroidStalk_Evaluator_Asset.ReturnAttenuation();
        // With Custom rolloff, attenuation follows the source's custom curve up to the maxDistance
        // set above.
        audioArea1_DroidStalk_Evaluator_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioArea1_DroidStalk_Evaluator_Asset.spread = 20;
        audioArea1_DroidStalk_Evaluator_Asset.playOnAwake = false;
        AudioBus bus = Area1_DroidStalk_Evaluator_Asset.ReturnBusInstance();
        bus.OnVolumeAdjustment += AdjustVolumeFromBus;
        bus.OnPitchAdjustment += AdjustPitchFromBus;
        stateGroupName = Area1_DroidStalk_Evaluator_Asset.ReturnStateGroupName();

        // A non-empty group from the asset class enables state handling, but the stored name
        // becomes the class's own name, and StateUpdated matches incoming groups against that. The
        // loop flag is set again from the clip info when PlayEvent runs below.
        if (stateGroupName != string.Empty)
        {
            stateGroupName = "Area1_DroidStalk_Evaluator";
            audioArea1_DroidStalk_Evaluator_Asset.loop = true;
            AudioWrapper.OnStateChange += StateUpdated;
        }
        // Setting init first is what lets this PlayEvent call go through.
        init = true;
        PlayEvent();
    }

    public void OnDestroy()
    {
        AudioBus bus = Area1_DroidStalk_Evaluator_Asset.ReturnBusInstance();
        bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
        bus.OnPitchAdjustment -= AdjustPitchFromBus;
        // Unsubscribing a handler that was never added does nothing in C#, so this is fine when no
        // group was registered.
        AudioWrapper.OnStateChange -= StateUpdated;
    }

    public override void PlayEvent()
    {
        if (init)
        {
             WwiseClipInfo info = Area1_DroidStalk_Evaluator_Asset.ReturnClip();

            // A clip name of "NULL" means there is nothing to play; nothing is changed then,
            // including lastSavedState.
            if(info.clipName != "NULL")
            {
                lastSavedState = info.initialStateName;
                audioArea1_DroidStalk_Evaluator_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
                // info.volume is stored separately so bus changes can rescale it: 0.8 with
                // busVolume 0.5 gives 0.4, and a later bus of 1 gives 0.8.
                audioArea1_DroidStalk_Evaluator_Asset.volume = info.volume * busVolume;
                volume = info.volume;
                audioArea1_DroidStalk_Evaluator_Asset.pitch = info.pitch * busPitch;
                pitch = info.pitch;
                audioArea1_DroidStalk_Evaluator_Asset.loop = info.loop;
                // The source is fully set up now but starts one second later; a bus change during
                // the wait still adjusts its volume and pitch.
                StartCoroutine(PlaySourceOnDelay(audioArea1_DroidStalk_Evaluator_Asset, 1f));
            }
        }
    }

    public void audioArea1_DroidStalk_Evaluator_Asset_Stop()
    {
        if (audioArea1_DroidStalk_Evaluator_Asset != null)
        {
            audioArea1_DroidStalk_Evaluator_Asset.Stop();
        }    
    }

    /// <summary>
    /// Must be started with StartCoroutine. The volume drops by deltaTime / speed each frame, so
    /// speed is the seconds from 1 to 0: a start of 0.6 with speed 2 takes 1.2 s. MoveTowards
    /// reaches exactly 0, ending the loop, and the source is then stopped.
    /// </summary>
    public IEnumerator _audioArea1_DroidStalk_Evaluator_Asset_Stop(float speed)
    {
        float startVol = audioArea1_DroidStalk_Evaluator_Asset.volume;
        while (audioArea1_DroidStalk_Evaluator_Asset.volume != 0)
        {
            startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1.0f / speed));
            audioArea1_DroidStalk_Evaluator_Asset.volume = startVol;
            yield return null;
        }
        audioArea1_DroidStalk_Evaluator_Asset.Stop();
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so the delay follows Time.timeScale, and the source is
    /// played only if this coroutine runs to the end.
    /// </summary>
    public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
    {
        yield return new WaitForSeconds(delay);
        s.Play();
    }

    /// <summary>
    /// busPitch is saved even without a source so that the next PlayEvent multiplies by it.
    /// </summary>
    public void AdjustPitchFromBus(float newPitch)
    {
        if (audioArea1_DroidStalk_Evaluator_Asset != null)
        {
            audioArea1_DroidStalk_Evaluator_Asset.pitch = newPitch * pitch;
        }
        busPitch = newPitch;
    }

    public void AdjustVolumeFromBus(float newVolume)
    {
        if (audioArea1_DroidStalk_Evaluator_Asset != null)
        {
            audioArea1_DroidStalk_Evaluator_Asset.volume = newVolume * volume;
        }
        busVolume = newVolume;
    }

    public void StateUpdated(string group, string state)
    {
        // A crossfade starts only for this component's group and a state unlike the last one seen.
        // The fade-out is started first and runs to its first yield inside StartCoroutine, so it
        // copies the old clip and position before the fade-in replaces them.
        if (stateGroupName == group && lastSavedState != state)
        {
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());
            lastSavedState = state;
        }

    }

    IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
    {
        float fadeTime = Area1_DroidStalk_Evaluator_Asset.ReturnFadeInTime();

        // The temporary source has Unity's defaults except for the copied clip, time, volume and
        // pitch; setting time after Play seeks the copy to where the main source was.
        AudioSource source2 = gameObject.AddComponent<AudioSource>();
        source2.clip = audioArea1_DroidStalk_Evaluator_Asset.clip;
        source2.Play();
        source2.time = audioArea1_DroidStalk_Evaluator_Asset.time;
        source2.volume = audioArea1_DroidStalk_Evaluator_Asset.volume;
        source2.pitch = audioArea1_DroidStalk_Evaluator_Asset.pitch;

        float startTime = Time.realtimeSinceStartup;
        float startVolume = source2.volume;

        // Measured in real time, so timeScale does not slow it, and timed by the asset's fade-in
        // value. Lerp clamps t to 1, so the volume reaches 0 after fadeTime, e.g. 0.6 falls to 0.3
        // one second into a 2 s fade. The copy is then destroyed.
        while (source2.volume > 0)
        {
            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
            source2.volume = Mathf.Lerp(startVolume, 0f, t);
            yield return null;
        }

        Destroy(source2);

    }

    IEnumerator CreateNewStateAtSource1AndFadeIn()
    {
        WwiseClipInfo info = Area1_DroidStalk_Evaluator_Asset.ReturnClip();

        // If the freshly fetched clip name is "NULL", the else branch mutes the source and zeroes
        // the base volume so bus changes leave it muted.
        if (info.clipName != "NULL")
        {
            volume = info.volume;
            float fadeTime = Area1_DroidStalk_Evaluator_Asset.ReturnFadeInTime();
            float targetVolume = volume * busVolume;
            // Silenced before Play so the new clip starts at 0; Play restarts from the clip's
            // start, and pitch keeps its earlier value.
            audioArea1_DroidStalk_Evaluator_Asset.volume = 0;
            audioArea1_DroidStalk_Evaluator_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
            audioArea1_DroidStalk_Evaluator_Asset.Play();

            float startTime = Time.realtimeSinceStartup;
            // The volume climbs linearly in real time to volume × busVolume, e.g. 0.4 after one
            // second of a 2 s fade toward 0.8. A target of 0 skips the loop, and the assignment
            // after it leaves the exact target.
            while (audioArea1_DroidStalk_Evaluator_Asset.volume < targetVolume)
            {
                float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                audioArea1_DroidStalk_Evaluator_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
                yield return null;
            }
            audioArea1_DroidStalk_Evaluator_Asset.volume = targetVolume;
        }
        else
        {
            audioArea1_DroidStalk_Evaluator_Asset.volume = 0f;
            volume = 0f;
        }
    }
}
