/*
 * Drives one sound asset through an AudioSource created in Awake. Awake also links the source to
 * the asset's bus and, if the asset has a state group, to global state changes before playing the
 * clip. Volume and pitch are set as clip value times bus value when the clip starts and when the
 * bus changes. A state change for this class's group hands the current sound to a temporary source
 * that fades out while the main source reloads its clip and fades in over the same time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Plays E2_TestComplete on Awake; PlayEvent can be called again when needed.

public class E2_1_TestComplete : AudioEvent
{
	public static E2_1_TestComplete instance;

	public bool init = false;

	// Unity AudioSource. Holds the clip for this Event.
	private AudioSource audioE2_TestComplete_Asset;

	// For Events with State Changes.
	[HideInInspector] public string stateGroupName = string.Empty;
	[HideInInspector] public string lastSavedState = string.Empty;

	// Bus data.
	private float volume = 1;
	/// <summary>
	/// Latest bus volume factor, initially 1, so a clip started before any bus change plays at its
	/// own volume.
	/// </summary>
	private float busVolume = 1;
	private float pitch = 1;
	private float busPitch = 1;

	// Set all public variables and start playing the clip.
	public void Awake()
	{
		instance = this;

		audioE2_TestComplete_Asset = gameObject.AddComponent<AudioSource>();

		audioE2_TestComplete_Asset.maxDistance = E2_TestComplete_Asset.ReturnAttenuation();
		audioE2_TestComplete_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioE2_TestComplete_Asset.spread = 20;
		audioE2_TestComplete_Asset.playOnAwake = false;

		// Adjust Bus variables to this sound.
		AudioBus b = E2_TestComplete_Asset.ReturnBusInstance();
		b.OnVolumeAdjustment += AdjustVolumeFromBus;
		b.OnPitchAdjustment += AdjustPitchFromBus;

		// If State Group Name is not empty, then it must have a State change. Prepare for it.
		stateGroupName = E2_TestComplete_Asset.ReturnStateGroupName();

		if (stateGroupName != string.Empty) 
		{
			// This class name, not the asset's group name, is the key StateUpdated compares
			// against.
			stateGroupName = "E2_1_TestComplete";

			audioE2_TestComplete_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}

		init = true;

		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus b = E2_TestComplete_Asset.ReturnBusInstance();
		b.OnVolumeAdjustment -= AdjustVolumeFromBus;
		b.OnPitchAdjustment -= AdjustPitchFromBus;
		// The state-change event is static, so without this it would keep calling into the
		// destroyed component.
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	public override void PlayEvent()
	{
		// Play the sound.
		if (init == true) 
		{
			WwiseClipInfo clipInfo = E2_TestComplete_Asset.ReturnClip();

			if (clipInfo.clipName != "NULL")
			{
				// Recording the initial state means a StateUpdated for that same state is ignored.
				lastSavedState = clipInfo.initialStateName;

				audioE2_TestComplete_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				audioE2_TestComplete_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				// Clip pitch times bus pitch, e.g. 1.2 × 0.5 = 0.6; the clip pitch alone is kept
				// for later bus changes.
				audioE2_TestComplete_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioE2_TestComplete_Asset.loop = clipInfo.loop;
								
				audioE2_TestComplete_Asset.Play();
			}
		}
	}

	// These two next functions stop the sound, at once or over time.

	public void audioE2_TestComplete_Asset_Stop()
	{
		if(audioE2_TestComplete_Asset != null)
		{
			audioE2_TestComplete_Asset.Stop();
		}
	}

	public IEnumerator _audioE2_TestComplete_Asset_Stop(float speed) 
	{
		float startVol = audioE2_TestComplete_Asset.volume;

		while (audioE2_TestComplete_Asset.volume != 0) 
		{			
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
			audioE2_TestComplete_Asset.volume = startVol;
 
			yield return null;
		}

		audioE2_TestComplete_Asset.Stop();
	}

	// Plays a source after a delay.
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) 
	{
		// Works on any AudioSource passed in, not only this component's own.
		yield return new WaitForSeconds(delay);
		s.Play();
	}

	// Bus control.
	
	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioE2_TestComplete_Asset != null)
		{
			audioE2_TestComplete_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}

	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioE2_TestComplete_Asset != null)
		{
			// Rescales from the stored clip volume, e.g. clip 0.8 with new bus 0.25 gives 0.2,
			// whatever the current source volume.
			audioE2_TestComplete_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;

	}

	// Crossfade to another State inside the clip.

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
		// Fade time is read on each crossfade, so the asset decides how long both fades last.
		float fadeTime = E2_TestComplete_Asset.ReturnFadeInTime();

		AudioSource source2 = gameObject.AddComponent<AudioSource>();

		source2.clip = audioE2_TestComplete_Asset.clip;
		source2.Play();
		source2.time = audioE2_TestComplete_Asset.time;
		source2.volume = audioE2_TestComplete_Asset.volume;
		source2.pitch = audioE2_TestComplete_Asset.pitch;

		float startTime = Time.realtimeSinceStartup;

		float startVolume = source2.volume;

		while(source2.volume > 0)
		{
			// t is elapsed time over fadeTime, e.g. 1 second of 4 gives 0.25 and a volume at three
			// quarters of startVolume.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;

			source2.volume = Mathf.Lerp(startVolume, 0.0f, t);

			yield return null;
		}

		Destroy(source2);

		yield break;
	}

	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = E2_TestComplete_Asset.ReturnClip();
		if(info.clipName != "NULL")
		{		
			volume = info.volume;

			float fadeTime = E2_TestComplete_Asset.ReturnFadeInTime();

			float targetVolume = volume * busVolume;

			audioE2_TestComplete_Asset.volume = 0.0f;

			audioE2_TestComplete_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioE2_TestComplete_Asset.Play();

			float startTime = Time.realtimeSinceStartup;

			while(audioE2_TestComplete_Asset.volume < targetVolume)
			{
				// Volume rises from 0 to targetVolume over fadeTime, reaching it once t is 1,
				// which ends the loop.
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;

				audioE2_TestComplete_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);

				yield return null;
			}

			audioE2_TestComplete_Asset.volume = targetVolume;
		} else
		{
			// The source keeps its previous clip playing, now at volume 0.
			audioE2_TestComplete_Asset.volume = 0.0f;
			volume = 0.0f;
		}
	}
}
