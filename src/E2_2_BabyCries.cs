/*
 * Plays one event sound on an AudioSource that Awake adds, with clip, volume, pitch and loop taken
 * from E2_2_BabyCries_Asset and scaled by that asset's audio bus. When the asset names a state
 * group, a state change crossfades: a temporary copy of the source fades the old clip out while
 * the main source fades the new one in. Other components can cut the sound off by calling
 * audioE2_2_BabyCries_Asset_Stop through SendMessage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class E2_2_BabyCries : AudioEvent
{
    public static E2_2_BabyCries instance;
	/// <summary>
	/// Stays false until Awake has configured the source; PlayEvent does nothing while it is false.
	/// </summary>
	public bool init = false;
    private AudioSource audioE2_2_BabyCries_Asset;
    public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;
    /// <summary>
    /// Clip values are kept apart from bus values so either side can change alone; the source plays
    /// their product, e.g. clip 0.8 × bus 0.5 = 0.4.
    /// </summary>
    float volume = 1.0f;
    float busVolume = 1.0f;
    float pitch = 1.0f;
    float busPitch = 1.0f;

    public void Awake()
    {
        instance = this;

        audioE2_2_BabyCries_Asset = gameObject.AddComponent<AudioSource>();

        audioE2_2_BabyCries_Asset.maxDistance = E2_2_BabyCries_Asset.ReturnAttenuation();
        audioE2_2_BabyCries_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioE2_2_BabyCries_Asset.spread = 20f;
        audioE2_2_BabyCries_Asset.playOnAwake = false;

        AudioBus ab = E2_2_BabyCries_Asset.ReturnBusInstance();
        ab.OnVolumeAdjustment += AdjustVolumeFromBus;
        ab.OnPitchAdjustment += AdjustPitchFromBus;

        stateGroupName = E2_2_BabyCries_Asset.ReturnStateGroupName();
        // Empty means no state group and no state subscription; otherwise the stored name becomes
        // the class's own name, which StateUpdated compares against incoming groups.
        if (stateGroupName != string.Empty)
        {
            stateGroupName = "E2_2_BabyCries";

            audioE2_2_BabyCries_Asset.loop = true;
            
            AudioWrapper.OnStateChange += StateUpdated;
        }
        
        init = true;

        PlayEvent();
    }

    /// <summary>
    /// Without these removals the static state event would keep calling a destroyed component;
    /// removing a handler that was never added is a no-op.
    /// </summary>
    public void OnDestroy()
    {
        AudioBus ab = E2_2_BabyCries_Asset.ReturnBusInstance();
        ab.OnVolumeAdjustment -= AdjustVolumeFromBus;
        ab.OnPitchAdjustment -= AdjustPitchFromBus;
        AudioWrapper.OnStateChange -= StateUpdated;
    }

    public override void PlayEvent()
    {
        if (init)
        {
            WwiseClipInfo wci = E2_2_BabyCries_Asset.ReturnClip();

            // "NULL" marks no clip; the source is then neither loaded nor played, and
            // lastSavedState keeps its old value.
            if (wci.clipName != "NULL")
            {
                lastSavedState = wci.initialStateName;

                audioE2_2_BabyCries_Asset.clip = Resources.Load("SFX/" + wci.clipName) as AudioClip;

                audioE2_2_BabyCries_Asset.volume = wci.volume * busVolume;
                volume = wci.volume;

                audioE2_2_BabyCries_Asset.pitch = wci.pitch * busPitch;
                pitch = wci.pitch;

                audioE2_2_BabyCries_Asset.loop = wci.loop;

                audioE2_2_BabyCries_Asset.Play();
            }

        }
    }

    public void audioE2_2_BabyCries_Asset_Stop()
    {
        if (audioE2_2_BabyCries_Asset != null)
        {
          audioE2_2_BabyCries_Asset.Stop();
        }
    }

    public IEnumerator _audioE2_2_BabyCries_Asset_Stop(float speed)
    {
        float startVol = audioE2_2_BabyCries_Asset.volume;

        // Each frame lowers volume by deltaTime / speed, so speed is seconds per full unit of
        // volume: from 0.6 at speed 2, silence comes after 1.2 seconds. MoveTowards lands exactly
        // on 0, which ends the loop.
        while (audioE2_2_BabyCries_Asset.volume != 0)
        {
            startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));

            audioE2_2_BabyCries_Asset.volume = startVol;

            yield return null;
        }
        
        audioE2_2_BabyCries_Asset.Stop();

    }

    public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
    {
        yield return new WaitForSeconds(delay);
        s.Play();
    }

    public void AdjustPitchFromBus(float newPitch)
    {
        if (audioE2_2_BabyCries_Asset != null)
        {
            audioE2_2_BabyCries_Asset.pitch = newPitch * pitch;
        }

        busPitch = newPitch;
    }
    
    public void AdjustVolumeFromBus(float newVolume)
    {
        if (audioE2_2_BabyCries_Asset != null)
        {
            audioE2_2_BabyCries_Asset.volume = newVolume * volume;
        }
        
        busVolume = newVolume;
    }

    public void StateUpdated(string group, string state)
    {
        if (stateGroupName == group)
        {
            if (lastSavedState != state)
            {
                // Order matters: StartCoroutine runs the fade-out up to its first yield at once,
                // so it copies the old clip and position before the fade-in replaces the clip.
                StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
                StartCoroutine(CreateNewStateAtSource1AndFadeIn());
                
                lastSavedState = state;
            }
        }
    }
                
    IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
    {
        float fadeTime = E2_2_BabyCries_Asset.ReturnFadeInTime();

        AudioSource source2 = gameObject.AddComponent<AudioSource>();
        source2.clip = audioE2_2_BabyCries_Asset.clip;
        source2.Play();
        // Set after Play so the copy resumes at the main source's position instead of restarting.
        source2.time = audioE2_2_BabyCries_Asset.time;
        source2.volume = audioE2_2_BabyCries_Asset.volume;
        source2.pitch = audioE2_2_BabyCries_Asset.pitch;

        float startTime = Time.realtimeSinceStartup;
        float startVolume = source2.volume;

        while (source2.volume > 0f)
        {
            // Real time, so the fade ignores timeScale. Lerp clamps t, so with fadeTime 2 and
            // start 0.8 the volume is 0.4 at 1 s and 0 at 2 s.
            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
            source2.volume = Mathf.Lerp(startVolume, 0f, t);
            yield return null;
        }

        Destroy(source2);
    }

    IEnumerator CreateNewStateAtSource1AndFadeIn()
    {
        WwiseClipInfo newWci = E2_2_BabyCries_Asset.ReturnClip();

        if (newWci.clipName != "NULL")
        {
            volume = newWci.volume;

        float fadeTime = E2_2_BabyCries_Asset.ReturnFadeInTime();
        
        float targetVolume = volume * busVolume;
        audioE2_2_BabyCries_Asset.volume = 0.0f;

        audioE2_2_BabyCries_Asset.clip = Resources.Load("SFX/" + newWci.clipName) as AudioClip;
        audioE2_2_BabyCries_Asset.Play();

        float startTime = Time.realtimeSinceStartup;

        while (audioE2_2_BabyCries_Asset.volume < targetVolume)
        {
            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
            audioE2_2_BabyCries_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
            yield return null;
        }

        // Sets the exact target after the loop; a target of 0 skips the loop entirely.
        audioE2_2_BabyCries_Asset.volume = targetVolume;
        }
        else
        {
            // Zeroing the stored clip volume keeps later bus changes from making the source
            // audible.
            audioE2_2_BabyCries_Asset.volume = 0f;
            volume = 0f;
        }
    }

}
