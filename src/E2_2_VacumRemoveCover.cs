/*
 * Plays one sound effect through an AudioSource that Awake adds to the GameObject, sets up from
 * E2_2_VacumRemoveCover_Asset and starts right away. The bus sends volume and pitch changes, which
 * are multiplied with the stored clip values before they reach the source. If the asset names a
 * state group, the component listens to AudioWrapper. A new state for its group crossfades the old
 * clip out on a temporary source and the newly returned clip in on the main one. OnDestroy
 * unsubscribes from the bus and from AudioWrapper.
 */
using UnityEngine;
using System.Collections;

public class E2_2_VacumRemoveCover : AudioEvent
{
	//Logic
	public static E2_2_VacumRemoveCover instance;
	public bool init = false;
	
	//Audio Source
    AudioSource audioE2_2_VacumRemoveCover_Asset;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	
	/// <summary>
	/// Clip-level volume and pitch; the source receives these times the bus values, e.g. clip pitch
	/// 1.2 with bus pitch 0.5 gives 0.6.
	/// </summary>
	private float volume = 1f;
    private float busVolume = 1f;
    private float pitch = 1f;
    private float busPitch = 1f;
	
    public void Awake()
    {
        instance = this;

        //Asset Setup
        audioE2_2_VacumRemoveCover_Asset = gameObject.AddComponent<AudioSource>();
        audioE2_2_VacumRemoveCover_Asset.maxDistance = E2_2_VacumRemoveCover_Asset.ReturnAttenuation();
        audioE2_2_VacumRemoveCover_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioE2_2_VacumRemoveCover_Asset.spread = 20f;
        audioE2_2_VacumRemoveCover_Asset.playOnAwake = false;

        //Bus Setup
        AudioBus a_temp = E2_2_VacumRemoveCover_Asset.ReturnBusInstance();
        a_temp.OnVolumeAdjustment += AdjustVolumeFromBus;
        a_temp.OnPitchAdjustment += AdjustPitchFromBus;
		
        stateGroupName = E2_2_VacumRemoveCover_Asset.ReturnStateGroupName();
		// Only a non-empty group name turns on state handling. The field is then replaced by the
		// fixed class name, and that is what StateUpdated matches against. The loop flag set here
		// gives way to the clip's own loop flag once PlayEvent finds a clip.
		if(stateGroupName != string.Empty)
		{
			stateGroupName="E2_2_VacumRemoveCover";
		    audioE2_2_VacumRemoveCover_Asset.loop = true;
		    AudioWrapper.OnStateChange += StateUpdated;	
		}

        //Logic
        init = true;
        PlayEvent();
    }

    public void OnDestroy()
    {
        AudioBus a_temp = E2_2_VacumRemoveCover_Asset.ReturnBusInstance();
        a_temp.OnVolumeAdjustment -= AdjustVolumeFromBus;
        a_temp.OnPitchAdjustment -= AdjustPitchFromBus;
        AudioWrapper.OnStateChange -= StateUpdated;
    }

	public override void PlayEvent()
    {
        if (init)
        {
            WwiseClipInfo clip_temp = E2_2_VacumRemoveCover_Asset.ReturnClip();

            if (clip_temp.clipName != "NULL")
            {
			    // Taking the clip's initial state as the last state means a notification for that
			    // same state does not trigger a crossfade.
			    lastSavedState = clip_temp.initialStateName;
                audioE2_2_VacumRemoveCover_Asset.clip = Resources.Load("SFX/" + clip_temp.clipName) as AudioClip;
                audioE2_2_VacumRemoveCover_Asset.volume = clip_temp.volume * busVolume;
                volume = clip_temp.volume;
                audioE2_2_VacumRemoveCover_Asset.pitch = clip_temp.pitch * busPitch;
                pitch = clip_temp.pitch;
                audioE2_2_VacumRemoveCover_Asset.loop = clip_temp.loop;
                audioE2_2_VacumRemoveCover_Asset.Play();
            }
        }
    }

    public void audioE2_2_VacumRemoveCover_Asset_Stop()
    {
        if (audioE2_2_VacumRemoveCover_Asset != null)
            audioE2_2_VacumRemoveCover_Asset.Stop();
    }

