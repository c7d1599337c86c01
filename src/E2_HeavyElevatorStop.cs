/*
 * Plays one sound effect through an AudioSource added in Awake, scaling its volume and pitch by
 * values pushed from an AudioBus and cross-fading to a new clip when its state group changes.
 * Awake configures the source, subscribes to the bus and, when a state group is set, to
 * AudioWrapper.OnStateChange, then calls PlayEvent; OnDestroy removes those handlers. Each
 * PlayEvent after Awake also asks the same GameObject to stop the elevator loop sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class E2_HeavyElevatorStop : AudioEvent
{		
	public static E2_HeavyElevatorStop instance;
	/// <summary>
	/// False until Awake has built the source, so an earlier PlayEvent call does nothing.
	/// </summary>
	public bool init;
	AudioSource audioE2_HeavyElevatorStop_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	float volume = 1f;
	float busVolume = 1f;
	float pitch = 1f;
	float busPitch = 1f;
	
	public void Awake()
	{
		instance = this;
		
		audioE2_HeavyElevatorStop_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_HeavyElevatorStop_Asset.maxDistance = E2_HeavyElevatorStop_Asset.ReturnAttenuation();
		audioE2_HeavyElevatorStop_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_HeavyElevatorStop_Asset.spread = 20;
		audioE2_HeavyElevatorStop_Asset.playOnAwake = false;

		AudioBus ab = E2_HeavyElevatorStop_Asset.ReturnBusInstance();
		ab.OnVolumeAdjustment += AdjustVolumeFromBus;
		ab.OnPitchAdjustment += AdjustPitchFromBus;

		stateGroupName = E2_HeavyElevatorStop_Asset.ReturnStateGroupName();
		// A non-empty group from the asset is replaced by this fixed name, which StateUpdated
		// compares against; the loop flag set here is overwritten by wci.loop when PlayEvent finds
		// a clip.
		if (stateGroupName != string.Empty) {
			stateGroupName = "E2_HeavyElevatorStop";
			audioE2_HeavyElevatorStop_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}

		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus ab = E2_HeavyElevatorStop_Asset.ReturnBusInstance();
		ab.OnVolumeAdjustment -= AdjustVolumeFromBus;
		ab.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent() {
		if (init) {
			WwiseClipInfo wci = E2_HeavyElevatorStop_Asset.ReturnClip();
			// "NULL" means no clip, so nothing plays; otherwise wci.volume 0.8 with busVolume 0.5
			// gives a source volume of 0.4, while volume keeps 0.8 for later bus changes.
			if (wci.clipName != "NULL") {
				lastSavedState = wci.initialStateName;
				audioE2_HeavyElevatorStop_Asset.clip = Resources.Load ("SFX/" + wci.clipName) as AudioClip;
				audioE2_HeavyElevatorStop_Asset.volume = wci.volume * busVolume;
				volume = wci.volume;

				audioE2_HeavyElevatorStop_Asset.pitch = wci.pitch * busPitch;
				pitch = wci.pitch;

				audioE2_HeavyElevatorStop_Asset.loop = wci.loop;

				audioE2_HeavyElevatorStop_Asset.Play();
			}

			// Sent even when no clip played; DontRequireReceiver means no error if no component on
			// this GameObject has that method.
			gameObject.SendMessage("audioE2_HeavyElevatorLoop_Asset_Stop", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void audioE2_HeavyElevatorStop_Asset_Stop() {
		if (audioE2_HeavyElevatorStop_Asset != null) {
			audioE2_HeavyElevatorStop_Asset.Stop ();
		}
	}

	public IEnumerator _audioE2_HeavyElevatorStop_Asset_Stop(float speed)
	{
		float startVol = audioE2_HeavyElevatorStop_Asset.volume;
		while (audioE2_HeavyElevatorStop_Asset.volume != 0)
		{
			// Volume drops by deltaTime/speed per frame, so from 0.5 with speed 2 it reaches 0
			// after about 1 second; MoveTowards lands exactly on 0, which ends the loop.
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime*(1/speed));
			audioE2_HeavyElevatorStop_Asset.volume = startVol;
			yield return null;
		}
		audioE2_HeavyElevatorStop_Asset.Stop();
	}
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		yield return new WaitForSeconds(delay);
		s.Play();
	}

	public void AdjustPitchFromBus(float newPitch) {
		if (audioE2_HeavyElevatorStop_Asset != null) {
			audioE2_HeavyElevatorStop_Asset.pitch = newPitch * pitch;
		}

		busPitch = newPitch;
	}

	public void AdjustVolumeFromBus(float newVolume) {
		if (audioE2_HeavyElevatorStop_Asset != null) {
			audioE2_HeavyElevatorStop_Asset.volume = newVolume * volume;
		}

		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state) {
		if (stateGroupName == group && lastSavedState != state) {
			// Order matters: StartCoroutine runs each coroutine up to its first yield at once, so
			// the fade-out copies the old clip, position and volume before the fade-in zeroes the
			// volume and swaps the clip.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = E2_HeavyElevatorStop_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		
		source2.clip = audioE2_HeavyElevatorStop_Asset.clip;
		source2.Play();
		source2.time = audioE2_HeavyElevatorStop_Asset.time;
		source2.volume = audioE2_HeavyElevatorStop_Asset.volume;
		source2.pitch = audioE2_HeavyElevatorStop_Asset.pitch;
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while (source2.volume > 0) {
			// Real time ignores Time.timeScale, and Lerp clamps t to 1, so volume hits 0 once
			// fadeTime has passed; startVolume 0.6 with fadeTime 2 gives 0.3 after 1 second.
			var t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		
		Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = E2_HeavyElevatorStop_Asset.ReturnClip();

		if (info.clipName != "NULL") {
			volume = info.volume;

			float fadeTime = E2_HeavyElevatorStop_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			audioE2_HeavyElevatorStop_Asset.volume = 0;
			audioE2_HeavyElevatorStop_Asset.clip = Resources.Load ("SFX/" + info.clipName) as AudioClip;
			audioE2_HeavyElevatorStop_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			while (audioE2_HeavyElevatorStop_Asset.volume < targetVolume) {
				var t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_HeavyElevatorStop_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}

			// Ensure that the target volume is actually reached to sync with bus volume
			// If the init volume from the bus is 1f, for example, that's what should be
			// used. (handled this way to account for just dumping physics values into
			// volume parameters)
			audioE2_HeavyElevatorStop_Asset.volume = targetVolume;
		} else {
			// A zero base volume keeps the source silent through later bus changes, since they
			// multiply it.
			audioE2_HeavyElevatorStop_Asset.volume = 0;
			volume = 0;
		}
	}
	
}
