/*
 * Wraps one sound asset in a Unity AudioSource that Awake creates, configures and starts at once;
 * PlayEvent can later reload and restart the clip. The volume and pitch heard are the clip's own
 * value times the latest bus value, which the bus event handlers keep in step. When the asset
 * reports a state group, the global state-change event starts a crossfade. One coroutine fades a
 * copy of the current sound out on a temporary second source while another loads the clip into the
 * main source and fades it in. OnDestroy removes every handler Awake added.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Plays E2_1_SecurityDroidUsePannel_Power on Awake; PlayEvent can be called again when needed.

public class E2_1_SecurityDroidUsePannelSuccess : AudioEvent
{
	public static E2_1_SecurityDroidUsePannelSuccess instance;

	/// <summary>
	/// Stays false until Awake has built the AudioSource, so PlayEvent called earlier does nothing.
	/// </summary>
	public bool init = false;

	// Unity AudioSource. Holds the clip for this Event.
	private AudioSource audioE2_1_SecurityDroidUsePannel_Power_Asset;

	// For Events with State Changes.
	[HideInInspector] public string stateGroupName = string.Empty;
	[HideInInspector] public string lastSavedState = string.Empty;

	// Bus data.
	private float volume = 1;
	private float busVolume = 1;
	private float pitch = 1;
	private float busPitch = 1;

	// Set all public variables and start playing the clip.
	public void Awake()
	{
		instance = this;

		audioE2_1_SecurityDroidUsePannel_Power_Asset = gameObject.AddComponent<AudioSource>();

		audioE2_1_SecurityDroidUsePannel_Power_Asset.maxDistance = E2_1_SecurityDroidUsePannel_Power_Asset.ReturnAttenuation();
		audioE2_1_SecurityDroidUsePannel_Power_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioE2_1_SecurityDroidUsePannel_Power_Asset.spread = 20;
		audioE2_1_SecurityDroidUsePannel_Power_Asset.playOnAwake = false;

		// Adjust Bus variables to this sound.
		AudioBus b = E2_1_SecurityDroidUsePannel_Power_Asset.ReturnBusInstance();
		// OnDestroy removes these handlers; otherwise the bus would keep calling into a destroyed
		// component.
		b.OnVolumeAdjustment += AdjustVolumeFromBus;
		b.OnPitchAdjustment += AdjustPitchFromBus;

		// If State Group Name is not empty, then it must have a State change. Prepare for it.
		stateGroupName = E2_1_SecurityDroidUsePannel_Power_Asset.ReturnStateGroupName();

		if (stateGroupName != string.Empty) 
		{
			// StateUpdated matches this class name as the group key; the asset's own group name
			// only decides whether states are used.
			stateGroupName = "E2_1_SecurityDroidUsePannelSuccess";

			// PlayEvent runs right after and sets loop from the clip info, so this value only
			// remains when the clip name is NULL.
			audioE2_1_SecurityDroidUsePannel_Power_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}

		init = true;

		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus b = E2_1_SecurityDroidUsePannel_Power_Asset.ReturnBusInstance();
		b.OnVolumeAdjustment -= AdjustVolumeFromBus;
		b.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	public override void PlayEvent()
	{
		// Play the sound.
		if (init == true) 
		{
			WwiseClipInfo clipInfo = E2_1_SecurityDroidUsePannel_Power_Asset.ReturnClip();

			if (clipInfo.clipName != "NULL")
			{
				lastSavedState = clipInfo.initialStateName;

				audioE2_1_SecurityDroidUsePannel_Power_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				// Heard volume is clip volume times bus volume, e.g. 0.8 × 0.5 = 0.4; the raw 0.8
				// is stored so a later bus change can be reapplied.
				audioE2_1_SecurityDroidUsePannel_Power_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioE2_1_SecurityDroidUsePannel_Power_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioE2_1_SecurityDroidUsePannel_Power_Asset.loop = clipInfo.loop;
								
				audioE2_1_SecurityDroidUsePannel_Power_Asset.Play();
			}
		}
	}

	// These two next functions stop the sound, at once or over time.

	public void audioE2_1_SecurityDroidUsePannel_Power_Asset_Stop()
	{
		if(audioE2_1_SecurityDroidUsePannel_Power_Asset != null)
		{
			audioE2_1_SecurityDroidUsePannel_Power_Asset.Stop();
		}
	}

	public IEnumerator _audioE2_1_SecurityDroidUsePannel_Power_Asset_Stop(float speed) 
	{
		float startVol = audioE2_1_SecurityDroidUsePannel_Power_Asset.volume;

		while (audioE2_1_SecurityDroidUsePannel_Power_Asset.volume != 0) 
		{			
			// Each frame lowers the volume by deltaTime/speed, so speed is seconds per unit of
			// volume: with speed 2, volume 1 reaches exactly 0 after about 2 seconds, ending the
			// loop before Stop.
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
			audioE2_1_SecurityDroidUsePannel_Power_Asset.volume = startVol;
 
			yield return null;
		}

		audioE2_1_SecurityDroidUsePannel_Power_Asset.Stop();
	}

	// Plays a source after a delay.
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) 
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}

	// Bus control.
	
	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioE2_1_SecurityDroidUsePannel_Power_Asset != null)
		{
			audioE2_1_SecurityDroidUsePannel_Power_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}

	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioE2_1_SecurityDroidUsePannel_Power_Asset != null)
		{
			audioE2_1_SecurityDroidUsePannel_Power_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;

	}

	// Crossfade to another State inside the clip.

	public void StateUpdated(string group, string state)
	{
		if(stateGroupName == group && lastSavedState != state)
		{					
			// Both coroutines start in the same frame, so the old sound fades out on a copy while
			// the main source fades in.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());

			lastSavedState = state;
		}
	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = E2_1_SecurityDroidUsePannel_Power_Asset.ReturnFadeInTime();

		AudioSource source2 = gameObject.AddComponent<AudioSource>();

		source2.clip = audioE2_1_SecurityDroidUsePannel_Power_Asset.clip;
		source2.Play();
		// Time is set after Play so the copy carries on from the main source's current position
		// rather than the start.
		source2.time = audioE2_1_SecurityDroidUsePannel_Power_Asset.time;
		source2.volume = audioE2_1_SecurityDroidUsePannel_Power_Asset.volume;
		source2.pitch = audioE2_1_SecurityDroidUsePannel_Power_Asset.pitch;

		float startTime = Time.realtimeSinceStartup;

		float startVolume = source2.volume;

		while(source2.volume > 0)
		{
			// Lerp clamps t to 1, so with fadeTime 2 and startVolume 0.8 the volume is 0.6 after
			// 0.5 seconds and 0 after 2 seconds, which ends the loop.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;

			source2.volume = Mathf.Lerp(startVolume, 0.0f, t);

			yield return null;
		}

		Destroy(source2);

		yield break;
	}

	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = E2_1_SecurityDroidUsePannel_Power_Asset.ReturnClip();
		if(info.clipName != "NULL")
		{		
			volume = info.volume;

			float fadeTime = E2_1_SecurityDroidUsePannel_Power_Asset.ReturnFadeInTime();

			float targetVolume = volume * busVolume;

			audioE2_1_SecurityDroidUsePannel_Power_Asset.volume = 0.0f;

			audioE2_1_SecurityDroidUsePannel_Power_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioE2_1_SecurityDroidUsePannel_Power_Asset.Play();

			float startTime = Time.realtimeSinceStartup;

			while(audioE2_1_SecurityDroidUsePannel_Power_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;

				audioE2_1_SecurityDroidUsePannel_Power_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);

				yield return null;
			}

			audioE2_1_SecurityDroidUsePannel_Power_Asset.volume = targetVolume;
		} else
		{
			// With no clip for the new state the main source is silenced and volume zeroed, so
			// later bus changes keep it at 0.
			audioE2_1_SecurityDroidUsePannel_Power_Asset.volume = 0.0f;
			volume = 0.0f;
		}
	}
}
