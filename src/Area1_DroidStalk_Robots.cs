/*
 * Plays one sound effect through an AudioSource added to its GameObject, with attenuation
 * distance, bus, state group, fade time and clip info supplied by the static
 * Area1_DroidStalk_Robots_Asset class. Awake sets up the source and wires the bus's volume and
 * pitch events. If a state group is reported, it also wires AudioWrapper.OnStateChange. It then
 * plays straight away through PlayEvent. The applied volume and pitch are always a stored clip
 * value times the latest bus value. When the matching state changes, a temporary copy of the
 * source fades out while the main source switches to newly fetched clip info and fades in.
 */
using UnityEngine;
using System.Collections;

public class Area1_DroidStalk_Robots : AudioEvent
{
    /// <summary>
    /// Overwritten by each Awake, so it refers to the last instance created.
    /// </summary>
    public static Area1_DroidStalk_Robots instance;
    /// <summary>
    /// PlayEvent checks this flag, which is only set once Awake has built the source.
    /// </summary>
    public bool init;
    AudioSource audioArea1_DroidStalk_Robots_Asset;
    public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;
    /// <summary>
    /// Clip levels and bus factors are stored apart and multiplied when applied; all four default
    /// to 1, so without bus events the clip plays at its own level.
    /// </summary>
    float volume = 1;
    float busVolume = 1;
    float pitch = 1;
	float busPitch = 1;

    public void Awake()
    {
        instance = this;
        audioArea1_DroidStalk_Robots_Asset = gameObject.AddComponent<AudioSource>();
        audioArea1_DroidStalk_Robots_Asset.maxDistance = Area1_DroidStalk_Robots_Asset.ReturnAttenuation();
        // Custom rolloff tells Unity to use the source's custom distance curve, reaching out to
        // maxDistance.
        audioArea1_DroidStalk_Robots_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioArea1_DroidStalk_Robots_Asset.spread = 20;
        audioArea1_DroidStalk_Robots_Asset.playOnAwake = false;
        AudioBus bus = Area1_DroidStalk_Robots_Asset.ReturnBusInstance();
        bus.OnVolumeAdjustment += AdjustVolumeFromBus;
        bus.OnPitchAdjustment += AdjustPitchFromBus;
        stateGroupName = Area1_DroidStalk_Robots_Asset.ReturnStateGroupName();

        // An empty group name skips state handling; a non-empty one is replaced by the class's own
        // name, which StateUpdated then requires of incoming groups. PlayEvent below resets loop
        // from the clip info.
        if (stateGroupName != string.Empty)
        {
            stateGroupName = "Area1_DroidStalk_Robots";
            audioArea1_DroidStalk_Robots_Asset.loop = true;
            AudioWrapper.OnStateChange += StateUpdated;
        }
        // PlayEvent needs init already true, or it would return without playing.
        init = true;
        PlayEvent();
    }

    public void OnDestroy()
    {
        AudioBus bus = Area1_DroidStalk_Robots_Asset.ReturnBusInstance();
        bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
        bus.OnPitchAdjustment -= AdjustPitchFromBus;
        // In C#, removing a handler that was not added has no effect, so this also works when no
        // state group was set.
        AudioWrapper.OnStateChange -= StateUpdated;
    }

    public override void PlayEvent()
    {
        if (init)
        {
             WwiseClipInfo info = Area1_DroidStalk_Robots_Asset.ReturnClip();

            // "NULL" is the clip name meaning no sound; then the source and all fields are left
            // unchanged.
            if(info.clipName != "NULL")
            {
                lastSavedState = info.initialStateName;
                audioArea1_DroidStalk_Robots_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
                // With info.volume 0.8 and busVolume 0.5 the source plays at 0.4; keeping 0.8 in
                // volume lets a later bus value of 1 bring it back to 0.8.
                audioArea1_DroidStalk_Robots_Asset.volume = info.volume * busVolume;
                volume = info.volume;
                audioArea1_DroidStalk_Robots_Asset.pitch = info.pitch * busPitch;
                pitch = info.pitch;
                audioArea1_DroidStalk_Robots_Asset.loop = info.loop;
                audioArea1_DroidStalk_Robots_Asset.Play();
            }
        }
    }

    public void audioArea1_DroidStalk_Robots_Asset_Stop()
    {
        if (audioArea1_DroidStalk_Robots_Asset != null)
        {
            audioArea1_DroidStalk_Robots_Asset.Stop();
        }    
    }

