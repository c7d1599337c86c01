/*
 * Plays one configured clip on an AudioSource that Awake adds, scales its volume and pitch by
 * values pushed from a shared bus, and crossfades to a new clip when a matching state change is
 * broadcast. Awake builds the source and subscribes to the bus. When a state group name comes
 * back, it also subscribes to AudioWrapper.OnStateChange, and it then calls PlayEvent. The fields
 * volume and pitch hold the clip's own levels, while busVolume and busPitch hold the last bus
 * values, and the source level is set from their product. On a state change, one coroutine copies
 * the playing clip to a temporary source and fades it out while another loads the new clip on the
 * main source and fades it in.
 */
using UnityEngine;
using System.Collections;

public class E2_Music : AudioEvent {
	/// <summary>
	/// Each Awake overwrites this, so it refers to the most recently awoken component.
	/// </summary>
	public static E2_Music instance;
	public bool init = false;
	AudioSource audioArea2_Music_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	float volume = 1.0f;
	float busVolume = 1.0f;
	float pitch = 1.0f;
	float busPitch = 1.0f;
	
	
	public void Awake () {
		instance = this;
		audioArea2_Music_Asset = gameObject.AddComponent<AudioSource>();
		audioArea2_Music_Asset.maxDistance = Area2_Music_Asset.ReturnAttenuation();
		audioArea2_Music_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioArea2_Music_Asset.spread = 20;
		audioArea2_Music_Asset.playOnAwake = false;

		AudioBus _bus = Area2_Music_Asset.ReturnBusInstance();
		// Bus handlers are subscribed here and removed in OnDestroy.
		_bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		_bus.OnPitchAdjustment += AdjustPitchFromBus;


		stateGroupName = Area2_Music_Asset.ReturnStateGroupName();
		// A non-empty group name is replaced by this fixed name, which StateUpdated matches
		// against. Loop is forced on here, but PlayEvent below resets it from the clip info when a
		// clip is found.
		if(stateGroupName != string.Empty){
			stateGroupName = "E2_Music";
			audioArea2_Music_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		// PlayEvent does nothing while init is false, so this must be set first.
		init = true;
		PlayEvent();
	}

	public void OnDestroy () {
		AudioBus _bus = Area2_Music_Asset.ReturnBusInstance();
		_bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		_bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent () {
		if(init){
			WwiseClipInfo clipInfo = Area2_Music_Asset.ReturnClip();
			// The clip name "NULL" means no clip, and the source is then left as it is.
			if(clipInfo.clipName != "NULL"){
				lastSavedState = clipInfo.initialStateName;
				// The as cast yields null when nothing named this way under Resources/SFX is an
				// AudioClip.
				audioArea2_Music_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				audioArea2_Music_Asset.volume = clipInfo.volume*busVolume;
				volume = clipInfo.volume;
				audioArea2_Music_Asset.pitch = clipInfo.pitch*busPitch;
				pitch = clipInfo.pitch;
				audioArea2_Music_Asset.loop = clipInfo.loop;
				audioArea2_Music_Asset.Play();
			}
		}
	}
	
	public void audioArea2_Music_Asset_Stop () {
		if(audioArea2_Music_Asset != null){
			audioArea2_Music_Asset.Stop();
		}
	}
	/// <summary>
	/// MoveTowards lowers the volume by 1/speed per second, so speed 2 takes 2 seconds from 1.0
	/// before Stop.
	/// </summary>
	public IEnumerator _audioArea2_Music_Asset_Stop (float speed) {
		float startVol = audioArea2_Music_Asset.volume;
		while (audioArea2_Music_Asset.volume != 0){
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
			audioArea2_Music_Asset.volume = startVol;
			yield return null;
		}
		audioArea2_Music_Asset.Stop();
	}
	
	public IEnumerator PlaySourceOnDelay (AudioSource s, float delay) {
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	public void AdjustPitchFromBus (float newPitch){
		if(audioArea2_Music_Asset != null){
			// The clip's base pitch is multiplied by the bus value, and the bus value is kept so
			// that PlayEvent can reapply it.
			audioArea2_Music_Asset.pitch = newPitch*pitch;
		}
		busPitch = newPitch;
	}
	public void AdjustVolumeFromBus (float newVolume){
		if(audioArea2_Music_Asset != null){
			audioArea2_Music_Asset.volume = newVolume*volume;
		}
		busVolume = newVolume;
	}
	
	
	public void StateUpdated(string group, string state){
		if(stateGroupName == group && lastSavedState != state){
			// StartCoroutine runs each coroutine up to its first yield at once, so the fade-out
			// copies the old clip, time, volume and pitch before the fade-in swaps the clip and
			// zeroes the volume.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			// Saving the state makes a repeated broadcast of the same state do nothing.
			lastSavedState = state;
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut () {
		float fadeTime = Area2_Music_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioArea2_Music_Asset.clip;
		source2.Play();
		source2.time = audioArea2_Music_Asset.time;
		source2.volume = audioArea2_Music_Asset.volume;
		source2.pitch = audioArea2_Music_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		// Lerp clamps t at 1, so with fadeTime 2 the copy is at half volume after 1 s and at 0
		// after 2 s. Real time keeps the fade independent of Time.timeScale.
		while(source2.volume > 0.0f){
			float t = (Time.realtimeSinceStartup-startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
			yield return null;
		}
		Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn () {
		WwiseClipInfo info = Area2_Music_Asset.ReturnClip();
		if(info.clipName != "NULL"){
			volume = info.volume;
			float fadeTime = Area2_Music_Asset.ReturnFadeInTime();
			// The target uses the current bus level, e.g. clip 0.8 and bus 0.5 give 0.4.
			float targetVolume = volume*busVolume;
			audioArea2_Music_Asset.volume = 0.0f;
			audioArea2_Music_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioArea2_Music_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			// The loop is skipped when the target is 0, and the assignment after it pins the exact
			// target.
			while(audioArea2_Music_Asset.volume < targetVolume){
				float t = (Time.realtimeSinceStartup-startTime) / fadeTime;
				audioArea2_Music_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
				yield return null;
			}
			audioArea2_Music_Asset.volume = targetVolume;
		}
		else{
			// With no clip, the base volume is zeroed, so later bus changes also leave the source
			// at 0.
			audioArea2_Music_Asset.volume = 0.0f;
			volume = 0.0f;
		}
	}
	

}
