/*
 * Plays one sound effect from an AudioSource that Awake adds to this object, starting playback
 * immediately in PlayEvent. The source's volume and pitch are the clip's own values multiplied by
 * an AudioBus's, and the bus events call the Adjust methods to recompute them. Awake sets up the
 * source and the subscriptions, sets init and calls PlayEvent once. When the asset provides a
 * state group, StateUpdated runs two coroutines together, fading the old clip out on a temporary
 * copy while the main source fades in a reloaded clip.
 */
using UnityEngine;
using System.Collections;
public class Generic_WeaponHitDirt: AudioEvent { 
	/// <summary>
	/// Each Awake replaces this, so it refers to the last component awakened.
	/// </summary>
	public static Generic_WeaponHitDirt instance;
	public bool init;
	 private AudioSource audioGeneric_WeaponHitDirt_Asset; 
	 public string stateGroupName = string.Empty;
	 public string lastSavedState = string.Empty;
	/// <summary>
	/// Kept apart from busVolume so the source level can be recomputed when either changes, e.g.
	/// 0.8 × 0.5 = 0.4.
	/// </summary>
	private float volume = 1f; 
	private float busVolume = 1f; 
	private float pitch = 1f;
	private float busPitch = 1f;
	public void Awake() { 
		// reference to this instance
		instance = this; 
		// create our audiosources
 		audioGeneric_WeaponHitDirt_Asset = gameObject.AddComponent<AudioSource>();
 		audioGeneric_WeaponHitDirt_Asset.maxDistance = Generic_WeaponHitDirt_Asset.ReturnAttenuation();
 		audioGeneric_WeaponHitDirt_Asset.rolloffMode = AudioRolloffMode.Custom;
 		audioGeneric_WeaponHitDirt_Asset.spread = 20f;
 		audioGeneric_WeaponHitDirt_Asset.playOnAwake = false;
 		AudioBus bus = Generic_WeaponHitDirt_Asset.ReturnBusInstance();
 		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
 		bus.OnPitchAdjustment += AdjustPitchFromBus;
 		
 		stateGroupName = Generic_WeaponHitDirt_Asset.ReturnStateGroupName();
 		// Only a non-empty group subscribes to state changes; the stored name then becomes the
 		// class name, which StateUpdated matches exactly.
 		if(stateGroupName != string.Empty)
 		{
 			// temp fix 
 			stateGroupName = "Generic_WeaponHitDirt";
 			// PlayEvent runs next and sets loop from clip.loop whenever a clip is found.
 			audioGeneric_WeaponHitDirt_Asset.loop = true;
 			AudioWrapper.OnStateChange += StateUpdated;
 		}
 		
 		
		// Must come before PlayEvent, which does nothing while this is false.
		init = true;
		PlayEvent();
	}

	public void OnDestroy() {
		AudioBus bus = Generic_WeaponHitDirt_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		// Removing a handler that was never added does nothing in C#, so this is harmless without
		// a state group.
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	public override void PlayEvent() { 
		if(init) { 
			WwiseClipInfo clip = Generic_WeaponHitDirt_Asset.ReturnClip();
			// A clip name of "NULL" loads and plays nothing and leaves earlier settings unchanged.
			if(clip.clipName != "NULL") {
				// Saved so that a state event repeating this state starts no transition.
				lastSavedState = clip.initialStateName;
				audioGeneric_WeaponHitDirt_Asset.clip = Resources.Load("SFX/" + clip.clipName) as AudioClip;
				audioGeneric_WeaponHitDirt_Asset.volume = clip.volume * busVolume;
				volume = clip.volume;
				audioGeneric_WeaponHitDirt_Asset.pitch = clip.pitch * busPitch;
				pitch = clip.pitch;
				audioGeneric_WeaponHitDirt_Asset.loop = clip.loop;
				audioGeneric_WeaponHitDirt_Asset.Play();
			}
		} 
	} 
	
	public void audioGeneric_WeaponHitDirt_Asset_Stop() {
		if(audioGeneric_WeaponHitDirt_Asset != null){
			   audioGeneric_WeaponHitDirt_Asset.Stop();
		}
	}

	/// <summary>
	/// Each frame subtracts deltaTime/speed from the level, so speed is seconds from 1 to 0; speed
	/// 2 takes 1.0 to 0.5 in a second. MoveTowards reaches exactly 0, ending the loop before Stop.
	/// </summary>
	public IEnumerator _audioGeneric_WeaponHitDirt_Asset_Stop(float speed){
		float startVol = audioGeneric_WeaponHitDirt_Asset.volume;
		while( audioGeneric_WeaponHitDirt_Asset.volume != 0 ){
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime*(1/speed));
			audioGeneric_WeaponHitDirt_Asset.volume = startVol;
			yield return null;
		}
		audioGeneric_WeaponHitDirt_Asset.Stop();	
	}
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		// WaitForSeconds counts scaled game time.
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	public void AdjustPitchFromBus(float newPitch) {
		if(audioGeneric_WeaponHitDirt_Asset != null) {
			// A bus pitch of 1.2 on a clip pitch of 0.9 gives 1.08.
			audioGeneric_WeaponHitDirt_Asset.pitch = newPitch * pitch;
		}
		// Kept even without a source, so the next PlayEvent applies it.
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume) {
		if(audioGeneric_WeaponHitDirt_Asset != null) {
			audioGeneric_WeaponHitDirt_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state) {
		// if the state update is about this game object 
		if(stateGroupName == group && lastSavedState != state) {
			// Start transition 
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {
		float fadeTime = Generic_WeaponHitDirt_Asset.ReturnFadeInTime();
		// A temporary source continues the old clip from the same playback time, volume and pitch.
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioGeneric_WeaponHitDirt_Asset.clip;
		source2.Play();
		source2.time = audioGeneric_WeaponHitDirt_Asset.time;
		source2.volume = audioGeneric_WeaponHitDirt_Asset.volume;
		source2.pitch = audioGeneric_WeaponHitDirt_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while(source2.volume > 0f) {
			// Real time ignores Time.timeScale. With fadeTime 2 and a start of 0.6, t is 0.25
			// after 0.5 s and the volume 0.45; Lerp clamps t at 1, so the volume reaches 0 and the
			// loop ends.
			float t = (Time.realtimeSinceStartup - startTime)/fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		// Removes the temporary source after it falls silent.
		Destroy(source2);
	}
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn() { 
		WwiseClipInfo info = Generic_WeaponHitDirt_Asset.ReturnClip();
		if(info.clipName != "NULL") { 
			volume = info.volume;
			float fadeTime = Generic_WeaponHitDirt_Asset.ReturnFadeInTime();
			// Uses the current bus volume, so the faded-in level matches a later bus adjustment.
			float targetVolume = volume * busVolume;
			audioGeneric_WeaponHitDirt_Asset.volume = 0f;
			audioGeneric_WeaponHitDirt_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioGeneric_WeaponHitDirt_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			while(audioGeneric_WeaponHitDirt_Asset.volume < targetVolume) {
				float t = (Time.realtimeSinceStartup - startTime)/fadeTime;
				// With a target of 0.4 and fadeTime 2, the volume is 0.2 after one second. A
				// target of 0 skips the loop.
				audioGeneric_WeaponHitDirt_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			audioGeneric_WeaponHitDirt_Asset.volume = targetVolume;
		}
		else { 					
			// Without a clip the source is muted and volume zeroed, so bus changes multiply by 0
			// and keep it silent.
			audioGeneric_WeaponHitDirt_Asset.volume = 0;
			volume = 0;
		}
	}
}
