/*
 * Owns one AudioSource whose clip, volume, pitch and loop flag come from E2_2_BreakerBoxOpen_Asset
 * and whose volume and pitch are scaled by that asset's audio bus. Awake sets the source up, wires
 * bus and state events, and plays at once. When the state group reports a different state, two
 * coroutines started together crossfade: a temporary copy continues the old clip while the main
 * source switches to the new one. OnDestroy removes every handler Awake may have added.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class E2_2_BreakerBoxOpen : AudioEvent
{
    /// <summary>
    /// Points at whichever instance ran Awake last.
    /// </summary>
    public static E2_2_BreakerBoxOpen instance;
	/// <summary>
	/// PlayEvent checks this; Awake sets it only after the source is ready.
	/// </summary>
	public bool init = false;
    private AudioSource audioE2_2_BreakerBoxOpen_Asset;
    public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;
    float volume = 1.0f;
    float busVolume = 1.0f;
    float pitch = 1.0f;
    float busPitch = 1.0f;

    public void Awake()
    {
        instance = this;

        audioE2_2_BreakerBoxOpen_Asset = gameObject.AddComponent<AudioSource>();

        audioE2_2_BreakerBoxOpen_Asset.maxDistance = E2_2_BreakerBoxOpen_Asset.ReturnAttenuation();
        audioE2_2_BreakerBoxOpen_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioE2_2_BreakerBoxOpen_Asset.spread = 20f;
        // Playback is started by PlayEvent, not by Unity when the component is enabled.
        audioE2_2_BreakerBoxOpen_Asset.playOnAwake = false;

        AudioBus ab = E2_2_BreakerBoxOpen_Asset.ReturnBusInstance();
        ab.OnVolumeAdjustment += AdjustVolumeFromBus;
        ab.OnPitchAdjustment += AdjustPitchFromBus;

        stateGroupName = E2_2_BreakerBoxOpen_Asset.ReturnStateGroupName();
        // With a group, the stored name becomes the class name and the source defaults to looping;
        // a found clip's loop flag later replaces that default.
        if (stateGroupName != string.Empty)
        {
            stateGroupName = "E2_2_BreakerBoxOpen";

            audioE2_2_BreakerBoxOpen_Asset.loop = true;
            
            AudioWrapper.OnStateChange += StateUpdated;
        }
        
        init = true;

        PlayEvent();
    }

    public void OnDestroy()
    {
        AudioBus ab = E2_2_BreakerBoxOpen_Asset.ReturnBusInstance();
        ab.OnVolumeAdjustment -= AdjustVolumeFromBus;
        ab.OnPitchAdjustment -= AdjustPitchFromBus;
        AudioWrapper.OnStateChange -= StateUpdated;
    }

    /// <summary>
    /// On a "NULL" clip nothing is loaded or played. Otherwise the clip is loaded by name from a
    /// Resources SFX folder and plays at clip × bus values; clip volume and pitch are stored for
    /// later bus changes.
    /// </summary>
    public override void PlayEvent()
    {
        if (init)
        {
            WwiseClipInfo wci = E2_2_BreakerBoxOpen_Asset.ReturnClip();

            if (wci.clipName != "NULL")
            {
                lastSavedState = wci.initialStateName;

                audioE2_2_BreakerBoxOpen_Asset.clip = Resources.Load("SFX/" + wci.clipName) as AudioClip;

                audioE2_2_BreakerBoxOpen_Asset.volume = wci.volume * busVolume;
                volume = wci.volume;

                audioE2_2_BreakerBoxOpen_Asset.pitch = wci.pitch * busPitch;
                pitch = wci.pitch;

                audioE2_2_BreakerBoxOpen_Asset.loop = wci.loop;

                audioE2_2_BreakerBoxOpen_Asset.Play();
            }

        }
    }

    public void audioE2_2_BreakerBoxOpen_Asset_Stop()
    {
        if (audioE2_2_BreakerBoxOpen_Asset != null)
        {
          audioE2_2_BreakerBoxOpen_Asset.Stop();
        }
    }

    /// <summary>
    /// Fade step is deltaTime / speed per frame, so speed is seconds per full unit of volume; e.g.
    /// from 1.0 with speed 3 the source is silent after 3 seconds, then stopped.
    /// </summary>
    public IEnumerator _audioE2_2_BreakerBoxOpen_Asset_Stop(float speed)
    {
        float startVol = audioE2_2_BreakerBoxOpen_Asset.volume;

        while (audioE2_2_BreakerBoxOpen_Asset.volume != 0)
        {
            startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));

            audioE2_2_BreakerBoxOpen_Asset.volume = startVol;

            yield return null;
        }
        
        audioE2_2_BreakerBoxOpen_Asset.Stop();

    }

    public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
    {
        yield return new WaitForSeconds(delay);
        s.Play();
    }

    /// <summary>
    /// Source pitch = bus pitch × clip pitch, e.g. 1.2 × 0.9 = 1.08.
    /// </summary>
    public void AdjustPitchFromBus(float newPitch)
    {
        if (audioE2_2_BreakerBoxOpen_Asset != null)
        {
            audioE2_2_BreakerBoxOpen_Asset.pitch = newPitch * pitch;
        }

        busPitch = newPitch;
    }
    
    /// <summary>
    /// Source volume = bus × clip volume; busVolume is saved so a later PlayEvent or fade-in uses
    /// it.
    /// </summary>
    public void AdjustVolumeFromBus(float newVolume)
    {
        if (audioE2_2_BreakerBoxOpen_Asset != null)
        {
            audioE2_2_BreakerBoxOpen_Asset.volume = newVolume * volume;
        }
        
        busVolume = newVolume;
    }

    /// <summary>
    /// Both checks must pass: the group must be this event's and the state must differ from
    /// lastSavedState; a repeated state does nothing.
    /// </summary>
    public void StateUpdated(string group, string state)
    {
        if (stateGroupName == group)
        {
            if (lastSavedState != state)
            {
                // Must start before the fade-in: StartCoroutine runs it up to its first yield now,
                // so it copies the old clip before the clip is swapped.
                StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
                StartCoroutine(CreateNewStateAtSource1AndFadeIn());
                
                lastSavedState = state;
            }
        }
    }
                
    IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
    {
        float fadeTime = E2_2_BreakerBoxOpen_Asset.ReturnFadeInTime();

        AudioSource source2 = gameObject.AddComponent<AudioSource>();
        source2.clip = audioE2_2_BreakerBoxOpen_Asset.clip;
        // Play comes before setting time so the copy picks up at the main source's position.
        source2.Play();
        source2.time = audioE2_2_BreakerBoxOpen_Asset.time;
        source2.volume = audioE2_2_BreakerBoxOpen_Asset.volume;
        source2.pitch = audioE2_2_BreakerBoxOpen_Asset.pitch;

        float startTime = Time.realtimeSinceStartup;
        float startVolume = source2.volume;

        while (source2.volume > 0f)
        {
            // Real time, so a timeScale of 0 does not stall the fade; Lerp's clamp makes the
            // volume reach 0 once fadeTime has passed.
            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
            source2.volume = Mathf.Lerp(startVolume, 0f, t);
            yield return null;
        }

        Destroy(source2);
    }

    IEnumerator CreateNewStateAtSource1AndFadeIn()
    {
        WwiseClipInfo newWci = E2_2_BreakerBoxOpen_Asset.ReturnClip();

        if (newWci.clipName != "NULL")
        {
            // The new clip's volume is stored before the target is computed from it.
            volume = newWci.volume;

        float fadeTime = E2_2_BreakerBoxOpen_Asset.ReturnFadeInTime();
        
        float targetVolume = volume * busVolume;
        audioE2_2_BreakerBoxOpen_Asset.volume = 0.0f;

        audioE2_2_BreakerBoxOpen_Asset.clip = Resources.Load("SFX/" + newWci.clipName) as AudioClip;
        audioE2_2_BreakerBoxOpen_Asset.Play();

        float startTime = Time.realtimeSinceStartup;

        // Timed in real seconds over the same fade time; the assignment after the loop sets the
        // exact target, and a target of 0 skips the loop.
        while (audioE2_2_BreakerBoxOpen_Asset.volume < targetVolume)
        {
            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
            audioE2_2_BreakerBoxOpen_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
            yield return null;
        }

        audioE2_2_BreakerBoxOpen_Asset.volume = targetVolume;
        }
        else
        {
            // No clip for the new state: the main source goes silent and stays so under bus
            // changes.
            audioE2_2_BreakerBoxOpen_Asset.volume = 0f;
            volume = 0f;
        }
    }

}
