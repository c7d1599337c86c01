/*
 * Plays one sound effect through an AudioSource that Awake adds to the GameObject, sets up from
 * E2_2_UseFlowers_Asset and starts immediately. Clip volume and pitch are stored apart from the
 * bus values, and the source gets their product whenever either side changes. When the asset gives
 * a state group, a matching state change triggers two coroutines. One fades a copy of the current
 * sound out on a temporary source, and the other fades the freshly fetched clip in on the main
 * source. OnDestroy removes the bus and state handlers that Awake added.
 */
using UnityEngine;
using System.Collections;

public class E2_2_UseFlowers : AudioEvent
{
	//Logic
	public static E2_2_UseFlowers instance;
	/// <summary>
	/// Set at the end of Awake; until then PlayEvent does nothing.
	/// </summary>
	public bool init = false;
	
	//Audio Source
    AudioSource audioE2_2_UseFlowers_Asset;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	
	private float volume = 1f;
    private float busVolume = 1f;
    private float pitch = 1f;
    private float busPitch = 1f;
	
    public void Awake()
    {
        // Each Awake overwrites the static reference, so with several instances it points at the
        // last one awakened.
        instance = this;

        //Asset Setup
        audioE2_2_UseFlowers_Asset = gameObject.AddComponent<AudioSource>();
        audioE2_2_UseFlowers_Asset.maxDistance = E2_2_UseFlowers_Asset.ReturnAttenuation();
        audioE2_2_UseFlowers_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioE2_2_UseFlowers_Asset.spread = 20f;
        audioE2_2_UseFlowers_Asset.playOnAwake = false;

        //Bus Setup
        AudioBus a_temp = E2_2_UseFlowers_Asset.ReturnBusInstance();
        a_temp.OnVolumeAdjustment += AdjustVolumeFromBus;
        a_temp.OnPitchAdjustment += AdjustPitchFromBus;
		
        stateGroupName = E2_2_UseFlowers_Asset.ReturnStateGroupName();
		if(stateGroupName != string.Empty)
		{
			stateGroupName="E2_2_UseFlowers";
		    audioE2_2_UseFlowers_Asset.loop = true;
		    AudioWrapper.OnStateChange += StateUpdated;	
		}

        //Logic
        init = true;
        PlayEvent();
    }

    public void OnDestroy()
    {
        AudioBus a_temp = E2_2_UseFlowers_Asset.ReturnBusInstance();
        a_temp.OnVolumeAdjustment -= AdjustVolumeFromBus;
        a_temp.OnPitchAdjustment -= AdjustPitchFromBus;
        // Removing a handler that was never added has no effect, so this also runs cleanly when no
        // state group was subscribed.
        AudioWrapper.OnStateChange -= StateUpdated;
    }

	public override void PlayEvent()
    {
        if (init)
        {
            WwiseClipInfo clip_temp = E2_2_UseFlowers_Asset.ReturnClip();

            if (clip_temp.clipName != "NULL")
            {
			    lastSavedState = clip_temp.initialStateName;
                // Resources.Load looks for SFX/<clipName> inside a Resources folder; a missing
                // asset, or one that is not an AudioClip, gives null through the as cast.
                audioE2_2_UseFlowers_Asset.clip = Resources.Load("SFX/" + clip_temp.clipName) as AudioClip;
                audioE2_2_UseFlowers_Asset.volume = clip_temp.volume * busVolume;
                volume = clip_temp.volume;
                audioE2_2_UseFlowers_Asset.pitch = clip_temp.pitch * busPitch;
                pitch = clip_temp.pitch;
                audioE2_2_UseFlowers_Asset.loop = clip_temp.loop;
                audioE2_2_UseFlowers_Asset.Play();
            }
        }
    }

    public void audioE2_2_UseFlowers_Asset_Stop()
    {
        if (audioE2_2_UseFlowers_Asset != null)
            audioE2_2_UseFlowers_Asset.Stop();
    }

    public IEnumerator _audioE2_2_UseFlowers_Asset_Stop(float speed)
    {
        float startVol = audioE2_2_UseFlowers_Asset.volume;

        while (audioE2_2_UseFlowers_Asset.volume != 0)
        {
            startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1f / speed));
            audioE2_2_UseFlowers_Asset.volume = startVol;
            yield return null;
        }

        audioE2_2_UseFlowers_Asset.Stop();
    }
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
    {
        yield return new WaitForSeconds(delay);
        s.Play();
    }

    public void AdjustPitchFromBus(float newPitch)
    {
        if (audioE2_2_UseFlowers_Asset != null)
        {
            audioE2_2_UseFlowers_Asset.pitch = newPitch * pitch;
        }

        // Stored even when there is no source, so PlayEvent applies the latest bus pitch the next
        // time it sets the pitch.
        busPitch = newPitch;
    }

    public void AdjustVolumeFromBus(float newVolume)
    {
        if (audioE2_2_UseFlowers_Asset != null)
        {
            audioE2_2_UseFlowers_Asset.volume = newVolume * volume;
        }

        busVolume = newVolume;
    }

    public void StateUpdated(string group, string state)
    {
        if (stateGroupName == group && lastSavedState != state)
        {
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
        }
    }

    IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
    {
		// The fade-out reuses the asset's fade-in time, so both halves of the crossfade last
		// equally long.
		float fadeTime = E2_2_UseFlowers_Asset.ReturnFadeInTime();
		
		//Create Temp Source2
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		
		//Get Current Source Info
		source2.clip = audioE2_2_UseFlowers_Asset.clip;
		source2.Play();
		source2.time = audioE2_2_UseFlowers_Asset.time;
		source2.volume = audioE2_2_UseFlowers_Asset.volume;
		source2.pitch = audioE2_2_UseFlowers_Asset.pitch;
	
        float t, startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
        while (source2.volume > 0)
        {
            t = (Time.realtimeSinceStartup - startTime) / fadeTime;
            source2.volume = Mathf.Lerp(startVolume, 0, t);
            yield return null;
        }

        // Destroy here removes only the temporary AudioSource component, once its volume has
        // reached 0; the GameObject and main source stay.
        Destroy(source2);
    }

    IEnumerator CreateNewStateAtSource1AndFadeIn()
    {
        WwiseClipInfo info_temp = E2_2_UseFlowers_Asset.ReturnClip();

        if (info_temp.clipName != "NULL")
        {
            volume = info_temp.volume;
			
			float fadeTime = E2_2_UseFlowers_Asset.ReturnFadeInTime();
			
			// Bus volume is read once, when the fade starts; e.g. clip 0.8 and bus 0.5 give a
			// target of 0.4, reached after fadeTime seconds of real time.
			float targetVolume = volume * busVolume;
			
			audioE2_2_UseFlowers_Asset.volume = 0f;
            audioE2_2_UseFlowers_Asset.clip = Resources.Load("SFX/" + info_temp.clipName) as AudioClip;
			audioE2_2_UseFlowers_Asset.Play();
			
            float t, startTime = Time.realtimeSinceStartup;

            while (audioE2_2_UseFlowers_Asset.volume < targetVolume)
            {
                t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                audioE2_2_UseFlowers_Asset.volume = Mathf.Lerp(0, targetVolume, t);
                yield return null;
            }
			
            // Sets the exact target after the loop. Pitch and loop are not touched in this method,
            // so the new clip keeps the main source's previous settings.
            audioE2_2_UseFlowers_Asset.volume = targetVolume;
        }
		else
		{
			audioE2_2_UseFlowers_Asset.volume = 0f;
			volume = 0f;
		}
    }
}
