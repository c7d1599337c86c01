/*
 * Plays one event sound on an AudioSource added in Awake, with settings from E2_2_BabyDeath_Asset
 * scaled by its audio bus, and crossfades to a newly returned clip when its state group changes.
 * Each PlayEvent also sends audioE2_2_BabyCries_Asset_Stop to its own GameObject, so a cries
 * source on that object is cut off whenever this event plays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class E2_2_BabyDeath : AudioEvent
{
    public static E2_2_BabyDeath instance;
	public bool init = false;
    private AudioSource audioE2_2_BabyDeath_Asset;
    public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;
    float volume = 1.0f;
    float busVolume = 1.0f;
    float pitch = 1.0f;
    float busPitch = 1.0f;

    public void Awake()
    {
        instance = this;

        // Created first, because the bus hooks and PlayEvent that follow all act on it.
        audioE2_2_BabyDeath_Asset = gameObject.AddComponent<AudioSource>();

        audioE2_2_BabyDeath_Asset.maxDistance = E2_2_BabyDeath_Asset.ReturnAttenuation();
        audioE2_2_BabyDeath_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioE2_2_BabyDeath_Asset.spread = 20f;
        audioE2_2_BabyDeath_Asset.playOnAwake = false;

        AudioBus ab = E2_2_BabyDeath_Asset.ReturnBusInstance();
        ab.OnVolumeAdjustment += AdjustVolumeFromBus;
        ab.OnPitchAdjustment += AdjustPitchFromBus;

        stateGroupName = E2_2_BabyDeath_Asset.ReturnStateGroupName();
        if (stateGroupName != string.Empty)
        {
            stateGroupName = "E2_2_BabyDeath";

            // When a clip is found, PlayEvent replaces this default with the clip info's loop
            // flag.
            audioE2_2_BabyDeath_Asset.loop = true;
            
            AudioWrapper.OnStateChange += StateUpdated;
        }
        
        // Must come before PlayEvent, which returns early while it is false.
        init = true;

        PlayEvent();
    }

    public void OnDestroy()
    {
        AudioBus ab = E2_2_BabyDeath_Asset.ReturnBusInstance();
        ab.OnVolumeAdjustment -= AdjustVolumeFromBus;
        ab.OnPitchAdjustment -= AdjustPitchFromBus;
        AudioWrapper.OnStateChange -= StateUpdated;
    }

    public override void PlayEvent()
    {
        if (init)
        {
            WwiseClipInfo wci = E2_2_BabyDeath_Asset.ReturnClip();

            if (wci.clipName != "NULL")
            {
                lastSavedState = wci.initialStateName;

                audioE2_2_BabyDeath_Asset.clip = Resources.Load("SFX/" + wci.clipName) as AudioClip;

                audioE2_2_BabyDeath_Asset.volume = wci.volume * busVolume;
                // Stored after being applied so bus callbacks can rescale it: a later bus volume
                // of 0.5 on clip volume 0.8 gives 0.4.
                volume = wci.volume;

                audioE2_2_BabyDeath_Asset.pitch = wci.pitch * busPitch;
                pitch = wci.pitch;

                audioE2_2_BabyDeath_Asset.loop = wci.loop;

                audioE2_2_BabyDeath_Asset.Play();
            }

            // Runs even for a "NULL" clip, being outside that check. SendMessage reaches each
            // component on this GameObject that has the method; DontRequireReceiver avoids an
            // error when none has it.
            gameObject.SendMessage("audioE2_2_BabyCries_Asset_Stop", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Immediate stop; the null check skips it once the source has been destroyed.
    /// </summary>
    public void audioE2_2_BabyDeath_Asset_Stop()
    {
        if (audioE2_2_BabyDeath_Asset != null)
        {
          audioE2_2_BabyDeath_Asset.Stop();
        }
    }

    /// <summary>
    /// Gradual stop: speed is the seconds a fade from full volume to 0 takes, e.g. speed 0.5
    /// removes 2 units of volume per second. Must be run with StartCoroutine.
    /// </summary>
    public IEnumerator _audioE2_2_BabyDeath_Asset_Stop(float speed)
    {
        float startVol = audioE2_2_BabyDeath_Asset.volume;

        while (audioE2_2_BabyDeath_Asset.volume != 0)
        {
            startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));

            audioE2_2_BabyDeath_Asset.volume = startVol;

            yield return null;
        }
        
        audioE2_2_BabyDeath_Asset.Stop();

    }

    /// <summary>
    /// Waits delay seconds of scaled game time, then plays the given source.
    /// </summary>
    public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
    {
        yield return new WaitForSeconds(delay);
        s.Play();
    }

    /// <summary>
    /// Source pitch becomes bus pitch × clip pitch; the bus value is kept for the next PlayEvent.
    /// </summary>
    public void AdjustPitchFromBus(float newPitch)
    {
        if (audioE2_2_BabyDeath_Asset != null)
        {
            audioE2_2_BabyDeath_Asset.pitch = newPitch * pitch;
        }

        busPitch = newPitch;
    }
    
    public void AdjustVolumeFromBus(float newVolume)
    {
        if (audioE2_2_BabyDeath_Asset != null)
        {
            audioE2_2_BabyDeath_Asset.volume = newVolume * volume;
        }
        
        busVolume = newVolume;
    }

    public void StateUpdated(string group, string state)
    {
        // Only this event's group, and only a state different from the last one, starts a
        // crossfade; repeated states are ignored.
        if (stateGroupName == group)
        {
            if (lastSavedState != state)
            {
                // Fade-out starts first so it copies the current clip and position before the
                // fade-in coroutine swaps the clip.
                StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
                StartCoroutine(CreateNewStateAtSource1AndFadeIn());
                
                lastSavedState = state;
            }
        }
    }
                
    IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
    {
        float fadeTime = E2_2_BabyDeath_Asset.ReturnFadeInTime();

        // Temporary second source; it lives only until its fade reaches 0.
        AudioSource source2 = gameObject.AddComponent<AudioSource>();
        source2.clip = audioE2_2_BabyDeath_Asset.clip;
        source2.Play();
        source2.time = audioE2_2_BabyDeath_Asset.time;
        source2.volume = audioE2_2_BabyDeath_Asset.volume;
        source2.pitch = audioE2_2_BabyDeath_Asset.pitch;

        float startTime = Time.realtimeSinceStartup;
        float startVolume = source2.volume;

        while (source2.volume > 0f)
        {
            // t is elapsed real seconds over the fade time, clamped by Lerp; at half the fade time
            // the volume is half the start value.
            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
            source2.volume = Mathf.Lerp(startVolume, 0f, t);
            yield return null;
        }

        Destroy(source2);
    }

    IEnumerator CreateNewStateAtSource1AndFadeIn()
    {
        WwiseClipInfo newWci = E2_2_BabyDeath_Asset.ReturnClip();

        if (newWci.clipName != "NULL")
        {
            volume = newWci.volume;

        float fadeTime = E2_2_BabyDeath_Asset.ReturnFadeInTime();
        
        float targetVolume = volume * busVolume;
        audioE2_2_BabyDeath_Asset.volume = 0.0f;

        audioE2_2_BabyDeath_Asset.clip = Resources.Load("SFX/" + newWci.clipName) as AudioClip;
        audioE2_2_BabyDeath_Asset.Play();

        float startTime = Time.realtimeSinceStartup;

        // Rises from 0 to clip volume × bus volume over the fade time, timed in real seconds.
        while (audioE2_2_BabyDeath_Asset.volume < targetVolume)
        {
            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
            audioE2_2_BabyDeath_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
            yield return null;
        }

        audioE2_2_BabyDeath_Asset.volume = targetVolume;
        }
        else
        {
            // With no clip for the new state the main source stays silent, and zero clip volume
            // keeps bus changes from raising it.
            audioE2_2_BabyDeath_Asset.volume = 0f;
            volume = 0f;
        }
    }

}
