/*
 * Plays one sound through an AudioSource added in Awake, taking clip, volume, pitch, loop and
 * range from E2_ClimbSteps_Start_Asset and multiplying volume and pitch by the values of that
 * asset's AudioBus. Bus events and playback share the stored clip and bus values, so whichever
 * changes, the source gets their product. With a state group, each new state crossfades from the
 * old clip on a temporary source to a new clip on the main source.
 */
using System;
using System.Collections;
using UnityEngine;

public class E2_ClimbSteps_Start : AudioEvent {
	
	public static E2_ClimbSteps_Start instance;
	
	public bool init = false;
	
	private AudioSource audioE2_ClimbSteps_Start_Asset;
	
	public string stateGroupName = string.Empty;
	
	public string lastSavedState = string.Empty;
	
	private float volume = 1f;
	
	private float busVolume = 1f;
	
	private float pitch = 1f;
	
	private float busPitch = 1f;
	
	public void Awake() {
		instance = this;
		audioE2_ClimbSteps_Start_Asset = this.gameObject.AddComponent<AudioSource>();
		audioE2_ClimbSteps_Start_Asset.maxDistance = E2_ClimbSteps_Start_Asset.ReturnAttenuation();
		audioE2_ClimbSteps_Start_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_ClimbSteps_Start_Asset.spread = 20f;
		audioE2_ClimbSteps_Start_Asset.playOnAwake = false;
		AudioBus abus = E2_ClimbSteps_Start_Asset.ReturnBusInstance();
		abus.OnVolumeAdjustment += AdjustVolumeFromBus;
		abus.OnPitchAdjustment += AdjustPitchFromBus;
		this.stateGroupName = E2_ClimbSteps_Start_Asset.ReturnStateGroupName();
		// The asset's group name only gates the subscription; matching in StateUpdated uses this
		// fixed class name string.
		if (this.stateGroupName != string.Empty) {
			this.stateGroupName = "E2_ClimbSteps_Start";
			this.audioE2_ClimbSteps_Start_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		// init is set before PlayEvent because PlayEvent does nothing without it; the sound thus
		// starts as soon as the component wakes.
		this.init = true;
		this.PlayEvent();
	}

	public void OnDestroy() {
		AudioBus abus = E2_ClimbSteps_Start_Asset.ReturnBusInstance();
		abus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		abus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent() {
		if (this.init) {
			WwiseClipInfo clipToUse = E2_ClimbSteps_Start_Asset.ReturnClip();
			// "NULL" marks no clip, and the source is left silent; a found clip's loop flag
			// overrides the one set in Awake.
			if (clipToUse.clipName != "NULL") {
				this.lastSavedState = clipToUse.initialStateName;
				this.audioE2_ClimbSteps_Start_Asset.clip = (Resources.Load(("SFX/" + clipToUse.clipName)) as AudioClip);
				this.audioE2_ClimbSteps_Start_Asset.volume = (clipToUse.volume * this.busVolume);
				this.volume = clipToUse.volume;
				// Clip pitch 1.5 with bus pitch 0.8 plays at 1.2; the raw 1.5 is stored for later
				// bus changes.
				this.audioE2_ClimbSteps_Start_Asset.pitch = (clipToUse.pitch * this.busPitch);
				this.pitch = clipToUse.pitch;
				this.audioE2_ClimbSteps_Start_Asset.loop = clipToUse.loop;
				this.audioE2_ClimbSteps_Start_Asset.Play();
			}
		}
	}
	
	public void audioE2_ClimbSteps_Start_Asset_Stop() {
		if (this.audioE2_ClimbSteps_Start_Asset != null) {
			this.audioE2_ClimbSteps_Start_Asset.Stop();
		}
	}
	
	/// <summary>
	/// speed is seconds per unit of volume: 0.4 with speed 5 drops 0.2 per second, so the source
	/// stops after 2 s.
	/// </summary>
	public IEnumerator _audioE2_ClimbSteps_Start_Asset_Stop(float speed) {
		float startVol = this.audioE2_ClimbSteps_Start_Asset.volume;
		while (this.audioE2_ClimbSteps_Start_Asset.volume != 0){
			startVol = Mathf.MoveTowards(startVol, 0, (Time.deltaTime * (1f / speed)));
			this.audioE2_ClimbSteps_Start_Asset.volume = startVol;
			yield return null;
		}
		this.audioE2_ClimbSteps_Start_Asset.Stop();
	}
	
	/// <summary>
	/// WaitForSeconds counts scaled time, and the given source plays only if this is started with
	/// StartCoroutine.
	/// </summary>
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch) {
		if (this.audioE2_ClimbSteps_Start_Asset != null) {
			this.audioE2_ClimbSteps_Start_Asset.pitch = (newPitch * this.pitch);
		}
		this.busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume) {
		if (this.audioE2_ClimbSteps_Start_Asset != null) {
			this.audioE2_ClimbSteps_Start_Asset.volume = (newVolume * this.volume);
		}
		this.busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state) {
		// Only the matching group and a state differing from the last one act; the state string is
		// not passed on, as the new clip comes from ReturnClip.
		if ((this.stateGroupName == group) 
					&& (this.lastSavedState != state)) {
			this.StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			// Each coroutine runs to its first yield on start, so the fade-out has copied the old
			// clip before the fade-in swaps it.
			this.StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			this.lastSavedState = state;
		}
	}
	
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {
		float fadeTime = E2_ClimbSteps_Start_Asset.ReturnFadeInTime();
		AudioSource source2 = this.gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_ClimbSteps_Start_Asset.clip;
		source2.Play();
		// Setting time after Play carries the playback position over; loop, range and spread stay
		// at defaults.
		source2.time = audioE2_ClimbSteps_Start_Asset.time;
		source2.volume = audioE2_ClimbSteps_Start_Asset.volume;
		source2.pitch = audioE2_ClimbSteps_Start_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		// Real time keeps the fade independent of Time.timeScale; Lerp clamps t, so 0.6 over 2 s
		// is 0.3 at 1 s and 0 after 2 s.
		while (source2.volume > 0f) {
			float t = ((Time.realtimeSinceStartup - startTime) 
						/ fadeTime);
			source2.volume = Mathf.Lerp(startVolume, 0f, t);
			yield return null;
		}
		UnityEngine.Object.Destroy(source2);
	}
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn() {
		WwiseClipInfo info = E2_ClimbSteps_Start_Asset.ReturnClip();
		if (info.clipName != "NULL") {
			this.volume = info.volume;
			float fadeTime = E2_ClimbSteps_Start_Asset.ReturnFadeInTime();
			float targetVolume = (this.volume * this.busVolume);
			audioE2_ClimbSteps_Start_Asset.volume = 0f;
			audioE2_ClimbSteps_Start_Asset.clip = (Resources.Load(("SFX/" + info.clipName)) as AudioClip);
			audioE2_ClimbSteps_Start_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			// targetVolume is fixed when the fade begins, so a bus change during it is overwritten
			// next frame; pitch and loop are left as they were.
			while (audioE2_ClimbSteps_Start_Asset.volume < targetVolume) {
				float t = ((Time.realtimeSinceStartup - startTime) 
							/ fadeTime);
				audioE2_ClimbSteps_Start_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
				yield return null;
			}
			audioE2_ClimbSteps_Start_Asset.volume = targetVolume;
		}
		else {
			// The main source keeps playing muted, and the stored volume 0 makes every later bus
			// adjustment yield 0.
			audioE2_ClimbSteps_Start_Asset.volume = 0f;
			this.volume = 0f;
		}
	}
}
