/*
 * Plays one sound effect on an AudioSource created in Awake and configured from
 * Intro_ARIDActivated_Asset. Awake sets linear rolloff, the asset's attenuation distance and a
 * spread of 20. It subscribes to the asset's bus and, when the asset gives a state group, to
 * AudioWrapper state changes, and it then calls PlayEvent. Volume and pitch are the clip value
 * times the bus value, with each factor stored on its own. A matching state change starts a
 * crossfade: a temporary duplicate of the source fades out and is destroyed, while the main source
 * swaps to the new clip and fades in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Intro_ARIDActivated : AudioEvent
{

	/// <summary>
	/// Reassigned in every Awake, so it points at the latest instance woken.
	/// </summary>
	public static Intro_ARIDActivated instance;
	public 	bool 				init;
	
	private UnityEngine.AudioSource audioIntro_ARIDActivated_Asset;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	
	/// <summary>
	/// Clip-level volume; the source gets this times busVolume, so clip 0.8 on a bus at 0.5 plays
	/// at 0.4.
	/// </summary>
	private float volume = 1f;
	private float busVolume = 1f;
	
	private float pitch = 1f;
	private float busPitch = 1f;
	
	public void Awake()
	{
		instance = this;
		
		audioIntro_ARIDActivated_Asset = gameObject.AddComponent<AudioSource>();
		
				audioIntro_ARIDActivated_Asset.maxDistance = Intro_ARIDActivated_Asset.ReturnAttenuation();
				audioIntro_ARIDActivated_Asset.rolloffMode = AudioRolloffMode.Linear;
				audioIntro_ARIDActivated_Asset.spread = 20f;
				audioIntro_ARIDActivated_Asset.playOnAwake = false;
				
				AudioBus audioIntro_ARIDActivated_AssetAudioBus = Intro_ARIDActivated_Asset.ReturnBusInstance();
				
				// OnDestroy removes these handlers with new delegate objects, which works because
				// delegates for the same method and target are equal.
				audioIntro_ARIDActivated_AssetAudioBus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
				audioIntro_ARIDActivated_AssetAudioBus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
				
				stateGroupName = Intro_ARIDActivated_Asset.ReturnStateGroupName();
				
				// With an empty group, no state subscription is made. Otherwise, the group is
				// renamed to the class name, which incoming group names must equal.
				if(stateGroupName != string.Empty)
				{
					stateGroupName = "Intro_ARIDActivated";
					
				audioIntro_ARIDActivated_Asset.loop = true;
				AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);
				}
				
				// PlayEvent does nothing until this is true, so it is set before the call.
				init = true;
				
		PlayEvent();
	}

	public void OnDestroy()
	{
		// Unhooks from the bus and AudioWrapper so they stop calling this component once it is
		// destroyed.
		AudioBus audioIntro_ARIDActivated_AssetAudioBus = Intro_ARIDActivated_Asset.ReturnBusInstance();
		audioIntro_ARIDActivated_AssetAudioBus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		audioIntro_ARIDActivated_AssetAudioBus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
	}
	
	
	
	
	public override void PlayEvent()
	{
		if(init == true)
		{
			WwiseClipInfo clip = Intro_ARIDActivated_Asset.ReturnClip();
		
        	// A clip name of "NULL" skips loading and playback.
        	if(clip.clipName != "NULL")
            {
            	// Stores the starting state so StateUpdated ignores a change to it.
            	lastSavedState = clip.initialStateName;
				
				audioIntro_ARIDActivated_Asset.clip = Resources.Load("SFX/" + clip.clipName) as AudioClip;
				audioIntro_ARIDActivated_Asset.volume = clip.volume * busVolume;
				volume = clip.volume;
				
				audioIntro_ARIDActivated_Asset.pitch = clip.pitch * busPitch;
				pitch = clip.pitch;
				
				// The clip's loop flag replaces the loop = true set in Awake.
				audioIntro_ARIDActivated_Asset.loop = clip.loop;
				
				audioIntro_ARIDActivated_Asset.Play();
			}
		}
	}
	
	
	
	
	public void audioIntro_ARIDActivated_Asset_Stop()
	{
		if(audioIntro_ARIDActivated_Asset != null)
		{
		    audioIntro_ARIDActivated_Asset.Stop();
		}
	}
	
	/// <summary>
	/// Reduces volume at 1/speed per second of scaled time, then stops; for example, speed 2 takes
	/// 1.0 to 0 in 2 seconds. MoveTowards reaches exactly 0, ending the loop.
	/// </summary>
	public IEnumerator _audioIntro_ARIDActivated_Asset_Stop(float speed)
	{
    		float startVol = audioIntro_ARIDActivated_Asset.volume;

    		while(audioIntro_ARIDActivated_Asset.volume != 0)
    		{
			   startVol = Mathf.MoveTowards (startVol, 0, Time.deltaTime * (1f/speed));
          	   audioIntro_ARIDActivated_Asset.volume = startVol;
      		   yield return null;
    		}
			
			audioIntro_ARIDActivated_Asset.Stop();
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
	/// Source pitch equals bus pitch times clip pitch; busPitch is kept for the next PlayEvent.
	/// </summary>
	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioIntro_ARIDActivated_Asset != null)
		{
    		audioIntro_ARIDActivated_Asset.pitch = newPitch * pitch;
		}
				
    	busPitch = newPitch;
	}
	
	/// <summary>
	/// For example, a new bus value of 0.5 with clip volume 0.6 sets the source to 0.3.
	/// </summary>
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioIntro_ARIDActivated_Asset != null)
		{
			audioIntro_ARIDActivated_Asset.volume = newVolume * volume;
		}
		
    	busVolume = newVolume;
	}

	public void StateUpdated(string group, string state)
	{
	    // Only a new state in the matching group starts a crossfade; repeats are ignored.
	    if(stateGroupName == group && lastSavedState != state)
		{
	         	// StartCoroutine runs each coroutine up to its first yield. The copy thus takes
	         	// the old clip, time and volume before the fade-in replaces the clip and zeroes
	         	// the volume. The two calls must stay in this order.
	         	StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());
				lastSavedState = state;
		}
	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{	
		// The fade-in time doubles as the fade-out length. Real time makes both fades ignore
		// Time.timeScale.
		float fadeTime = Intro_ARIDActivated_Asset.ReturnFadeInTime();
    	AudioSource source2 = gameObject.AddComponent<AudioSource>();
    	
    	source2.clip = audioIntro_ARIDActivated_Asset.clip;       
    	source2.Play();
    	// Applied after Play so the duplicate resumes where the main source was.
    	source2.time = audioIntro_ARIDActivated_Asset.time;
    	source2.volume = audioIntro_ARIDActivated_Asset.volume;
    	source2.pitch = audioIntro_ARIDActivated_Asset.pitch;
    	   
    	float startTime = Time.realtimeSinceStartup;
    	float startVolume = source2.volume;
    	   
    	while (source2.volume > 0)
    	{
    		// Lerp clamps t to 1, so volume reaches 0 and ends the loop. For example, a 2 s fade
    		// from 0.4 is at 0.2 after 1 s.
    		float t = (Time.realtimeSinceStartup - startTime)/fadeTime;
        	source2.volume = Mathf.Lerp(startVolume, 0f, t);
        	yield return null;
    	}    	   

    	// The temporary source is removed once it is silent.
    	Object.Destroy(source2);

	}

	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{	
		WwiseClipInfo info = Intro_ARIDActivated_Asset.ReturnClip();
		
		if(info.clipName != "NULL")
    	{
			volume = info.volume;
		
			float fadeTime = Intro_ARIDActivated_Asset.ReturnFadeInTime();
			
			// For example, clip 0.8 on a bus at 0.25 targets 0.2.
			float targetVolume = volume * busVolume;
			
			audioIntro_ARIDActivated_Asset.volume = 0;
			
    		audioIntro_ARIDActivated_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
     		audioIntro_ARIDActivated_Asset.Play();
    	
    		float startTime = Time.realtimeSinceStartup;
    	   
    		// A zero target skips the loop.
    		while (audioIntro_ARIDActivated_Asset.volume < targetVolume)
    		{
    			float t = (Time.realtimeSinceStartup - startTime)/fadeTime;
        		audioIntro_ARIDActivated_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
        		yield return null;
    		}
    		
    		// Snaps to the exact target once the ramp passes it.
    		audioIntro_ARIDActivated_Asset.volume = targetVolume;
		}
		
		else
		{
		    // Leaving volume at 0 keeps the source silent through later bus changes, since they
		    // multiply by it.
		    audioIntro_ARIDActivated_Asset.volume = 0;
		    volume = 0;
		}
		
	}
	
}
