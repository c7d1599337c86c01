/*
 * Plays one sound effect through an AudioSource that Awake adds to the GameObject, sets up from
 * E2_2_VacumPlaceCover_Asset and plays straight away. Volume and pitch on the source are products
 * of clip values and bus values, kept in four fields so a change on either side can be reapplied.
 * When a state group is set, AudioWrapper state changes for that group start a crossfade. In it, a
 * temporary second source fades out the clip that was playing while the main source fades in the
 * clip the asset now returns.
 */
using UnityEngine;
using System.Collections;

public class E2_2_VacumPlaceCover : AudioEvent
{
	//Logic
	public static E2_2_VacumPlaceCover instance;
	public bool init = false;
	
	//Audio Source
    AudioSource audioE2_2_VacumPlaceCover_Asset;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	
	private float volume = 1f;
    private float busVolume = 1f;
    private float pitch = 1f;
    private float busPitch = 1f;
	
    public void Awake()
    {
        instance = this;

        //Asset Setup
        audioE2_2_VacumPlaceCover_Asset = gameObject.AddComponent<AudioSource>();
        // The maximum distance comes from the asset; with a Custom rolloff, Unity attenuates along
        // the source's custom curve up to that distance.
        audioE2_2_VacumPlaceCover_Asset.maxDistance = E2_2_VacumPlaceCover_Asset.ReturnAttenuation();
        audioE2_2_VacumPlaceCover_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioE2_2_VacumPlaceCover_Asset.spread = 20f;
        audioE2_2_VacumPlaceCover_Asset.playOnAwake = false;

        //Bus Setup
        AudioBus a_temp = E2_2_VacumPlaceCover_Asset.ReturnBusInstance();
        a_temp.OnVolumeAdjustment += AdjustVolumeFromBus;
        a_temp.OnPitchAdjustment += AdjustPitchFromBus;
		
        stateGroupName = E2_2_VacumPlaceCover_Asset.ReturnStateGroupName();
		if(stateGroupName != string.Empty)
		{
			stateGroupName="E2_2_VacumPlaceCover";
		    audioE2_2_VacumPlaceCover_Asset.loop = true;
		    AudioWrapper.OnStateChange += StateUpdated;	
		}

        //Logic
        init = true;
        // init has to be true before this call, or PlayEvent returns without playing anything.
        PlayEvent();
    }

    public void OnDestroy()
    {
        AudioBus a_temp = E2_2_VacumPlaceCover_Asset.ReturnBusInstance();
        a_temp.OnVolumeAdjustment -= AdjustVolumeFromBus;
        a_temp.OnPitchAdjustment -= AdjustPitchFromBus;
        AudioWrapper.OnStateChange -= StateUpdated;
    }

	public override void PlayEvent()
    {
        if (init)
        {
            WwiseClipInfo clip_temp = E2_2_VacumPlaceCover_Asset.ReturnClip();

            // A clipName of "NULL" means there is nothing to play; PlayEvent then leaves the
            // source as it is and starts nothing.
            if (clip_temp.clipName != "NULL")
            {
			    lastSavedState = clip_temp.initialStateName;
                audioE2_2_VacumPlaceCover_Asset.clip = Resources.Load("SFX/" + clip_temp.clipName) as AudioClip;
                audioE2_2_VacumPlaceCover_Asset.volume = clip_temp.volume * busVolume;
                volume = clip_temp.volume;
                audioE2_2_VacumPlaceCover_Asset.pitch = clip_temp.pitch * busPitch;
                pitch = clip_temp.pitch;
                audioE2_2_VacumPlaceCover_Asset.loop = clip_temp.loop;
                audioE2_2_VacumPlaceCover_Asset.Play();
            }
        }
    }

    public void audioE2_2_VacumPlaceCover_Asset_Stop()
    {
        if (audioE2_2_VacumPlaceCover_Asset != null)
            audioE2_2_VacumPlaceCover_Asset.Stop();
    }

