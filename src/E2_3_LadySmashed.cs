/*
 * Plays a single sound effect on an AudioSource added in Awake, configured through static calls on
 * E2_3_LadySmashed_Asset. Awake subscribes to the bus volume and pitch events, and to AudioWrapper
 * state changes when a group name is configured. It then sets init and starts playback through
 * PlayEvent. The clip's own volume and pitch are stored apart from the bus factors, so each side
 * can change and the source is set to the product. On a new state, a temporary copy of the playing
 * sound fades out while the main source switches to the new clip and fades in, and the copy is
 * destroyed when silent.
 */
using UnityEngine;
using System.Collections;


public class E2_3_LadySmashed : AudioEvent {

    /// <summary>
    /// Reassigned in every Awake, so it points at the latest awakened instance.
    /// </summary>
    public static E2_3_LadySmashed instance;
    public bool init = false;
    AudioSource audioE2_3_LadySmashed_Asset;
    
    public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;
    float volume = 1.0f;
    float busVolume = 1.0f;
    float pitch = 1.0f;
    float busPitch = 1.0f;
    
	public void Awake () {
		instance = this;
		audioE2_3_LadySmashed_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_3_LadySmashed_Asset.maxDistance = E2_3_LadySmashed_Asset.ReturnAttenuation();
		audioE2_3_LadySmashed_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioE2_3_LadySmashed_Asset.spread = 20;
		audioE2_3_LadySmashed_Asset.playOnAwake = false;
		
		AudioBus newBus = E2_3_LadySmashed_Asset.ReturnBusInstance();
		newBus.OnVolumeAdjustment += AdjustVolumeFromBus;
		newBus.OnPitchAdjustment += AdjustPitchFromBus;
		
		stateGroupName = E2_3_LadySmashed_Asset.ReturnStateGroupName();
		// When the asset reports a group, the name used for matching becomes this class's name.
		// The loop flag set here is replaced in PlayEvent unless the clip name is "NULL".
		if (stateGroupName != string.Empty)
		{
			stateGroupName = "E2_3_LadySmashed";
			
			audioE2_3_LadySmashed_Asset.loop = true;
	        AudioWrapper.OnStateChange += StateUpdated;
		}
		
		init = true;
		PlayEvent();
	}

	/// <summary>
	/// Unsubscribes the handlers added in Awake so no event reaches a destroyed component.
	/// </summary>
	public void OnDestroy () {
		AudioBus newBus = E2_3_LadySmashed_Asset.ReturnBusInstance();
		newBus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		newBus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent(){
	
		if (init == true)
		{
			WwiseClipInfo clipInfo = E2_3_LadySmashed_Asset.ReturnClip();
			// "NULL" means there is no clip: nothing plays and the saved state stays unchanged.
			if(clipInfo.clipName != "NULL"){
				lastSavedState = clipInfo.initialStateName;
				audioE2_3_LadySmashed_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				// The bus factor multiplies the clip's level: a clip at 0.6 on a bus at 0.5 plays
				// at 0.3.
				audioE2_3_LadySmashed_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioE2_3_LadySmashed_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioE2_3_LadySmashed_Asset.loop = clipInfo.loop;
				audioE2_3_LadySmashed_Asset.Play();
			}
		}
	}
	
	public void audioE2_3_LadySmashed_Asset_Stop(){
		if(audioE2_3_LadySmashed_Asset != null){
			audioE2_3_LadySmashed_Asset.Stop();
		}
	}
	
	/// <summary>
	/// The step per frame is deltaTime / speed, so with speed 0.5 a volume of 1.0 reaches zero in
	/// about half a second before Stop is called.
	/// </summary>
	public IEnumerator _audioE2_3_LadySmashed_Asset_Stop (float speed) {
		float startVol = audioE2_3_LadySmashed_Asset.volume;
		while (audioE2_3_LadySmashed_Asset.volume != 0) {
			startVol = Mathf.MoveTowards (startVol, 0, (Time.deltaTime) * (1 / speed));
			audioE2_3_LadySmashed_Asset.volume = startVol;
			yield return null;
		}
		audioE2_3_LadySmashed_Asset.Stop();
	}
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay){
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch){
		if(audioE2_3_LadySmashed_Asset != null){
			audioE2_3_LadySmashed_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	/// <summary>
	/// Multiplying by the stored clip level, not the live volume, keeps repeated bus changes from
	/// compounding.
	/// </summary>
	public void AdjustVolumeFromBus(float newVolume){
		if(audioE2_3_LadySmashed_Asset != null){
			audioE2_3_LadySmashed_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	
	/// <summary>
	/// Matches only this component's group and ignores a repeat of the current state. The start
	/// order matters, because the fade-out coroutine copies the old clip up to its first yield
	/// before the fade-in loads the new one.
	/// </summary>
	public void StateUpdated(string group, string state){
		if (stateGroupName == group && lastSavedState != state)
		{
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
    IEnumerator ShiftAudioSource1ToSource2AndFadeOut(){
		
		float fadeTime = E2_3_LadySmashed_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_3_LadySmashed_Asset.clip;
		source2.Play();
		// Time is set after Play so the copy resumes at the main source's position.
		source2.time = audioE2_3_LadySmashed_Asset.time;
		source2.volume = audioE2_3_LadySmashed_Asset.volume;
		source2.pitch = audioE2_3_LadySmashed_Asset.pitch;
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
		
		WwiseClipInfo clipInfo = E2_3_LadySmashed_Asset.ReturnClip();		
		if(clipInfo.clipName != "NULL"){
			// Stored first so bus changes during or after the fade rescale the new clip.
			volume = clipInfo.volume;
			float fadeTime = E2_3_LadySmashed_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			audioE2_3_LadySmashed_Asset.volume = 0.0f;
			audioE2_3_LadySmashed_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
			audioE2_3_LadySmashed_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			while(audioE2_3_LadySmashed_Asset.volume < targetVolume){
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_3_LadySmashed_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
				yield return null;
			}
			// Sets the exact target once the loop ends; a target of 0 skips the loop altogether.
			audioE2_3_LadySmashed_Asset.volume = targetVolume;
		}else{
			audioE2_3_LadySmashed_Asset.volume = 0.0f;
			volume = 0.0f;
		}	
	}
}
