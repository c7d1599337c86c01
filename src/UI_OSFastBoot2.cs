/*
 * Drives a single AudioSource that Awake adds and configures from UI_OSFastBoot2_Asset, then plays
 * immediately. Volume and pitch come from clip values times the latest bus values. A state change
 * in its group runs two coroutines at once: one fades the old clip out on a temporary source, the
 * other fades the new clip in on the main one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_OSFastBoot2 : AudioEvent 
{
	/// <summary>
	/// Each Awake overwrites this, so it refers to the most recently awakened instance.
	/// </summary>
	public static UI_OSFastBoot2 instance;
	
	public bool init = false;
	
	AudioSource audioUI_OSFastBoot2_Asset;


	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;

	/// <summary>
	/// The stored clip factors let a bus callback recompute the output, e.g. bus 0.5 with clip
	/// pitch 1.2 sets pitch 0.6.
	/// </summary>
	float volume = 1f;
	float busVolume = 1f;
	float pitch = 1f;
	float busPitch = 1f;
	
	
	public void Awake()
	{
		instance = this;
		
		audioUI_OSFastBoot2_Asset = gameObject.AddComponent<AudioSource>();
		audioUI_OSFastBoot2_Asset.maxDistance = UI_OSFastBoot2_Asset.ReturnAttenuation();
		audioUI_OSFastBoot2_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioUI_OSFastBoot2_Asset.spread = 20f;
		audioUI_OSFastBoot2_Asset.playOnAwake = false;
		
		AudioBus bus = UI_OSFastBoot2_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;

		stateGroupName = UI_OSFastBoot2_Asset.ReturnStateGroupName();
		// Only a non-empty group enables state crossfades; the group is then renamed to the class
		// name used for matching in StateUpdated.
		if (stateGroupName != string.Empty)
		{
			stateGroupName = "UI_OSFastBoot2";
			audioUI_OSFastBoot2_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}

		init = true;

		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = UI_OSFastBoot2_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent()
	{

		if (init)
		{
			WwiseClipInfo clipInfo = UI_OSFastBoot2_Asset.ReturnClip();
			
			// Skipped entirely for a clip named "NULL", so lastSavedState keeps its previous
			// value.
			if (clipInfo.clipName != "NULL")
			{
				lastSavedState = clipInfo.initialStateName;
				
				audioUI_OSFastBoot2_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				audioUI_OSFastBoot2_Asset.volume = (clipInfo.volume * busVolume);
				this.volume = clipInfo.volume;
				audioUI_OSFastBoot2_Asset.pitch = (clipInfo.pitch * busPitch);
				pitch = clipInfo.pitch;
				audioUI_OSFastBoot2_Asset.loop = clipInfo.loop;
				audioUI_OSFastBoot2_Asset.Play();
			}
		}
	}

	public void audioUI_OSFastBoot2_Asset_Stop()
	{
		// Guards calls made before Awake created the source or after Unity destroyed it.
		if (audioUI_OSFastBoot2_Asset != null)
		{
			audioUI_OSFastBoot2_Asset.Stop();
		}
	}//method

	public IEnumerator _audioUI_OSFastBoot2_Asset_Stop(float speed)
	{
		float startVol = audioUI_OSFastBoot2_Asset.volume;
		
		while (audioUI_OSFastBoot2_Asset.volume != 0)
		{
			// startVol is tracked in its own variable and steps down by Time.deltaTime / speed
			// each frame until it is 0; then the source is stopped.
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));		
			audioUI_OSFastBoot2_Asset.volume = startVol;
			
			yield return null;
		}
		
		audioUI_OSFastBoot2_Asset.Stop();
	}//_audioUI_OSFastBoot2_Asset_Stop
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}

	public void AdjustPitchFromBus(float newPitch)
	{
		if (audioUI_OSFastBoot2_Asset != null)
		{
			audioUI_OSFastBoot2_Asset.pitch = newPitch * pitch;
		}

		busPitch = newPitch;
	}

	public void AdjustVolumeFromBus(float newVolume)
	{
		if (audioUI_OSFastBoot2_Asset != null)
		{
			audioUI_OSFastBoot2_Asset.volume = newVolume * volume;
		}

		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state)
	{
		if (stateGroupName == group && lastSavedState != state)
		{
			// Order matters because each coroutine runs up to its first yield inside
			// StartCoroutine, so the copy of the old clip happens before the main source is
			// changed.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());

			lastSavedState = state;
		}
	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = UI_OSFastBoot2_Asset.ReturnFadeInTime();

		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioUI_OSFastBoot2_Asset.clip;
		source2.Play();
		source2.time = audioUI_OSFastBoot2_Asset.time;
		source2.volume = audioUI_OSFastBoot2_Asset.volume;
		source2.pitch = audioUI_OSFastBoot2_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;


		while (source2.volume > 0f)
		{
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;

			source2.volume = Mathf.Lerp(startVolume, 0f, t);

			yield return null;
		}

		Destroy(source2);
	}

	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = UI_OSFastBoot2_Asset.ReturnClip();

		if (info.clipName != "NULL")
		{
			this.volume = info.volume;

			float fadeTime = UI_OSFastBoot2_Asset.ReturnFadeInTime();

			float targetVolume = volume * busVolume;

			audioUI_OSFastBoot2_Asset.volume = 0f;
			audioUI_OSFastBoot2_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioUI_OSFastBoot2_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			
			// Lerp reaches targetVolume once fadeTime real seconds have passed, which ends the
			// loop; a target of 0 skips the loop entirely.
			while (audioUI_OSFastBoot2_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				
				audioUI_OSFastBoot2_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
				
				yield return null;
			}

			// Pins the exact target after the loop.
			audioUI_OSFastBoot2_Asset.volume = targetVolume;
		}
		else
		{
			audioUI_OSFastBoot2_Asset.volume = 0f;
			this.volume = 0f;
		}
	}
}//class
