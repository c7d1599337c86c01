/*
 * Plays one sound effect on an AudioSource added to this GameObject in Awake, loading the clip
 * from Resources under "SFX/" by the name UI_OSFBootSequence2_Asset returns. The clip's volume and
 * pitch are kept separate from the bus factors and multiplied with them, letting bus events
 * rescale the source at any time. If the asset gives a state group, AudioWrapper state changes
 * cause a crossfade: a temporary source copies the playing sound and fades it out, while the main
 * source restarts on the fetched clip and fades in.
 */
using System.Collections;
using UnityEngine;

public class UI_OSFBootSequence2 : AudioEvent
{
	public static UI_OSFBootSequence2 instance;

	public bool init;
	private AudioSource audioUI_OSFBootSequence2_Asset;
	
	public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;
	
	/// <summary>
	/// These hold clip values without the bus factor, and the source always receives their product
	/// with the bus fields; for example, clip volume 0.8 with bus 0.5 gives 0.4.
	/// </summary>
	float volume = 1.0f;
    float busVolume= 1.0f;
    float pitch = 1.0f;
    float busPitch = 1.0f;

	public void Awake()
	{
		instance = this;

		audioUI_OSFBootSequence2_Asset = gameObject.AddComponent<AudioSource>();
		audioUI_OSFBootSequence2_Asset.maxDistance = UI_OSFBootSequence2_Asset.ReturnAttenuation();
		audioUI_OSFBootSequence2_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioUI_OSFBootSequence2_Asset.spread = 20;
		audioUI_OSFBootSequence2_Asset.playOnAwake = false;

        AudioBus assetBus = UI_OSFBootSequence2_Asset.ReturnBusInstance();
        assetBus.OnVolumeAdjustment += AdjustVolumeFromBus;
        assetBus.OnPitchAdjustment += AdjustPitchFromBus;
		
		stateGroupName = UI_OSFBootSequence2_Asset.ReturnStateGroupName();
        // A non-empty group turns crossfades on, and the group is then set to the class name, so
        // only that group string passes StateUpdated.
        if (stateGroupName != string.Empty)
        {
            stateGroupName = "UI_OSFBootSequence2";
			audioUI_OSFBootSequence2_Asset.loop = true;
            AudioWrapper.OnStateChange += StateUpdated;
		}
		
		init = true;
		
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus assetBus = UI_OSFBootSequence2_Asset.ReturnBusInstance();
		assetBus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		assetBus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	//Implemented from AudioEvent.cs
	public override void PlayEvent()
	{
        if (init)
        {
            WwiseClipInfo myClipinfo = UI_OSFBootSequence2_Asset.ReturnClip();
            if (myClipinfo.clipName != "NULL")
            {
                lastSavedState = myClipinfo.initialStateName;
                audioUI_OSFBootSequence2_Asset.clip = Resources.Load("SFX/" + myClipinfo.clipName) as AudioClip;
                audioUI_OSFBootSequence2_Asset.volume = myClipinfo.volume * busVolume;
                volume = myClipinfo.volume;
                audioUI_OSFBootSequence2_Asset.pitch = myClipinfo.pitch * busPitch;
                pitch = myClipinfo.pitch;
                audioUI_OSFBootSequence2_Asset.loop = myClipinfo.loop;
                audioUI_OSFBootSequence2_Asset.Play();
            }
        }
	}

	public void audioUI_OSFBootSequence2_Asset_Stop()
	{
		if(audioUI_OSFBootSequence2_Asset != null) {
			audioUI_OSFBootSequence2_Asset.Stop();
		}
	}
	
	/// <summary>
	/// This must be started with StartCoroutine. Volume falls by deltaTime/speed per frame, so
	/// speed is the number of seconds a fade from 1 takes; from 0.5 with speed 2 it takes about 1
	/// s. MoveTowards hits exactly 0, ending the loop before Stop.
	/// </summary>
	public IEnumerator _audioUI_OSFBootSequence2_Asset_Stop(float speed)
	{
		float startVol = audioUI_OSFBootSequence2_Asset.volume;
		
	   	while (audioUI_OSFBootSequence2_Asset.volume != 0)
		{
			startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1f / speed));
			audioUI_OSFBootSequence2_Asset.volume = startVol;
	    	yield return null;
	   	}
	   	
