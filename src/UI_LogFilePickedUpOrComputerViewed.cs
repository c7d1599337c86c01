/*
 * Manages one sound for its GameObject. Awake creates and configures an AudioSource, subscribes to
 * bus volume and pitch changes and, if the asset names a state group, to global state changes,
 * then plays the clip. Bus callbacks rescale the live source by the stored clip level. A state
 * change crossfades from the old clip, moved to a temporary source, to the new clip on the main
 * one. OnDestroy removes the bus and state subscriptions; removing a handler that was never added
 * has no effect.
 */
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_LogFilePickedUpOrComputerViewed : AudioEvent {
	
	public static UI_LogFilePickedUpOrComputerViewed instance;
	public bool init;
	/// <summary>
	/// The main source; it is reused across crossfades while temporary copies are added and
	/// destroyed.
	/// </summary>
	AudioSource audioUI_LogFilePickedUpOrComputerViewed_Asset;
	public string stateGroupName = string.Empty;	public string lastSavedState = string.Empty;
	float volume = 1f;
	float busVolume = 1f;
	float pitch = 1f;
	float busPitch = 1f;
	
	public void Awake() {
		instance = this;
		
    	audioUI_LogFilePickedUpOrComputerViewed_Asset = gameObject.AddComponent<AudioSource>();
		// Custom rolloff uses the asset's attenuation as the maximum distance, and spread is in
		// degrees.
		audioUI_LogFilePickedUpOrComputerViewed_Asset.maxDistance = UI_LogFilePickedUpOrComputerViewed_Asset.ReturnAttenuation();
	    audioUI_LogFilePickedUpOrComputerViewed_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioUI_LogFilePickedUpOrComputerViewed_Asset.spread = 20;
		audioUI_LogFilePickedUpOrComputerViewed_Asset.playOnAwake = false;
		AudioBus audioBus = UI_LogFilePickedUpOrComputerViewed_Asset.ReturnBusInstance();
	    audioBus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
	    audioBus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		stateGroupName = UI_LogFilePickedUpOrComputerViewed_Asset.ReturnStateGroupName();
        // Loop is forced on here when a state group exists, but PlayEvent below then sets loop
        // from the clip info.
        if (stateGroupName != string.Empty) {
            stateGroupName = stateGroupName = "UI_LogFilePickedUpOrComputerViewed";
            audioUI_LogFilePickedUpOrComputerViewed_Asset.loop = true;
            AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);
        }
		
		init = true;
		// The first playback runs at once, with busVolume and busPitch still at 1 unless a bus
		// callback has already set them.
		PlayEvent();
	}

	public void OnDestroy() {
		AudioBus audioBus = UI_LogFilePickedUpOrComputerViewed_Asset.ReturnBusInstance();
		audioBus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		audioBus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
	}
	
	public override void PlayEvent() {
		if (init) {	
			WwiseClipInfo clipInfo = UI_LogFilePickedUpOrComputerViewed_Asset.ReturnClip();
			if (clipInfo.clipName != "NULL") {
		        lastSavedState = clipInfo.initialStateName;
				audioUI_LogFilePickedUpOrComputerViewed_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				// The product of bus factor and clip level; the clip level is stored on the next
				// line so bus callbacks can rebuild the product.
				audioUI_LogFilePickedUpOrComputerViewed_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioUI_LogFilePickedUpOrComputerViewed_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioUI_LogFilePickedUpOrComputerViewed_Asset.loop = clipInfo.loop;
				audioUI_LogFilePickedUpOrComputerViewed_Asset.Play();
		    }	
		}
	}
	
	public void audioUI_LogFilePickedUpOrComputerViewed_Asset_Stop() { 
		if (audioUI_LogFilePickedUpOrComputerViewed_Asset != null) { audioUI_LogFilePickedUpOrComputerViewed_Asset.Stop(); }
	}
	
	public IEnumerator _audioUI_LogFilePickedUpOrComputerViewed_Asset_Stop(float speed) {
		float startVol = audioUI_LogFilePickedUpOrComputerViewed_Asset.volume;
        // The exact comparison with zero works because MoveTowards lands on its target exactly
        // instead of overshooting.
        while (audioUI_LogFilePickedUpOrComputerViewed_Asset.volume != 0) { 
			startVol = Mathf.MoveTowards(startVol, 0.0f, Time.deltaTime * (1 / speed));
			audioUI_LogFilePickedUpOrComputerViewed_Asset.volume = startVol;
			yield return null;
		}
		audioUI_LogFilePickedUpOrComputerViewed_Asset.Stop();
	}
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch) {
		// Uses the stored clip pitch, so pitch 1.5 on a bus pitch of 0.8 becomes 1.2.
		if (audioUI_LogFilePickedUpOrComputerViewed_Asset != null) { audioUI_LogFilePickedUpOrComputerViewed_Asset.pitch = newPitch * pitch;}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume) {
		if (audioUI_LogFilePickedUpOrComputerViewed_Asset != null) { audioUI_LogFilePickedUpOrComputerViewed_Asset.volume = newVolume * volume;}
		busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state) {
        if (stateGroupName == group && lastSavedState != state) {
            // Both coroutines start in the same frame; the fade-out runs to its first yield first
            // and copies the old clip before the fade-in swaps it.
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());
            lastSavedState = state;
		}	
	}
	
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {
		float fadeTime = UI_LogFilePickedUpOrComputerViewed_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioUI_LogFilePickedUpOrComputerViewed_Asset.clip;
		source2.Play();
		source2.time = audioUI_LogFilePickedUpOrComputerViewed_Asset.time;
		source2.volume = audioUI_LogFilePickedUpOrComputerViewed_Asset.volume;
		source2.pitch = audioUI_LogFilePickedUpOrComputerViewed_Asset.pitch;
		
		float startTime = Time.realtimeSinceStartup;
        float startVolume = source2.volume;
        // With fadeTime 2 and a start volume of 0.4, the volume is 0.2 after one second and 0
        // after two, which ends the loop.
        while (source2.volume > 0f) {
		    float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
		    source2.volume = Mathf.Lerp(startVolume, 0f, t);
            yield return null;
		}
		Destroy(source2);	
	}
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn() {
		WwiseClipInfo info = UI_LogFilePickedUpOrComputerViewed_Asset.ReturnClip();
		if (info.clipName != "NULL") {
			// The new clip's level replaces the stored one, so later bus changes scale the new
			// clip.
			volume = info.volume;
			float fadeTime = UI_LogFilePickedUpOrComputerViewed_Asset.ReturnFadeInTime();
	        float targetVolume = volume * busVolume;
	        audioUI_LogFilePickedUpOrComputerViewed_Asset.volume = 0f;
			audioUI_LogFilePickedUpOrComputerViewed_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioUI_LogFilePickedUpOrComputerViewed_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
		    // The volume is checked each frame against the target; with a target of 0 the loop
		    // does not run.
		    while (audioUI_LogFilePickedUpOrComputerViewed_Asset.volume < targetVolume) {
			    float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			    audioUI_LogFilePickedUpOrComputerViewed_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
			    yield return null;			
		    }
		    audioUI_LogFilePickedUpOrComputerViewed_Asset.volume = targetVolume;
		} else {
			// When no clip is given, the source is silenced instead of getting a new clip.
			audioUI_LogFilePickedUpOrComputerViewed_Asset.volume = 0f;
			volume = 0f;
		}
	}
	
}