    /// <summary>
    /// Needs StartCoroutine to run. Each frame lowers the volume by deltaTime / speed, so a fade
    /// from 1 to 0 takes speed seconds, and 0.6 with speed 2 takes 1.2 s. MoveTowards stops exactly
    /// at 0, ending the loop before Stop.
    /// </summary>
    public IEnumerator _audioArea1_DroidStalk_Robots_Asset_Stop(float speed)
    {
        float startVol = audioArea1_DroidStalk_Robots_Asset.volume;
        while (audioArea1_DroidStalk_Robots_Asset.volume != 0)
        {
            startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1.0f / speed));
            audioArea1_DroidStalk_Robots_Asset.volume = startVol;
            yield return null;
        }
        audioArea1_DroidStalk_Robots_Asset.Stop();
    }

    /// <summary>
    /// The wait is in scaled time, since WaitForSeconds follows Time.timeScale.
    /// </summary>
    public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
    {
        yield return new WaitForSeconds(delay);
        s.Play();
    }

    /// <summary>
    /// The pitch applied is bus times clip pitch; busPitch is saved even without a source so the
    /// next PlayEvent uses it.
    /// </summary>
    public void AdjustPitchFromBus(float newPitch)
    {
        if (audioArea1_DroidStalk_Robots_Asset != null)
        {
            audioArea1_DroidStalk_Robots_Asset.pitch = newPitch * pitch;
        }
        busPitch = newPitch;
    }

    public void AdjustVolumeFromBus(float newVolume)
    {
        if (audioArea1_DroidStalk_Robots_Asset != null)
        {
            audioArea1_DroidStalk_Robots_Asset.volume = newVolume * volume;
        }
        busVolume = newVolume;
    }

    public void StateUpdated(string group, string state)
    {
        // Repeated notices of an unchanged state or notices for other groups are ignored.
        // StartCoroutine runs each coroutine up to its first yield immediately, so the copy grabs
        // the old clip, position and volume before the fade-in loads the new clip.
        if (stateGroupName == group && lastSavedState != state)
        {
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());
            lastSavedState = state;
        }

    }

    IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
    {
        float fadeTime = Area1_DroidStalk_Robots_Asset.ReturnFadeInTime();

        // A new AudioSource with default settings except clip, time, volume and pitch; time is set
        // after Play to seek the playing copy to the main source's position.
        AudioSource source2 = gameObject.AddComponent<AudioSource>();
        source2.clip = audioArea1_DroidStalk_Robots_Asset.clip;
        source2.Play();
        source2.time = audioArea1_DroidStalk_Robots_Asset.time;
        source2.volume = audioArea1_DroidStalk_Robots_Asset.volume;
        source2.pitch = audioArea1_DroidStalk_Robots_Asset.pitch;

        float startTime = Time.realtimeSinceStartup;
        float startVolume = source2.volume;

        // Runs on real time, ignoring timeScale, with the asset's fade-in time as duration. Lerp
        // clamps t at 1, so after fadeTime the volume is 0 and the loop ends: 0.6 with fadeTime 2
        // is 0.3 after one second. The copy is then removed.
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
        WwiseClipInfo info = Area1_DroidStalk_Robots_Asset.ReturnClip();

        // When the new clip name is "NULL", the else branch mutes the main source and sets the
        // base volume to 0 so bus changes keep it silent.
        if (info.clipName != "NULL")
        {
            volume = info.volume;
            float fadeTime = Area1_DroidStalk_Robots_Asset.ReturnFadeInTime();
            float targetVolume = volume * busVolume;
            // Starting at 0 avoids a jump to full level; Play restarts the new clip from its
            // beginning, and pitch is not changed here.
            audioArea1_DroidStalk_Robots_Asset.volume = 0;
            audioArea1_DroidStalk_Robots_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
            audioArea1_DroidStalk_Robots_Asset.Play();

            float startTime = Time.realtimeSinceStartup;
            // The volume rises linearly in real time to volume × busVolume, e.g. 0.4 one second
            // into a 2 s fade toward 0.8. It skips the loop when the target is 0 and ends on the
            // exact target.
            while (audioArea1_DroidStalk_Robots_Asset.volume < targetVolume)
            {
                float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                audioArea1_DroidStalk_Robots_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
                yield return null;
            }
            audioArea1_DroidStalk_Robots_Asset.volume = targetVolume;
        }
        else
        {
            audioArea1_DroidStalk_Robots_Asset.volume = 0f;
            volume = 0f;
        }
    }
}
