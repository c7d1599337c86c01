/*
 * Plays a clip on an AudioSource that the component creates itself and keeps it scaled by an
 * AudioBus's volume and pitch. When AudioWrapper reports a state change for its group, it
 * crossfades to a newly loaded clip. Awake configures the source, subscribes to the bus and state
 * events, sets init and then calls PlayEvent, which loads the clip from Resources and records its
 * base volume and pitch. The bus handlers multiply those stored bases by the bus value, and they
 * also store the bus value so that PlayEvent and the fade-in can reuse it later. OnDestroy removes
 * the same subscriptions.
 */
using UnityEngine;
using System.Collections;

public class MainMenu_DrawLoadGame : AudioEvent
{
	public static MainMenu_DrawLoadGame instance;
	/// <summary>
	/// Gates PlayEvent; it only turns true at the end of Awake, after the source exists.
	/// </summary>
	public bool init = false;
	
	AudioSource audioMainMenu_DrawLoadGame_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	/// <summary>
	/// volume and pitch hold the clip's base values and the bus fields hold the last bus value; the
	/// source gets base times bus, e.g. 0.8 × 0.5 = 0.4.
	/// </summary>
	float volume = 1;
	float busVolume = 1;
	float pitch = 1;
	float busPitch = 1;
	
	#region Event
	public void Awake()
	{	
		// Each Awake overwrites the static, so with several instances it refers to the last one
		// awakened.
		instance = this;
		audioMainMenu_DrawLoadGame_Asset = gameObject.AddComponent<AudioSource>();
		audioMainMenu_DrawLoadGame_Asset.maxDistance = MainMenu_DrawLoadGame_Asset.ReturnAttenuation();
		audioMainMenu_DrawLoadGame_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioMainMenu_DrawLoadGame_Asset.spread = 20;
		audioMainMenu_DrawLoadGame_Asset.playOnAwake = false;
		AudioBus busInstance = MainMenu_DrawLoadGame_Asset.ReturnBusInstance();
		busInstance.OnVolumeAdjustment += AdjustVolumeFromBus;
		busInstance.OnPitchAdjustment += AdjustPitchFromBus;
		
		// A non-empty group name from the asset is replaced by this fixed name, and StateUpdated
		// compares incoming groups against it.
		stateGroupName = MainMenu_DrawLoadGame_Asset.ReturnStateGroupName();
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "MainMenu_DrawLoadGame";
			// When PlayEvent finds a clip, Clip.loop replaces this loop setting.
			audioMainMenu_DrawLoadGame_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		init = true;
		
		// Runs after init is set; an earlier call would return without playing.
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus busInstance = MainMenu_DrawLoadGame_Asset.ReturnBusInstance();
		busInstance.OnVolumeAdjustment -= AdjustVolumeFromBus;
		busInstance.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
			
	public override void PlayEvent()
	{
		if(init)
		{
			WwiseClipInfo Clip = MainMenu_DrawLoadGame_Asset.ReturnClip();
			// "NULL" marks an absent clip; the source then gets no clip and lastSavedState keeps
			// its old value.
			if(Clip.clipName != "NULL")
			{
				// Recording the clip's initial state lets StateUpdated ignore a notification for
				// the state already playing.
				lastSavedState = Clip.initialStateName;
				audioMainMenu_DrawLoadGame_Asset.clip = (Resources.Load("SFX/" + Clip.clipName)) as AudioClip;
				audioMainMenu_DrawLoadGame_Asset.volume = Clip.volume * busVolume;
				volume = Clip.volume;
				audioMainMenu_DrawLoadGame_Asset.pitch = Clip.pitch * busPitch;
				pitch = Clip.pitch;
				audioMainMenu_DrawLoadGame_Asset.loop = Clip.loop;
				audioMainMenu_DrawLoadGame_Asset.Play();
			}			
		}
	}
	public void audioMainMenu_DrawLoadGame_Asset_Stop()
	{		
		if(audioMainMenu_DrawLoadGame_Asset != null)
		{
			audioMainMenu_DrawLoadGame_Asset.Stop();
		}
	}
	/// <summary>
	/// Steps the volume toward zero by 1/speed per second, then stops; with speed 2, a volume of 1
	/// takes 2 seconds and a volume of 0.5 takes 1. MoveTowards lands exactly on 0, which ends the
	/// loop.
	/// </summary>
	public IEnumerator _audioMainMenu_DrawLoadGame_Asset_Stop(float speed)
	{
		float startVol = audioMainMenu_DrawLoadGame_Asset.volume;		
		while(audioMainMenu_DrawLoadGame_Asset.volume != 0)
		{
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
			audioMainMenu_DrawLoadGame_Asset.volume = startVol;
			yield return null;
		}		
		audioMainMenu_DrawLoadGame_Asset.Stop();
	}
	

	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		// WaitForSeconds counts scaled time, so a timeScale of 0 holds the play back.
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	#endregion
	
	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioMainMenu_DrawLoadGame_Asset != null)
		{
			// Example: a clip pitch of 1.2 and a bus pitch of 0.5 give 0.6.
			audioMainMenu_DrawLoadGame_Asset.pitch = newPitch * pitch;
		}
		// Stored even without a source so that the next PlayEvent applies it.
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioMainMenu_DrawLoadGame_Asset != null)
		{
			audioMainMenu_DrawLoadGame_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;	
	}
	
	public void StateUpdated(string group, string state)
    {
        // StartCoroutine runs each coroutine up to its first yield immediately, so the old clip is
        // copied onto the second source before the fade-in swaps the main source's clip.
        if(stateGroupName == group && lastSavedState != state)
        {
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			// Updating after the fades start makes a repeated notification for the same state a
			// no-op.
			lastSavedState = state;
        }
    }
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
    {		
        // The fade-in time also sets the length of the fade-out.
        float fadeTime = MainMenu_DrawLoadGame_Asset.ReturnFadeInTime();
		
        //Create 2nd Audio Source for original clip & fade out
        AudioSource source2 = gameObject.AddComponent<AudioSource>() as AudioSource;
        source2.clip = (AudioClip)audioMainMenu_DrawLoadGame_Asset.clip;
        source2.Play();
        // Carries over the main source's playback position, volume and pitch; rolloff, spread and
        // looping stay at the new source's defaults.
        source2.time = audioMainMenu_DrawLoadGame_Asset.time;
        source2.volume = audioMainMenu_DrawLoadGame_Asset.volume;
        source2.pitch = audioMainMenu_DrawLoadGame_Asset.pitch;

        float startTime = Time.realtimeSinceStartup;
        float startVolume = source2.volume;
		
        while (source2.volume > 0)
        {
            // Uses unscaled real time; with fadeTime 2 and a start of 0.6 it gives 0.3 after 1
            // second and 0 at 2 seconds, which ends the loop. A start volume of 0 skips the loop.
            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
            source2.volume = Mathf.Lerp(startVolume, 0, t);
            yield return null;
        }

        Destroy(source2);
    }
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
    {       
        // The clip info is read again; volume is refreshed here but pitch keeps the value from
        // PlayEvent.
        WwiseClipInfo info = MainMenu_DrawLoadGame_Asset.ReturnClip();
        if(info.clipName != "NULL")
		{			
			volume = info.volume;
       		float fadeTime = MainMenu_DrawLoadGame_Asset.ReturnFadeInTime();
			
			// Bus volume is read once, and the lerp overwrites any bus change on every frame until
			// the fade ends.
			float targetVolume = volume * busVolume;
			
	        //Change the clip and fade in source1
	        audioMainMenu_DrawLoadGame_Asset.volume = 0;
	        audioMainMenu_DrawLoadGame_Asset.clip = (Resources.Load("SFX/" + info.clipName)) as AudioClip;
	        audioMainMenu_DrawLoadGame_Asset.Play();
			
	        float startTime = Time.realtimeSinceStartup;			
	        while (audioMainMenu_DrawLoadGame_Asset.volume < targetVolume)
	        {
	            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
	            audioMainMenu_DrawLoadGame_Asset.volume = Mathf.Lerp(0, targetVolume, t);
	            yield return null;
	        }
	        audioMainMenu_DrawLoadGame_Asset.volume = targetVolume;
		}
		else
		{
			// With no clip, the main source keeps its old clip but muted, and the zeroed base
			// keeps later bus changes at 0.
			audioMainMenu_DrawLoadGame_Asset.volume = 0;
			volume = 0;
		}
    }
}
