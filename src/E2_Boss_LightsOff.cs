/*
 * Plays one sound on a Unity AudioSource made in Awake, using clip settings from
 * E2_Boss_LightsOff_Asset scaled by the AudioBus it returns. Bus events rescale the source through
 * the stored clip volume and pitch. If the asset names a state group, each new AudioWrapper state
 * crossfades the sound: a temporary copy fades out while the main source restarts on a newly
 * fetched clip and fades in.
 */
using System;
using System.Collections;
using UnityEngine;

public class E2_Boss_LightsOff : AudioEvent {
	
	public static E2_Boss_LightsOff instance;
	
	public bool init = false;
	
	private AudioSource audioE2_Boss_LightsOff_Asset;
	
	public string stateGroupName = string.Empty;
	
	public string lastSavedState = string.Empty;
	
	private float volume = 1f;
	
	private float busVolume = 1f;
	
	private float pitch = 1f;
	
	private float busPitch = 1f;
	
	public void Awake() {
		instance = this;
		audioE2_Boss_LightsOff_Asset = this.gameObject.AddComponent<AudioSource>();
		audioE2_Boss_LightsOff_Asset.maxDistance = E2_Boss_LightsOff_Asset.ReturnAttenuation();
		audioE2_Boss_LightsOff_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_Boss_LightsOff_Asset.spread = 20f;
		audioE2_Boss_LightsOff_Asset.playOnAwake = false;
		AudioBus abus = E2_Boss_LightsOff_Asset.ReturnBusInstance();
		abus.OnVolumeAdjustment += AdjustVolumeFromBus;
		abus.OnPitchAdjustment += AdjustPitchFromBus;
		this.stateGroupName = E2_Boss_LightsOff_Asset.ReturnStateGroupName();
		// The returned name only decides whether to subscribe; StateUpdated matches the fixed
		// string set below.
		if (this.stateGroupName != string.Empty) {
			this.stateGroupName = "E2_Boss_LightsOff";
			this.audioE2_Boss_LightsOff_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		this.init = true;
		this.PlayEvent();
	}

	public void OnDestroy() {
		AudioBus abus = E2_Boss_LightsOff_Asset.ReturnBusInstance();
		abus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		abus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent() {
		if (this.init) {
			WwiseClipInfo clipToUse = E2_Boss_LightsOff_Asset.ReturnClip();
			// A "NULL" clip name leaves the source untouched and silent; otherwise the loop flag
			// set in Awake is replaced by the clip's own.
			if (clipToUse.clipName != "NULL") {
				this.lastSavedState = clipToUse.initialStateName;
				this.audioE2_Boss_LightsOff_Asset.clip = (Resources.Load(("SFX/" + clipToUse.clipName)) as AudioClip);
				// Clip and bus volumes multiply: a clip at 0.8 with the bus at 0.5 plays at 0.4.
				this.audioE2_Boss_LightsOff_Asset.volume = (clipToUse.volume * this.busVolume);
				this.volume = clipToUse.volume;
				this.audioE2_Boss_LightsOff_Asset.pitch = (clipToUse.pitch * this.busPitch);
				this.pitch = clipToUse.pitch;
				this.audioE2_Boss_LightsOff_Asset.loop = clipToUse.loop;
				this.audioE2_Boss_LightsOff_Asset.Play();
			}
		}
	}
	
	public void audioE2_Boss_LightsOff_Asset_Stop() {
		if (this.audioE2_Boss_LightsOff_Asset != null) {
			this.audioE2_Boss_LightsOff_Asset.Stop();
		}
	}
	
	/// <summary>
	/// speed is seconds per unit of volume: from 0.6 with speed 2 the step is 0.5 per second, so
	/// the source reaches 0 and stops after 1.2 s.
	/// </summary>
	public IEnumerator _audioE2_Boss_LightsOff_Asset_Stop(float speed) {
		float startVol = this.audioE2_Boss_LightsOff_Asset.volume;
		while (this.audioE2_Boss_LightsOff_Asset.volume != 0){
			startVol = Mathf.MoveTowards(startVol, 0, (Time.deltaTime * (1f / speed)));
			this.audioE2_Boss_LightsOff_Asset.volume = startVol;
			yield return null;
		}
		this.audioE2_Boss_LightsOff_Asset.Stop();
	}
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch) {
		if (this.audioE2_Boss_LightsOff_Asset != null) {
			this.audioE2_Boss_LightsOff_Asset.pitch = (newPitch * this.pitch);
		}
		this.busPitch = newPitch;
	}
	
	/// <summary>
	/// busVolume is kept even without a source, so the next PlayEvent or fade-in applies it; bus
	/// 0.25 on clip volume 0.8 gives 0.2.
	/// </summary>
	public void AdjustVolumeFromBus(float newVolume) {
		if (this.audioE2_Boss_LightsOff_Asset != null) {
			this.audioE2_Boss_LightsOff_Asset.volume = (newVolume * this.volume);
		}
		this.busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state) {
		if ((this.stateGroupName == group) 
					&& (this.lastSavedState != state)) {
			// Order matters: each coroutine runs to its first yield at once, so the fade-out
			// copies the old clip, time and volume before the fade-in swaps the clip and zeroes
			// the volume.
			this.StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			this.StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			this.lastSavedState = state;
		}
	}
	
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {
		float fadeTime = E2_Boss_LightsOff_Asset.ReturnFadeInTime();
		AudioSource source2 = this.gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_Boss_LightsOff_Asset.clip;
		source2.Play();
		// Position is set after Play so the copy resumes where the main source was; loop, range
		// and spread are not copied.
		source2.time = audioE2_Boss_LightsOff_Asset.time;
		source2.volume = audioE2_Boss_LightsOff_Asset.volume;
		source2.pitch = audioE2_Boss_LightsOff_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		// Real time ignores Time.timeScale, and Lerp clamps t, so 0.4 over a 2 s fade is 0.2 at 1
		// s and 0 after 2 s.
		while (source2.volume > 0f) {
			float t = ((Time.realtimeSinceStartup - startTime) 
						/ fadeTime);
			source2.volume = Mathf.Lerp(startVolume, 0f, t);
			yield return null;
		}
		UnityEngine.Object.Destroy(source2);
	}
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn() {
		WwiseClipInfo info = E2_Boss_LightsOff_Asset.ReturnClip();
		if (info.clipName != "NULL") {
			this.volume = info.volume;
			float fadeTime = E2_Boss_LightsOff_Asset.ReturnFadeInTime();
			float targetVolume = (this.volume * this.busVolume);
			audioE2_Boss_LightsOff_Asset.volume = 0f;
			audioE2_Boss_LightsOff_Asset.clip = (Resources.Load(("SFX/" + info.clipName)) as AudioClip);
			audioE2_Boss_LightsOff_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			// targetVolume is fixed at the start, so a bus change mid-fade is overwritten next
			// frame; pitch and loop keep their earlier values.
			while (audioE2_Boss_LightsOff_Asset.volume < targetVolume) {
				float t = ((Time.realtimeSinceStartup - startTime) 
							/ fadeTime);
				audioE2_Boss_LightsOff_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
				yield return null;
			}
			audioE2_Boss_LightsOff_Asset.volume = targetVolume;
		}
		else {
			// The source is muted, not stopped, and a stored volume of 0 keeps later bus changes
			// at 0.
			audioE2_Boss_LightsOff_Asset.volume = 0f;
			this.volume = 0f;
		}
	}
}