    /// <summary>
    /// Fades the main source out, then stops it. Each frame MoveTowards steps by deltaTime/speed,
    /// so speed is the seconds a fade from volume 1 takes; e.g. volume 0.5 with speed 1 reaches 0
    /// after 0.5 s. MoveTowards reaches exactly 0, which ends the loop.
    /// </summary>
    public IEnumerator _audioE2_2_VacumRemoveCover_Asset_Stop(float speed)
    {
        float startVol = audioE2_2_VacumRemoveCover_Asset.volume;

        while (audioE2_2_VacumRemoveCover_Asset.volume != 0)
        {
            startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1f / speed));
            audioE2_2_VacumRemoveCover_Asset.volume = startVol;
            yield return null;
        }

        audioE2_2_VacumRemoveCover_Asset.Stop();
    }
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
    {
        yield return new WaitForSeconds(delay);
        s.Play();
    }

    public void AdjustPitchFromBus(float newPitch)
    {
        if (audioE2_2_VacumRemoveCover_Asset != null)
        {
            audioE2_2_VacumRemoveCover_Asset.pitch = newPitch * pitch;
        }

        busPitch = newPitch;
    }

    public void AdjustVolumeFromBus(float newVolume)
    {
        if (audioE2_2_VacumRemoveCover_Asset != null)
        {
            audioE2_2_VacumRemoveCover_Asset.volume = newVolume * volume;
        }

        // Kept even without a source, so the next PlayEvent or fade-in multiplies the clip volume
        // by this latest bus value.
        busVolume = newVolume;
    }

    public void StateUpdated(string group, string state)
    {
        // The fade-out coroutine must start first, because it copies the main source's clip and
        // position before its first yield. The fade-in then replaces that clip in the same frame.
        if (stateGroupName == group && lastSavedState != state)
        {
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
        }
    }

    IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
    {
		float fadeTime = E2_2_VacumRemoveCover_Asset.ReturnFadeInTime();
		
		//Create Temp Source2
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		
		//Get Current Source Info
		source2.clip = audioE2_2_VacumRemoveCover_Asset.clip;
		source2.Play();
		source2.time = audioE2_2_VacumRemoveCover_Asset.time;
		source2.volume = audioE2_2_VacumRemoveCover_Asset.volume;
		source2.pitch = audioE2_2_VacumRemoveCover_Asset.pitch;
	
        // Timing uses real time, so the fade is unaffected by Time.timeScale. Lerp clamps t at 1,
        // so the volume hits 0 after fadeTime and the loop stops; e.g. from 0.8 with fadeTime 4
        // the volume is 0.6 after 1 s.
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
        WwiseClipInfo info_temp = E2_2_VacumRemoveCover_Asset.ReturnClip();

        if (info_temp.clipName != "NULL")
        {
            volume = info_temp.volume;
			
			float fadeTime = E2_2_VacumRemoveCover_Asset.ReturnFadeInTime();
			
			float targetVolume = volume * busVolume;
			
			// The volume goes to 0 before the new clip plays, so the fade-in starts from silence
			// rather than from the old level.
			audioE2_2_VacumRemoveCover_Asset.volume = 0f;
            audioE2_2_VacumRemoveCover_Asset.clip = Resources.Load("SFX/" + info_temp.clipName) as AudioClip;
			audioE2_2_VacumRemoveCover_Asset.Play();
			
            float t, startTime = Time.realtimeSinceStartup;

            while (audioE2_2_VacumRemoveCover_Asset.volume < targetVolume)
            {
                t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                audioE2_2_VacumRemoveCover_Asset.volume = Mathf.Lerp(0, targetVolume, t);
                yield return null;
            }
			
            audioE2_2_VacumRemoveCover_Asset.volume = targetVolume;
        }
		else
		{
			// No clip for the new state: the main source is muted, and volume 0 keeps any later
			// bus change at 0 × bus = 0.
			audioE2_2_VacumRemoveCover_Asset.volume = 0f;
			volume = 0f;
		}
    }
}
