/*
 * Handles the audio for one event. Awake adds an AudioSource, sets its range, rolloff and spread
 * from E2_3_Security_GlitchBotStandUp_Asset, and hooks it to the asset's AudioBus. If the asset
 * reports a state group, Awake also hooks it to AudioWrapper state changes, then plays at once.
 * Volume and pitch are kept as clip values and bus multipliers, so either side can change and the
 * source is recomputed as their product. State changes hand the current sound to a temporary
 * source that fades out while the main source fades in the new clip. The public stop methods and
 * PlaySourceOnDelay are not called from within the class.
 */
using UnityEngine;
using System.Collections;
public class E2_3_Security_GlitchBotStandUp : AudioEvent
{
	public static E2_3_Security_GlitchBotStandUp instance;
	public bool init;
	AudioSource audioE2_3_Security_GlitchBotStandUp_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	float volume = 1;
	float busVolume = 1;
	float pitch = 1;
	float busPitch = 1;
	public void Awake()
	{
		instance = this;
		audioE2_3_Security_GlitchBotStandUp_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_3_Security_GlitchBotStandUp_Asset.maxDistance = E2_3_Security_GlitchBotStandUp_Asset.ReturnAttenuation();
		audioE2_3_Security_GlitchBotStandUp_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_3_Security_GlitchBotStandUp_Asset.spread = 20.0f;
		audioE2_3_Security_GlitchBotStandUp_Asset.playOnAwake = false;
		AudioBus bus = E2_3_Security_GlitchBotStandUp_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;
		stateGroupName = E2_3_Security_GlitchBotStandUp_Asset.ReturnStateGroupName();
		if (stateGroupName != string.Empty)
		{
			stateGroupName = "E2_3_Security_GlitchBotStandUp";
			audioE2_3_Security_GlitchBotStandUp_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		init = true;
		PlayEvent();
	}
	public void OnDestroy()
	{
		// The bus is looked up again rather than stored. The handlers are only removed if this
		// returns the same instance Awake subscribed to.
		AudioBus bus = E2_3_Security_GlitchBotStandUp_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	public override void PlayEvent()
	{
		if (init)
		{
			WwiseClipInfo clipInfo = E2_3_Security_GlitchBotStandUp_Asset.ReturnClip();
			if(clipInfo.clipName != "NULL")
			{
				lastSavedState = clipInfo.initialStateName;
				audioE2_3_Security_GlitchBotStandUp_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				audioE2_3_Security_GlitchBotStandUp_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioE2_3_Security_GlitchBotStandUp_Asset.pitch = clipInfo.pitch * busPitch;	
				pitch = clipInfo.pitch;	
				audioE2_3_Security_GlitchBotStandUp_Asset.loop = clipInfo.loop;						
				audioE2_3_Security_GlitchBotStandUp_Asset.Play();     			
			}		   		 		   		
		}		
	}
	public void audioE2_3_Security_GlitchBotStandUp_Asset_Stop()
	{
		if (audioE2_3_Security_GlitchBotStandUp_Asset != null)
		{
			audioE2_3_Security_GlitchBotStandUp_Asset.Stop();
		}
	}	
	/// <summary>
	/// Returns an IEnumerator, so it only runs when passed to StartCoroutine. speed is the number
	/// of seconds to fade one unit of volume.
	/// </summary>
	public IEnumerator _audioE2_3_Security_GlitchBotStandUp_Asset_Stop(float speed)
	{
		float startVol = audioE2_3_Security_GlitchBotStandUp_Asset.volume;			
		while (audioE2_3_Security_GlitchBotStandUp_Asset.volume !=0)
		{
			startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1/speed));
			audioE2_3_Security_GlitchBotStandUp_Asset.volume = startVol;						
			yield return null;
		}
		audioE2_3_Security_GlitchBotStandUp_Asset.Stop();
	}
	/// <summary>
	/// Waits in scaled game time, then plays s.
	/// </summary>
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
	    yield return new WaitForSeconds(delay);
	    s.Play();
	}
	public void AdjustPitchFromBus(float newPitch)
	{		
		if(audioE2_3_Security_GlitchBotStandUp_Asset != null)
		{
			audioE2_3_Security_GlitchBotStandUp_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioE2_3_Security_GlitchBotStandUp_Asset != null)
		{
			audioE2_3_Security_GlitchBotStandUp_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	public void StateUpdated(string group, string state)
	{
		if(stateGroupName == group && lastSavedState != state)
		{
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{		
		float fadeTime = E2_3_Security_GlitchBotStandUp_Asset.ReturnFadeInTime();
		// A separate source for each crossfade lets the old sound overlap the new one. Each is
		// destroyed when its own fade ends, so rapid state changes can leave several running at
		// once.
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_3_Security_GlitchBotStandUp_Asset.clip;
		source2.Play();
		// time is set after Play, so the copy continues from the main source's position instead of
		// restarting.
		source2.time = audioE2_3_Security_GlitchBotStandUp_Asset.time;
		source2.volume = audioE2_3_Security_GlitchBotStandUp_Asset.volume;
		source2.pitch = audioE2_3_Security_GlitchBotStandUp_Asset.pitch;		
		var startTime = Time.realtimeSinceStartup;
		var startVolume = source2.volume;
		while(source2.volume > 0.0f)
		{		
			// Example: start 0.6, fadeTime 2 s; after 0.5 s, t = 0.25 and volume = 0.45.
			var t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0.0f, t);						
			yield return null;			
		}		
		Destroy(source2);
	}
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{		
		WwiseClipInfo info = E2_3_Security_GlitchBotStandUp_Asset.ReturnClip();
		if(info.clipName != "NULL")
		{
			volume = info.volume;
			float fadeTime = E2_3_Security_GlitchBotStandUp_Asset.ReturnFadeInTime();			
			// The target uses the bus volume current when the fade starts. A bus change during the
			// fade sets the source directly, but the next frame's Lerp overwrites it with this
			// target's curve.
			float targetVolume = volume * busVolume;		 
			audioE2_3_Security_GlitchBotStandUp_Asset.volume = 0.0f;
			audioE2_3_Security_GlitchBotStandUp_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioE2_3_Security_GlitchBotStandUp_Asset.Play();
			var startTime = Time.realtimeSinceStartup;		 			
			// If the target is 0, the loop is skipped. Otherwise Lerp reaches exactly targetVolume
			// once t ≥ 1, which ends the loop.
			while(audioE2_3_Security_GlitchBotStandUp_Asset.volume < targetVolume)
			{		
				var t = (Time.realtimeSinceStartup - startTime) / fadeTime;				
				audioE2_3_Security_GlitchBotStandUp_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);					
				yield return null;
			}
			audioE2_3_Security_GlitchBotStandUp_Asset.volume = targetVolume;
		}
		else
		{
			audioE2_3_Security_GlitchBotStandUp_Asset.volume = 0.0f;		
			volume = 0.0f;
		}		
	}	
}
