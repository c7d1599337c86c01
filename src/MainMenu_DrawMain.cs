/*
 * Drives one AudioSource from a clip description supplied by MainMenu_DrawMain_Asset, and keeps
 * its loudness and pitch tied to an AudioBus. Awake creates and configures the source, hooks the
 * bus events and, if a state group is set, the AudioWrapper state event; it then marks the
 * component ready and starts playback. Bus callbacks rescale the stored clip volume and pitch, and
 * they record the bus value that PlayEvent and the fade-in later read. A matching state change
 * cross-fades the old clip out on a temporary source while the new one fades in on the main
 * source.
 */
using UnityEngine;
using System.Collections;

public class MainMenu_DrawMain : AudioEvent
{
	public static MainMenu_DrawMain instance;
	/// <summary>
	/// PlayEvent does nothing until Awake sets this after the source is built.
	/// </summary>
	public bool init = false;
	
	AudioSource audioMainMenu_DrawMain_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	/// <summary>
	/// Clip base values plus the latest bus values; the source is given their product, e.g. volume
	/// 1 × bus 0.7 = 0.7.
	/// </summary>
	float volume = 1;
	float busVolume = 1;
	float pitch = 1;
	float busPitch = 1;
	
	#region Event
	public void Awake()
	{	
		// The static ends up pointing at whichever instance ran Awake last.
		instance = this;
		audioMainMenu_DrawMain_Asset = gameObject.AddComponent<AudioSource>();
		audioMainMenu_DrawMain_Asset.maxDistance = MainMenu_DrawMain_Asset.ReturnAttenuation();
		audioMainMenu_DrawMain_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioMainMenu_DrawMain_Asset.spread = 20;
		audioMainMenu_DrawMain_Asset.playOnAwake = false;
		AudioBus busInstance = MainMenu_DrawMain_Asset.ReturnBusInstance();
		busInstance.OnVolumeAdjustment += AdjustVolumeFromBus;
		busInstance.OnPitchAdjustment += AdjustPitchFromBus;
		
		// An empty name leaves state handling off; any other name is swapped for this fixed group,
		// the one StateUpdated matches.
		stateGroupName = MainMenu_DrawMain_Asset.ReturnStateGroupName();
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "MainMenu_DrawMain";
			// PlayEvent later overwrites this with the clip's own loop flag.
			audioMainMenu_DrawMain_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		init = true;
		
		// init must already be true here or PlayEvent returns without playing.
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus busInstance = MainMenu_DrawMain_Asset.ReturnBusInstance();
		busInstance.OnVolumeAdjustment -= AdjustVolumeFromBus;
		busInstance.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
			
	public override void PlayEvent()
	{
		if(init)
		{
			WwiseClipInfo Clip = MainMenu_DrawMain_Asset.ReturnClip();
			// The string "NULL" means no clip, so nothing is loaded or played and lastSavedState
			// is left alone.
			if(Clip.clipName != "NULL")
			{
				// Seeds the state so that a notification for the starting state causes no
				// crossfade.
				lastSavedState = Clip.initialStateName;
				audioMainMenu_DrawMain_Asset.clip = (Resources.Load("SFX/" + Clip.clipName)) as AudioClip;
				audioMainMenu_DrawMain_Asset.volume = Clip.volume * busVolume;
				volume = Clip.volume;
				audioMainMenu_DrawMain_Asset.pitch = Clip.pitch * busPitch;
				pitch = Clip.pitch;
				audioMainMenu_DrawMain_Asset.loop = Clip.loop;
				audioMainMenu_DrawMain_Asset.Play();
			}			
		}
	}
	public void audioMainMenu_DrawMain_Asset_Stop()
	{		
		if(audioMainMenu_DrawMain_Asset != null)
		{
			audioMainMenu_DrawMain_Asset.Stop();
		}
	}
	/// <summary>
	/// Lowers the volume by deltaTime/speed each frame; e.g. speed 4 from volume 0.5 takes 2
	/// seconds. MoveTowards hits 0 exactly, which exits the loop before Stop.
	/// </summary>
	public IEnumerator _audioMainMenu_DrawMain_Asset_Stop(float speed)
	{
		float startVol = audioMainMenu_DrawMain_Asset.volume;		
		while(audioMainMenu_DrawMain_Asset.volume != 0)
		{
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
			audioMainMenu_DrawMain_Asset.volume = startVol;
			yield return null;
		}		
		audioMainMenu_DrawMain_Asset.Stop();
	}
	

	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		// The wait is in scaled time and is affected by timeScale.
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	#endregion
	
	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioMainMenu_DrawMain_Asset != null)
		{
			// The source gets bus times clip pitch, e.g. 2 × 0.9 = 1.8.
			audioMainMenu_DrawMain_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioMainMenu_DrawMain_Asset != null)
		{
			audioMainMenu_DrawMain_Asset.volume = newVolume * volume;
		}
		// Kept even when the source is null so that the next PlayEvent uses it.
		busVolume = newVolume;	
	}
	
	public void StateUpdated(string group, string state)
    {
        // Both coroutines start in the same frame, and each runs to its first yield at once, so
        // source2 copies the old clip before the main source is given the new one.
        if(stateGroupName == group && lastSavedState != state)
        {
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			// Saved last, so the same state arriving again is ignored.
			lastSavedState = state;
        }
    }
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
    {		
        // Fade-out and fade-in share this one duration.
        float fadeTime = MainMenu_DrawMain_Asset.ReturnFadeInTime();
		
        //Create 2nd Audio Source for original clip & fade out
        AudioSource source2 = gameObject.AddComponent<AudioSource>() as AudioSource;
        source2.clip = (AudioClip)audioMainMenu_DrawMain_Asset.clip;
        source2.Play();
        // The copy continues from the main source's current time with its volume and pitch; it
        // does not inherit loop, spread or rolloff.
        source2.time = audioMainMenu_DrawMain_Asset.time;
        source2.volume = audioMainMenu_DrawMain_Asset.volume;
        source2.pitch = audioMainMenu_DrawMain_Asset.pitch;

        float startTime = Time.realtimeSinceStartup;
        float startVolume = source2.volume;
		
        while (source2.volume > 0)
        {
            // t grows with real time and is unaffected by timeScale; a fadeTime of 1 from 0.4
            // gives 0.2 at half a second and 0 at one second, which ends the loop.
            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
            source2.volume = Mathf.Lerp(startVolume, 0, t);
            yield return null;
        }

        // Only the temporary source is removed; the main source keeps playing.
        Destroy(source2);
    }
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
    {       
        WwiseClipInfo info = MainMenu_DrawMain_Asset.ReturnClip();
        if(info.clipName != "NULL")
		{			
			volume = info.volume;
       		float fadeTime = MainMenu_DrawMain_Asset.ReturnFadeInTime();
			
			// Captured once; bus changes during the fade are overwritten frame by frame until the
			// loop exits.
			float targetVolume = volume * busVolume;
			
	        //Change the clip and fade in source1
	        audioMainMenu_DrawMain_Asset.volume = 0;
	        audioMainMenu_DrawMain_Asset.clip = (Resources.Load("SFX/" + info.clipName)) as AudioClip;
	        audioMainMenu_DrawMain_Asset.Play();
			
	        float startTime = Time.realtimeSinceStartup;			
	        while (audioMainMenu_DrawMain_Asset.volume < targetVolume)
	        {
	            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
	            audioMainMenu_DrawMain_Asset.volume = Mathf.Lerp(0, targetVolume, t);
	            yield return null;
	        }
	        // A target of 0 skips the loop and leaves the source silent.
	        audioMainMenu_DrawMain_Asset.volume = targetVolume;
		}
		else
		{
			// Without a clip the main source stays muted, and the zeroed base volume keeps it at 0
			// after bus changes.
			audioMainMenu_DrawMain_Asset.volume = 0;
			volume = 0;
		}
    }
}
