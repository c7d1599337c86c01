/*
 * Plays one configured sound effect on an AudioSource that it creates in Awake. Its settings, clip
 * and fade time come from static calls on E2_3_LadyPickup_Asset. Awake builds the source and hooks
 * the bus volume and pitch events. If a state group is configured, it also hooks the AudioWrapper
 * state event, then sets init and calls PlayEvent. The volume and pitch fields hold the clip's own
 * levels, busVolume and busPitch hold the bus factors, and the source is set to their product. A
 * state change crossfades: the playing sound is copied to a temporary source that fades out while
 * the main source restarts on the new clip and fades in.
 */
using UnityEngine;
using System.Collections;


public class E2_3_LadyPickup : AudioEvent {

    /// <summary>
    /// Each Awake overwrites this, so it refers to the most recently awakened instance.
    /// </summary>
    public static E2_3_LadyPickup instance;
    public bool init = false;
    AudioSource audioE2_3_LadyPickup_Asset;
    
    public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;
    float volume = 1.0f;
    float busVolume = 1.0f;
    float pitch = 1.0f;
    float busPitch = 1.0f;
    
	public void Awake () {
		instance = this;
		audioE2_3_LadyPickup_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_3_LadyPickup_Asset.maxDistance = E2_3_LadyPickup_Asset.ReturnAttenuation();
		audioE2_3_LadyPickup_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioE2_3_LadyPickup_Asset.spread = 20;
		// Playback starts through PlayEvent at the end of Awake.
		audioE2_3_LadyPickup_Asset.playOnAwake = false;
		
		AudioBus newBus = E2_3_LadyPickup_Asset.ReturnBusInstance();
		newBus.OnVolumeAdjustment += AdjustVolumeFromBus;
		newBus.OnPitchAdjustment += AdjustPitchFromBus;
		
		stateGroupName = E2_3_LadyPickup_Asset.ReturnStateGroupName();
		// A non-empty group name from the asset is replaced by this class's name, which is what
		// StateUpdated compares against. PlayEvent later sets loop from the clip info, so the true
		// set here lasts only when the clip name is "NULL".
		if (stateGroupName != string.Empty)
		{
			stateGroupName = "E2_3_LadyPickup";
			
			audioE2_3_LadyPickup_Asset.loop = true;
	        AudioWrapper.OnStateChange += StateUpdated;
		}
		
		// PlayEvent does nothing until init is true.
		init = true;
		PlayEvent();
	}

	public void OnDestroy () {
		AudioBus newBus = E2_3_LadyPickup_Asset.ReturnBusInstance();
		newBus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		newBus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent(){
	
		if (init == true)
		{
			WwiseClipInfo clipInfo = E2_3_LadyPickup_Asset.ReturnClip();
			// A clip name of "NULL" skips loading and playing, and lastSavedState keeps its old
			// value.
			if(clipInfo.clipName != "NULL"){
				lastSavedState = clipInfo.initialStateName;
				audioE2_3_LadyPickup_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				// Final volume is clip volume times bus volume, e.g. 0.8 × 0.5 = 0.4.
				audioE2_3_LadyPickup_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioE2_3_LadyPickup_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioE2_3_LadyPickup_Asset.loop = clipInfo.loop;
				audioE2_3_LadyPickup_Asset.Play();
			}
		}
	}
	
	public void audioE2_3_LadyPickup_Asset_Stop(){
		if(audioE2_3_LadyPickup_Asset != null){
			audioE2_3_LadyPickup_Asset.Stop();
		}
	}
	
	/// <summary>
	/// Each frame lowers volume by deltaTime / speed, so speed is seconds per unit of volume: from
	/// 1.0 with speed 2 the fade lasts about 2 seconds.
	/// </summary>
	public IEnumerator _audioE2_3_LadyPickup_Asset_Stop (float speed) {
		float startVol = audioE2_3_LadyPickup_Asset.volume;
		while (audioE2_3_LadyPickup_Asset.volume != 0) {
			startVol = Mathf.MoveTowards (startVol, 0, (Time.deltaTime) * (1 / speed));
			audioE2_3_LadyPickup_Asset.volume = startVol;
			yield return null;
		}
		audioE2_3_LadyPickup_Asset.Stop();
	}
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay){
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch){
		if(audioE2_3_LadyPickup_Asset != null){
			audioE2_3_LadyPickup_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	/// <summary>
	/// Rescales from the stored clip volume, not the current source volume: clip 0.8 with a new bus
	/// value of 0.25 gives 0.2.
	/// </summary>
	public void AdjustVolumeFromBus(float newVolume){
		if(audioE2_3_LadyPickup_Asset != null){
			audioE2_3_LadyPickup_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	
	/// <summary>
	/// The fade-out coroutine must start first. StartCoroutine runs it up to its first yield, so it
	/// copies the old clip and position before the fade-in swaps the clip.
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
    /// Real time keeps the fade running when Time.timeScale is 0. Mathf.Lerp clamps t, so with
    /// fadeTime 2 the volume is halved after one second and reaches zero at two.
    /// </summary>
    IEnumerator ShiftAudioSource1ToSource2AndFadeOut(){
		
		float fadeTime = E2_3_LadyPickup_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_3_LadyPickup_Asset.clip;
		source2.Play();
		source2.time = audioE2_3_LadyPickup_Asset.time;
		source2.volume = audioE2_3_LadyPickup_Asset.volume;
		source2.pitch = audioE2_3_LadyPickup_Asset.pitch;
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
		
		WwiseClipInfo clipInfo = E2_3_LadyPickup_Asset.ReturnClip();		
		if(clipInfo.clipName != "NULL"){
			volume = clipInfo.volume;
			float fadeTime = E2_3_LadyPickup_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			audioE2_3_LadyPickup_Asset.volume = 0.0f;
			audioE2_3_LadyPickup_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
			audioE2_3_LadyPickup_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			while(audioE2_3_LadyPickup_Asset.volume < targetVolume){
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_3_LadyPickup_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
				yield return null;
			}
			audioE2_3_LadyPickup_Asset.volume = targetVolume;
		}else{
			// Storing 0 keeps the source silent through later bus changes.
			audioE2_3_LadyPickup_Asset.volume = 0.0f;
			volume = 0.0f;
		}	
	}
}
