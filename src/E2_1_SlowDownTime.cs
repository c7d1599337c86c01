/*
 * Plays one sound asset through an AudioSource that Awake builds and configures. Each PlayEvent
 * made once init is set also calls SetPitch on the environmental and music bus singletons. The
 * clip itself is only started when its name is not NULL, but the two bus calls run either way. Bus
 * handlers rescale the source when the asset's bus changes volume or pitch, and global state
 * changes for this class's group start a crossfade run by two coroutines in parallel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Plays E2_1_SlowDownTime on Awake; PlayEvent can be called again when needed.

public class E2_1_SlowDownTime : AudioEvent
{
	public static E2_1_SlowDownTime instance;

	public bool init = false;

	// Unity AudioSource. Holds the clip for this Event.
	private AudioSource audioSlowDownTime_Asset;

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

		audioSlowDownTime_Asset = gameObject.AddComponent<AudioSource>();

		// With linear rolloff the sound falls to silence at this distance taken from the asset.
		audioSlowDownTime_Asset.maxDistance = SlowDownTime_Asset.ReturnAttenuation();
		audioSlowDownTime_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioSlowDownTime_Asset.spread = 20;
		audioSlowDownTime_Asset.playOnAwake = false;

		// Adjust Bus variables to this sound.
		AudioBus b = SlowDownTime_Asset.ReturnBusInstance();
		b.OnVolumeAdjustment += AdjustVolumeFromBus;
		b.OnPitchAdjustment += AdjustPitchFromBus;

		// If State Group Name is not empty, then it must have a State change. Prepare for it.
		stateGroupName = SlowDownTime_Asset.ReturnStateGroupName();

		if (stateGroupName != string.Empty) 
		{
			stateGroupName = "E2_1_SlowDownTime";

			audioSlowDownTime_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}

		init = true;

		// Awake calls PlayEvent itself, so the bus pitch calls happen as soon as the component
		// wakes.
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus b = SlowDownTime_Asset.ReturnBusInstance();
		b.OnVolumeAdjustment -= AdjustVolumeFromBus;
		b.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	public override void PlayEvent()
	{
		// Play the sound.
		if (init == true) 
		{
			WwiseClipInfo clipInfo = SlowDownTime_Asset.ReturnClip();

			if (clipInfo.clipName != "NULL")
			{
				lastSavedState = clipInfo.initialStateName;

				audioSlowDownTime_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				audioSlowDownTime_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioSlowDownTime_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioSlowDownTime_Asset.loop = clipInfo.loop;
								
				audioSlowDownTime_Asset.Play();
			}

			// Runs whenever init is set, even when the clip name is NULL; both buses receive the
			// same arguments.
			Environmental_Bus.instance.SetPitch(0f, 3f, 0.5f);

			Music_Bus.instance.SetPitch(0f, 3f, 0.5f);
		}
	}

	// These two next functions stop the sound, at once or over time.

	public void audioSlowDownTime_Asset_Stop()
	{
		if(audioSlowDownTime_Asset != null)
		{
			audioSlowDownTime_Asset.Stop();
		}
	}

	public IEnumerator _audioSlowDownTime_Asset_Stop(float speed) 
	{
		float startVol = audioSlowDownTime_Asset.volume;

		while (audioSlowDownTime_Asset.volume != 0) 
		{			
			// MoveTowards never overshoots 0, so the volume lands on exactly 0 and the != check
			// ends the loop.
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
			audioSlowDownTime_Asset.volume = startVol;
 
			yield return null;
		}

		audioSlowDownTime_Asset.Stop();
	}

	// Plays a source after a delay.
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) 
	{
		// WaitForSeconds counts scaled time, so this delay lengthens when Time.timeScale is
		// lowered, unlike the crossfades.
		yield return new WaitForSeconds(delay);
		s.Play();
	}

	// Bus control.
	
	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioSlowDownTime_Asset != null)
		{
			audioSlowDownTime_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}

	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioSlowDownTime_Asset != null)
		{
			audioSlowDownTime_Asset.volume = newVolume * volume;
		}
		// Stored even when no source exists yet, so the next PlayEvent or fade-in applies it.
		busVolume = newVolume;

	}

	// Crossfade to another State inside the clip.

	public void StateUpdated(string group, string state)
	{
		if(stateGroupName == group && lastSavedState != state)
		{					
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());

			// Updated after both coroutines start; another change to a different state while a
			// crossfade runs starts a further pair.
			lastSavedState = state;
		}
	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = SlowDownTime_Asset.ReturnFadeInTime();

		AudioSource source2 = gameObject.AddComponent<AudioSource>();

		source2.clip = audioSlowDownTime_Asset.clip;
		source2.Play();
		// The copy takes the main source's playback position, volume and pitch, so the fade-out
		// continues the sound the main source was playing.
		source2.time = audioSlowDownTime_Asset.time;
		source2.volume = audioSlowDownTime_Asset.volume;
		source2.pitch = audioSlowDownTime_Asset.pitch;

		float startTime = Time.realtimeSinceStartup;

		float startVolume = source2.volume;

		while(source2.volume > 0)
		{
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;

			source2.volume = Mathf.Lerp(startVolume, 0.0f, t);

			yield return null;
		}

		Destroy(source2);

		yield break;
	}

	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = SlowDownTime_Asset.ReturnClip();
		if(info.clipName != "NULL")
		{		
			volume = info.volume;

			float fadeTime = SlowDownTime_Asset.ReturnFadeInTime();

			float targetVolume = volume * busVolume;

			// Starting from silence lets the loop below ramp up from 0; pitch and loop keep their
			// earlier values.
			audioSlowDownTime_Asset.volume = 0.0f;

			audioSlowDownTime_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioSlowDownTime_Asset.Play();

			float startTime = Time.realtimeSinceStartup;

			while(audioSlowDownTime_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;

				audioSlowDownTime_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);

				yield return null;
			}

			audioSlowDownTime_Asset.volume = targetVolume;
		} else
		{
			// With no clip for the new state the source is muted and volume zeroed, so bus changes
			// also leave it at 0.
			audioSlowDownTime_Asset.volume = 0.0f;
			volume = 0.0f;
		}
	}
}
