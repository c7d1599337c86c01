/*
 * Drives one sound effect on an AudioSource created in Awake, with attenuation, bus, state group,
 * clip info and fade time read from static calls on E2_3_LadyTrackBroken_Asset. Awake wires the
 * bus volume and pitch events and, if a state group is configured, the AudioWrapper state event,
 * then sets init and calls PlayEvent. Besides playing its clip, PlayEvent sends a stop message to
 * components on the same GameObject whenever init is set. Stored clip volume and pitch are
 * multiplied by the latest bus factors. State changes crossfade from a temporary copy of the old
 * sound to the new clip.
 */
using UnityEngine;
using System.Collections;


public class E2_3_LadyTrackBroken : AudioEvent {

    /// <summary>
    /// Every Awake overwrites this static, leaving the most recently awakened instance.
    /// </summary>
    public static E2_3_LadyTrackBroken instance;
    public bool init = false;
    AudioSource audioE2_3_LadyTrackBroken_Asset;
    
    public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;
    float volume = 1.0f;
    float busVolume = 1.0f;
    float pitch = 1.0f;
    float busPitch = 1.0f;
    
	public void Awake () {
		instance = this;
		audioE2_3_LadyTrackBroken_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_3_LadyTrackBroken_Asset.maxDistance = E2_3_LadyTrackBroken_Asset.ReturnAttenuation();
		audioE2_3_LadyTrackBroken_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioE2_3_LadyTrackBroken_Asset.spread = 20;
		audioE2_3_LadyTrackBroken_Asset.playOnAwake = false;
		
		AudioBus newBus = E2_3_LadyTrackBroken_Asset.ReturnBusInstance();
		newBus.OnVolumeAdjustment += AdjustVolumeFromBus;
		newBus.OnPitchAdjustment += AdjustPitchFromBus;
		
		stateGroupName = E2_3_LadyTrackBroken_Asset.ReturnStateGroupName();
		// A configured group is renamed to this class's name for matching in StateUpdated.
		// PlayEvent overrides this loop setting with the clip info's value whenever a clip plays.
		if (stateGroupName != string.Empty)
		{
			stateGroupName = "E2_3_LadyTrackBroken";
			
			audioE2_3_LadyTrackBroken_Asset.loop = true;
	        AudioWrapper.OnStateChange += StateUpdated;
		}
		
		// Must be set before PlayEvent, which is inert while init is false.
		init = true;
		PlayEvent();
	}

	public void OnDestroy () {
		AudioBus newBus = E2_3_LadyTrackBroken_Asset.ReturnBusInstance();
		newBus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		newBus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent(){
	
		if (init == true)
		{
			WwiseClipInfo clipInfo = E2_3_LadyTrackBroken_Asset.ReturnClip();
			// With a clip name of "NULL", no clip is loaded and lastSavedState keeps its old
			// value.
			if(clipInfo.clipName != "NULL"){
				lastSavedState = clipInfo.initialStateName;
				audioE2_3_LadyTrackBroken_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				// Example: clip volume 0.9 on a bus at 0.5 gives 0.45; the 0.9 is kept for later
				// bus rescaling.
				audioE2_3_LadyTrackBroken_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioE2_3_LadyTrackBroken_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioE2_3_LadyTrackBroken_Asset.loop = clipInfo.loop;
				audioE2_3_LadyTrackBroken_Asset.Play();
			}
			// Sent even when no clip plays. It reaches every component on this GameObject, and
			// DontRequireReceiver avoids an error when none has that method.
			SendMessage("audioE2_3_LadyBeginsWalkLoop_Asset_Stop", SendMessageOptions.DontRequireReceiver);

		}
	}
	
	public void audioE2_3_LadyTrackBroken_Asset_Stop(){
		if(audioE2_3_LadyTrackBroken_Asset != null){
			audioE2_3_LadyTrackBroken_Asset.Stop();
		}
	}
	
	/// <summary>
	/// Volume drops by deltaTime / speed per frame: speed 3 takes about 3 seconds from 1.0 to 0,
	/// then the source stops.
	/// </summary>
	public IEnumerator _audioE2_3_LadyTrackBroken_Asset_Stop (float speed) {
		float startVol = audioE2_3_LadyTrackBroken_Asset.volume;
		while (audioE2_3_LadyTrackBroken_Asset.volume != 0) {
			startVol = Mathf.MoveTowards (startVol, 0, (Time.deltaTime) * (1 / speed));
			audioE2_3_LadyTrackBroken_Asset.volume = startVol;
			yield return null;
		}
		audioE2_3_LadyTrackBroken_Asset.Stop();
	}
	
	/// <summary>
	/// WaitForSeconds uses scaled time, so the delay stretches when timeScale is below 1.
	/// </summary>
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay){
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch){
		if(audioE2_3_LadyTrackBroken_Asset != null){
			audioE2_3_LadyTrackBroken_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	/// <summary>
	/// Uses the stored clip level so each bus value is applied once: clip 0.9 with bus 0.2 gives
	/// 0.18.
	/// </summary>
	public void AdjustVolumeFromBus(float newVolume){
		if(audioE2_3_LadyTrackBroken_Asset != null){
			audioE2_3_LadyTrackBroken_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	
	/// <summary>
	/// The fade-out must start before the fade-in. Each runs synchronously to its first yield, so
	/// the copy captures the old clip before it is replaced.
	/// </summary>
	public void StateUpdated(string group, string state){
		if (stateGroupName == group && lastSavedState != state)
		{
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
    /// <summary>
    /// Uses realtimeSinceStartup so pausing via timeScale does not freeze the fade. The clamped
    /// Lerp with fadeTime 4 leaves three quarters of the volume after one second.
    /// </summary>
    IEnumerator ShiftAudioSource1ToSource2AndFadeOut(){
		
		float fadeTime = E2_3_LadyTrackBroken_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_3_LadyTrackBroken_Asset.clip;
		source2.Play();
		source2.time = audioE2_3_LadyTrackBroken_Asset.time;
		source2.volume = audioE2_3_LadyTrackBroken_Asset.volume;
		source2.pitch = audioE2_3_LadyTrackBroken_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;	
	
		while(source2.volume > 0){
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0f, t);
			yield return null;
		}
		Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn(){
		
		WwiseClipInfo clipInfo = E2_3_LadyTrackBroken_Asset.ReturnClip();		
		if(clipInfo.clipName != "NULL"){
			// Updated before fading so bus events scale the new clip.
			volume = clipInfo.volume;
			float fadeTime = E2_3_LadyTrackBroken_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			audioE2_3_LadyTrackBroken_Asset.volume = 0.0f;
			audioE2_3_LadyTrackBroken_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
			audioE2_3_LadyTrackBroken_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			while(audioE2_3_LadyTrackBroken_Asset.volume < targetVolume){
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_3_LadyTrackBroken_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
				yield return null;
			}
			audioE2_3_LadyTrackBroken_Asset.volume = targetVolume;
		}else{
			// No clip: silence the source and store 0 so bus changes keep it silent.
			audioE2_3_LadyTrackBroken_Asset.volume = 0.0f;
			volume = 0.0f;
		}	
	}
}
