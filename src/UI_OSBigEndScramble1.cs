/*
 * Owns one AudioSource on its GameObject and plays a clip described by the asset class, keeping
 * the source's volume and pitch equal to clip level times bus factor. After Awake has set
 * everything up, PlayEvent loads the clip from the SFX resources folder and starts it. Bus events
 * go to AdjustVolumeFromBus and AdjustPitchFromBus. State events go to StateUpdated, which
 * crossfades with two concurrent coroutines.
 */
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_OSBigEndScramble1 : AudioEvent {
	
	/// <summary>
	/// Static handle assigned in Awake; each new instance overwrites it.
	/// </summary>
	public static UI_OSBigEndScramble1 instance;
	public bool init;
	AudioSource audioUI_OSBigEndScramble1_Asset;
	public string stateGroupName = string.Empty;	public string lastSavedState = string.Empty;
	float volume = 1f;
	float busVolume = 1f;
	float pitch = 1f;
	float busPitch = 1f;
	
	public void Awake() {
		instance = this;
		
    	// This is the only source the class keeps a reference to; crossfade copies live only
    	// inside their coroutine.
    	audioUI_OSBigEndScramble1_Asset = gameObject.AddComponent<AudioSource>();
		audioUI_OSBigEndScramble1_Asset.maxDistance = UI_OSBigEndScramble1_Asset.ReturnAttenuation();
	    audioUI_OSBigEndScramble1_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioUI_OSBigEndScramble1_Asset.spread = 20;
		audioUI_OSBigEndScramble1_Asset.playOnAwake = false;
		AudioBus audioBus = UI_OSBigEndScramble1_Asset.ReturnBusInstance();
	    audioBus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
	    audioBus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		stateGroupName = UI_OSBigEndScramble1_Asset.ReturnStateGroupName();
        if (stateGroupName != string.Empty) {
            stateGroupName = stateGroupName = "UI_OSBigEndScramble1";
            audioUI_OSBigEndScramble1_Asset.loop = true;
            AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);
        }
		
		init = true;
		// init is set on the line above, so this call passes the guard in PlayEvent.
		PlayEvent();
	}

	public void OnDestroy() {
		AudioBus audioBus = UI_OSBigEndScramble1_Asset.ReturnBusInstance();
		audioBus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		audioBus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		// The handler is removed even when Awake never subscribed it, which is harmless for an
		// event.
		AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
	}
	
	public override void PlayEvent() {
		if (init) {	
			WwiseClipInfo clipInfo = UI_OSBigEndScramble1_Asset.ReturnClip();
			// The asset's clip info decides everything here; the name "NULL" means there is
			// nothing to play.
			if (clipInfo.clipName != "NULL") {
		        lastSavedState = clipInfo.initialStateName;
				audioUI_OSBigEndScramble1_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				// Example: clip level 1.0 at bus 0.25 gives source volume 0.25.
				audioUI_OSBigEndScramble1_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioUI_OSBigEndScramble1_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioUI_OSBigEndScramble1_Asset.loop = clipInfo.loop;
				audioUI_OSBigEndScramble1_Asset.Play();
		    }	
		}
	}
	
	public void audioUI_OSBigEndScramble1_Asset_Stop() { 
		if (audioUI_OSBigEndScramble1_Asset != null) { audioUI_OSBigEndScramble1_Asset.Stop(); }
	}
	
	public IEnumerator _audioUI_OSBigEndScramble1_Asset_Stop(float speed) {
		// startVol is tracked locally and written back each frame; the step is deltaTime divided
		// by speed, so speed 0.5 fades 2 volume units per second.
		float startVol = audioUI_OSBigEndScramble1_Asset.volume;
        while (audioUI_OSBigEndScramble1_Asset.volume != 0) { 
			startVol = Mathf.MoveTowards(startVol, 0.0f, Time.deltaTime * (1 / speed));
			audioUI_OSBigEndScramble1_Asset.volume = startVol;
			yield return null;
		}
		audioUI_OSBigEndScramble1_Asset.Stop();
	}
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		// Plays the given source after the delay, whichever source is passed in.
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch) {
		if (audioUI_OSBigEndScramble1_Asset != null) { audioUI_OSBigEndScramble1_Asset.pitch = newPitch * pitch;}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume) {
		// Rebuilds the source volume from the stored clip level, so bus 0.5 on clip level 0.8 sets
		// 0.4.
		if (audioUI_OSBigEndScramble1_Asset != null) { audioUI_OSBigEndScramble1_Asset.volume = newVolume * volume;}
		busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state) {
        if (stateGroupName == group && lastSavedState != state) {
            // This coroutine must start before the fade-in, because it reads the main source's
            // clip before the fade-in loads the new one.
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());
            lastSavedState = state;
		}	
	}
	
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {
		// The fade-in time from the asset also sets how long the old clip takes to fade out.
		float fadeTime = UI_OSBigEndScramble1_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioUI_OSBigEndScramble1_Asset.clip;
		source2.Play();
		// The time is set after Play so the copy resumes at the old source's playhead.
		source2.time = audioUI_OSBigEndScramble1_Asset.time;
		source2.volume = audioUI_OSBigEndScramble1_Asset.volume;
		source2.pitch = audioUI_OSBigEndScramble1_Asset.pitch;
		
		float startTime = Time.realtimeSinceStartup;
        // The fade starts from the copied volume and reaches 0 when real elapsed time equals
        // fadeTime.
        float startVolume = source2.volume;
        while (source2.volume > 0f) {
		    float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
		    source2.volume = Mathf.Lerp(startVolume, 0f, t);
            yield return null;
		}
		Destroy(source2);	
	}
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn() {
		WwiseClipInfo info = UI_OSBigEndScramble1_Asset.ReturnClip();
		if (info.clipName != "NULL") {
			volume = info.volume;
			float fadeTime = UI_OSBigEndScramble1_Asset.ReturnFadeInTime();
	        // Computed once, so a bus change during the fade is not reflected until the loop ends.
	        float targetVolume = volume * busVolume;
	        audioUI_OSBigEndScramble1_Asset.volume = 0f;
			audioUI_OSBigEndScramble1_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioUI_OSBigEndScramble1_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
		    // The volume starts at 0, so a positive target always gives at least one frame of
		    // fading.
		    while (audioUI_OSBigEndScramble1_Asset.volume < targetVolume) {
			    float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			    audioUI_OSBigEndScramble1_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
			    yield return null;			
		    }
		    // Sets the exact target once the loop has ended.
		    audioUI_OSBigEndScramble1_Asset.volume = targetVolume;
		} else {
			// Zeroing the stored level means later bus updates multiply by 0 and keep the source
			// silent.
			audioUI_OSBigEndScramble1_Asset.volume = 0f;
			volume = 0f;
		}
	}
	
}
