/*
 * Plays a single puff clip on an AudioSource that Awake creates and configures. Awake subscribes
 * to the asset's bus and, if the asset reports a state group, to the global state-change event,
 * then sets init and calls PlayEvent. Volume and pitch on the source are always written as a
 * stored clip factor times a stored bus factor, whether the change comes from the bus or from a
 * new clip. On a matching state change, a temporary source fades the old sound out while the main
 * source fades in the clip the asset now returns.
 */
using UnityEngine;
using System.Collections;

public class Mushroom_Puff : AudioEvent  {
    /// <summary>
    /// Reassigned by every Awake, so it refers to the last instance to wake.
    /// </summary>
    public static Mushroom_Puff instance;
	public bool init = false;	

	//---Audio Source Members---
	AudioSource audioMushroom_Puff_Asset;
	

	//---WwiseSoundEmitter members, from the Wwise Bank Parser---
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	
	float volume = 1.0f;
	float busVolume = 1.0f;
	float pitch = 1.0f;
	float busPitch = 1.0f;

	public void Awake() {
		instance = this;
		
				
		audioMushroom_Puff_Asset = gameObject.AddComponent<AudioSource>();	
		audioMushroom_Puff_Asset.maxDistance = Mushroom_Puff_Asset.ReturnAttenuation();
		audioMushroom_Puff_Asset.rolloffMode = AudioRolloffMode.Linear;
		// Linear rolloff brings the volume to zero at the attenuation distance returned by the
		// asset.
		audioMushroom_Puff_Asset.spread = 20;
					
		audioMushroom_Puff_Asset.playOnAwake = false;
		
								
		AudioBus bus = Mushroom_Puff_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;
		
		
		stateGroupName = Mushroom_Puff_Asset.ReturnStateGroupName();
		if(stateGroupName != string.Empty) {
			// StateUpdated compares event groups against this fixed name; if the asset reports no
			// group, no state handler is added.
			stateGroupName = "Mushroom_Puff";
			audioMushroom_Puff_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		
		// Set before PlayEvent because PlayEvent returns early while it is false.
		init = true;
		
		PlayEvent();
	}

	public void OnDestroy() {
		AudioBus bus = Mushroom_Puff_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	public override void PlayEvent() {
		if(init == true) {
			WwiseClipInfo currentClip;
			
			currentClip = Mushroom_Puff_Asset.ReturnClip();		
			// The "NULL" clip name means there is nothing to play; the source then stays
			// unconfigured and silent.
			if(currentClip.clipName != "NULL") {
				lastSavedState = currentClip.initialStateName;
				audioMushroom_Puff_Asset.clip = Resources.Load("SFX/" + currentClip.clipName) as AudioClip;	
				// Clip volume 0.8 with bus volume 0.5 gives 0.4 here, while volume keeps 0.8.
				audioMushroom_Puff_Asset.volume = currentClip.volume * busVolume;
				volume = currentClip.volume;
				
				audioMushroom_Puff_Asset.pitch = currentClip.pitch * busPitch;
				pitch = currentClip.pitch;
				
				
				audioMushroom_Puff_Asset.loop = currentClip.loop;
				
				audioMushroom_Puff_Asset.Play();
			}
			
			}
	}

		public void audioMushroom_Puff_Asset_Stop() {
		if(audioMushroom_Puff_Asset != null) {
			audioMushroom_Puff_Asset.Stop();	
		}
	}
	public IEnumerator _audioMushroom_Puff_Asset_Stop(float speed) {
		float startVol = audioMushroom_Puff_Asset.volume;
		
		// speed is about seconds to fade from full volume: speed 1 with 0.02 s frames lowers 1.0
		// by 0.02 each frame, reaching exactly 0 after 50 frames.
		while(audioMushroom_Puff_Asset.volume != 0) {
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
			
			audioMushroom_Puff_Asset.volume = startVol;
			
			yield return null;			
		}
		
		audioMushroom_Puff_Asset.Stop();
	}
	
		public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch) {	
		if(audioMushroom_Puff_Asset != null) {
			// Bus pitch times the stored clip pitch, for example bus 1.2 and clip 0.9 give 1.08.
			audioMushroom_Puff_Asset.pitch = (newPitch * pitch);
		}
				
		busPitch = newPitch;
	}
	
	
	
	public void AdjustVolumeFromBus(float newVolume) {	
		if(audioMushroom_Puff_Asset != null) {
			audioMushroom_Puff_Asset.volume = (newVolume * volume);
		}
				
		// Stored so the next PlayEvent or fade-in multiplies by the current bus level.
		busVolume = newVolume;
	}
	
	
	public void StateUpdated(string group, string state) {
		if(stateGroupName == group) {
			// Only a different state restarts the crossfade; lastSavedState is updated just after.
			if(lastSavedState != state) {
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());	
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());
				
				lastSavedState = state;
			}
		}
	}
	
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {	
		float fadeTime = Mushroom_Puff_Asset.ReturnFadeInTime();
		
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioMushroom_Puff_Asset.clip;
		source2.Play();
		// Set after Play so the copy resumes at the main source's playback position.
		source2.time = audioMushroom_Puff_Asset.time;
		source2.volume = audioMushroom_Puff_Asset.volume;
		
		source2.pitch = audioMushroom_Puff_Asset.pitch;
		
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		while(source2.volume > 0.0f) {
			// Wall-clock time with t clamped by Lerp: after fadeTime seconds the volume is exactly
			// 0 and the temporary source is destroyed.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
			yield return null;
		}
		
		Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn() {
		WwiseClipInfo info = Mushroom_Puff_Asset.ReturnClip();
		
		if(info.clipName != "NULL") {
			volume = info.volume;
			
			float fadeTime = Mushroom_Puff_Asset.ReturnFadeInTime();
			// The fade target includes the current bus volume, so the faded-in level matches what
			// a bus adjustment would set.
			float targetVolume = volume * busVolume;
			
			audioMushroom_Puff_Asset.volume = 0.0f;
			audioMushroom_Puff_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioMushroom_Puff_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			// When the target is 0 the loop does not run.
			while(audioMushroom_Puff_Asset.volume < targetVolume) {
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioMushroom_Puff_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
				yield return null;
			}
			
			audioMushroom_Puff_Asset.volume = targetVolume;
		}
		else {
			// The stored clip volume is zeroed as well, so later bus volume changes keep the
			// source silent.
			audioMushroom_Puff_Asset.volume = 0.0f;
			volume = 0.0f;
		}
	}
	
}
