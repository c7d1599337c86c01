/*
 * Plays one sound on its own AudioSource, set up in Awake from Intro_1_Asset, and starts it 0.1
 * seconds after PlayEvent runs. Bus events from the asset rescale volume and pitch by multiplying
 * the bus value with the stored clip value. If the asset names a state group, AudioWrapper state
 * changes trigger a crossfade. In a crossfade, a duplicate source fades the old clip out while the
 * main source fades the new one in. OnDestroy undoes the subscriptions made in Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Intro_1 : AudioEvent
{

	/// <summary>
	/// Reassigned by each Awake; with several instances, only the last one woken stays here.
	/// </summary>
	public static Intro_1 instance;
	public 	bool 				init;
	
	private UnityEngine.AudioSource audioIntro_1_Asset;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	
	/// <summary>
	/// Clip volume, multiplied by busVolume whenever the source volume is set; for example, 0.8
	/// times 0.5 gives 0.4.
	/// </summary>
	private float volume = 1f;
	private float busVolume = 1f;
	
	private float pitch = 1f;
	private float busPitch = 1f;
	
	public void Awake()
	{
		instance = this;
		
		audioIntro_1_Asset = gameObject.AddComponent<AudioSource>();
		
				audioIntro_1_Asset.maxDistance = Intro_1_Asset.ReturnAttenuation();
				audioIntro_1_Asset.rolloffMode = AudioRolloffMode.Linear;
				audioIntro_1_Asset.spread = 20f;
				audioIntro_1_Asset.playOnAwake = false;
				
				AudioBus audioIntro_1_AssetAudioBus = Intro_1_Asset.ReturnBusInstance();
				
				// These handlers can later be removed with new delegate instances, because equal
				// method and target make equal delegates.
				audioIntro_1_AssetAudioBus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
				audioIntro_1_AssetAudioBus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
				
				stateGroupName = Intro_1_Asset.ReturnStateGroupName();
				
				// State handling is enabled only for a non-empty group, which is then renamed to
				// the class name for StateUpdated's comparison.
				if(stateGroupName != string.Empty)
				{
					stateGroupName = "Intro_1";
					
				audioIntro_1_Asset.loop = true;
				AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);
				}
				
				// PlayEvent returns at once unless this is true.
				init = true;
				
		PlayEvent();
	}

	public void OnDestroy()
	{
		// Unsubscribes so the bus and AudioWrapper cannot call a destroyed component.
		AudioBus audioIntro_1_AssetAudioBus = Intro_1_Asset.ReturnBusInstance();
		audioIntro_1_AssetAudioBus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		audioIntro_1_AssetAudioBus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
	}
	
	
	
	
	public override void PlayEvent()
	{
		if(init == true)
		{
			WwiseClipInfo clip = Intro_1_Asset.ReturnClip();
		
        	// The "NULL" clip name skips loading and playback.
        	if(clip.clipName != "NULL")
            {
            	lastSavedState = clip.initialStateName;
				
				audioIntro_1_Asset.clip = Resources.Load("SFX/" + clip.clipName) as AudioClip;
				audioIntro_1_Asset.volume = clip.volume * busVolume;
				volume = clip.volume;
				
				audioIntro_1_Asset.pitch = clip.pitch * busPitch;
				pitch = clip.pitch;
				
				// This replaces the loop = true that Awake set for state-driven events.
				audioIntro_1_Asset.loop = clip.loop;
				
				// Playback starts after a 0.1 s scaled-time delay rather than immediately.
				StartCoroutine(PlaySourceOnDelay(audioIntro_1_Asset,0.1f));
			}
		}
	}
	
	
	
	
	public void audioIntro_1_Asset_Stop()
	{
		if(audioIntro_1_Asset != null)
		{
		    audioIntro_1_Asset.Stop();
		}
	}
	
	/// <summary>
	/// Fades out at 1/speed volume per scaled second and then stops; for example, speed 0.5 fades
	/// 1.0 to 0 in half a second. MoveTowards ends exactly on 0, which breaks the loop.
	/// </summary>
	public IEnumerator _audioIntro_1_Asset_Stop(float speed)
	{
    		float startVol = audioIntro_1_Asset.volume;

    		while(audioIntro_1_Asset.volume != 0)
    		{
			   startVol = Mathf.MoveTowards (startVol, 0, Time.deltaTime * (1f/speed));
          	   audioIntro_1_Asset.volume = startVol;
      		   yield return null;
    		}
			
			audioIntro_1_Asset.Stop();
    }

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
    		yield return new WaitForSeconds(delay);
     	    s.Play();
    }

	/// <summary>
	/// busPitch is saved even without a source, so later PlayEvent calls use it.
	/// </summary>
	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioIntro_1_Asset != null)
		{
    		audioIntro_1_Asset.pitch = newPitch * pitch;
		}
				
    	busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioIntro_1_Asset != null)
		{
			audioIntro_1_Asset.volume = newVolume * volume;
		}
		
    	busVolume = newVolume;
	}

	public void StateUpdated(string group, string state)
	{
	    // Ignores other groups and repeats of the current state.
	    if(stateGroupName == group && lastSavedState != state)
		{
	         	// Each StartCoroutine runs until its first yield. The copy therefore reads the old
	         	// clip, time and volume before the fade-in changes them. Swapping the order would
	         	// duplicate the new state.
	         	StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());
				lastSavedState = state;
		}
	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{	
		// The fade-in time sets the fade-out length too. realtimeSinceStartup keeps both fades
		// independent of Time.timeScale.
		float fadeTime = Intro_1_Asset.ReturnFadeInTime();
    	AudioSource source2 = gameObject.AddComponent<AudioSource>();
    	
    	source2.clip = audioIntro_1_Asset.clip;       
    	source2.Play();
    	// Set after Play so the duplicate continues from the same position.
    	source2.time = audioIntro_1_Asset.time;
    	source2.volume = audioIntro_1_Asset.volume;
    	source2.pitch = audioIntro_1_Asset.pitch;
    	   
    	float startTime = Time.realtimeSinceStartup;
    	float startVolume = source2.volume;
    	   
    	while (source2.volume > 0)
    	{
    		// Because Lerp clamps t to 1, volume reaches 0 and the loop ends. For example, a 2 s
    		// fade from 1.0 is at 0.5 after 1 s.
    		float t = (Time.realtimeSinceStartup - startTime)/fadeTime;
        	source2.volume = Mathf.Lerp(startVolume, 0f, t);
        	yield return null;
    	}    	   

    	Object.Destroy(source2);

	}

	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{	
		WwiseClipInfo info = Intro_1_Asset.ReturnClip();
		
		if(info.clipName != "NULL")
    	{
			volume = info.volume;
		
			float fadeTime = Intro_1_Asset.ReturnFadeInTime();
			
			// For example, clip 0.5 on a bus at 0.8 targets 0.4.
			float targetVolume = volume * busVolume;
			
			audioIntro_1_Asset.volume = 0;
			
    		audioIntro_1_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
     		audioIntro_1_Asset.Play();
    	
    		float startTime = Time.realtimeSinceStartup;
    	   
    		// A zero target skips the loop.
    		while (audioIntro_1_Asset.volume < targetVolume)
    		{
    			float t = (Time.realtimeSinceStartup - startTime)/fadeTime;
        		audioIntro_1_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
        		yield return null;
    		}
    		
    		// Snaps to the target once the ramp has crossed it.
    		audioIntro_1_Asset.volume = targetVolume;
		}
		
		else
		{
		    // Volume 0 stays 0 under later bus changes, since they multiply by this field.
		    audioIntro_1_Asset.volume = 0;
		    volume = 0;
		}
		
	}
	
}
