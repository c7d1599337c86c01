/*
 * Drives one sound clip, described by what UI_StatusScreenDisabledSubsystem_Asset returns, through
 * an AudioSource created in Awake and played right away. Bus events set the volume and pitch by
 * multiplying in the clip values stored when playback began. With a state group configured,
 * StateUpdated answers state changes in the group named after this class with two coroutines
 * started together. One fades out a copy of the old sound and removes it; the other fades the main
 * source in on the newly returned clip, both over the asset's fade-in time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_StatusScreenDisabledSubsystem : AudioEvent
{
	/// <summary>
	/// Last instance to run Awake; any earlier one is overwritten.
	/// </summary>
	public static UI_StatusScreenDisabledSubsystem instance;
	public bool init;
	AudioSource audioUI_StatusScreenDisabledSubsystem_Asset;
	
	/// <summary>
	/// Empty means state changes are ignored; otherwise Awake fills in the class-name literal, not
	/// the asset's group name.
	/// </summary>
	public string stateGroupName = string.Empty;
	/// <summary>
	/// Compared in StateUpdated so only a real change of state starts a crossfade.
	/// </summary>
	public string lastSavedState = string.Empty;

	/// <summary>
	/// Clip-level values; the matching bus values are kept beside them and the source uses the
	/// product.
	/// </summary>
	private float volume = 1.0f;
	private float busVolume = 1.0f;

	private float pitch = 1.0f;
	private float busPitch = 1.0f;
	
	public void Awake()
	{
		instance = this;
		
		// The source is added in code, so its distance, rolloff and spread are set here before
		// anything plays.
		audioUI_StatusScreenDisabledSubsystem_Asset = gameObject.AddComponent<AudioSource>();
		audioUI_StatusScreenDisabledSubsystem_Asset.maxDistance = UI_StatusScreenDisabledSubsystem_Asset.ReturnAttenuation();
		audioUI_StatusScreenDisabledSubsystem_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioUI_StatusScreenDisabledSubsystem_Asset.spread = 20;
		
		
		audioUI_StatusScreenDisabledSubsystem_Asset.playOnAwake = false;
		AudioBus bus = UI_StatusScreenDisabledSubsystem_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;

		stateGroupName = UI_StatusScreenDisabledSubsystem_Asset.ReturnStateGroupName();
		
		// An empty group name skips the looping flag and the state subscription, leaving only bus
		// control.
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "UI_StatusScreenDisabledSubsystem";
			// PlayEvent then sets loop from clip data, so this value only lasts when no clip is
			// played.
			audioUI_StatusScreenDisabledSubsystem_Asset.loop = true;
			
			AudioWrapper.OnStateChange += StateUpdated;
		}

		// init has to be true first, or PlayEvent returns without doing anything.
		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = UI_StatusScreenDisabledSubsystem_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		// Unsubscribing from OnStateChange has no effect if Awake never subscribed.
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent()
	{
		if(init)
		{
			WwiseClipInfo clip = UI_StatusScreenDisabledSubsystem_Asset.ReturnClip();

			// Any other name is loaded from Resources under the "SFX/" prefix; the literal "NULL"
			// skips playback.
			if(clip.clipName != "NULL")
			{
				lastSavedState = clip.initialStateName;
				audioUI_StatusScreenDisabledSubsystem_Asset.clip = Resources.Load("SFX/"+clip.clipName) as AudioClip;
				
				// Example: clip volume 1.0 and bus volume 0.25 give 0.25; the stored 1.0 lets a
				// later bus value of 0.5 give 0.5.
				audioUI_StatusScreenDisabledSubsystem_Asset.volume = clip.volume * busVolume;
				volume = clip.volume;
				
				audioUI_StatusScreenDisabledSubsystem_Asset.pitch = clip.pitch * busPitch;
				pitch = clip.pitch;
				
				audioUI_StatusScreenDisabledSubsystem_Asset.loop = clip.loop;
				audioUI_StatusScreenDisabledSubsystem_Asset.Play();
			}
		}
	}
	
	public void audioUI_StatusScreenDisabledSubsystem_Asset_Stop()
	{
		if(audioUI_StatusScreenDisabledSubsystem_Asset != null)
			audioUI_StatusScreenDisabledSubsystem_Asset.Stop();
	}
	
	/// <summary>
	/// speed is the time to fall one full unit: volume 0.8 with speed 4 drops 0.25 per second and
	/// reaches 0 in 3.2 s, after which Stop is called.
	/// </summary>
	public IEnumerator _audioUI_StatusScreenDisabledSubsystem_Asset_Stop(float speed)
	{
		float startVol = audioUI_StatusScreenDisabledSubsystem_Asset.volume;
		while(audioUI_StatusScreenDisabledSubsystem_Asset.volume != 0)
		{
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1.0f / speed));
			audioUI_StatusScreenDisabledSubsystem_Asset.volume = startVol;
			yield return null;
		}
		audioUI_StatusScreenDisabledSubsystem_Asset.Stop();
	}

	/// <summary>
	/// Plays any given source after a scaled-time delay; nothing here tracks or stops it.
	/// </summary>
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
		yield break;
	}

	public void AdjustPitchFromBus(float newPitch)
	{
		// The bus pitch is saved even when the source is null or destroyed, so PlayEvent can apply
		// it later.
		if(audioUI_StatusScreenDisabledSubsystem_Asset != null)
			audioUI_StatusScreenDisabledSubsystem_Asset.pitch = newPitch * pitch;

		busPitch = newPitch;
	}

	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioUI_StatusScreenDisabledSubsystem_Asset != null)
			audioUI_StatusScreenDisabledSubsystem_Asset.volume = newVolume * volume;

		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state)
	{
		// Starting the fade-out first matters: it runs to its first yield immediately and copies
		// the old clip before the fade-in coroutine loads the new one.
		if(stateGroupName == group && lastSavedState != state)
		{
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			
			lastSavedState = state;
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = UI_StatusScreenDisabledSubsystem_Asset.ReturnFadeInTime();
		
		AudioSource source2 = gameObject.AddComponent<AudioSource>();

		source2.clip = audioUI_StatusScreenDisabledSubsystem_Asset.clip;
		// The copy gets the main source's time, volume and pitch, so the old sound continues from
		// where it was; other settings stay at defaults.
		source2.Play();
		source2.time = audioUI_StatusScreenDisabledSubsystem_Asset.time;
		source2.volume = audioUI_StatusScreenDisabledSubsystem_Asset.volume;
		source2.pitch = audioUI_StatusScreenDisabledSubsystem_Asset.pitch;
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		while (source2.volume > 0.0f)
		{
			// t grows with real time and Lerp clamps it at 1: starting at 0.4 with fade time 1,
			// volume is 0.2 after 0.5 s.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
			yield return null;
		}
		
		// Only the temporary copy is destroyed; the main source remains.
		Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = UI_StatusScreenDisabledSubsystem_Asset.ReturnClip();
		
		if(info.clipName != "NULL")
		{
			// Later bus events scale by this new clip volume, while pitch keeps the value from the
			// last PlayEvent.
			volume = info.volume;
		
			float fadeTime = UI_StatusScreenDisabledSubsystem_Asset.ReturnFadeInTime();
			// Computed once, so the fade aims at the bus level from when it started.
			float targetVolume = volume * busVolume;
			
			audioUI_StatusScreenDisabledSubsystem_Asset.volume = 0;
		
			audioUI_StatusScreenDisabledSubsystem_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
			audioUI_StatusScreenDisabledSubsystem_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;

			// Exits only when the Lerp result reaches the target, at t of 1 after fadeTime; with
			// target 0 it exits at once.
			while (audioUI_StatusScreenDisabledSubsystem_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioUI_StatusScreenDisabledSubsystem_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
				yield return null;
			}

			audioUI_StatusScreenDisabledSubsystem_Asset.volume = targetVolume;
		}
		else
		{
			// Silences the main source without stopping it, and a stored volume of 0 keeps bus
			// changes from raising it again.
			audioUI_StatusScreenDisabledSubsystem_Asset.volume = 0;
			volume = 0;
		}
	}
}
