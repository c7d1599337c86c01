/*
 * Plays one sound through an AudioSource added in Awake and configured from Intro_3_Asset,
 * starting it immediately via PlayEvent. Two kinds of input change the sound: bus events adjust
 * volume and pitch, and AudioWrapper state changes trigger a crossfade. Bus events multiply the
 * bus value by the stored clip value. State changes are handled only when the asset names a state
 * group. A crossfade duplicates the current source to fade out while the main source loads and
 * fades in the next clip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Intro_3 : AudioEvent
{

	/// <summary>
	/// Each Awake overwrites this, so it holds the last instance woken.
	/// </summary>
	public static Intro_3 instance;
	public 	bool 				init;
	
	private UnityEngine.AudioSource audioIntro_3_Asset;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	
	/// <summary>
	/// Clip volume, kept separate from busVolume; the source plays at their product, for example
	/// 0.8 times 0.5 gives 0.4.
	/// </summary>
	private float volume = 1f;
	private float busVolume = 1f;
	
	private float pitch = 1f;
	private float busPitch = 1f;
	
	public void Awake()
	{
		instance = this;
		
		audioIntro_3_Asset = gameObject.AddComponent<AudioSource>();
		
				audioIntro_3_Asset.maxDistance = Intro_3_Asset.ReturnAttenuation();
				audioIntro_3_Asset.rolloffMode = AudioRolloffMode.Linear;
				audioIntro_3_Asset.spread = 20f;
				audioIntro_3_Asset.playOnAwake = false;
				
				AudioBus audioIntro_3_AssetAudioBus = Intro_3_Asset.ReturnBusInstance();
				
				// Equal method and target make equal delegates, so OnDestroy's fresh instances
				// remove these.
				audioIntro_3_AssetAudioBus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
				audioIntro_3_AssetAudioBus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
				
				stateGroupName = Intro_3_Asset.ReturnStateGroupName();
				
				// A non-empty group enables state handling and is then replaced by the class name,
				// which StateUpdated matches against.
				if(stateGroupName != string.Empty)
				{
					stateGroupName = "Intro_3";
					
				audioIntro_3_Asset.loop = true;
				AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);
				}
				
				// Needed before PlayEvent, which is a no-op while init is false.
				init = true;
				
		PlayEvent();
	}

	public void OnDestroy()
	{
		// Detaches all handlers Awake attached, so a destroyed component receives no more
		// callbacks.
		AudioBus audioIntro_3_AssetAudioBus = Intro_3_Asset.ReturnBusInstance();
		audioIntro_3_AssetAudioBus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		audioIntro_3_AssetAudioBus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
	}
	
	
	
	
	public override void PlayEvent()
	{
		if(init == true)
		{
			WwiseClipInfo clip = Intro_3_Asset.ReturnClip();
		
        	// A "NULL" clip name means nothing loads or plays.
        	if(clip.clipName != "NULL")
            {
            	lastSavedState = clip.initialStateName;
				
				audioIntro_3_Asset.clip = Resources.Load("SFX/" + clip.clipName) as AudioClip;
				audioIntro_3_Asset.volume = clip.volume * busVolume;
				volume = clip.volume;
				
				audioIntro_3_Asset.pitch = clip.pitch * busPitch;
				pitch = clip.pitch;
				
				// The clip's loop setting replaces the loop = true set in Awake.
				audioIntro_3_Asset.loop = clip.loop;
				
				audioIntro_3_Asset.Play();
			}
		}
	}
	
	
	
	
	public void audioIntro_3_Asset_Stop()
	{
		if(audioIntro_3_Asset != null)
		{
		    audioIntro_3_Asset.Stop();
		}
	}
	
	/// <summary>
	/// Steps volume toward 0 by deltaTime/speed per frame, then stops; for example, speed 3 fades
	/// 1.0 out in 3 scaled seconds. MoveTowards reaches exactly 0, ending the loop.
	/// </summary>
	public IEnumerator _audioIntro_3_Asset_Stop(float speed)
	{
    		float startVol = audioIntro_3_Asset.volume;

    		while(audioIntro_3_Asset.volume != 0)
    		{
			   startVol = Mathf.MoveTowards (startVol, 0, Time.deltaTime * (1f/speed));
          	   audioIntro_3_Asset.volume = startVol;
      		   yield return null;
    		}
			
			audioIntro_3_Asset.Stop();
    }

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
    		yield return new WaitForSeconds(delay);
     	    s.Play();
    }

	/// <summary>
	/// busPitch is stored even without a source, for use by the next PlayEvent.
	/// </summary>
	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioIntro_3_Asset != null)
		{
    		audioIntro_3_Asset.pitch = newPitch * pitch;
		}
				
    	busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioIntro_3_Asset != null)
		{
			audioIntro_3_Asset.volume = newVolume * volume;
		}
		
    	busVolume = newVolume;
	}

	public void StateUpdated(string group, string state)
	{
	    // A call for another group, or one repeating the current state, does nothing.
	    if(stateGroupName == group && lastSavedState != state)
		{
	         	// StartCoroutine runs each coroutine to its first yield. The copy therefore
	         	// captures the old clip, time and volume before the fade-in resets them. This call
	         	// order must be kept.
	         	StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());
				lastSavedState = state;
		}
	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{	
		// The fade-out reuses the fade-in time. Unscaled real time keeps both fades running even
		// while Time.timeScale is 0.
		float fadeTime = Intro_3_Asset.ReturnFadeInTime();
    	AudioSource source2 = gameObject.AddComponent<AudioSource>();
    	
    	source2.clip = audioIntro_3_Asset.clip;       
    	source2.Play();
    	// Set after Play so the duplicate picks up at the same playback position.
    	source2.time = audioIntro_3_Asset.time;
    	source2.volume = audioIntro_3_Asset.volume;
    	source2.pitch = audioIntro_3_Asset.pitch;
    	   
    	float startTime = Time.realtimeSinceStartup;
    	float startVolume = source2.volume;
    	   
    	while (source2.volume > 0)
    	{
    		// Lerp clamps t at 1, so volume reaches 0 and the loop exits. For example, a 4 s fade
    		// from 0.8 reads 0.4 at 2 s.
    		float t = (Time.realtimeSinceStartup - startTime)/fadeTime;
        	source2.volume = Mathf.Lerp(startVolume, 0f, t);
        	yield return null;
    	}    	   

    	Object.Destroy(source2);

	}

	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{	
		WwiseClipInfo info = Intro_3_Asset.ReturnClip();
		
		if(info.clipName != "NULL")
    	{
			volume = info.volume;
		
			float fadeTime = Intro_3_Asset.ReturnFadeInTime();
			
			// For example, clip volume 1.0 on a bus at 0.3 targets 0.3.
			float targetVolume = volume * busVolume;
			
			audioIntro_3_Asset.volume = 0;
			
    		audioIntro_3_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
     		audioIntro_3_Asset.Play();
    	
    		float startTime = Time.realtimeSinceStartup;
    	   
    		// With a target of 0, the loop never runs.
    		while (audioIntro_3_Asset.volume < targetVolume)
    		{
    			float t = (Time.realtimeSinceStartup - startTime)/fadeTime;
        		audioIntro_3_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
        		yield return null;
    		}
    		
    		// Sets the exact target after the ramp crosses it.
    		audioIntro_3_Asset.volume = targetVolume;
		}
		
		else
		{
		    // A zero field keeps bus changes from raising the volume, since they multiply by it.
		    audioIntro_3_Asset.volume = 0;
		    volume = 0;
		}
		
	}
	
}
