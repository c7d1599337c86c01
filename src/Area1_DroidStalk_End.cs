/*
 * Plays one sound effect on an AudioSource that the component adds to its own GameObject, reading
 * distance, bus, state group, fade time and clip info from the static Area1_DroidStalk_End_Asset
 * class. Awake builds the source and subscribes to the bus volume and pitch events. When a state
 * group is reported, it also subscribes to AudioWrapper.OnStateChange. It then plays at once
 * through PlayEvent. Each bus change multiplies the clip's own volume or pitch, kept in private
 * fields, by the bus value. A state change runs two coroutines together: a temporary copy of the
 * source fades out while the main source restarts on freshly fetched clip info and fades in.
 */
using UnityEngine;
using System.Collections;

public class Area1_DroidStalk_End : AudioEvent
{
    /// <summary>
    /// Points at the most recently awakened instance; each Awake overwrites it.
    /// </summary>
    public static Area1_DroidStalk_End instance;
    /// <summary>
    /// Set at the end of Awake; PlayEvent does nothing while it is false, so a call made before
    /// Awake is ignored.
    /// </summary>
    public bool init;
    AudioSource audioArea1_DroidStalk_End_Asset;
    public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;
    /// <summary>
    /// volume and pitch hold the clip's own levels from the clip info, and busVolume and busPitch
    /// hold the last bus factors; the source gets their product, and all start at 1 so an untouched
    /// bus leaves the clip level unchanged.
    /// </summary>
    float volume = 1;
    float busVolume = 1;
    float pitch = 1;
	float busPitch = 1;

    public void Awake()
    {
        instance = this;
        audioArea1_DroidStalk_End_Asset = gameObject.AddComponent<AudioSource>();
        // Custom rolloff makes Unity attenuate along the source's custom curve out to this
        // distance.
        audioArea1_DroidStalk_End_Asset.maxDistance = Area1_DroidStalk_End_Asset.ReturnAttenuation();
        audioArea1_DroidStalk_End_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioArea1_DroidStalk_End_Asset.spread = 20;
        audioArea1_DroidStalk_End_Asset.playOnAwake = false;
        AudioBus bus = Area1_DroidStalk_End_Asset.ReturnBusInstance();
        bus.OnVolumeAdjustment += AdjustVolumeFromBus;
        bus.OnPitchAdjustment += AdjustPitchFromBus;
        stateGroupName = Area1_DroidStalk_End_Asset.ReturnStateGroupName();

        // Only a non-empty group name enables state handling; the returned name is then replaced
        // by the class's own name, which StateUpdated compares incoming groups against. PlayEvent,
        // called just below, sets loop again from the clip info.
        if (stateGroupName != string.Empty)
        {
            stateGroupName = "Area1_DroidStalk_End";
            audioArea1_DroidStalk_End_Asset.loop = true;
            AudioWrapper.OnStateChange += StateUpdated;
        }
        // init must be true before PlayEvent runs, or the first playback would be skipped.
        init = true;
        PlayEvent();
    }

    public void OnDestroy()
    {
        AudioBus bus = Area1_DroidStalk_End_Asset.ReturnBusInstance();
        bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
        bus.OnPitchAdjustment -= AdjustPitchFromBus;
        // Removing a handler that was never added has no effect in C#, so this line also runs when
        // no state group was registered.
        AudioWrapper.OnStateChange -= StateUpdated;
    }

    public override void PlayEvent()
    {
        if (init)
        {
             WwiseClipInfo info = Area1_DroidStalk_End_Asset.ReturnClip();

            // The literal "NULL" as clip name means nothing to play; the source, the fields and
            // lastSavedState then stay as they were.
            if(info.clipName != "NULL")
            {
                lastSavedState = info.initialStateName;
                audioArea1_DroidStalk_End_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
                // The base volume is kept apart from the applied one so a bus change can rescale
                // it: info.volume 0.8 with busVolume 0.5 plays at 0.4, and a later bus value of 1
                // gives 0.8.
                audioArea1_DroidStalk_End_Asset.volume = info.volume * busVolume;
                volume = info.volume;
                audioArea1_DroidStalk_End_Asset.pitch = info.pitch * busPitch;
                pitch = info.pitch;
                audioArea1_DroidStalk_End_Asset.loop = info.loop;
                audioArea1_DroidStalk_End_Asset.Play();
            }
        }
    }

    public void audioArea1_DroidStalk_End_Asset_Stop()
    {
        if (audioArea1_DroidStalk_End_Asset != null)
        {
            audioArea1_DroidStalk_End_Asset.Stop();
        }    
    }

