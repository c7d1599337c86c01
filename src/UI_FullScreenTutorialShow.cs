/*
 * Drives a single sound effect on an AudioSource added at Awake, applies a bus's volume and pitch
 * factors, and crossfades to a new clip when its state group changes. Awake configures the source,
 * hooks the bus and state callbacks, and calls PlayEvent once init is set; OnDestroy unhooks them.
 * PlayEvent and the fade-in take clip data from the asset class. StateUpdated starts two
 * coroutines that share the main source and its clip.
 */
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_FullScreenTutorialShow : AudioEvent {
	
	public static UI_FullScreenTutorialShow instance;
	public bool init;
	AudioSource audioUI_FullScreenTutorialShow_Asset;
	public string stateGroupName = string.Empty;	public string lastSavedState = string.Empty;
	float volume = 1f;
	float busVolume = 1f;
	float pitch = 1f;
	float busPitch = 1f;
	
	public void Awake() {
		instance = this;
		
    	audioUI_FullScreenTutorialShow_Asset = gameObject.AddComponent<AudioSource>();
		audioUI_FullScreenTutorialShow_Asset.maxDistance = UI_FullScreenTutorialShow_Asset.ReturnAttenuation();
	    audioUI_FullScreenTutorialShow_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioUI_FullScreenTutorialShow_Asset.spread = 20;
		// With playOnAwake off, playback starts only when PlayEvent runs.
		audioUI_FullScreenTutorialShow_Asset.playOnAwake = false;
		AudioBus audioBus = UI_FullScreenTutorialShow_Asset.ReturnBusInstance();
	    audioBus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
	    audioBus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		stateGroupName = UI_FullScreenTutorialShow_Asset.ReturnStateGroupName();
        if (stateGroupName != string.Empty) {
            stateGroupName = stateGroupName = "UI_FullScreenTutorialShow";
            audioUI_FullScreenTutorialShow_Asset.loop = true;
            AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);
        }
		
		init = true;
		// init must be true before this call, because PlayEvent does nothing while it is false.
		PlayEvent();
	}

	public void OnDestroy() {
		AudioBus audioBus = UI_FullScreenTutorialShow_Asset.ReturnBusInstance();
		// A new delegate built from the same instance and method compares equal to the one added
		// in Awake, so these lines remove the earlier subscriptions.
		audioBus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		audioBus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
	}
	
	public override void PlayEvent() {
		if (init) {	
			WwiseClipInfo clipInfo = UI_FullScreenTutorialShow_Asset.ReturnClip();
			if (clipInfo.clipName != "NULL") {
		        lastSavedState = clipInfo.initialStateName;
				audioUI_FullScreenTutorialShow_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				audioUI_FullScreenTutorialShow_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				// Pitch follows the same product rule as volume: clip pitch 1.2 on a bus pitch of
				// 0.5 plays at 0.6.
				audioUI_FullScreenTutorialShow_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioUI_FullScreenTutorialShow_Asset.loop = clipInfo.loop;
				audioUI_FullScreenTutorialShow_Asset.Play();
		    }	
		}
	}
	
	public void audioUI_FullScreenTutorialShow_Asset_Stop() { 
		if (audioUI_FullScreenTutorialShow_Asset != null) { audioUI_FullScreenTutorialShow_Asset.Stop(); }
	}
	
	public IEnumerator _audioUI_FullScreenTutorialShow_Asset_Stop(float speed) {
		float startVol = audioUI_FullScreenTutorialShow_Asset.volume;
        // The loop tests the source's own volume, so the coroutine ends and Stop runs once
        // MoveTowards has brought it to zero.
        while (audioUI_FullScreenTutorialShow_Asset.volume != 0) { 
			startVol = Mathf.MoveTowards(startVol, 0.0f, Time.deltaTime * (1 / speed));
			audioUI_FullScreenTutorialShow_Asset.volume = startVol;
			yield return null;
		}
		audioUI_FullScreenTutorialShow_Asset.Stop();
	}
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		// WaitForSeconds counts scaled game time, unlike the fades below, which measure real time.
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch) {
		if (audioUI_FullScreenTutorialShow_Asset != null) { audioUI_FullScreenTutorialShow_Asset.pitch = newPitch * pitch;}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume) {
		if (audioUI_FullScreenTutorialShow_Asset != null) { audioUI_FullScreenTutorialShow_Asset.volume = newVolume * volume;}
		// The factor is stored even when there is no source, so the next PlayEvent applies it.
		busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state) {
        // A broadcast for another group, or a repeat of the current state, is ignored.
        if (stateGroupName == group && lastSavedState != state) {
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());
            lastSavedState = state;
		}	
	}
	
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {
		float fadeTime = UI_FullScreenTutorialShow_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioUI_FullScreenTutorialShow_Asset.clip;
		source2.Play();
		// The copy starts playing and then seeks to the main source's position, so the old clip
		// carries on without a jump while it fades.
		source2.time = audioUI_FullScreenTutorialShow_Asset.time;
		source2.volume = audioUI_FullScreenTutorialShow_Asset.volume;
		source2.pitch = audioUI_FullScreenTutorialShow_Asset.pitch;
		
		float startTime = Time.realtimeSinceStartup;
        float startVolume = source2.volume;
        while (source2.volume > 0f) {
		    float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
		    source2.volume = Mathf.Lerp(startVolume, 0f, t);
            yield return null;
		}
		Destroy(source2);	
	}
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn() {
		WwiseClipInfo info = UI_FullScreenTutorialShow_Asset.ReturnClip();
		if (info.clipName != "NULL") {
			volume = info.volume;
			float fadeTime = UI_FullScreenTutorialShow_Asset.ReturnFadeInTime();
	        // The target uses the current bus factor; for example, clip volume 0.6 on bus 0.5
	        // gives 0.3 to fade up to.
	        float targetVolume = volume * busVolume;
	        audioUI_FullScreenTutorialShow_Asset.volume = 0f;
			audioUI_FullScreenTutorialShow_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioUI_FullScreenTutorialShow_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
		    while (audioUI_FullScreenTutorialShow_Asset.volume < targetVolume) {
			    float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			    // t grows from 0, so with a 2 second fade the volume is half the target after 1
			    // second; Lerp clamps t, so the loop ends at the target, and the line after it
			    // sets the exact value.
			    audioUI_FullScreenTutorialShow_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
			    yield return null;			
		    }
		    audioUI_FullScreenTutorialShow_Asset.volume = targetVolume;
		} else {
			// With no clip, the stored volume is zeroed too, so later bus changes keep the source
			// silent.
			audioUI_FullScreenTutorialShow_Asset.volume = 0f;
			volume = 0f;
		}
	}
	
}
