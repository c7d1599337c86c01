/*
 * Plays one sound clip through an AudioSource that the component adds itself, using the
 * WwiseClipInfo that UI_OperatingSystemGlitch_Asset returns. Awake builds the source, hooks the
 * bus volume and pitch events and, when a state group is set, the global OnStateChange event, then
 * starts playback. The clip's own volume and pitch are kept apart from the bus multipliers, and
 * the source gets their product. A state change crossfades: a temporary copy of the current source
 * fades out while the main source fades in the newly returned clip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_OperatingSystemGlitch : AudioEvent
{
	/// <summary>
	/// Points at whichever instance ran Awake last; earlier instances are overwritten here.
	/// </summary>
	public static UI_OperatingSystemGlitch instance;
	public bool init;
	AudioSource audioUI_OperatingSystemGlitch_Asset;
	
	/// <summary>
	/// Once Awake finds a group, this holds the class-name literal rather than the name the asset
	/// returned, and StateUpdated compares incoming groups against it.
	/// </summary>
	public string stateGroupName = string.Empty;
	/// <summary>
	/// PlayEvent seeds this from the clip's initial state, so a state event that repeats that state
	/// starts no crossfade.
	/// </summary>
	public string lastSavedState = string.Empty;

	/// <summary>
	/// Unscaled clip volume and pitch; the bus values below are multiplied in whenever the source
	/// is set.
	/// </summary>
	private float volume = 1.0f;
	private float busVolume = 1.0f;

	private float pitch = 1.0f;
	private float busPitch = 1.0f;
	
	public void Awake()
	{
		instance = this;
		
		audioUI_OperatingSystemGlitch_Asset = gameObject.AddComponent<AudioSource>();
		audioUI_OperatingSystemGlitch_Asset.maxDistance = UI_OperatingSystemGlitch_Asset.ReturnAttenuation();
		audioUI_OperatingSystemGlitch_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioUI_OperatingSystemGlitch_Asset.spread = 20;
		
		
		audioUI_OperatingSystemGlitch_Asset.playOnAwake = false;
		AudioBus bus = UI_OperatingSystemGlitch_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;

		stateGroupName = UI_OperatingSystemGlitch_Asset.ReturnStateGroupName();
		
		// Only a non-empty group name turns on state handling, and the returned name is then
		// replaced by the literal below.
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "UI_OperatingSystemGlitch";
			// PlayEvent assigns clip.loop right after this, so this value only remains when the
			// clip name is "NULL" and nothing is played.
			audioUI_OperatingSystemGlitch_Asset.loop = true;
			
			AudioWrapper.OnStateChange += StateUpdated;
		}

		// init must be true before PlayEvent, which does nothing while it is false.
		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = UI_OperatingSystemGlitch_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		// Removing a handler that was never added has no effect in C#, so this runs even when no
		// state group was found.
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent()
	{
		if(init)
		{
			WwiseClipInfo clip = UI_OperatingSystemGlitch_Asset.ReturnClip();

			// The literal clip name "NULL" means there is nothing to play; the source and the
			// stored volume and pitch stay as they were.
			if(clip.clipName != "NULL")
			{
				lastSavedState = clip.initialStateName;
				audioUI_OperatingSystemGlitch_Asset.clip = Resources.Load("SFX/"+clip.clipName) as AudioClip;
				
				// Example: clip volume 0.8 with bus volume 0.5 gives 0.4; a later bus change to
				// 1.0 makes AdjustVolumeFromBus set 0.8 from the stored clip volume.
				audioUI_OperatingSystemGlitch_Asset.volume = clip.volume * busVolume;
				volume = clip.volume;
				
				audioUI_OperatingSystemGlitch_Asset.pitch = clip.pitch * busPitch;
				pitch = clip.pitch;
				
				audioUI_OperatingSystemGlitch_Asset.loop = clip.loop;
				audioUI_OperatingSystemGlitch_Asset.Play();
			}
		}
	}
	
	public void audioUI_OperatingSystemGlitch_Asset_Stop()
	{
		if(audioUI_OperatingSystemGlitch_Asset != null)
			audioUI_OperatingSystemGlitch_Asset.Stop();
	}
	
	/// <summary>
	/// Lowers the volume by deltaTime / speed each frame, so speed is seconds per full unit of
	/// volume: from 0.6 with speed 2 the fade takes 1.2 s. It writes from its own copy, so a bus
	/// change during the fade is overwritten on the next frame.
	/// </summary>
	public IEnumerator _audioUI_OperatingSystemGlitch_Asset_Stop(float speed)
	{
		float startVol = audioUI_OperatingSystemGlitch_Asset.volume;
		while(audioUI_OperatingSystemGlitch_Asset.volume != 0)
		{
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1.0f / speed));
			audioUI_OperatingSystemGlitch_Asset.volume = startVol;
			yield return null;
		}
		audioUI_OperatingSystemGlitch_Asset.Stop();
	}

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
		yield break;
	}

	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioUI_OperatingSystemGlitch_Asset != null)
			audioUI_OperatingSystemGlitch_Asset.pitch = newPitch * pitch;

		busPitch = newPitch;
	}

	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioUI_OperatingSystemGlitch_Asset != null)
			audioUI_OperatingSystemGlitch_Asset.volume = newVolume * volume;

		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state)
	{
		// Both coroutines start in this order and each runs to its first yield at once, so the
		// fade-out copy takes the old clip before the fade-in replaces it.
		if(stateGroupName == group && lastSavedState != state)
		{
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			
			lastSavedState = state;
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = UI_OperatingSystemGlitch_Asset.ReturnFadeInTime();
		
		AudioSource source2 = gameObject.AddComponent<AudioSource>();

		source2.clip = audioUI_OperatingSystemGlitch_Asset.clip;
		// Only clip, time, volume and pitch are copied; loop, spread and maxDistance keep
		// AudioSource defaults.
		source2.Play();
		source2.time = audioUI_OperatingSystemGlitch_Asset.time;
		source2.volume = audioUI_OperatingSystemGlitch_Asset.volume;
		source2.pitch = audioUI_OperatingSystemGlitch_Asset.pitch;
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		while (source2.volume > 0.0f)
		{
			// Uses real time, so timeScale does not affect the fade. Lerp clamps t at 1: starting
			// at 0.8 with fade time 2, volume is 0.6 after 0.5 s and 0 after 2 s, which ends the
			// loop.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
			yield return null;
		}
		
		Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = UI_OperatingSystemGlitch_Asset.ReturnClip();
		
		if(info.clipName != "NULL")
		{
			// Storing the new clip volume lets later bus changes scale the new clip; pitch is not
			// refreshed here.
			volume = info.volume;
		
			float fadeTime = UI_OperatingSystemGlitch_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			
			audioUI_OperatingSystemGlitch_Asset.volume = 0;
		
			audioUI_OperatingSystemGlitch_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
			audioUI_OperatingSystemGlitch_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;

			while (audioUI_OperatingSystemGlitch_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioUI_OperatingSystemGlitch_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
				yield return null;
			}

			audioUI_OperatingSystemGlitch_Asset.volume = targetVolume;
		}
		else
		{
			// The main source is muted but not stopped, and a stored volume of 0 keeps later bus
			// adjustments at 0.
			audioUI_OperatingSystemGlitch_Asset.volume = 0;
			volume = 0;
		}
	}
}
