/*
 * Plays a single sound effect on an AudioSource it adds at Awake and keeps that source in step
 * with an AudioBus and with state changes. Volume and pitch are kept as base values from the clip
 * info times the last bus values, and a bus event immediately reapplies the product. When
 * AudioWrapper reports a new state for the matching group, the current sound is handed to a
 * temporary source that fades out while the main source fades in a newly fetched clip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class E2_LadderDrop : AudioEvent
{		
	public static E2_LadderDrop instance;
	/// <summary>
	/// Set last in Awake, after the source exists; PlayEvent does nothing while it is false.
	/// </summary>
	public bool init;
	AudioSource audioE2_LadderDrop_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	float volume = 1f;
	float busVolume = 1f;
	float pitch = 1f;
	float busPitch = 1f;
	
	public void Awake()
	{
		instance = this;
		
		audioE2_LadderDrop_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_LadderDrop_Asset.maxDistance = E2_LadderDrop_Asset.ReturnAttenuation();
		audioE2_LadderDrop_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_LadderDrop_Asset.spread = 20;
		audioE2_LadderDrop_Asset.playOnAwake = false;

		AudioBus ab = E2_LadderDrop_Asset.ReturnBusInstance();
		ab.OnVolumeAdjustment += AdjustVolumeFromBus;
		ab.OnPitchAdjustment += AdjustPitchFromBus;

		stateGroupName = E2_LadderDrop_Asset.ReturnStateGroupName();
		// Only with a non-empty state group does the source loop and listen for state changes,
		// under this fixed name rather than the returned one.
		if (stateGroupName != string.Empty) {
			stateGroupName = "E2_LadderDrop";
			audioE2_LadderDrop_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}

		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus ab = E2_LadderDrop_Asset.ReturnBusInstance();
		ab.OnVolumeAdjustment -= AdjustVolumeFromBus;
		ab.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent() {
		if (init) {
			WwiseClipInfo wci = E2_LadderDrop_Asset.ReturnClip();
			// A "NULL" clip name skips loading and playing, leaving lastSavedState and the base
			// values as they were.
			if (wci.clipName != "NULL") {
				lastSavedState = wci.initialStateName;
				audioE2_LadderDrop_Asset.clip = Resources.Load ("SFX/" + wci.clipName) as AudioClip;
				audioE2_LadderDrop_Asset.volume = wci.volume * busVolume;
				volume = wci.volume;

				audioE2_LadderDrop_Asset.pitch = wci.pitch * busPitch;
				pitch = wci.pitch;

				audioE2_LadderDrop_Asset.loop = wci.loop;

				audioE2_LadderDrop_Asset.Play();
			}
		}
	}

	public void audioE2_LadderDrop_Asset_Stop() {
		if (audioE2_LadderDrop_Asset != null) {
			audioE2_LadderDrop_Asset.Stop ();
		}
	}

	public IEnumerator _audioE2_LadderDrop_Asset_Stop(float speed)
	{
		float startVol = audioE2_LadderDrop_Asset.volume;
		while (audioE2_LadderDrop_Asset.volume != 0)
		{
			// speed is roughly the seconds a fade from full volume takes: volume 1 with speed 3
			// falls by one third per second.
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime*(1/speed));
			audioE2_LadderDrop_Asset.volume = startVol;
			yield return null;
		}
		audioE2_LadderDrop_Asset.Stop();
	}
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		yield return new WaitForSeconds(delay);
		s.Play();
	}

	public void AdjustPitchFromBus(float newPitch) {
		if (audioE2_LadderDrop_Asset != null) {
			audioE2_LadderDrop_Asset.pitch = newPitch * pitch;
		}

		busPitch = newPitch;
	}

	public void AdjustVolumeFromBus(float newVolume) {
		if (audioE2_LadderDrop_Asset != null) {
			audioE2_LadderDrop_Asset.volume = newVolume * volume;
		}

		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state) {
		if (stateGroupName == group && lastSavedState != state) {
			// The fade-out runs first up to its first yield, capturing the old clip before the
			// fade-in replaces it; swapping these calls would copy the new clip at volume 0.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = E2_LadderDrop_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		
		source2.clip = audioE2_LadderDrop_Asset.clip;
		source2.Play();
		source2.time = audioE2_LadderDrop_Asset.time;
		source2.volume = audioE2_LadderDrop_Asset.volume;
		source2.pitch = audioE2_LadderDrop_Asset.pitch;
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while (source2.volume > 0) {
			var t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		
		// Destroying only the temporary copy leaves the main source playing the new clip.
		Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = E2_LadderDrop_Asset.ReturnClip();

		if (info.clipName != "NULL") {
			volume = info.volume;

			float fadeTime = E2_LadderDrop_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			audioE2_LadderDrop_Asset.volume = 0;
			audioE2_LadderDrop_Asset.clip = Resources.Load ("SFX/" + info.clipName) as AudioClip;
			audioE2_LadderDrop_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			// Lerp clamps t to 1, so the volume reaches targetVolume once fadeTime real seconds
			// have passed, independent of Time.timeScale.
			while (audioE2_LadderDrop_Asset.volume < targetVolume) {
				var t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_LadderDrop_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}

			// Ensure that the target volume is actually reached to sync with bus volume
			// If the init volume from the bus is 1f, for example, that's what should be
			// used. (handled this way to account for just dumping physics values into
			// volume parameters)
			audioE2_LadderDrop_Asset.volume = targetVolume;
		} else {
			// Setting base volume to 0 keeps bus adjustments from raising the silent source again.
			audioE2_LadderDrop_Asset.volume = 0;
			volume = 0;
		}
	}
	
}
