/*
 * Plays one sound on an AudioSource this component adds to its GameObject, configured from
 * E2_ClimbLadder_Start_Asset and scaled by that asset's AudioBus. Volume and pitch are products of
 * the clip's values and the latest bus values, recomputed whenever either changes. When a state
 * group is named, AudioWrapper state changes crossfade to a new clip through a temporary second
 * source. E2_ClimbLadder_Stop ends the sound by sending a message for the plain stop method.
 */
using System;
using System.Collections;
using UnityEngine;

public class E2_ClimbLadder_Start : AudioEvent {
	
	public static E2_ClimbLadder_Start instance;
	
	public bool init = false;
	
	private AudioSource audioE2_ClimbLadder_Start_Asset;
	
	public string stateGroupName = string.Empty;
	
	public string lastSavedState = string.Empty;
	
	private float volume = 1f;
	
	private float busVolume = 1f;
	
	private float pitch = 1f;
	
	private float busPitch = 1f;
	
	public void Awake() {
		instance = this;
		audioE2_ClimbLadder_Start_Asset = this.gameObject.AddComponent<AudioSource>();
		audioE2_ClimbLadder_Start_Asset.maxDistance = E2_ClimbLadder_Start_Asset.ReturnAttenuation();
		audioE2_ClimbLadder_Start_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_ClimbLadder_Start_Asset.spread = 20f;
		audioE2_ClimbLadder_Start_Asset.playOnAwake = false;
		AudioBus abus = E2_ClimbLadder_Start_Asset.ReturnBusInstance();
		abus.OnVolumeAdjustment += AdjustVolumeFromBus;
		abus.OnPitchAdjustment += AdjustPitchFromBus;
		this.stateGroupName = E2_ClimbLadder_Start_Asset.ReturnStateGroupName();
		// Only a non-empty asset group name subscribes to state changes, and StateUpdated then
		// compares against this fixed string instead.
		if (this.stateGroupName != string.Empty) {
			this.stateGroupName = "E2_ClimbLadder_Start";
			this.audioE2_ClimbLadder_Start_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		this.init = true;
		this.PlayEvent();
	}

	public void OnDestroy() {
		AudioBus abus = E2_ClimbLadder_Start_Asset.ReturnBusInstance();
		abus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		abus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent() {
		if (this.init) {
			WwiseClipInfo clipToUse = E2_ClimbLadder_Start_Asset.ReturnClip();
			// A clip named "NULL" means nothing plays; otherwise this clip's loop flag replaces
			// the one set in Awake.
			if (clipToUse.clipName != "NULL") {
				this.lastSavedState = clipToUse.initialStateName;
				this.audioE2_ClimbLadder_Start_Asset.clip = (Resources.Load(("SFX/" + clipToUse.clipName)) as AudioClip);
				// Clip volume 0.5 with bus volume 0.6 gives a source volume of 0.3; the raw 0.5 is
				// kept for later bus updates.
				this.audioE2_ClimbLadder_Start_Asset.volume = (clipToUse.volume * this.busVolume);
				this.volume = clipToUse.volume;
				this.audioE2_ClimbLadder_Start_Asset.pitch = (clipToUse.pitch * this.busPitch);
				this.pitch = clipToUse.pitch;
				this.audioE2_ClimbLadder_Start_Asset.loop = clipToUse.loop;
				this.audioE2_ClimbLadder_Start_Asset.Play();
			}
		}
	}
	
	/// <summary>
	/// E2_ClimbLadder_Stop calls this by name through SendMessage, so it only reaches a component
	/// on the same GameObject.
	/// </summary>
	public void audioE2_ClimbLadder_Start_Asset_Stop() {
		if (this.audioE2_ClimbLadder_Start_Asset != null) {
			this.audioE2_ClimbLadder_Start_Asset.Stop();
		}
	}
	
	public IEnumerator _audioE2_ClimbLadder_Start_Asset_Stop(float speed) {
		float startVol = this.audioE2_ClimbLadder_Start_Asset.volume;
		// MoveTowards lands exactly on 0, which ends the loop; volume 0.9 with speed 3 falls 0.33
		// per second and takes 2.7 s.
		while (this.audioE2_ClimbLadder_Start_Asset.volume != 0){
			startVol = Mathf.MoveTowards(startVol, 0, (Time.deltaTime * (1f / speed)));
			this.audioE2_ClimbLadder_Start_Asset.volume = startVol;
			yield return null;
		}
		this.audioE2_ClimbLadder_Start_Asset.Stop();
	}
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch) {
		if (this.audioE2_ClimbLadder_Start_Asset != null) {
			this.audioE2_ClimbLadder_Start_Asset.pitch = (newPitch * this.pitch);
		}
		this.busPitch = newPitch;
	}
	
	/// <summary>
	/// The bus value is stored even when there is no source, so the next PlayEvent or fade-in picks
	/// it up.
	/// </summary>
	public void AdjustVolumeFromBus(float newVolume) {
		if (this.audioE2_ClimbLadder_Start_Asset != null) {
			this.audioE2_ClimbLadder_Start_Asset.volume = (newVolume * this.volume);
		}
		this.busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state) {
		if ((this.stateGroupName == group) 
					&& (this.lastSavedState != state)) {
			// Starting the fade-out first matters: it copies the old clip, time and volume before
			// the fade-in changes them in this same call.
			this.StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			this.StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			this.lastSavedState = state;
		}
	}
	
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {
		float fadeTime = E2_ClimbLadder_Start_Asset.ReturnFadeInTime();
		// This temporary source gets only clip, time, volume and pitch, not loop, range or spread,
		// and is destroyed when silent.
		AudioSource source2 = this.gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_ClimbLadder_Start_Asset.clip;
		source2.Play();
		source2.time = audioE2_ClimbLadder_Start_Asset.time;
		source2.volume = audioE2_ClimbLadder_Start_Asset.volume;
		source2.pitch = audioE2_ClimbLadder_Start_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		// Lerp clamps t to 1, so once fadeTime real seconds pass the volume is 0 and the loop
		// ends; 0.3 over 3 s is 0.2 at 1 s.
		while (source2.volume > 0f) {
			float t = ((Time.realtimeSinceStartup - startTime) 
						/ fadeTime);
			source2.volume = Mathf.Lerp(startVolume, 0f, t);
			yield return null;
		}
		UnityEngine.Object.Destroy(source2);
	}
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn() {
		WwiseClipInfo info = E2_ClimbLadder_Start_Asset.ReturnClip();
		if (info.clipName != "NULL") {
			this.volume = info.volume;
			float fadeTime = E2_ClimbLadder_Start_Asset.ReturnFadeInTime();
			// targetVolume is captured once, so a bus change during the fade-in lasts only until
			// the next frame.
			float targetVolume = (this.volume * this.busVolume);
			audioE2_ClimbLadder_Start_Asset.volume = 0f;
			audioE2_ClimbLadder_Start_Asset.clip = (Resources.Load(("SFX/" + info.clipName)) as AudioClip);
			audioE2_ClimbLadder_Start_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			while (audioE2_ClimbLadder_Start_Asset.volume < targetVolume) {
				float t = ((Time.realtimeSinceStartup - startTime) 
							/ fadeTime);
				audioE2_ClimbLadder_Start_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
				yield return null;
			}
			audioE2_ClimbLadder_Start_Asset.volume = targetVolume;
		}
		else {
			// The main source is muted but not stopped, and the stored volume of 0 keeps bus
			// changes from raising it.
			audioE2_ClimbLadder_Start_Asset.volume = 0f;
			this.volume = 0f;
		}
	}
}
