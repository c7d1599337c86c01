/*
 * Plays one sound effect through an AudioSource that Awake adds to the GameObject, sets up from
 * E2_2_SlugBloodDripGlass_Asset and starts at once. The source's volume and pitch are the clip's
 * values times the latest bus values, which arrive through AdjustVolumeFromBus and
 * AdjustPitchFromBus. When a state group is set, StateUpdated crossfades on a change of state in
 * that group. A temporary source carries on the old clip and fades out while the main source loads
 * the new clip and fades in.
 */
using UnityEngine;
using System.Collections;

public class E2_2_SlugBloodDripGlass : AudioEvent
{
	//Logic
	public static E2_2_SlugBloodDripGlass instance;
	public bool init = false;
	
	//Audio Source
    AudioSource audioE2_2_SlugBloodDripGlass_Asset;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	
	/// <summary>
	/// Clip-level volume and pitch, kept apart from the bus values so the source can be set to
	/// their product; e.g. clip volume 0.8 with bus volume 0.5 gives 0.4.
	/// </summary>
	private float volume = 1f;
    private float busVolume = 1f;
    private float pitch = 1f;
    private float busPitch = 1f;
	
    public void Awake()
    {
        instance = this;

        //Asset Setup
        audioE2_2_SlugBloodDripGlass_Asset = gameObject.AddComponent<AudioSource>();
        audioE2_2_SlugBloodDripGlass_Asset.maxDistance = E2_2_SlugBloodDripGlass_Asset.ReturnAttenuation();
        audioE2_2_SlugBloodDripGlass_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioE2_2_SlugBloodDripGlass_Asset.spread = 20f;
        audioE2_2_SlugBloodDripGlass_Asset.playOnAwake = false;

        //Bus Setup
        AudioBus a_temp = E2_2_SlugBloodDripGlass_Asset.ReturnBusInstance();
        a_temp.OnVolumeAdjustment += AdjustVolumeFromBus;
        a_temp.OnPitchAdjustment += AdjustPitchFromBus;
		
        stateGroupName = E2_2_SlugBloodDripGlass_Asset.ReturnStateGroupName();
		// Only a non-empty group name subscribes to state changes, and the stored name is then
		// replaced by the fixed class name, which is the value StateUpdated compares against. The
		// loop flag set here is overwritten by the clip's own loop flag in PlayEvent when a clip
		// is found.
		if(stateGroupName != string.Empty)
		{
			stateGroupName="E2_2_SlugBloodDripGlass";
		    audioE2_2_SlugBloodDripGlass_Asset.loop = true;
		    AudioWrapper.OnStateChange += StateUpdated;	
		}

        //Logic
        init = true;
        PlayEvent();
    }

    public void OnDestroy()
    {
        AudioBus a_temp = E2_2_SlugBloodDripGlass_Asset.ReturnBusInstance();
        a_temp.OnVolumeAdjustment -= AdjustVolumeFromBus;
        a_temp.OnPitchAdjustment -= AdjustPitchFromBus;
        AudioWrapper.OnStateChange -= StateUpdated;
    }

	public override void PlayEvent()
    {
        if (init)
        {
            WwiseClipInfo clip_temp = E2_2_SlugBloodDripGlass_Asset.ReturnClip();

            if (clip_temp.clipName != "NULL")
            {
			    // Recording the initial state means a later StateUpdated for that same state does
			    // not start a crossfade.
			    lastSavedState = clip_temp.initialStateName;
                audioE2_2_SlugBloodDripGlass_Asset.clip = Resources.Load("SFX/" + clip_temp.clipName) as AudioClip;
                audioE2_2_SlugBloodDripGlass_Asset.volume = clip_temp.volume * busVolume;
                volume = clip_temp.volume;
                audioE2_2_SlugBloodDripGlass_Asset.pitch = clip_temp.pitch * busPitch;
                pitch = clip_temp.pitch;
                audioE2_2_SlugBloodDripGlass_Asset.loop = clip_temp.loop;
                audioE2_2_SlugBloodDripGlass_Asset.Play();
            }
        }
    }

    public void audioE2_2_SlugBloodDripGlass_Asset_Stop()
    {
        if (audioE2_2_SlugBloodDripGlass_Asset != null)
            audioE2_2_SlugBloodDripGlass_Asset.Stop();
    }