    /// <summary>
    /// Must be run with StartCoroutine. Each frame lowers the volume by deltaTime / speed, so speed
    /// is the seconds a fade from 1 to 0 takes: from 0.6 with speed 2 the fade lasts 1.2 s.
    /// MoveTowards lands exactly on 0, which ends the loop before Stop.
    /// </summary>
    public IEnumerator _audioArea1_DroidStalk_End_Asset_Stop(float speed)
    {
        float startVol = audioArea1_DroidStalk_End_Asset.volume;
        while (audioArea1_DroidStalk_End_Asset.volume != 0)
        {
            startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1.0f / speed));
            audioArea1_DroidStalk_End_Asset.volume = startVol;
            yield return null;
        }
        audioArea1_DroidStalk_End_Asset.Stop();
    }

    /// <summary>
    /// WaitForSeconds counts scaled game time, so the delay stretches or pauses with
    /// Time.timeScale.
    /// </summary>
    public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
    {
        yield return new WaitForSeconds(delay);
        s.Play();
    }

    /// <summary>
    /// busPitch is recorded even when the source is missing, so the next PlayEvent still applies
    /// it.
    /// </summary>
    public void AdjustPitchFromBus(float newPitch)
    {
        if (audioArea1_DroidStalk_End_Asset != null)
        {
            audioArea1_DroidStalk_End_Asset.pitch = newPitch * pitch;
        }
        busPitch = newPitch;
    }

    public void AdjustVolumeFromBus(float newVolume)
    {
        if (audioArea1_DroidStalk_End_Asset != null)
        {
            audioArea1_DroidStalk_End_Asset.volume = newVolume * volume;
        }
        busVolume = newVolume;
    }

    public void StateUpdated(string group, string state)
    {
        // Only its own group and a state different from the last one start a crossfade, so
        // repeated notices of one state do nothing. StartCoroutine runs each coroutine to its
        // first yield at once, so the fade-out copy takes the old clip, time and volume before the
        // fade-in swaps the clip.
        if (stateGroupName == group && lastSavedState != state)
        {
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());
            lastSavedState = state;
        }

    }

    IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
    {
        float fadeTime = Area1_DroidStalk_End_Asset.ReturnFadeInTime();

        // The copy is a fresh AudioSource with default settings apart from the clip, time, volume
        // and pitch copied below; time is set after Play, seeking the playing copy to the main
        // source's position.
        AudioSource source2 = gameObject.AddComponent<AudioSource>();
        source2.clip = audioArea1_DroidStalk_End_Asset.clip;
        source2.Play();
        source2.time = audioArea1_DroidStalk_End_Asset.time;
        source2.volume = audioArea1_DroidStalk_End_Asset.volume;
        source2.pitch = audioArea1_DroidStalk_End_Asset.pitch;

        float startTime = Time.realtimeSinceStartup;
        float startVolume = source2.volume;

        // The fade runs in real time, unaffected by timeScale, and uses the asset's fade-in time
        // for the fade-out as well. Lerp clamps t at 1, so the volume hits 0 once fadeTime has
        // passed: from 0.6 with fadeTime 2, one second in gives 0.3.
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
        WwiseClipInfo info = Area1_DroidStalk_End_Asset.ReturnClip();

        // On "NULL" the else branch silences the main source and zeroes its base volume, so later
        // bus changes keep it silent.
        if (info.clipName != "NULL")
        {
            volume = info.volume;
            float fadeTime = Area1_DroidStalk_End_Asset.ReturnFadeInTime();
            float targetVolume = volume * busVolume;
            // The new clip starts silent and Play restarts the main source from its beginning;
            // pitch is left as it was.
            audioArea1_DroidStalk_End_Asset.volume = 0;
            audioArea1_DroidStalk_End_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
            audioArea1_DroidStalk_End_Asset.Play();

            float startTime = Time.realtimeSinceStartup;
            // The volume rises linearly in real time to volume × busVolume, with target 0.8 and
            // fadeTime 2 giving 0.4 after one second. A target of 0 skips the loop, and the
            // assignment after it sets the exact target.
            while (audioArea1_DroidStalk_End_Asset.volume < targetVolume)
            {
                float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                audioArea1_DroidStalk_End_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
                yield return null;
            }
            audioArea1_DroidStalk_End_Asset.volume = targetVolume;
        }
        else
        {
            audioArea1_DroidStalk_End_Asset.volume = 0f;
            volume = 0f;
        }
    }
}
