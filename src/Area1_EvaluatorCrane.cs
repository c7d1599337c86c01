/*
 * Plays one sound effect from an AudioSource created on its GameObject, with distance, bus, state
 * group, fade time and clip info coming from the static Area1_EvaluatorCrane_Asset class. Awake
 * creates the source and subscribes to bus volume and pitch changes. When a state group exists, it
 * also subscribes to AudioWrapper.OnStateChange. It then starts playback right away with
 * PlayEvent. Clip volume and pitch are stored separately and multiplied by the current bus values
 * whenever either changes. A state change crossfades: a short-lived copy of the source fades out
 * while the main source restarts with freshly fetched clip info and fades in.
 */
using UnityEngine;
using System.Collections;

public class Area1_EvaluatorCrane : AudioEvent
{
    /// <summary>
    /// Reassigned in every Awake, so it holds the latest instance.
    /// </summary>
    public static Area1_EvaluatorCrane instance;
    /// <summary>
    /// Guards PlayEvent until Awake has finished setting up the source.
    /// </summary>
    public bool init;
    AudioSource audioArea1_EvaluatorCrane_Asset;
    public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;
    /// <summary>
    /// Each pair gives clip level times bus factor on the source; defaults of 1 mean no scaling
    /// until a clip or bus value arrives.
    /// </summary>
    float volume = 1;
    float busVolume = 1;
    float pitch = 1;
	float busPitch = 1;

    public void Awake()
    {
        instance = this;
        audioArea1_EvaluatorCrane_Asset = gameObject.AddComponent<AudioSource>();
        audioArea1_EvaluatorCrane_Asset.maxDistance = Area1_EvaluatorCrane_Asset.ReturnAttenuation();
        // Custom rolloff makes attenuation follow the source's custom curve up to maxDistance.
        audioArea1_EvaluatorCrane_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioArea1_EvaluatorCrane_Asset.spread = 20;
        audioArea1_EvaluatorCrane_Asset.playOnAwake = false;
        AudioBus bus = Area1_EvaluatorCrane_Asset.ReturnBusInstance();
        bus.OnVolumeAdjustment += AdjustVolumeFromBus;
        bus.OnPitchAdjustment += AdjustPitchFromBus;
        stateGroupName = Area1_EvaluatorCrane_Asset.ReturnStateGroupName();

        // Only when the asset class gives a group does state handling start, with the name
        // replaced by the class's own, which StateUpdated requires incoming groups to match.
        // PlayEvent right after sets loop again from the clip info.
        if (stateGroupName != string.Empty)
        {
            stateGroupName = "Area1_EvaluatorCrane";
            audioArea1_EvaluatorCrane_Asset.loop = true;
            AudioWrapper.OnStateChange += StateUpdated;
        }
        // PlayEvent returns early unless init is already true.
        init = true;
        PlayEvent();
    }

    public void OnDestroy()
    {
        AudioBus bus = Area1_EvaluatorCrane_Asset.ReturnBusInstance();
        bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
        bus.OnPitchAdjustment -= AdjustPitchFromBus;
        // Removing a delegate that was never added changes nothing in C#, so this line is fine
        // without a state group.
        AudioWrapper.OnStateChange -= StateUpdated;
    }

    public override void PlayEvent()
    {
        if (init)
        {
             WwiseClipInfo info = Area1_EvaluatorCrane_Asset.ReturnClip();

            // A clip name of "NULL" leaves everything as it was and plays nothing.
            if(info.clipName != "NULL")
            {
                lastSavedState = info.initialStateName;
                audioArea1_EvaluatorCrane_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
                // Example: info.volume 0.8 with busVolume 0.5 plays at 0.4, and the stored 0.8
                // lets a later bus of 1 restore 0.8.
                audioArea1_EvaluatorCrane_Asset.volume = info.volume * busVolume;
                volume = info.volume;
                audioArea1_EvaluatorCrane_Asset.pitch = info.pitch * busPitch;
                pitch = info.pitch;
                audioArea1_EvaluatorCrane_Asset.loop = info.loop;
                audioArea1_EvaluatorCrane_Asset.Play();
            }
        }
    }

    public void audioArea1_EvaluatorCrane_Asset_Stop()
    {
        if (audioArea1_EvaluatorCrane_Asset != null)
        {
            audioArea1_EvaluatorCrane_Asset.Stop();
        }    
    }

