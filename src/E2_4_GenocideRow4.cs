/*
 * Plays one sound asset through an AudioSource it creates, scaling the clip's volume and pitch by
 * values from AudioBus events. Unlike the other row events, its PlayEvent also asks any component
 * on the same GameObject to stop an alarm sound. When the asset has a state group, the group name
 * becomes "E2_4_GenocideRow4" and AudioWrapper state changes for it trigger a crossfade. In that
 * crossfade a temporary copy of the old sound fades out while the main source fades in the asset's
 * current clip.
 */
using UnityEngine;
using System.Collections;

public class E2_4_GenocideRow4 : AudioEvent
{
	/// <summary>
	/// Only one reference is kept; each Awake replaces it.
	/// </summary>
	public static E2_4_GenocideRow4 instance;
	public bool init;

	/// <summary>
	/// Created and owned by this component in Awake; the bus handlers check it for null before
	/// writing.
	/// </summary>
	AudioSource audioE2_4_GenocideRow1_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;

	float volume = 1.0f;
	float busVolume = 1.0f;
	
	float pitch = 1.0f;
	float busPitch = 1.0f;

	public void Awake()
	{
		instance = this;
		
		audioE2_4_GenocideRow1_Asset = gameObject.AddComponent<AudioSource>();
		// maxDistance comes from the asset, with a custom rolloff and a spread of 20.
		audioE2_4_GenocideRow1_Asset.maxDistance = E2_4_GenocideRow1_Asset.ReturnAttenuation();
		audioE2_4_GenocideRow1_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_4_GenocideRow1_Asset.spread = 20;
		audioE2_4_GenocideRow1_Asset.playOnAwake = false;
		
		AudioBus E2_4_GenocideRow1_Asset_bus = E2_4_GenocideRow1_Asset.ReturnBusInstance();
		E2_4_GenocideRow1_Asset_bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		E2_4_GenocideRow1_Asset_bus.OnPitchAdjustment += AdjustPitchFromBus;

		stateGroupName = E2_4_GenocideRow1_Asset.ReturnStateGroupName();
		if (stateGroupName != string.Empty)
		{
			stateGroupName = "E2_4_GenocideRow4";
			// PlayEvent overwrites this loop flag with clip.loop whenever a clip is found.
			audioE2_4_GenocideRow1_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		// Removes the same handlers that Awake added, so the bus and AudioWrapper stop calling
		// into a destroyed component.
		AudioBus E2_4_GenocideRow1_Asset_bus = E2_4_GenocideRow1_Asset.ReturnBusInstance();
		E2_4_GenocideRow1_Asset_bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		E2_4_GenocideRow1_Asset_bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	public override void PlayEvent()
	{
		if (init)
		{
			WwiseClipInfo clip = E2_4_GenocideRow1_Asset.ReturnClip();
			if (clip.clipName != "NULL")
			{
				// The first state event with this same state name causes no crossfade.
				lastSavedState = clip.initialStateName;
				audioE2_4_GenocideRow1_Asset.clip = Resources.Load("SFX/" + clip.clipName) as AudioClip;
				audioE2_4_GenocideRow1_Asset.volume = clip.volume * busVolume;
				volume = clip.volume;
				
				audioE2_4_GenocideRow1_Asset.pitch = clip.pitch * busPitch;
				pitch = clip.pitch;
				
				audioE2_4_GenocideRow1_Asset.loop = clip.loop;
				audioE2_4_GenocideRow1_Asset.Play();
			}
			// Sent whenever init is true, even when the clip is "NULL". It passes 1f to any
			// component on this GameObject with that method name, and DontRequireReceiver avoids
			// an error when none has it.
			gameObject.SendMessage("_audioE2_4_PushGenocideButton_Alarm_Asset_Stop", 1f, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void audioE2_4_GenocideRow1_Asset_Stop()
	{
		if(audioE2_4_GenocideRow1_Asset != null)
		{
			audioE2_4_GenocideRow1_Asset.Stop();
		}
	}

	public IEnumerator _audioE2_4_GenocideRow1_Asset_Stop(float speed)
	{
		float startVol = audioE2_4_GenocideRow1_Asset.volume;
		while(audioE2_4_GenocideRow1_Asset.volume != 0)
		{
			// Example: from 0.6 with speed 2 the step is 0.5 per second, so the volume reaches
			// exactly 0 after 1.2 s and the source stops.
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * 1/speed);
			audioE2_4_GenocideRow1_Asset.volume = startVol;
			yield return null;
		}
		audioE2_4_GenocideRow1_Asset.Stop();
	}

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}

	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioE2_4_GenocideRow1_Asset != null)
		{
			audioE2_4_GenocideRow1_Asset.pitch = newPitch * pitch;
		}
		
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioE2_4_GenocideRow1_Asset != null)
		{
			// Example: clip volume 0.8 with a bus volume of 0.5 sets 0.4.
			audioE2_4_GenocideRow1_Asset.volume = newVolume * volume;
		}
		
		// Kept so that PlayEvent and the fade-in scale new clips by it.
		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state)
	{
		if(stateGroupName == group)
		{
			if(lastSavedState != state) //if state has changed
			{
				// StartCoroutine runs each coroutine up to its first yield immediately, so the
				// copy captures the old clip before the fade-in replaces it; swapping these two
				// calls would copy the new clip.
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());
				
				lastSavedState = state;
			}
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = E2_4_GenocideRow1_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_4_GenocideRow1_Asset.clip;
		source2.Play();
		// Set after Play so the copy resumes at the main source's position.
		source2.time = audioE2_4_GenocideRow1_Asset.time;
		source2.volume = audioE2_4_GenocideRow1_Asset.volume;
		source2.pitch = audioE2_4_GenocideRow1_Asset.pitch;
			
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while(source2.volume > 0)
		{
			// Real time is used, so pausing by time scale does not stall the fade. With fadeTime 2
			// and a start of 0.6, the volume is 0.3 at 1 s and 0 at 2 s.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		
		Destroy(source2);
	}

	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = E2_4_GenocideRow1_Asset.ReturnClip();
		if(info.clipName != "NULL")
		{
			volume = info.volume;
			float fadeTime = E2_4_GenocideRow1_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
	
			// Starting at 0 lets the new clip rise from silence while the copy fades out.
			audioE2_4_GenocideRow1_Asset.volume = 0;

			audioE2_4_GenocideRow1_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioE2_4_GenocideRow1_Asset.Play();

			float startTime = Time.realtimeSinceStartup;
			while(audioE2_4_GenocideRow1_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_4_GenocideRow1_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			
			audioE2_4_GenocideRow1_Asset.volume = targetVolume;
		}
		else
		{
			// The source keeps its current clip at zero volume, and the stored volume of 0 holds
			// later bus adjustments at 0.
			audioE2_4_GenocideRow1_Asset.volume = 0;
			volume = 0;
		}
	}
}