    /// <summary>
    /// Fades the main source to silence, then stops it. MoveTowards moves by deltaTime/speed each
    /// frame, so speed is the seconds a fade from full volume takes; e.g. from 0.6 with speed 2 the
    /// step is 0.5 per second and silence comes after 1.2 s. MoveTowards lands exactly on 0, which
    /// ends the loop, and PlayEvent sets the volume again before the next Play.
    /// </summary>
    public IEnumerator _audioE2_2_SlugBloodDripGlass_Asset_Stop(float speed)
    {
        float startVol = audioE2_2_SlugBloodDripGlass_Asset.volume;

        while (audioE2_2_SlugBloodDripGlass_Asset.volume != 0)
        {
            startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1f / speed));
            audioE2_2_SlugBloodDripGlass_Asset.volume = startVol;
            yield return null;
        }

        audioE2_2_SlugBloodDripGlass_Asset.Stop();
    }
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
    {
        yield return new WaitForSeconds(delay);
        s.Play();
    }

    public void AdjustPitchFromBus(float newPitch)
    {
        if (audioE2_2_SlugBloodDripGlass_Asset != null)
        {
            audioE2_2_SlugBloodDripGlass_Asset.pitch = newPitch * pitch;
        }

        busPitch = newPitch;
    }

    public void AdjustVolumeFromBus(float newVolume)
    {
        if (audioE2_2_SlugBloodDripGlass_Asset != null)
        {
            audioE2_2_SlugBloodDripGlass_Asset.volume = newVolume * volume;
        }

        busVolume = newVolume;
    }

    public void StateUpdated(string group, string state)
    {
        // The first coroutine runs up to its first yield inside StartCoroutine, so source2 has
        // copied the old clip, time, volume and pitch before the second coroutine swaps the clip
        // on the main source; in the other order source2 would copy the new clip at volume 0.
        if (stateGroupName == group && lastSavedState != state)
        {
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
        }
    }

    IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
    {
		float fadeTime = E2_2_SlugBloodDripGlass_Asset.ReturnFadeInTime();
		
		//Create Temp Source2
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		
		//Get Current Source Info
		source2.clip = audioE2_2_SlugBloodDripGlass_Asset.clip;
		source2.Play();
		// time is set after Play so the copy resumes at the main source's playback position
		// instead of at the start.
		source2.time = audioE2_2_SlugBloodDripGlass_Asset.time;
		source2.volume = audioE2_2_SlugBloodDripGlass_Asset.volume;
		source2.pitch = audioE2_2_SlugBloodDripGlass_Asset.pitch;
	
        // realtimeSinceStartup keeps the fade speed the same when Time.timeScale changes. Lerp
        // clamps t at 1, so volume reaches 0 after fadeTime and the loop ends; e.g. a start of 0.4
        // with fadeTime 2 gives 0.2 after 1 s. A start volume of 0 skips the loop.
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
        WwiseClipInfo info_temp = E2_2_SlugBloodDripGlass_Asset.ReturnClip();

        if (info_temp.clipName != "NULL")
        {
            volume = info_temp.volume;
			
			float fadeTime = E2_2_SlugBloodDripGlass_Asset.ReturnFadeInTime();
			
			float targetVolume = volume * busVolume;
			
			// Starting from 0 before Play keeps the new clip from sounding at the old volume on
			// its first frame.
			audioE2_2_SlugBloodDripGlass_Asset.volume = 0f;
            audioE2_2_SlugBloodDripGlass_Asset.clip = Resources.Load("SFX/" + info_temp.clipName) as AudioClip;
			audioE2_2_SlugBloodDripGlass_Asset.Play();
			
            float t, startTime = Time.realtimeSinceStartup;

            while (audioE2_2_SlugBloodDripGlass_Asset.volume < targetVolume)
            {
                t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                audioE2_2_SlugBloodDripGlass_Asset.volume = Mathf.Lerp(0, targetVolume, t);
                yield return null;
            }
			
            audioE2_2_SlugBloodDripGlass_Asset.volume = targetVolume;
        }
		else
		{
			// With no clip the main source is silenced, and storing volume 0 keeps later bus
			// adjustments at 0 × bus = 0.
			audioE2_2_SlugBloodDripGlass_Asset.volume = 0f;
			volume = 0f;
		}
    }
}