    /// <summary>
    /// Start it with StartCoroutine. Volume falls by deltaTime / speed per frame, so speed is the
    /// seconds from 1 down to 0, and 0.6 with speed 2 fades in 1.2 s. MoveTowards ends exactly at
    /// 0, which ends the loop.
    /// </summary>
    public IEnumerator _audioArea1_EvaluatorCrane_Asset_Stop(float speed)
    {
        float startVol = audioArea1_EvaluatorCrane_Asset.volume;
        while (audioArea1_EvaluatorCrane_Asset.volume != 0)
        {
            startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1.0f / speed));
            audioArea1_EvaluatorCrane_Asset.volume = startVol;
            yield return null;
        }
        audioArea1_EvaluatorCrane_Asset.Stop();
    }

    /// <summary>
    /// Uses scaled time through WaitForSeconds, so the delay follows Time.timeScale.
    /// </summary>
    public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
    {
        yield return new WaitForSeconds(delay);
        s.Play();
    }

    /// <summary>
    /// Saves busPitch even when the source is gone, so the next PlayEvent multiplies the clip pitch
    /// by it.
    /// </summary>
    public void AdjustPitchFromBus(float newPitch)
    {
        if (audioArea1_EvaluatorCrane_Asset != null)
        {
            audioArea1_EvaluatorCrane_Asset.pitch = newPitch * pitch;
        }
        busPitch = newPitch;
    }

    public void AdjustVolumeFromBus(float newVolume)
    {
        if (audioArea1_EvaluatorCrane_Asset != null)
        {
            audioArea1_EvaluatorCrane_Asset.volume = newVolume * volume;
        }
        busVolume = newVolume;
    }

    public void StateUpdated(string group, string state)
    {
        // Ignores other groups and repeats of the current state. Because StartCoroutine runs each
        // coroutine to its first yield at once, the copy records the old clip and position before
        // the new clip is loaded.
        if (stateGroupName == group && lastSavedState != state)
        {
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());
            lastSavedState = state;
        }

    }

    IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
    {
        float fadeTime = Area1_EvaluatorCrane_Asset.ReturnFadeInTime();

        // Apart from clip, time, volume and pitch, the copy keeps AudioSource defaults; setting
        // time after Play seeks it to the main source's position.
        AudioSource source2 = gameObject.AddComponent<AudioSource>();
        source2.clip = audioArea1_EvaluatorCrane_Asset.clip;
        source2.Play();
        source2.time = audioArea1_EvaluatorCrane_Asset.time;
        source2.volume = audioArea1_EvaluatorCrane_Asset.volume;
        source2.pitch = audioArea1_EvaluatorCrane_Asset.pitch;

        float startTime = Time.realtimeSinceStartup;
        float startVolume = source2.volume;

        // Timed in real seconds, independent of timeScale, using the asset's fade-in time. Lerp
        // clamps t at 1, so the volume reaches 0 after fadeTime, e.g. from 0.6 to 0.3 halfway
        // through a 2 s fade, and the copy is destroyed afterwards.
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
        WwiseClipInfo info = Area1_EvaluatorCrane_Asset.ReturnClip();

        // If the new info says "NULL", the else branch sets volume and base volume to 0, so bus
        // changes keep the source silent.
        if (info.clipName != "NULL")
        {
            volume = info.volume;
            float fadeTime = Area1_EvaluatorCrane_Asset.ReturnFadeInTime();
            float targetVolume = volume * busVolume;
            // The new clip starts silent, and Play starts it from the beginning; pitch keeps its
            // previous value.
            audioArea1_EvaluatorCrane_Asset.volume = 0;
            audioArea1_EvaluatorCrane_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
            audioArea1_EvaluatorCrane_Asset.Play();

            float startTime = Time.realtimeSinceStartup;
            // Linear real-time rise to volume × busVolume, e.g. 0.4 after one second of a 2 s fade
            // toward 0.8. A target of 0 skips the loop, and the final assignment sets the exact
            // target.
            while (audioArea1_EvaluatorCrane_Asset.volume < targetVolume)
            {
                float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                audioArea1_EvaluatorCrane_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
                yield return null;
            }
            audioArea1_EvaluatorCrane_Asset.volume = targetVolume;
        }
        else
        {
            audioArea1_EvaluatorCrane_Asset.volume = 0f;
            volume = 0f;
        }
    }
}
