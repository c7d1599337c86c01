/*
 * Plays two clips at once, a start clip and an ambient loop, on two AudioSources created in Awake,
 * each described by its own asset. The bus and the state group both come only from the start
 * asset, so one bus drives both sources, while state crossfades touch only the start source.
 * Volume has separate bases per source, but pitch shares one base field, which holds the ambient
 * clip's pitch whenever that clip is present. Awake builds both sources, subscribes, sets init and
 * calls PlayEvent. OnDestroy reverses the subscriptions.
 */
using UnityEngine;
using System.Collections;

public class MainMenu_EndGameLoadCredits : AudioEvent
{
	public static MainMenu_EndGameLoadCredits instance;
	/// <summary>
	/// PlayEvent stays inert until Awake has created both sources and set this.
	/// </summary>
	public bool init = false;
	
	AudioSource audioMainMenu_Start_Asset;
	AudioSource audioMainMenu_AmbientLoop_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	/// <summary>
	/// volume is the start clip's base and ambientLoopVolume is the ambient clip's base; both are
	/// multiplied by the same busVolume.
	/// </summary>
	float volume = 1;
	float ambientLoopVolume = 1;
	float busVolume = 1;
	/// <summary>
	/// A single pitch base is shared by both sources.
	/// </summary>
	float pitch = 1;
	float busPitch = 1;
	
