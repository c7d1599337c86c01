/*
 * Creates and drives a single AudioSource on its GameObject for the sound described by
 * Area2_StartMusic_Asset, and plays it once from Awake. The asset's bus adjusts the output by
 * multiplying its volume and pitch into the clip's own values. Those clip values are stored
 * separately, so either side can change. A state change from AudioWrapper for the matching group
 * starts a crossfade: a short-lived second AudioSource carries the old sound down to silence while
 * the main one ramps the newly fetched clip up.
 */
using System.Collections;
using UnityEngine;
public class Area2_StartMusic : AudioEvent {
	public static Area2_StartMusic instance;
	public bool init;
	AudioSource audioArea2_StartMusic_Asset;
	public string stateGroupName = string.Empty;			
	public string lastSavedState = string.Empty; 			
	private float volume = 1;
	private float busVolume = 1;
	private float pitch = 1;
	private float busPitch = 1;
	
	public void Awake () {
		//Init has to be a thing due to the way that Awake works
		instance = this;
		
		audioArea2_StartMusic_Asset = gameObject.AddComponent<AudioSource>();
		audioArea2_StartMusic_Asset.maxDistance = Area2_StartMusic_Asset.ReturnAttenuation();
		audioArea2_StartMusic_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioArea2_StartMusic_Asset.spread = 20;
		audioArea2_StartMusic_Asset.playOnAwake = false;
		
		AudioBus bus = Area2_StartMusic_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;
		
		stateGroupName = Area2_StartMusic_Asset.ReturnStateGroupName();
		if(stateGroupName != string.Empty) {
			stateGroupName = "Area2_StartMusic";
			// PlayEvent sets loop again from the clip info whenever a clip is found, so this value
			// only remains when the clip name is "NULL".
			audioArea2_StartMusic_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		init = true;
		PlayEvent();
	} //End Awake.

	public void OnDestroy () {
		AudioBus bus = Area2_StartMusic_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		// Removing StateUpdated is harmless when Awake never added it, as removing an absent
		// handler leaves a C# event unchanged.
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent() {
		if(init) {
			WwiseClipInfo clipInfo = Area2_StartMusic_Asset.ReturnClip();
			
			// A clip name of "NULL" means there is nothing to play; the source keeps no clip and
			// stays silent.
			if(clipInfo.clipName != "NULL") {
				lastSavedState = clipInfo.initialStateName;
					
				// Resources.Load looks under an SFX folder in Resources; a missing asset or one
				// that is not an AudioClip leaves clip null.
				audioArea2_StartMusic_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				audioArea2_StartMusic_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				
				audioArea2_StartMusic_Asset.pitch  = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				
				audioArea2_StartMusic_Asset.loop = clipInfo.loop;
				audioArea2_StartMusic_Asset.Play();
			}
		}
	} //End PlayEvent.
	
	public void audioArea2_StartMusic_Asset_Stop() {
		if(audioArea2_StartMusic_Asset != null) {
			audioArea2_StartMusic_Asset.Stop();
		}
	}
	
	/// <summary>
	/// The speed argument is the time in seconds for a fade from volume 1 to 0; a lower starting
	/// volume finishes sooner.
	/// </summary>
	public IEnumerator _audioArea2_StartMusic_Asset_Stop(float speed) {
		float startVol = audioArea2_StartMusic_Asset.volume;
		while(audioArea2_StartMusic_Asset.volume != 0) {
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
			audioArea2_StartMusic_Asset.volume = startVol;
			yield return null;
		}
		audioArea2_StartMusic_Asset.Stop();
	}
	
	//This exists to play the next sound after a brief delay.
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		// WaitForSeconds counts scaled time, so the delay stretches when Time.timeScale drops.
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	//Pitch and Volume adjustment.
	public void AdjustPitchFromBus(float newPitch) {
		if(audioArea2_StartMusic_Asset != null) {
			audioArea2_StartMusic_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume) {
		if(audioArea2_StartMusic_Asset != null) {
			// Multiplies into the stored clip volume, not the current output, so bus changes do
			// not compound: bus 0.5 then 1.0 on clip 0.8 gives 0.4 then 0.8.
			audioArea2_StartMusic_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	
	//For Two Channel Crossfade.
	public void StateUpdated(string group, string state) {
		if(stateGroupName == group) {
			if(lastSavedState != state) {
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());
				lastSavedState = state;
			}
		}
	}
	
	//Requires a source 2. Will create another AudioSource on the gameObject which holds this script.
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {
		float fadeTime = Area2_StartMusic_Asset.ReturnFadeInTime();
		// Only clip, time, volume and pitch are copied below; the new component keeps AudioSource
		// defaults for everything else, including loop and rolloff.
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		
		//Copy over audio stuff.
		source2.clip = audioArea2_StartMusic_Asset.clip;
		source2.Play();
		// Setting time after Play lets the copy continue from the main source's position.
		source2.time = audioArea2_StartMusic_Asset.time;
		source2.volume = audioArea2_StartMusic_Asset.volume;
		source2.pitch = audioArea2_StartMusic_Asset.pitch;
		
		//Fade the audioSource countering the volume set by whatver the active state is.
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		while(source2.volume > 0) {
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		
		Destroy(source2);
	}
	
	//Create a new AudioClip based on Audio Source 1, its main audio source.
	IEnumerator CreateNewStateAtSource1AndFadeIn() {
		WwiseClipInfo info = Area2_StartMusic_Asset.ReturnClip();
		
		if(info.clipName != "NULL") {
			volume = info.volume;
			float fadeTime = Area2_StartMusic_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			
			audioArea2_StartMusic_Asset.volume = 0;
			audioArea2_StartMusic_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioArea2_StartMusic_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			// If targetVolume is 0 the loop never runs; otherwise the assignment after it pins the
			// exact target.
			while(audioArea2_StartMusic_Asset.volume < targetVolume) {
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioArea2_StartMusic_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			
			audioArea2_StartMusic_Asset.volume = targetVolume;
		} else {
			audioArea2_StartMusic_Asset.volume = 0;
			volume = 0;
		}
	}
}
