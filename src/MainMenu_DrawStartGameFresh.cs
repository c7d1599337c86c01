/*
 * Owns a single AudioSource whose clip, volume, pitch and looping come from
 * MainMenu_DrawStartGameFresh_Asset, with volume and pitch also multiplied by an AudioBus. Awake
 * must run first: it builds the source, subscribes to the bus, optionally joins AudioWrapper state
 * changes, sets init and calls PlayEvent. The bus handlers and PlayEvent share four fields, the
 * clip's base volume and pitch and the latest bus volume and pitch, so each can recompute the
 * source's output from the other's last value. On a state change for this group, the current clip
 * is handed to a temporary source that fades out while the main source fades in a freshly loaded
 * clip. OnDestroy unhooks every subscription Awake made.
 */
using UnityEngine;
using System.Collections;

public class MainMenu_DrawStartGameFresh : AudioEvent
{
	public static MainMenu_DrawStartGameFresh instance;
	/// <summary>
	/// False until Awake finishes configuring the source; PlayEvent checks it.
	/// </summary>
	public bool init = false;
	
	AudioSource audioMainMenu_DrawStartGameFresh_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	/// <summary>
	/// Output equals base times bus; e.g. a clip volume of 0.6 under a bus of 0.5 plays at 0.3.
	/// </summary>
	float volume = 1;
	float busVolume = 1;
	float pitch = 1;
	float busPitch = 1;
	
	#region Event
	public void Awake()
	{	
		// Only one instance is reachable through this static; a later Awake replaces it.
		instance = this;
		audioMainMenu_DrawStartGameFresh_Asset = gameObject.AddComponent<AudioSource>();
		audioMainMenu_DrawStartGameFresh_Asset.maxDistance = MainMenu_DrawStartGameFresh_Asset.ReturnAttenuation();
		audioMainMenu_DrawStartGameFresh_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioMainMenu_DrawStartGameFresh_Asset.spread = 20;
		audioMainMenu_DrawStartGameFresh_Asset.playOnAwake = false;
		AudioBus busInstance = MainMenu_DrawStartGameFresh_Asset.ReturnBusInstance();
		busInstance.OnVolumeAdjustment += AdjustVolumeFromBus;
		busInstance.OnPitchAdjustment += AdjustPitchFromBus;
		
		// Only a non-empty group name enables crossfades, and it is then replaced by this fixed
		// name for matching in StateUpdated.
		stateGroupName = MainMenu_DrawStartGameFresh_Asset.ReturnStateGroupName();
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "MainMenu_DrawStartGameFresh";
			// This loop setting lasts only until PlayEvent applies Clip.loop.
			audioMainMenu_DrawStartGameFresh_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		init = true;
		
		// Ordering matters: init is set first so this call actually plays.
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus busInstance = MainMenu_DrawStartGameFresh_Asset.ReturnBusInstance();
		busInstance.OnVolumeAdjustment -= AdjustVolumeFromBus;
		busInstance.OnPitchAdjustment -= AdjustPitchFromBus;
		// Removing a handler that was never added, such as the state handler when no group was
		// set, is a no-op for C# events.
		AudioWrapper.OnStateChange -= StateUpdated;
	}
			
