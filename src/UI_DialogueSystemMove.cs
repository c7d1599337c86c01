/*
 * Plays one sound effect through an AudioSource it adds to its own GameObject, scales its volume
 * and pitch by an audio bus, and can crossfade to another clip when a matching state change is
 * broadcast. Awake builds the source, subscribes to bus and state events, and starts playback
 * through PlayEvent. OnDestroy removes those subscriptions. The fields volume and pitch hold the
 * clip's own levels, busVolume and busPitch hold the bus factors, and each write to the source
 * multiplies one by the other.
 */
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_DialogueSystemMove : AudioEvent {
	
	/// <summary>
	/// Set in Awake, so with several instances it points to the one whose Awake ran last.
	/// </summary>
	public static UI_DialogueSystemMove instance;
	public bool init;
	AudioSource audioUI_DialogueSystemMove_Asset;
	public string stateGroupName = string.Empty;	public string lastSavedState = string.Empty;
	/// <summary>
	/// Clip level and bus factor are kept apart so either can change without losing the other; both
	/// start at 1, which means no scaling.
	/// </summary>
	float volume = 1f;
	float busVolume = 1f;
	float pitch = 1f;
	float busPitch = 1f;
	
	public void Awake() {
		instance = this;
		
    	audioUI_DialogueSystemMove_Asset = gameObject.AddComponent<AudioSource>();
		audioUI_DialogueSystemMove_Asset.maxDistance = UI_DialogueSystemMove_Asset.ReturnAttenuation();
	    audioUI_DialogueSystemMove_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioUI_DialogueSystemMove_Asset.spread = 20;
		audioUI_DialogueSystemMove_Asset.playOnAwake = false;
		AudioBus audioBus = UI_DialogueSystemMove_Asset.ReturnBusInstance();
	    // Bus changes arrive through these callbacks, and OnDestroy removes the same pair.
	    audioBus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
	    audioBus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		stateGroupName = UI_DialogueSystemMove_Asset.ReturnStateGroupName();
        // The source loops and listens for state changes only when the asset reports a state
        // group; the field then holds this class's fixed name, which StateUpdated compares with
        // the broadcast group.
        if (stateGroupName != string.Empty) {
            stateGroupName = stateGroupName = "UI_DialogueSystemMove";
            audioUI_DialogueSystemMove_Asset.loop = true;
            AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);
        }
		
		init = true;
		PlayEvent();
	}

	public void OnDestroy() {
		AudioBus audioBus = UI_DialogueSystemMove_Asset.ReturnBusInstance();
		audioBus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		audioBus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
	}
	
	public override void PlayEvent() {
		if (init) {	
			WwiseClipInfo clipInfo = UI_DialogueSystemMove_Asset.ReturnClip();
			// A clip name of "NULL" leaves the source untouched and silent.
			if (clipInfo.clipName != "NULL") {
		        // Recording the starting state stops a later broadcast of that same state from
		        // starting a crossfade.
		        lastSavedState = clipInfo.initialStateName;
				audioUI_DialogueSystemMove_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				// Example: clip volume 0.8 on a bus volume of 0.5 gives a source volume of 0.4.
				audioUI_DialogueSystemMove_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioUI_DialogueSystemMove_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioUI_DialogueSystemMove_Asset.loop = clipInfo.loop;
				audioUI_DialogueSystemMove_Asset.Play();
		    }	
		}
	}
	
	public void audioUI_DialogueSystemMove_Asset_Stop() { 
		if (audioUI_DialogueSystemMove_Asset != null) { audioUI_DialogueSystemMove_Asset.Stop(); }
	}
	
	public IEnumerator _audioUI_DialogueSystemMove_Asset_Stop(float speed) {
		float startVol = audioUI_DialogueSystemMove_Asset.volume;
        // Each frame's step is deltaTime divided by speed, so speed 2 lowers the volume by 0.5 per
        // second, and a source at 1.0 goes silent after about 2 seconds.
        while (audioUI_DialogueSystemMove_Asset.volume != 0) { 
			startVol = Mathf.MoveTowards(startVol, 0.0f, Time.deltaTime * (1 / speed));
			audioUI_DialogueSystemMove_Asset.volume = startVol;
			yield return null;
		}
		audioUI_DialogueSystemMove_Asset.Stop();
	}
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch) {
		if (audioUI_DialogueSystemMove_Asset != null) { audioUI_DialogueSystemMove_Asset.pitch = newPitch * pitch;}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume) {
		if (audioUI_DialogueSystemMove_Asset != null) { audioUI_DialogueSystemMove_Asset.volume = newVolume * volume;}
		busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state) {
        if (stateGroupName == group && lastSavedState != state) {
            // Order matters here: a coroutine runs up to its first yield as soon as it starts, so
            // the fade-out copies the current clip before the fade-in replaces it.
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());
            lastSavedState = state;
		}	
	}
	
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {
		float fadeTime = UI_DialogueSystemMove_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioUI_DialogueSystemMove_Asset.clip;
		source2.Play();
		source2.time = audioUI_DialogueSystemMove_Asset.time;
		source2.volume = audioUI_DialogueSystemMove_Asset.volume;
		source2.pitch = audioUI_DialogueSystemMove_Asset.pitch;
		
		float startTime = Time.realtimeSinceStartup;
        float startVolume = source2.volume;
        // Lerp clamps t to 1, so after fadeTime seconds of real time the volume reaches 0 and the
        // temporary source is destroyed; realtimeSinceStartup ignores the time scale.
        while (source2.volume > 0f) {
		    float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
		    source2.volume = Mathf.Lerp(startVolume, 0f, t);
            yield return null;
		}
		Destroy(source2);	
	}
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn() {
		WwiseClipInfo info = UI_DialogueSystemMove_Asset.ReturnClip();
		if (info.clipName != "NULL") {
			volume = info.volume;
			float fadeTime = UI_DialogueSystemMove_Asset.ReturnFadeInTime();
	        float targetVolume = volume * busVolume;
	        audioUI_DialogueSystemMove_Asset.volume = 0f;
			audioUI_DialogueSystemMove_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioUI_DialogueSystemMove_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
		    while (audioUI_DialogueSystemMove_Asset.volume < targetVolume) {
			    float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			    audioUI_DialogueSystemMove_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
			    yield return null;			
		    }
		    audioUI_DialogueSystemMove_Asset.volume = targetVolume;
		} else {
			audioUI_DialogueSystemMove_Asset.volume = 0f;
			volume = 0f;
		}
	}
	
}