    public IEnumerator _audioE2_2_VacumPlaceCover_Asset_Stop(float speed)
    {
        float startVol = audioE2_2_VacumPlaceCover_Asset.volume;

        while (audioE2_2_VacumPlaceCover_Asset.volume != 0)
        {
            startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1f / speed));
            audioE2_2_VacumPlaceCover_Asset.volume = startVol;
            yield return null;
        }

        audioE2_2_VacumPlaceCover_Asset.Stop();
    }
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
    {
        // WaitForSeconds counts scaled time, so lowering Time.timeScale lengthens the wait before
        // s plays, and a timeScale of 0 holds it.
        yield return new WaitForSeconds(delay);
        s.Play();
    }

    public void AdjustPitchFromBus(float newPitch)
    {
        if (audioE2_2_VacumPlaceCover_Asset != null)
        {
            audioE2_2_VacumPlaceCover_Asset.pitch = newPitch * pitch;
        }

        busPitch = newPitch;
    }

    public void AdjustVolumeFromBus(float newVolume)
    {
        if (audioE2_2_VacumPlaceCover_Asset != null)
        {
            audioE2_2_VacumPlaceCover_Asset.volume = newVolume * volume;
        }

        busVolume = newVolume;
    }

    public void StateUpdated(string group, string state)
    {
        if (stateGroupName == group && lastSavedState != state)
        {
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			// Saving the new state makes repeated notifications for the same state do nothing, so
			// a second identical call does not start another crossfade.
			lastSavedState = state;
        }
    }

    IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
    {
		float fadeTime = E2_2_VacumPlaceCover_Asset.ReturnFadeInTime();
		
		//Create Temp Source2
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		
		//Get Current Source Info
		source2.clip = audioE2_2_VacumPlaceCover_Asset.clip;
		source2.Play();
		// Setting time after Play lets the copy continue from the main source's current playback
		// position instead of restarting the clip.
		source2.time = audioE2_2_VacumPlaceCover_Asset.time;
		source2.volume = audioE2_2_VacumPlaceCover_Asset.volume;
		source2.pitch = audioE2_2_VacumPlaceCover_Asset.pitch;
	
        // Real time keeps the fade length fixed under any timeScale. Lerp clamps t to 1, so after
        // fadeTime the volume is 0 and the loop exits; e.g. a start of 0.6 with fadeTime 3 is 0.4
        // after 1 s. A start volume of 0 means no loop at all.
        float t, startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
        while (source2.volume > 0)
        {
            t = (Time.realtimeSinceStartup - startTime) / fadeTime;
            source2.volume = Mathf.Lerp(startVolume, 0, t);
            yield return null;
        }

        Destroy(source2);
    }

    IEnumerator CreateNewStateAtSource1AndFadeIn()
    {
        // The clip is fetched again at the moment of the change, so the clip ReturnClip gives back
        // then is the one that fades in.
        WwiseClipInfo info_temp = E2_2_VacumPlaceCover_Asset.ReturnClip();

        if (info_temp.clipName != "NULL")
        {
            volume = info_temp.volume;
			
			float fadeTime = E2_2_VacumPlaceCover_Asset.ReturnFadeInTime();
			
			float targetVolume = volume * busVolume;
			
			audioE2_2_VacumPlaceCover_Asset.volume = 0f;
            audioE2_2_VacumPlaceCover_Asset.clip = Resources.Load("SFX/" + info_temp.clipName) as AudioClip;
			audioE2_2_VacumPlaceCover_Asset.Play();
			
            float t, startTime = Time.realtimeSinceStartup;

            // If the target works out to 0, for instance when bus volume is 0, the loop is skipped
            // and the line after it sets 0.
            while (audioE2_2_VacumPlaceCover_Asset.volume < targetVolume)
            {
                t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                audioE2_2_VacumPlaceCover_Asset.volume = Mathf.Lerp(0, targetVolume, t);
                yield return null;
            }
			
            audioE2_2_VacumPlaceCover_Asset.volume = targetVolume;
        }
		else
		{
			// With no clip to fade in, the source goes silent, and storing volume 0 keeps later
			// bus adjustments at 0 as well.
			audioE2_2_VacumPlaceCover_Asset.volume = 0f;
			volume = 0f;
		}
    }
}
