/*
 * Plays one sound through an AudioSource added at Awake to the same GameObject, configured from
 * Generic_WeaponHitCement_Asset. Awake sets distance, rolloff and spread, and hooks the asset's
 * bus volume and pitch events. If the asset reports a state group, it also hooks AudioWrapper
 * state changes, and it then starts playback through PlayEvent. Clip volume and pitch are stored
 * separately from the bus values, and the source always receives their product once a change or
 * fade settles. On a matching state change, a temporary copy of the source fades out and is
 * destroyed, while the main source switches clip and fades in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Generic_WeaponHitRock : AudioEvent
{

	/// <summary>
	/// Each Awake reassigns this, so only the most recently woken instance is reachable through it.
	/// </summary>
	public static Generic_WeaponHitRock instance;
	public 	bool 				init;
	
	private UnityEngine.AudioSource audioGeneric_WeaponHitCement_Asset;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	
	/// <summary>
	/// Clip volume; the source plays at this times busVolume, so clip 1.0 on a bus at 0.25 plays at
	/// 0.25.
	/// </summary>
	private float volume = 1f;
	private float busVolume = 1f;
	
	private float pitch = 1f;
	private float busPitch = 1f;
	
	public void Awake()
	{
		instance = this;
		
		audioGeneric_WeaponHitCement_Asset = gameObject.AddComponent<AudioSource>();
		
				audioGeneric_WeaponHitCement_Asset.maxDistance = Generic_WeaponHitCement_Asset.ReturnAttenuation();
				audioGeneric_WeaponHitCement_Asset.rolloffMode = AudioRolloffMode.Linear;
				audioGeneric_WeaponHitCement_Asset.spread = 20f;
				audioGeneric_WeaponHitCement_Asset.playOnAwake = false;
				
				AudioBus audioGeneric_WeaponHitCement_AssetAudioBus = Generic_WeaponHitCement_Asset.ReturnBusInstance();
				
				// Removal in OnDestroy works with new delegate objects, because delegates for the
				// same method and target are equal.
				audioGeneric_WeaponHitCement_AssetAudioBus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
				audioGeneric_WeaponHitCement_AssetAudioBus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
				
				stateGroupName = Generic_WeaponHitCement_Asset.ReturnStateGroupName();
				
				// An empty group leaves the event unsubscribed from state changes. Otherwise, the
				// group name becomes the class name, which incoming group names must match.
				if(stateGroupName != string.Empty)
				{
					stateGroupName = "Generic_WeaponHitRock";
					
				audioGeneric_WeaponHitCement_Asset.loop = true;
				AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);
				}
				
				// PlayEvent checks this flag, so it has to be set before the call below.
				init = true;
				
		PlayEvent();
	}

	public void OnDestroy()
	{
		// Detaches from the bus and AudioWrapper so neither invokes handlers on a destroyed
		// component.
		AudioBus audioGeneric_WeaponHitCement_AssetAudioBus = Generic_WeaponHitCement_Asset.ReturnBusInstance();
		audioGeneric_WeaponHitCement_AssetAudioBus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		audioGeneric_WeaponHitCement_AssetAudioBus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
	}
	
	
	
	
	public override void PlayEvent()
	{
		if(init == true)
		{
			WwiseClipInfo clip = Generic_WeaponHitCement_Asset.ReturnClip();
		
        	// A clip named "NULL" means nothing is loaded or played here.
        	if(clip.clipName != "NULL")
            {
            	// Starting state; StateUpdated reacts only to states different from this one.
            	lastSavedState = clip.initialStateName;
				
				audioGeneric_WeaponHitCement_Asset.clip = Resources.Load("SFX/" + clip.clipName) as AudioClip;
				audioGeneric_WeaponHitCement_Asset.volume = clip.volume * busVolume;
				volume = clip.volume;
				
				audioGeneric_WeaponHitCement_Asset.pitch = clip.pitch * busPitch;
				pitch = clip.pitch;
				
				// This replaces the loop = true set in Awake with the clip's own setting.
				audioGeneric_WeaponHitCement_Asset.loop = clip.loop;
				
				audioGeneric_WeaponHitCement_Asset.Play();
			}
		}
	}
	
	
	
	
	public void audioGeneric_WeaponHitCement_Asset_Stop()
	{
		if(audioGeneric_WeaponHitCement_Asset != null)
		{
		    audioGeneric_WeaponHitCement_Asset.Stop();
		}
	}
	
	/// <summary>
	/// Lowers volume by deltaTime/speed each frame, then stops the source; for example, speed 4
	/// fades 1.0 to 0 in 4 seconds of scaled time. MoveTowards reaches exactly 0, so the != test
	/// ends.
	/// </summary>
	public IEnumerator _audioGeneric_WeaponHitCement_Asset_Stop(float speed)
	{
    		float startVol = audioGeneric_WeaponHitCement_Asset.volume;

    		while(audioGeneric_WeaponHitCement_Asset.volume != 0)
    		{
			   startVol = Mathf.MoveTowards (startVol, 0, Time.deltaTime * (1f/speed));
          	   audioGeneric_WeaponHitCement_Asset.volume = startVol;
      		   yield return null;
    		}
			
			audioGeneric_WeaponHitCement_Asset.Stop();
    }

	/// <summary>
	/// The delay counts scaled time before playing s.
	/// </summary>
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
    		yield return new WaitForSeconds(delay);
     	    s.Play();
    }

	/// <summary>
	/// Source pitch is bus pitch times clip pitch; busPitch is cached for the next PlayEvent.
	/// </summary>
	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioGeneric_WeaponHitCement_Asset != null)
		{
    		audioGeneric_WeaponHitCement_Asset.pitch = newPitch * pitch;
		}
				
    	busPitch = newPitch;
	}
	
	/// <summary>
	/// For example, a bus value of 0.5 with clip volume 0.8 sets the source to 0.4.
	/// </summary>
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioGeneric_WeaponHitCement_Asset != null)
		{
			audioGeneric_WeaponHitCement_Asset.volume = newVolume * volume;
		}
		
    	busVolume = newVolume;
	}

	public void StateUpdated(string group, string state)
	{
	    // The call is ignored unless the group matches and the state is new, so a repeated state
	    // restarts nothing.
	    if(stateGroupName == group && lastSavedState != state)
		{
	         	// StartCoroutine runs each coroutine to its first yield. As a result, the copy
	         	// captures the old clip, time and volume before the fade-in below replaces the
	         	// clip and sets volume to 0. This order must stay.
	         	StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());
				lastSavedState = state;
		}
	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{	
		// The fade-in time is reused as the fade-out length. Real time keeps both fades moving
		// regardless of Time.timeScale.
		float fadeTime = Generic_WeaponHitCement_Asset.ReturnFadeInTime();
    	AudioSource source2 = gameObject.AddComponent<AudioSource>();
    	
    	source2.clip = audioGeneric_WeaponHitCement_Asset.clip;       
    	source2.Play();
    	// Assigned after Play so the copy resumes from the main source's playback position.
    	source2.time = audioGeneric_WeaponHitCement_Asset.time;
    	source2.volume = audioGeneric_WeaponHitCement_Asset.volume;
    	source2.pitch = audioGeneric_WeaponHitCement_Asset.pitch;
    	   
    	float startTime = Time.realtimeSinceStartup;
    	float startVolume = source2.volume;
    	   
    	while (source2.volume > 0)
    	{
    		// Lerp clamps t at 1, so volume ends at 0 and stops the loop. For example, with a 3 s
    		// fade from 0.6, volume is 0.3 after 1.5 s.
    		float t = (Time.realtimeSinceStartup - startTime)/fadeTime;
        	source2.volume = Mathf.Lerp(startVolume, 0f, t);
        	yield return null;
    	}    	   

    	// The temporary source is removed once silent.
    	Object.Destroy(source2);

	}

	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{	
		WwiseClipInfo info = Generic_WeaponHitCement_Asset.ReturnClip();
		
		if(info.clipName != "NULL")
    	{
			volume = info.volume;
		
			float fadeTime = Generic_WeaponHitCement_Asset.ReturnFadeInTime();
			
			// For example, clip volume 0.8 on a bus at 0.5 targets 0.4.
			float targetVolume = volume * busVolume;
			
			audioGeneric_WeaponHitCement_Asset.volume = 0;
			
    		audioGeneric_WeaponHitCement_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
     		audioGeneric_WeaponHitCement_Asset.Play();
    	
    		float startTime = Time.realtimeSinceStartup;
    	   
    		// A zero target skips this loop.
    		while (audioGeneric_WeaponHitCement_Asset.volume < targetVolume)
    		{
    			float t = (Time.realtimeSinceStartup - startTime)/fadeTime;
        		audioGeneric_WeaponHitCement_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
        		yield return null;
    		}
    		
    		// Sets the exact target after the loop, which can exit slightly past it.
    		audioGeneric_WeaponHitCement_Asset.volume = targetVolume;
		}
		
		else
		{
		    // With volume 0, AdjustVolumeFromBus keeps the source at 0 whatever the bus does.
		    audioGeneric_WeaponHitCement_Asset.volume = 0;
		    volume = 0;
		}
		
	}
	
}
