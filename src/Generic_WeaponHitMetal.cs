/*
 * Plays one sound on an AudioSource that it adds to its own GameObject, using settings read from
 * Generic_WeaponHitMetal_Asset. Awake sets up the source and subscribes to the asset's bus for
 * volume and pitch changes. When the asset names a state group, Awake also subscribes to
 * AudioWrapper state changes, and it then calls PlayEvent. The clip's volume and pitch are kept
 * apart from the bus multipliers, so either side can change and the product can be rebuilt. A
 * state change runs two coroutines side by side: a copy of the current source fades out and is
 * destroyed, while the main source loads the new clip and fades in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Generic_WeaponHitMetal : AudioEvent
{

	/// <summary>
	/// Overwritten by every Awake, so with several instances this refers to the last one woken.
	/// </summary>
	public static Generic_WeaponHitMetal instance;
	public 	bool 				init;
	
	private UnityEngine.AudioSource audioGeneric_WeaponHitMetal_Asset;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	
	/// <summary>
	/// Clip-level value, multiplied by busVolume to get the source volume; for example, clip volume
	/// 0.8 with bus volume 0.5 gives 0.4.
	/// </summary>
	private float volume = 1f;
	private float busVolume = 1f;
	
	private float pitch = 1f;
	private float busPitch = 1f;
	
	public void Awake()
	{
		instance = this;
		
		audioGeneric_WeaponHitMetal_Asset = gameObject.AddComponent<AudioSource>();
		
				audioGeneric_WeaponHitMetal_Asset.maxDistance = Generic_WeaponHitMetal_Asset.ReturnAttenuation();
				audioGeneric_WeaponHitMetal_Asset.rolloffMode = AudioRolloffMode.Linear;
				audioGeneric_WeaponHitMetal_Asset.spread = 20f;
				audioGeneric_WeaponHitMetal_Asset.playOnAwake = false;
				
				AudioBus audioGeneric_WeaponHitMetal_AssetAudioBus = Generic_WeaponHitMetal_Asset.ReturnBusInstance();
				
				// Delegates built from the same method and target compare equal, which lets
				// OnDestroy remove these using fresh delegate instances.
				audioGeneric_WeaponHitMetal_AssetAudioBus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
				audioGeneric_WeaponHitMetal_AssetAudioBus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
				
				stateGroupName = Generic_WeaponHitMetal_Asset.ReturnStateGroupName();
				
				// Only a non-empty group from the asset leads to a subscription; the group is then
				// replaced by the class name, and that is the name StateUpdated compares against.
				if(stateGroupName != string.Empty)
				{
					stateGroupName = "Generic_WeaponHitMetal";
					
				audioGeneric_WeaponHitMetal_Asset.loop = true;
				AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);
				}
				
				// Set before PlayEvent, which does nothing while init is false.
				init = true;
				
		PlayEvent();
	}

	public void OnDestroy()
	{
		// Removes every subscription Awake added, so the bus and AudioWrapper stop calling into a
		// destroyed component.
		AudioBus audioGeneric_WeaponHitMetal_AssetAudioBus = Generic_WeaponHitMetal_Asset.ReturnBusInstance();
		audioGeneric_WeaponHitMetal_AssetAudioBus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		audioGeneric_WeaponHitMetal_AssetAudioBus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
	}
	
	
	
	
	public override void PlayEvent()
	{
		if(init == true)
		{
			WwiseClipInfo clip = Generic_WeaponHitMetal_Asset.ReturnClip();
		
        	// For a clip named "NULL", nothing is loaded and the source is not played.
        	if(clip.clipName != "NULL")
            {
            	// Recording the starting state makes StateUpdated ignore a change to that same
            	// state.
            	lastSavedState = clip.initialStateName;
				
				audioGeneric_WeaponHitMetal_Asset.clip = Resources.Load("SFX/" + clip.clipName) as AudioClip;
				audioGeneric_WeaponHitMetal_Asset.volume = clip.volume * busVolume;
				volume = clip.volume;
				
				audioGeneric_WeaponHitMetal_Asset.pitch = clip.pitch * busPitch;
				pitch = clip.pitch;
				
				// This replaces the loop = true that Awake set for state-driven events.
				audioGeneric_WeaponHitMetal_Asset.loop = clip.loop;
				
				audioGeneric_WeaponHitMetal_Asset.Play();
			}
		}
	}
	
	
	
	
	public void audioGeneric_WeaponHitMetal_Asset_Stop()
	{
		if(audioGeneric_WeaponHitMetal_Asset != null)
		{
		    audioGeneric_WeaponHitMetal_Asset.Stop();
		}
	}
	
	/// <summary>
	/// Fades out at a fixed rate of 1/speed volume per second of scaled time, then stops; for
	/// example, speed 2 takes full volume to 0 in 2 seconds. MoveTowards lands exactly on 0, which
	/// ends the loop.
	/// </summary>
	public IEnumerator _audioGeneric_WeaponHitMetal_Asset_Stop(float speed)
	{
    		float startVol = audioGeneric_WeaponHitMetal_Asset.volume;

    		while(audioGeneric_WeaponHitMetal_Asset.volume != 0)
    		{
			   startVol = Mathf.MoveTowards (startVol, 0, Time.deltaTime * (1f/speed));
          	   audioGeneric_WeaponHitMetal_Asset.volume = startVol;
      		   yield return null;
    		}
			
			audioGeneric_WeaponHitMetal_Asset.Stop();
    }

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
    		yield return new WaitForSeconds(delay);
     	    s.Play();
    }

	/// <summary>
	/// busPitch is stored even when the source is gone, so the next PlayEvent applies it.
	/// </summary>
	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioGeneric_WeaponHitMetal_Asset != null)
		{
    		audioGeneric_WeaponHitMetal_Asset.pitch = newPitch * pitch;
		}
				
    	busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioGeneric_WeaponHitMetal_Asset != null)
		{
			audioGeneric_WeaponHitMetal_Asset.volume = newVolume * volume;
		}
		
    	busVolume = newVolume;
	}

	public void StateUpdated(string group, string state)
	{
	    // Events for another group, and repeats of the current state, are ignored.
	    if(stateGroupName == group && lastSavedState != state)
		{
	         	// StartCoroutine runs each coroutine up to its first yield. Because of this, the
	         	// copy takes the old clip, time and volume before the fade-in swaps the clip and
	         	// zeroes the volume. Swapping these two calls would copy the new state instead.
	         	StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());
				lastSavedState = state;
		}
	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{	
		// Both fades use the asset's fade-in time and unscaled real time, so they still progress
		// when Time.timeScale is 0.
		float fadeTime = Generic_WeaponHitMetal_Asset.ReturnFadeInTime();
    	AudioSource source2 = gameObject.AddComponent<AudioSource>();
    	
    	source2.clip = audioGeneric_WeaponHitMetal_Asset.clip;       
    	source2.Play();
    	// Time is set after Play, so the copy carries on from the main source's position.
    	source2.time = audioGeneric_WeaponHitMetal_Asset.time;
    	source2.volume = audioGeneric_WeaponHitMetal_Asset.volume;
    	source2.pitch = audioGeneric_WeaponHitMetal_Asset.pitch;
    	   
    	float startTime = Time.realtimeSinceStartup;
    	float startVolume = source2.volume;
    	   
    	while (source2.volume > 0)
    	{
    		// t rises from 0 past 1, and Lerp clamps it, so volume reaches 0 and the loop ends.
    		// For example, with a 2 s fade from 0.4, volume is 0.2 after 1 s.
    		float t = (Time.realtimeSinceStartup - startTime)/fadeTime;
        	source2.volume = Mathf.Lerp(startVolume, 0f, t);
        	yield return null;
    	}    	   

    	Object.Destroy(source2);

	}

	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{	
		WwiseClipInfo info = Generic_WeaponHitMetal_Asset.ReturnClip();
		
		if(info.clipName != "NULL")
    	{
			volume = info.volume;
		
			float fadeTime = Generic_WeaponHitMetal_Asset.ReturnFadeInTime();
			
			// For example, clip volume 0.6 and bus volume 0.5 give a target of 0.3.
			float targetVolume = volume * busVolume;
			
			audioGeneric_WeaponHitMetal_Asset.volume = 0;
			
    		audioGeneric_WeaponHitMetal_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
     		audioGeneric_WeaponHitMetal_Asset.Play();
    	
    		float startTime = Time.realtimeSinceStartup;
    	   
    		// A target of 0 skips the loop entirely.
    		while (audioGeneric_WeaponHitMetal_Asset.volume < targetVolume)
    		{
    			float t = (Time.realtimeSinceStartup - startTime)/fadeTime;
        		audioGeneric_WeaponHitMetal_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
        		yield return null;
    		}
    		
    		// Snaps to the exact target, since the last Lerp step may fall short of it.
    		audioGeneric_WeaponHitMetal_Asset.volume = targetVolume;
		}
		
		else
		{
		    // Zeroing volume keeps the source silent under later bus changes, because
		    // AdjustVolumeFromBus multiplies by it.
		    audioGeneric_WeaponHitMetal_Asset.volume = 0;
		    volume = 0;
		}
		
	}
	
}
