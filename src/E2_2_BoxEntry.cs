/*
 * Drives one event sound: Awake adds and configures an AudioSource, subscribes to the bus from
 * E2_2_BoxEntry_Asset and, if the asset names a state group, to AudioWrapper.OnStateChange, then
 * calls PlayEvent. Playback volume and pitch are the clip's values multiplied by the bus values,
 * both kept in fields so either side can change later. On a new state the old clip moves to a
 * temporary source that fades out while the main source fades in the newly returned clip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class E2_2_BoxEntry : AudioEvent
{
    /// <summary>
    /// Overwritten by each Awake, so it names the most recent instance.
    /// </summary>
    public static E2_2_BoxEntry instance;
	public bool init = false;
    private AudioSource audioE2_2_BoxEntry_Asset;
    public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;
    float volume = 1.0f;
    float busVolume = 1.0f;
    float pitch = 1.0f;
    float busPitch = 1.0f;

    public void Awake()
    {
        instance = this;

        audioE2_2_BoxEntry_Asset = gameObject.AddComponent<AudioSource>();

        audioE2_2_BoxEntry_Asset.maxDistance = E2_2_BoxEntry_Asset.ReturnAttenuation();
        audioE2_2_BoxEntry_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioE2_2_BoxEntry_Asset.spread = 20f;
        audioE2_2_BoxEntry_Asset.playOnAwake = false;

        AudioBus ab = E2_2_BoxEntry_Asset.ReturnBusInstance();
        ab.OnVolumeAdjustment += AdjustVolumeFromBus;
        ab.OnPitchAdjustment += AdjustPitchFromBus;

        stateGroupName = E2_2_BoxEntry_Asset.ReturnStateGroupName();
        // Only a non-empty group name gets a state subscription; the name is then replaced with
        // the class's own name, which must match the group passed to StateUpdated.
        if (stateGroupName != string.Empty)
        {
            stateGroupName = "E2_2_BoxEntry";

            audioE2_2_BoxEntry_Asset.loop = true;
            
            AudioWrapper.OnStateChange += StateUpdated;
        }
        
        // Set before PlayEvent, which returns early while it is false.
        init = true;

        PlayEvent();
    }

    /// <summary>
    /// Removes the handlers Awake added so the bus and the static event stop calling into this
    /// destroyed component.
    /// </summary>
    public void OnDestroy()
    {
        AudioBus ab = E2_2_BoxEntry_Asset.ReturnBusInstance();
        ab.OnVolumeAdjustment -= AdjustVolumeFromBus;
        ab.OnPitchAdjustment -= AdjustPitchFromBus;
        AudioWrapper.OnStateChange -= StateUpdated;
    }

    public override void PlayEvent()
    {
        if (init)
        {
            WwiseClipInfo wci = E2_2_BoxEntry_Asset.ReturnClip();

            if (wci.clipName != "NULL")
            {
                // Tracked so StateUpdated can ignore a state equal to the one already playing.
                lastSavedState = wci.initialStateName;

                audioE2_2_BoxEntry_Asset.clip = Resources.Load("SFX/" + wci.clipName) as AudioClip;

                // Bus volume is already known here, e.g. clip 0.5 and bus 0.8 play at 0.4.
                audioE2_2_BoxEntry_Asset.volume = wci.volume * busVolume;
                volume = wci.volume;

                audioE2_2_BoxEntry_Asset.pitch = wci.pitch * busPitch;
                pitch = wci.pitch;

                audioE2_2_BoxEntry_Asset.loop = wci.loop;

                audioE2_2_BoxEntry_Asset.Play();
            }

        }
    }

    public void audioE2_2_BoxEntry_Asset_Stop()
    {
        if (audioE2_2_BoxEntry_Asset != null)
        {
          audioE2_2_BoxEntry_Asset.Stop();
        }
    }

    /// <summary>
    /// Lowers volume by deltaTime / speed per frame until exactly 0, then stops: at speed 1, volume
    /// 0.3 fades out in 0.3 seconds.
    /// </summary>
    public IEnumerator _audioE2_2_BoxEntry_Asset_Stop(float speed)
    {
        float startVol = audioE2_2_BoxEntry_Asset.volume;

        while (audioE2_2_BoxEntry_Asset.volume != 0)
        {
            startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));

            audioE2_2_BoxEntry_Asset.volume = startVol;

            yield return null;
        }
        
        audioE2_2_BoxEntry_Asset.Stop();

    }

    /// <summary>
    /// Scaled-time delay before playing the given source; must be run with StartCoroutine.
    /// </summary>
    public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
    {
        yield return new WaitForSeconds(delay);
        s.Play();
    }

    public void AdjustPitchFromBus(float newPitch)
    {
        if (audioE2_2_BoxEntry_Asset != null)
        {
            audioE2_2_BoxEntry_Asset.pitch = newPitch * pitch;
        }

        busPitch = newPitch;
    }
    
    /// <summary>
    /// The null check covers a source that has already been destroyed; the bus value is stored
    /// either way.
    /// </summary>
    public void AdjustVolumeFromBus(float newVolume)
    {
        if (audioE2_2_BoxEntry_Asset != null)
        {
            audioE2_2_BoxEntry_Asset.volume = newVolume * volume;
        }
        
        busVolume = newVolume;
    }

    public void StateUpdated(string group, string state)
    {
        if (stateGroupName == group)
        {
            if (lastSavedState != state)
            {
                // Kept in this order: the fade-out runs to its first yield immediately and copies
                // the old clip and time before the fade-in loads the new clip.
                StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
                StartCoroutine(CreateNewStateAtSource1AndFadeIn());
                
                lastSavedState = state;
            }
        }
    }
                
    IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
    {
        float fadeTime = E2_2_BoxEntry_Asset.ReturnFadeInTime();

        // Temporary source, destroyed once its volume reaches 0.
        AudioSource source2 = gameObject.AddComponent<AudioSource>();
        source2.clip = audioE2_2_BoxEntry_Asset.clip;
        source2.Play();
        source2.time = audioE2_2_BoxEntry_Asset.time;
        source2.volume = audioE2_2_BoxEntry_Asset.volume;
        source2.pitch = audioE2_2_BoxEntry_Asset.pitch;

        float startTime = Time.realtimeSinceStartup;
        float startVolume = source2.volume;

        // Lerp clamps t to 1, so once elapsed real time reaches fadeTime the volume hits 0 and the
        // loop ends.
        while (source2.volume > 0f)
        {
            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
            source2.volume = Mathf.Lerp(startVolume, 0f, t);
            yield return null;
        }

        Destroy(source2);
    }

    IEnumerator CreateNewStateAtSource1AndFadeIn()
    {
        WwiseClipInfo newWci = E2_2_BoxEntry_Asset.ReturnClip();

        if (newWci.clipName != "NULL")
        {
            volume = newWci.volume;

        float fadeTime = E2_2_BoxEntry_Asset.ReturnFadeInTime();
        
        float targetVolume = volume * busVolume;
        audioE2_2_BoxEntry_Asset.volume = 0.0f;

        audioE2_2_BoxEntry_Asset.clip = Resources.Load("SFX/" + newWci.clipName) as AudioClip;
        audioE2_2_BoxEntry_Asset.Play();

        float startTime = Time.realtimeSinceStartup;

        // With fadeTime 4 and target 0.6, the volume is 0.15 after 1 real second and 0.6 after 4.
        while (audioE2_2_BoxEntry_Asset.volume < targetVolume)
        {
            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
            audioE2_2_BoxEntry_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
            yield return null;
        }

        audioE2_2_BoxEntry_Asset.volume = targetVolume;
        }
        else
        {
            // Silences the main source when the new state has no clip; the zeroed clip volume
            // keeps bus changes at 0.
            audioE2_2_BoxEntry_Asset.volume = 0f;
            volume = 0f;
        }
    }

}
