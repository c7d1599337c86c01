/*
 * Plays one sound effect through an AudioSource added in Awake, using attenuation, bus, state
 * group, clip and fade time from static calls on E2_3_MGRFinish_Asset. Awake subscribes to bus
 * volume and pitch events, and to AudioWrapper state changes when a group is configured, then sets
 * init and calls PlayEvent. The clip's volume and pitch are stored separately from the bus
 * factors, and the source gets their product. When the group's state changes, a temporary source
 * carries the old sound out while the main source fades in the new clip.
 */
using UnityEngine;
using System.Collections;


public class E2_3_MGRFinish : AudioEvent {

    /// <summary>
    /// Set by each Awake, so it holds the last instance to wake.
    /// </summary>
    public static E2_3_MGRFinish instance;
    public bool init = false;
    AudioSource audioE2_3_MGRFinish_Asset;
    
    public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;
    float volume = 1.0f;
    float busVolume = 1.0f;
    float pitch = 1.0f;
    float busPitch = 1.0f;
    
	public void Awake () {
		instance = this;
		audioE2_3_MGRFinish_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_3_MGRFinish_Asset.maxDistance = E2_3_MGRFinish_Asset.ReturnAttenuation();
		audioE2_3_MGRFinish_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioE2_3_MGRFinish_Asset.spread = 20;
		audioE2_3_MGRFinish_Asset.playOnAwake = false;
		
		AudioBus newBus = E2_3_MGRFinish_Asset.ReturnBusInstance();
		newBus.OnVolumeAdjustment += AdjustVolumeFromBus;
		newBus.OnPitchAdjustment += AdjustPitchFromBus;
		
		stateGroupName = E2_3_MGRFinish_Asset.ReturnStateGroupName();
		// A non-empty group from the asset is replaced by this class's name for comparison in
		// StateUpdated. PlayEvent overwrites loop with the clip's setting unless the clip name is
		// "NULL".
		if (stateGroupName != string.Empty)
		{
			stateGroupName = "E2_3_MGRFinish";
			
			audioE2_3_MGRFinish_Asset.loop = true;
	        AudioWrapper.OnStateChange += StateUpdated;
		}
		
		init = true;
		PlayEvent();
	}

	/// <summary>
	/// Detaches the handlers Awake attached, so neither the bus nor AudioWrapper calls into a
	/// destroyed object.
	/// </summary>
	public void OnDestroy () {
		AudioBus newBus = E2_3_MGRFinish_Asset.ReturnBusInstance();
		newBus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		newBus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent(){
	
		if (init == true)
		{
			WwiseClipInfo clipInfo = E2_3_MGRFinish_Asset.ReturnClip();
			// "NULL" stands for no clip: playback and the saved state are left unchanged.
			if(clipInfo.clipName != "NULL"){
				lastSavedState = clipInfo.initialStateName;
				audioE2_3_MGRFinish_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				// Example: clip 0.5 on a bus at 0.8 plays at 0.4.
				audioE2_3_MGRFinish_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioE2_3_MGRFinish_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioE2_3_MGRFinish_Asset.loop = clipInfo.loop;
				audioE2_3_MGRFinish_Asset.Play();
			}
		}
	}
	
	public void audioE2_3_MGRFinish_Asset_Stop(){
		if(audioE2_3_MGRFinish_Asset != null){
			audioE2_3_MGRFinish_Asset.Stop();
		}
	}
	
	/// <summary>
	/// Lowers volume by deltaTime / speed each frame, so speed 1 fades a full-volume source in
	/// about a second before stopping it.
	/// </summary>
	public IEnumerator _audioE2_3_MGRFinish_Asset_Stop (float speed) {
		float startVol = audioE2_3_MGRFinish_Asset.volume;
		while (audioE2_3_MGRFinish_Asset.volume != 0) {
			startVol = Mathf.MoveTowards (startVol, 0, (Time.deltaTime) * (1 / speed));
			audioE2_3_MGRFinish_Asset.volume = startVol;
			yield return null;
		}
		audioE2_3_MGRFinish_Asset.Stop();
	}
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay){
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch){
		if(audioE2_3_MGRFinish_Asset != null){
			audioE2_3_MGRFinish_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	/// <summary>
	/// Rescaling from the stored clip volume means bus 0.25 on clip 0.5 gives 0.125, however many
	/// bus changes came before.
	/// </summary>
	public void AdjustVolumeFromBus(float newVolume){
		if(audioE2_3_MGRFinish_Asset != null){
			audioE2_3_MGRFinish_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	
	/// <summary>
	/// Only a different state in this component's group triggers a crossfade. The fade-out is
	/// started first so it copies the old clip, position, volume and pitch before the fade-in loads
	/// the new clip.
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
    /// Real-time fade, unaffected by timeScale; with fadeTime 2 the volume is at half after one
    /// second, and the copy is destroyed at zero.
    /// </summary>
    IEnumerator ShiftAudioSource1ToSource2AndFadeOut(){
		
		float fadeTime = E2_3_MGRFinish_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_3_MGRFinish_Asset.clip;
		source2.Play();
		source2.time = audioE2_3_MGRFinish_Asset.time;
		source2.volume = audioE2_3_MGRFinish_Asset.volume;
		source2.pitch = audioE2_3_MGRFinish_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;	
	
		while(source2.volume > 0){
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0f, t);
			yield return null;
		}
		Destroy(source2);
	}
	
	/// <summary>
	/// Pitch is left as it was. Only the clip and volume change for the new state.
	/// </summary>
	IEnumerator CreateNewStateAtSource1AndFadeIn(){
		
		WwiseClipInfo clipInfo = E2_3_MGRFinish_Asset.ReturnClip();		
		if(clipInfo.clipName != "NULL"){
			volume = clipInfo.volume;
			float fadeTime = E2_3_MGRFinish_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			audioE2_3_MGRFinish_Asset.volume = 0.0f;
			audioE2_3_MGRFinish_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
			audioE2_3_MGRFinish_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			while(audioE2_3_MGRFinish_Asset.volume < targetVolume){
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_3_MGRFinish_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
				yield return null;
			}
			// Snaps to the exact target, since the last Lerp step can stop short of it.
			audioE2_3_MGRFinish_Asset.volume = targetVolume;
		}else{
			// Without a clip the stored level becomes 0, so bus adjustments leave the source
			// silent.
			audioE2_3_MGRFinish_Asset.volume = 0.0f;
			volume = 0.0f;
		}	
	}
}