	public override void PlayEvent()
	{
		if(init)
		{
			WwiseClipInfo Clip = MainMenu_DrawStartGameFresh_Asset.ReturnClip();
			// A clip name of "NULL" skips loading and playback entirely.
			if(Clip.clipName != "NULL")
			{
				// Marks the starting state so that StateUpdated will not crossfade to it again.
				lastSavedState = Clip.initialStateName;
				audioMainMenu_DrawStartGameFresh_Asset.clip = (Resources.Load("SFX/" + Clip.clipName)) as AudioClip;
				audioMainMenu_DrawStartGameFresh_Asset.volume = Clip.volume * busVolume;
				volume = Clip.volume;
				audioMainMenu_DrawStartGameFresh_Asset.pitch = Clip.pitch * busPitch;
				pitch = Clip.pitch;
				audioMainMenu_DrawStartGameFresh_Asset.loop = Clip.loop;
				audioMainMenu_DrawStartGameFresh_Asset.Play();
			}			
		}
	}
	public void audioMainMenu_DrawStartGameFresh_Asset_Stop()
	{		
		if(audioMainMenu_DrawStartGameFresh_Asset != null)
		{
			audioMainMenu_DrawStartGameFresh_Asset.Stop();
		}
	}
	/// <summary>
	/// Each frame the volume drops by deltaTime/speed, so the fade from 1 lasts speed seconds; e.g.
	/// speed 3 from 0.6 lasts 1.8 seconds. The loop exits once MoveTowards reaches exactly 0, and
	/// then the source stops.
	/// </summary>
	public IEnumerator _audioMainMenu_DrawStartGameFresh_Asset_Stop(float speed)
	{
		float startVol = audioMainMenu_DrawStartGameFresh_Asset.volume;		
		while(audioMainMenu_DrawStartGameFresh_Asset.volume != 0)
		{
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
			audioMainMenu_DrawStartGameFresh_Asset.volume = startVol;
			yield return null;
		}		
		audioMainMenu_DrawStartGameFresh_Asset.Stop();
	}
	

	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		// Plays the given source after a delay measured in scaled time.
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	#endregion
	
	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioMainMenu_DrawStartGameFresh_Asset != null)
		{
			// Bus pitch multiplies the clip pitch, e.g. 1.5 × 1 = 1.5.
			audioMainMenu_DrawStartGameFresh_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioMainMenu_DrawStartGameFresh_Asset != null)
		{
			// Bus volume multiplies the stored clip volume; a stored volume of 0 keeps the source
			// silent.
			audioMainMenu_DrawStartGameFresh_Asset.volume = newVolume * volume;
		}
		// Saved for the next PlayEvent or fade-in even when there is no source.
		busVolume = newVolume;	
	}
	
	public void StateUpdated(string group, string state)
    {
        // Two conditions apply: the group must equal the fixed name set in Awake, and the state
        // must differ from the one last recorded.
        if(stateGroupName == group && lastSavedState != state)
        {
            // The fade-out copy must start first, because StartCoroutine runs it at once up to its
            // first yield, before the fade-in reassigns the main source's clip.
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
        }
    }
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
    {		
        // The fade-out borrows the fade-in duration.
        float fadeTime = MainMenu_DrawStartGameFresh_Asset.ReturnFadeInTime();
		
        //Create 2nd Audio Source for original clip & fade out
        AudioSource source2 = gameObject.AddComponent<AudioSource>() as AudioSource;
        source2.clip = (AudioClip)audioMainMenu_DrawStartGameFresh_Asset.clip;
        source2.Play();
        // Matches playhead, volume and pitch; other settings on the new source stay at defaults,
        // so it neither loops nor uses the custom rolloff.
        source2.time = audioMainMenu_DrawStartGameFresh_Asset.time;
        source2.volume = audioMainMenu_DrawStartGameFresh_Asset.volume;
        source2.pitch = audioMainMenu_DrawStartGameFresh_Asset.pitch;

        float startTime = Time.realtimeSinceStartup;
        float startVolume = source2.volume;
		
        while (source2.volume > 0)
        {
            // Driven by real time, so the fade continues when timeScale is 0; a fadeTime of 4 from
            // a volume of 0.8 is at 0.4 after 2 seconds and ends at 4.
            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
            source2.volume = Mathf.Lerp(startVolume, 0, t);
            yield return null;
        }

        // The temporary component is destroyed once silent; a start volume of 0 reaches this at
        // once.
        Destroy(source2);
    }
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
    {       
        WwiseClipInfo info = MainMenu_DrawStartGameFresh_Asset.ReturnClip();
        if(info.clipName != "NULL")
		{			
			// Pitch is not refreshed from this info, so the pitch from PlayEvent carries on.
			volume = info.volume;
       		float fadeTime = MainMenu_DrawStartGameFresh_Asset.ReturnFadeInTime();
			
			// Uses the bus volume as of the start of the fade; AdjustVolumeFromBus calls in the
			// meantime are overwritten until the loop ends.
			float targetVolume = volume * busVolume;
			
	        //Change the clip and fade in source1
	        audioMainMenu_DrawStartGameFresh_Asset.volume = 0;
	        audioMainMenu_DrawStartGameFresh_Asset.clip = (Resources.Load("SFX/" + info.clipName)) as AudioClip;
	        audioMainMenu_DrawStartGameFresh_Asset.Play();
			
	        float startTime = Time.realtimeSinceStartup;			
	        while (audioMainMenu_DrawStartGameFresh_Asset.volume < targetVolume)
	        {
	            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
	            audioMainMenu_DrawStartGameFresh_Asset.volume = Mathf.Lerp(0, targetVolume, t);
	            yield return null;
	        }
	        // Ensures the exact target; with a target of 0 the loop never runs.
	        audioMainMenu_DrawStartGameFresh_Asset.volume = targetVolume;
		}
		else
		{
			// No new clip: the main source is muted rather than stopped, and the zero base keeps
			// bus changes from raising it.
			audioMainMenu_DrawStartGameFresh_Asset.volume = 0;
			volume = 0;
		}
    }
}