	#region Event
	public void Awake()
	{	
		// A later Awake replaces whatever instance the static held.
		instance = this;
		audioMainMenu_Start_Asset = gameObject.AddComponent<AudioSource>();
		audioMainMenu_Start_Asset.maxDistance = MainMenu_Start_Asset.ReturnAttenuation();
		audioMainMenu_Start_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioMainMenu_Start_Asset.spread = 20;
		audioMainMenu_Start_Asset.playOnAwake = false;
		// Configured the same way as the start source, but with attenuation from the ambient
		// asset.
		audioMainMenu_AmbientLoop_Asset = gameObject.AddComponent<AudioSource>();
		audioMainMenu_AmbientLoop_Asset.maxDistance = MainMenu_AmbientLoop_Asset.ReturnAttenuation();
		audioMainMenu_AmbientLoop_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioMainMenu_AmbientLoop_Asset.spread = 20;
		audioMainMenu_AmbientLoop_Asset.playOnAwake = false;
		// Only the start asset's bus is subscribed; both sources follow it.
		AudioBus busInstance = MainMenu_Start_Asset.ReturnBusInstance();
		busInstance.OnVolumeAdjustment += AdjustVolumeFromBus;
		busInstance.OnPitchAdjustment += AdjustPitchFromBus;
		
		// A non-empty name from the start asset enables crossfades under this fixed group name.
		stateGroupName = MainMenu_Start_Asset.ReturnStateGroupName();
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "MainMenu_EndGameLoadCredits";
			// Applies only to the start source and is replaced by Clip.loop in PlayEvent.
			audioMainMenu_Start_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		init = true;
		
		// init must be true first, or PlayEvent would skip both clips.
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus busInstance = MainMenu_Start_Asset.ReturnBusInstance();
		busInstance.OnVolumeAdjustment -= AdjustVolumeFromBus;
		busInstance.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
			
	public override void PlayEvent()
	{
		if(init)
		{
			WwiseClipInfo Clip = MainMenu_Start_Asset.ReturnClip();
			// The start and ambient clips are checked separately; either can be "NULL" and skipped
			// while the other still plays.
			if(Clip.clipName != "NULL")
			{
				// Seeds the state for StateUpdated, unless the ambient block below replaces it.
				lastSavedState = Clip.initialStateName;
				audioMainMenu_Start_Asset.clip = (Resources.Load("SFX/" + Clip.clipName)) as AudioClip;
				audioMainMenu_Start_Asset.volume = Clip.volume * busVolume;
				volume = Clip.volume;
				audioMainMenu_Start_Asset.pitch = Clip.pitch * busPitch;
				pitch = Clip.pitch;
				audioMainMenu_Start_Asset.loop = Clip.loop;
				audioMainMenu_Start_Asset.Play();
			}
			// The ambient clip runs after the start clip and overwrites lastSavedState and pitch
			// whenever its own clip is present.
			WwiseClipInfo Clip1 = MainMenu_AmbientLoop_Asset.ReturnClip();
			if(Clip1.clipName != "NULL")
			{
				lastSavedState = Clip1.initialStateName;
				audioMainMenu_AmbientLoop_Asset.clip = (Resources.Load("SFX/" + Clip1.clipName)) as AudioClip;
				audioMainMenu_AmbientLoop_Asset.volume = Clip1.volume * busVolume;
				ambientLoopVolume = Clip1.volume;
				audioMainMenu_AmbientLoop_Asset.pitch = Clip1.pitch * busPitch;
				pitch = Clip1.pitch;
				audioMainMenu_AmbientLoop_Asset.loop = Clip1.loop;
				audioMainMenu_AmbientLoop_Asset.Play();
			}			
		}
	}
	public void audioMainMenu_Start_Asset_Stop()
	{		
		if(audioMainMenu_Start_Asset != null)
		{
			audioMainMenu_Start_Asset.Stop();
		}
	}
	/// <summary>
	/// Fades at 1/speed volume per second, e.g. speed 2 from 0.5 takes 1 second, then stops;
	/// MoveTowards reaches exactly 0, so the loop terminates.
	/// </summary>
	public IEnumerator _audioMainMenu_Start_Asset_Stop(float speed)
	{
		float startVol = audioMainMenu_Start_Asset.volume;		
		while(audioMainMenu_Start_Asset.volume != 0)
		{
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
			audioMainMenu_Start_Asset.volume = startVol;
			yield return null;
		}		
		audioMainMenu_Start_Asset.Stop();
	}
	public void audioMainMenu_AmbientLoop_Asset_Stop()
	{		
		if(audioMainMenu_AmbientLoop_Asset != null)
		{
			audioMainMenu_AmbientLoop_Asset.Stop();
		}
	}
	/// <summary>
	/// Same fade for the ambient source; the two fades are independent and can run at once.
	/// </summary>
	public IEnumerator _audioMainMenu_AmbientLoop_Asset_Stop(float speed)
	{
		float startVol = audioMainMenu_AmbientLoop_Asset.volume;		
		while(audioMainMenu_AmbientLoop_Asset.volume != 0)
		{
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
			audioMainMenu_AmbientLoop_Asset.volume = startVol;
			yield return null;
		}		
		audioMainMenu_AmbientLoop_Asset.Stop();
	}
	

	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		// Scaled-time wait, so it pauses while timeScale is 0.
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	#endregion
	
	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioMainMenu_Start_Asset != null)
		{
			// Both sources get the same result from the shared pitch base; e.g. an ambient pitch
			// of 0.9 and a bus of 2 set both to 1.8.
			audioMainMenu_Start_Asset.pitch = newPitch * pitch;
		}
		if(audioMainMenu_AmbientLoop_Asset != null)
		{
			audioMainMenu_AmbientLoop_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioMainMenu_Start_Asset != null)
		{
			audioMainMenu_Start_Asset.volume = newVolume * volume;
		}
		if(audioMainMenu_AmbientLoop_Asset != null)
		{
			// Each source keeps its own base, e.g. bus 0.5 with volume 1 and ambientLoopVolume 0.4
			// gives 0.5 and 0.2.
			audioMainMenu_AmbientLoop_Asset.volume = newVolume * ambientLoopVolume;
		}
		// Stored so that PlayEvent and the fade-in use it even when neither source exists.
		busVolume = newVolume;	
	}
	
	public void StateUpdated(string group, string state)
    {
        // Only the start source takes part in the crossfade; the ambient loop keeps playing
        // untouched.
        if(stateGroupName == group && lastSavedState != state)
        {
            // Started first because it copies the start source's clip before its first yield,
            // ahead of the fade-in loading a new clip.
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			// Recorded after the coroutines start, so a duplicate notification does nothing.
			lastSavedState = state;
        }
    }
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
    {		
        // The fade-out length comes from the start asset's fade-in time.
        float fadeTime = MainMenu_Start_Asset.ReturnFadeInTime();
		
        //Create 2nd Audio Source for original clip & fade out
        AudioSource source2 = gameObject.AddComponent<AudioSource>() as AudioSource;
        source2.clip = (AudioClip)audioMainMenu_Start_Asset.clip;
        source2.Play();
        // The copy resumes at the start source's position with its volume and pitch; loop, spread
        // and rolloff stay at defaults.
        source2.time = audioMainMenu_Start_Asset.time;
        source2.volume = audioMainMenu_Start_Asset.volume;
        source2.pitch = audioMainMenu_Start_Asset.pitch;

        float startTime = Time.realtimeSinceStartup;
        float startVolume = source2.volume;
		
        while (source2.volume > 0)
        {
            // Real time drives t; with fadeTime 2 and a start of 1, the volume is 0.5 after 1
            // second and 0 after 2.
            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
            source2.volume = Mathf.Lerp(startVolume, 0, t);
            yield return null;
        }

        // Only the temporary copy is destroyed.
        Destroy(source2);
    }
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
    {       
        WwiseClipInfo info = MainMenu_Start_Asset.ReturnClip();
        if(info.clipName != "NULL")
		{			
			// Updates the start clip's base only; ambientLoopVolume and the shared pitch are
			// unchanged.
			volume = info.volume;
       		float fadeTime = MainMenu_Start_Asset.ReturnFadeInTime();
			
			// The bus volume is read once, and the lerp overwrites any bus change each frame until
			// the fade finishes.
			float targetVolume = volume * busVolume;
			
	        //Change the clip and fade in source1
	        audioMainMenu_Start_Asset.volume = 0;
	        audioMainMenu_Start_Asset.clip = (Resources.Load("SFX/" + info.clipName)) as AudioClip;
	        audioMainMenu_Start_Asset.Play();
			
	        float startTime = Time.realtimeSinceStartup;			
	        while (audioMainMenu_Start_Asset.volume < targetVolume)
	        {
	            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
	            audioMainMenu_Start_Asset.volume = Mathf.Lerp(0, targetVolume, t);
	            yield return null;
	        }
	        // Lands on the exact target; a target of 0 skips the loop.
	        audioMainMenu_Start_Asset.volume = targetVolume;
		}
		else
		{
			// With no clip the start source is muted and its base zeroed, while the ambient loop
			// carries on.
			audioMainMenu_Start_Asset.volume = 0;
			volume = 0;
		}
    }
}
