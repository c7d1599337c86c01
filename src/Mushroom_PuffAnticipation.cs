/*
 * Drives one anticipation sound through an AudioSource added to the object in Awake. Awake sets
 * range and rolloff from the asset, subscribes volume and pitch handlers to the asset's bus and,
 * when a state group is reported, a handler for the global state event, then sets init and starts
 * the clip through PlayEvent. Every write to the source's volume or pitch multiplies a stored clip
 * factor by a stored bus factor. A change to a new state crossfades: a copied temporary source
 * fades out and is destroyed while the main source loads and fades in the asset's current clip.
 * OnDestroy removes the handlers Awake added.
 */
using UnityEngine;
using System.Collections;

public class Mushroom_PuffAnticipation : AudioEvent  {
    /// <summary>
    /// The last instance to run Awake wins this reference.
    /// </summary>
    public static Mushroom_PuffAnticipation instance;
	public bool init = false;	

	//---Audio Source Members---
	AudioSource audioMushroom_PuffAnticipation_Asset;
	

	//---WwiseSoundEmitter members, from the Wwise Bank Parser---
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	
	float volume = 1.0f;
	float busVolume = 1.0f;
	float pitch = 1.0f;
	float busPitch = 1.0f;

	public void Awake() {
		instance = this;
		
				
		audioMushroom_PuffAnticipation_Asset = gameObject.AddComponent<AudioSource>();	
		audioMushroom_PuffAnticipation_Asset.maxDistance = Mushroom_PuffAnticipation_Asset.ReturnAttenuation();
		audioMushroom_PuffAnticipation_Asset.rolloffMode = AudioRolloffMode.Linear;
		// Spread of 20 degrees widens the source slightly across the speakers.
		audioMushroom_PuffAnticipation_Asset.spread = 20;
					
		// Playback begins only through PlayEvent.
		audioMushroom_PuffAnticipation_Asset.playOnAwake = false;
		
								
		AudioBus bus = Mushroom_PuffAnticipation_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;
		
		
		stateGroupName = Mushroom_PuffAnticipation_Asset.ReturnStateGroupName();
		if(stateGroupName != string.Empty) {
			// The asset's group is replaced by this fixed name; events must carry it for
			// StateUpdated to react. When PlayEvent finds a clip, the clip's own loop flag
			// replaces this one.
			stateGroupName = "Mushroom_PuffAnticipation";
			audioMushroom_PuffAnticipation_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		
		// PlayEvent checks this, so it must be set before the call below.
		init = true;
		
		PlayEvent();
	}

	public void OnDestroy() {
		// Mirrors the subscriptions in Awake so no handler outlives the component.
		AudioBus bus = Mushroom_PuffAnticipation_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	public override void PlayEvent() {
		if(init == true) {
			WwiseClipInfo currentClip;
			
			currentClip = Mushroom_PuffAnticipation_Asset.ReturnClip();		
			// A clip named "NULL" is skipped, leaving the source silent.
			if(currentClip.clipName != "NULL") {
				lastSavedState = currentClip.initialStateName;
				// Path is relative to a Resources folder; a missing or non-audio asset gives a
				// null clip.
				audioMushroom_PuffAnticipation_Asset.clip = Resources.Load("SFX/" + currentClip.clipName) as AudioClip;	
				audioMushroom_PuffAnticipation_Asset.volume = currentClip.volume * busVolume;
				volume = currentClip.volume;
				
				// Pitch follows the same rule as volume: clip pitch 0.9 with bus pitch 1.2 gives
				// 1.08.
				audioMushroom_PuffAnticipation_Asset.pitch = currentClip.pitch * busPitch;
				pitch = currentClip.pitch;
				
				
				audioMushroom_PuffAnticipation_Asset.loop = currentClip.loop;
				
				audioMushroom_PuffAnticipation_Asset.Play();
			}
			
			}
	}

		public void audioMushroom_PuffAnticipation_Asset_Stop() {
		if(audioMushroom_PuffAnticipation_Asset != null) {
			audioMushroom_PuffAnticipation_Asset.Stop();	
		}
	}
	public IEnumerator _audioMushroom_PuffAnticipation_Asset_Stop(float speed) {
		float startVol = audioMushroom_PuffAnticipation_Asset.volume;
		
		// The loop ends when MoveTowards reaches exactly 0; with speed 0.5 and 0.02 s frames the
		// step is 0.04, so 0.8 takes 20 frames.
		while(audioMushroom_PuffAnticipation_Asset.volume != 0) {
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
			
			audioMushroom_PuffAnticipation_Asset.volume = startVol;
			
			yield return null;			
		}
		
		audioMushroom_PuffAnticipation_Asset.Stop();
	}
	
		public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		yield return new WaitForSeconds(delay);
		// The delay counts scaled game time, and the coroutine must be started with StartCoroutine
		// to run.
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch) {	
		if(audioMushroom_PuffAnticipation_Asset != null) {
			audioMushroom_PuffAnticipation_Asset.pitch = (newPitch * pitch);
		}
				
		busPitch = newPitch;
	}
	
	
	
	public void AdjustVolumeFromBus(float newVolume) {	
		if(audioMushroom_PuffAnticipation_Asset != null) {
			// Rebuilds volume from the stored clip volume, so repeated bus changes do not
			// compound.
			audioMushroom_PuffAnticipation_Asset.volume = (newVolume * volume);
		}
				
		busVolume = newVolume;
	}
	
	
	public void StateUpdated(string group, string state) {
		if(stateGroupName == group) {
			if(lastSavedState != state) {
				// Both coroutines start this frame; the fade-out copy reads the old clip before
				// the fade-in replaces it.
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());	
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());
				
				lastSavedState = state;
			}
		}
	}
	
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {	
		float fadeTime = Mushroom_PuffAnticipation_Asset.ReturnFadeInTime();
		
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioMushroom_PuffAnticipation_Asset.clip;
		source2.Play();
		// Copying time after Play lets the fade-out continue the old sound from its current point.
		source2.time = audioMushroom_PuffAnticipation_Asset.time;
		source2.volume = audioMushroom_PuffAnticipation_Asset.volume;
		
		source2.pitch = audioMushroom_PuffAnticipation_Asset.pitch;
		
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		while(source2.volume > 0.0f) {
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			// fadeTime 1 and start 0.6: at 0.25 s volume is 0.45, at 1 s it is 0 and the copy is
			// destroyed.
			source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
			yield return null;
		}
		
		Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn() {
		WwiseClipInfo info = Mushroom_PuffAnticipation_Asset.ReturnClip();
		
		if(info.clipName != "NULL") {
			volume = info.volume;
			
			float fadeTime = Mushroom_PuffAnticipation_Asset.ReturnFadeInTime();
			// Clip volume 1.0 with bus volume 0.3 fades in to 0.3.
			float targetVolume = volume * busVolume;
			
			audioMushroom_PuffAnticipation_Asset.volume = 0.0f;
			audioMushroom_PuffAnticipation_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioMushroom_PuffAnticipation_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			// Volume climbs from 0 until it reaches the target; a target of 0 skips the loop.
			while(audioMushroom_PuffAnticipation_Asset.volume < targetVolume) {
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioMushroom_PuffAnticipation_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
				yield return null;
			}
			
			audioMushroom_PuffAnticipation_Asset.volume = targetVolume;
		}
		else {
			// Zeroing volume too keeps bus changes from raising this source again.
			audioMushroom_PuffAnticipation_Asset.volume = 0.0f;
			volume = 0.0f;
		}
	}
	
}