	   	audioUI_OSFBootSequence2_Asset.Stop();
	}
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
	    yield return new WaitForSeconds(delay);
	    s.Play();
	}
	
	// Here we have bus overrides
    public void AdjustPitchFromBus(float newPitch)
    {
        if (audioUI_OSFBootSequence2_Asset != null)
        {
            audioUI_OSFBootSequence2_Asset.pitch = newPitch * pitch;
        }
        busPitch = newPitch;
    }

    public void AdjustVolumeFromBus(float newVolume)
    {
        if (audioUI_OSFBootSequence2_Asset != null)
        {
               audioUI_OSFBootSequence2_Asset.volume = newVolume * volume;
        }
        busVolume = newVolume;
    }
	
    /// <summary>
    /// The fade-out coroutine starts first because it runs up to its first yield at once. It copies
    /// the clip, position, volume and pitch before the fade-in swaps the clip and zeroes the
    /// volume. Repeating lastSavedState does nothing.
    /// </summary>
    public void StateUpdated(string group, string state)
    {
        if (stateGroupName == group && lastSavedState != state)
        {
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());
            lastSavedState = state;
        }
    }

    /// <summary>
    /// Fades the copy linearly to 0 over the asset's fade time, using unscaled real time; from 0.6
    /// over 2 s it is 0.3 after 1 s. Lerp clamps t at 1, so the loop ends at 0 and the temporary
    /// source is destroyed.
    /// </summary>
    IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
    {
        float fadeTime = UI_OSFBootSequence2_Asset.ReturnFadeInTime();


        // Fade out AudioSource2 using the differential of Time.realtimeSinceStartup
        AudioSource source2 = gameObject.AddComponent<AudioSource>();
        source2.clip = audioUI_OSFBootSequence2_Asset.clip;
        source2.Play();
        source2.time = audioUI_OSFBootSequence2_Asset.time;
        source2.volume = audioUI_OSFBootSequence2_Asset.volume;
        source2.pitch = audioUI_OSFBootSequence2_Asset.pitch;
        float startTime = Time.realtimeSinceStartup;
        float startVolume = source2.volume;
        while (source2.volume > 0)
        {
            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
            source2.volume = Mathf.Lerp(startVolume, 0, t);
            yield return null; 
        }
        Destroy(source2);
    }

    /// <summary>
    /// Restarts the main source on freshly fetched clip info, rising from silence to clip volume
    /// times bus volume; 0.8 × 0.5 = 0.4 over 2 s gives 0.2 after 1 s. The final assignment sets
    /// the exact target, and a target of 0 skips the loop.
    /// </summary>
    IEnumerator CreateNewStateAtSource1AndFadeIn()
    {
        WwiseClipInfo myClipinfo = UI_OSFBootSequence2_Asset.ReturnClip();
        if (myClipinfo.clipName != "NULL")
        {
            volume = myClipinfo.volume;
            float fadeTime = UI_OSFBootSequence2_Asset.ReturnFadeInTime();


            // Fade in AudioSource1 using the differential of Time.realtimeSinceStartup
            float targetVolume = volume * busVolume;
            audioUI_OSFBootSequence2_Asset.volume = 0;
            audioUI_OSFBootSequence2_Asset.clip = Resources.Load("SFX/" + myClipinfo.clipName) as AudioClip;
            audioUI_OSFBootSequence2_Asset.Play();
            float startTime = Time.realtimeSinceStartup;
            while (audioUI_OSFBootSequence2_Asset.volume < targetVolume)
            {
                    float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                    audioUI_OSFBootSequence2_Asset.volume = Mathf.Lerp(0, targetVolume, t);
                    yield return null; 
            }
            audioUI_OSFBootSequence2_Asset.volume = targetVolume;
        }
        else
        {
            // With no clip, the source is silenced and the base volume is zeroed, so later bus
            // adjustments stay at 0.
            audioUI_OSFBootSequence2_Asset.volume = 0;
            volume = 0;
        }
    }
}
