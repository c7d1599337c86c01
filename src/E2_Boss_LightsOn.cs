/*
 * Plays one sound on its own AudioSource, with clip, volume, pitch, loop and range from
 * E2_Boss_LightsOn_Asset and scaling from the AudioBus that asset returns. The source's volume and
 * pitch are always the clip value times the bus value, with both kept in fields so either side can
 * change later. When a state group is named, a state change starts two coroutines that crossfade
 * from the playing clip to a newly fetched one.
 */
using System;
using System.Collections;
using UnityEngine;

public class E2_Boss_LightsOn : AudioEvent {
	
	public static E2_Boss_LightsOn instance;
	
	public bool init = false;
	
	private AudioSource audioE2_Boss_LightsOn_Asset;
	
	public string stateGroupName = string.Empty;
	
	public string lastSavedState = string.Empty;
	
	private float volume = 1f;
	
	private float busVolume = 1f;
	
	private float pitch = 1f;
	
	private float busPitch = 1f;
	
	public void Awake() {
		// Each Awake overwrites this, so it refers to the most recently woken component.
		instance = this;
		audioE2_Boss_LightsOn_Asset = this.gameObject.AddComponent<AudioSource>();
		audioE2_Boss_LightsOn_Asset.maxDistance = E2_Boss_LightsOn_Asset.ReturnAttenuation();
		audioE2_Boss_LightsOn_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_Boss_LightsOn_Asset.spread = 20f;
		audioE2_Boss_LightsOn_Asset.playOnAwake = false;
		AudioBus abus = E2_Boss_LightsOn_Asset.ReturnBusInstance();
		abus.OnVolumeAdjustment += AdjustVolumeFromBus;
		abus.OnPitchAdjustment += AdjustPitchFromBus;
		this.stateGroupName = E2_Boss_LightsOn_Asset.ReturnStateGroupName();
		// A non-empty name from the asset turns on state handling; the group actually matched is
		// this class name string.
		if (this.stateGroupName != string.Empty) {
			this.stateGroupName = "E2_Boss_LightsOn";
			this.audioE2_Boss_LightsOn_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		this.init = true;
		// init must be true first, as PlayEvent checks it; each later PlayEvent reloads the clip
		// and restarts it from the beginning.
		this.PlayEvent();
	}

	public void OnDestroy() {
		AudioBus abus = E2_Boss_LightsOn_Asset.ReturnBusInstance();
		abus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		abus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent() {
		if (this.init) {
			WwiseClipInfo clipToUse = E2_Boss_LightsOn_Asset.ReturnClip();
			// lastSavedState starts at the clip's initial state, so a later change to that same
			// state is ignored.
			if (clipToUse.clipName != "NULL") {
				this.lastSavedState = clipToUse.initialStateName;
				this.audioE2_Boss_LightsOn_Asset.clip = (Resources.Load(("SFX/" + clipToUse.clipName)) as AudioClip);
				this.audioE2_Boss_LightsOn_Asset.volume = (clipToUse.volume * this.busVolume);
				this.volume = clipToUse.volume;
				this.audioE2_Boss_LightsOn_Asset.pitch = (clipToUse.pitch * this.busPitch);
				this.pitch = clipToUse.pitch;
				this.audioE2_Boss_LightsOn_Asset.loop = clipToUse.loop;
				this.audioE2_Boss_LightsOn_Asset.Play();
			}
		}
	}
	
	public void audioE2_Boss_LightsOn_Asset_Stop() {
		if (this.audioE2_Boss_LightsOn_Asset != null) {
			this.audioE2_Boss_LightsOn_Asset.Stop();
		}
	}
	
	public IEnumerator _audioE2_Boss_LightsOn_Asset_Stop(float speed) {
		float startVol = this.audioE2_Boss_LightsOn_Asset.volume;
		while (this.audioE2_Boss_LightsOn_Asset.volume != 0){
			startVol = Mathf.MoveTowards(startVol, 0, (Time.deltaTime * (1f / speed)));
			this.audioE2_Boss_LightsOn_Asset.volume = startVol;
			yield return null;
		}
		this.audioE2_Boss_LightsOn_Asset.Stop();
	}
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	/// <summary>
	/// Pitch follows the same product rule as volume: clip pitch 1.2 with bus pitch 0.5 gives 0.6.
	/// </summary>
	public void AdjustPitchFromBus(float newPitch) {
		if (this.audioE2_Boss_LightsOn_Asset != null) {
			this.audioE2_Boss_LightsOn_Asset.pitch = (newPitch * this.pitch);
		}
		this.busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume) {
		if (this.audioE2_Boss_LightsOn_Asset != null) {
			this.audioE2_Boss_LightsOn_Asset.volume = (newVolume * this.volume);
		}
		this.busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state) {
		if ((this.stateGroupName == group) 
					&& (this.lastSavedState != state)) {
			// Both start in the same frame; the fade-out must run first so it copies the old clip
			// before the fade-in replaces it.
			this.StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			this.StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			this.lastSavedState = state;
		}
	}
	
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {
		float fadeTime = E2_Boss_LightsOn_Asset.ReturnFadeInTime();
		AudioSource source2 = this.gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_Boss_LightsOn_Asset.clip;
		source2.Play();
		// Copying time after Play lets the copy continue from the current position rather than
		// from the start.
		source2.time = audioE2_Boss_LightsOn_Asset.time;
		source2.volume = audioE2_Boss_LightsOn_Asset.volume;
		source2.pitch = audioE2_Boss_LightsOn_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		// Timing uses real time, so the fade is unaffected by Time.timeScale; with start volume 0
		// the loop is skipped and the copy is destroyed at once.
		while (source2.volume > 0f) {
			float t = ((Time.realtimeSinceStartup - startTime) 
						/ fadeTime);
			source2.volume = Mathf.Lerp(startVolume, 0f, t);
			yield return null;
		}
		UnityEngine.Object.Destroy(source2);
	}
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn() {
		WwiseClipInfo info = E2_Boss_LightsOn_Asset.ReturnClip();
		if (info.clipName != "NULL") {
			this.volume = info.volume;
			float fadeTime = E2_Boss_LightsOn_Asset.ReturnFadeInTime();
			// The bus value is read once here; a bus change during the fade-in is overwritten on
			// the next frame.
			float targetVolume = (this.volume * this.busVolume);
			audioE2_Boss_LightsOn_Asset.volume = 0f;
			audioE2_Boss_LightsOn_Asset.clip = (Resources.Load(("SFX/" + info.clipName)) as AudioClip);
			audioE2_Boss_LightsOn_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			while (audioE2_Boss_LightsOn_Asset.volume < targetVolume) {
				float t = ((Time.realtimeSinceStartup - startTime) 
							/ fadeTime);
				audioE2_Boss_LightsOn_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
				yield return null;
			}
			audioE2_Boss_LightsOn_Asset.volume = targetVolume;
		}
		else {
			// With no clip, the main source keeps running but is muted, and volume 0 keeps any
			// later bus adjustment at 0.
			audioE2_Boss_LightsOn_Asset.volume = 0f;
			this.volume = 0f;
		}
	}
}
