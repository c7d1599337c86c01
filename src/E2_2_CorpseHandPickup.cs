/*
 * Plays one sound event through an AudioSource that Awake adds to this GameObject, sets up and
 * starts at once through PlayEvent. Clip name, volume, pitch and loop come from the
 * E2_2_CorpseHandPickup_Asset lookups. An AudioBus rescales volume and pitch through two
 * callbacks, each multiplying the bus value by the clip's own value. When the asset reports a
 * state group, the component also listens to AudioWrapper.OnStateChange and crossfades: a
 * temporary second AudioSource fades the old clip out while the main source fades the newly
 * returned clip in. OnDestroy removes the subscriptions Awake made.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class E2_2_CorpseHandPickup : AudioEvent {
	
	// Instance calling object
	public static E2_2_CorpseHandPickup instance;

	
	// Transports
	private AudioSource audioE2_2_CorpseHandPickup_Asset;
	
	
	
	// Pre-play update management
	public bool init = false;
	
	
	
	// ---------------------------------- STATE DATA ---------------------------------- //
	
	public string  stateGroupName = string.Empty;
	/// <summary>
	/// Starts as the clip info's initial state, then holds the state last accepted by StateUpdated;
	/// a notification repeating this value is ignored.
	/// </summary>
	public string  lastSavedState = string.Empty;
	
	
	
	// ---------------------------------- GENERIC DATA --------------------------------- //
	
	private float  volume = 1f;
	/// <summary>
	/// Last factor received from the bus, kept even when no source exists so the next PlayEvent or
	/// fade-in multiplies it in.
	/// </summary>
	private float  busVolume = 1f;
	/// <summary>
	/// The clip's own pitch, kept apart from busPitch so a bus change can recompute the product,
	/// e.g. clip 1.2 with bus 0.5 gives 0.6.
	/// </summary>
	private float  pitch = 1f;
	private float  busPitch = 1f;


	
	public void Awake() {
		// The static field refers to whichever of these components ran Awake last.
		instance = this;
		
		audioE2_2_CorpseHandPickup_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_2_CorpseHandPickup_Asset.maxDistance = E2_2_CorpseHandPickup_Asset.ReturnAttenuation();
		// With linear rolloff the sound falls to silence at the attenuation distance set just
		// above.
		audioE2_2_CorpseHandPickup_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioE2_2_CorpseHandPickup_Asset.spread = 20f;
		audioE2_2_CorpseHandPickup_Asset.playOnAwake = false;
		
		AudioBus audioE2_2_CorpseHandPickup_Asset_Bus = E2_2_CorpseHandPickup_Asset.ReturnBusInstance ();
		// These handlers are removed again in OnDestroy, so the bus stops calling into a destroyed
		// component.
		audioE2_2_CorpseHandPickup_Asset_Bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		audioE2_2_CorpseHandPickup_Asset_Bus.OnPitchAdjustment += AdjustPitchFromBus;
		
		// State management (init)
		stateGroupName = E2_2_CorpseHandPickup_Asset.ReturnStateGroupName ();
		
		if (stateGroupName != string.Empty){
			// The returned group name only decides whether state tracking is on; the stored name
			// is replaced by the class name, so StateUpdated reacts only to that literal group.
			stateGroupName = "E2_2_CorpseHandPickup";
			// Forced on here, but a PlayEvent that finds a clip overwrites it with info.loop
			// straight after.
			audioE2_2_CorpseHandPickup_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}

		// init has to be true before PlayEvent, whose body is skipped while it is false.
		init = true;
		PlayEvent ();
	}

	public void OnDestroy() {
		AudioBus audioE2_2_CorpseHandPickup_Asset_Bus = E2_2_CorpseHandPickup_Asset.ReturnBusInstance ();
		audioE2_2_CorpseHandPickup_Asset_Bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		audioE2_2_CorpseHandPickup_Asset_Bus.OnPitchAdjustment -= AdjustPitchFromBus;
		// Removing a handler that was never added does nothing for a C# event, so this line also
		// runs when state tracking was off.
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	

	
	public override void PlayEvent() {
		if (init) {
			// Grab new clip information
			WwiseClipInfo info = E2_2_CorpseHandPickup_Asset.ReturnClip ();
			
			// If the new information is not null, set information and play
			if (info.clipName != "NULL") {
				lastSavedState = info.initialStateName;
				
				audioE2_2_CorpseHandPickup_Asset.clip = Resources.Load ("SFX/" + info.clipName) as AudioClip;
				// Effective level is clip volume times bus volume, e.g. 0.8 × 0.5 = 0.4; the raw
				// 0.8 is stored so a later bus value of 1 gives 0.8 again.
				audioE2_2_CorpseHandPickup_Asset.volume = info.volume * busVolume;
				volume = info.volume;
				
				audioE2_2_CorpseHandPickup_Asset.pitch = info.pitch * busPitch;
				pitch = info.pitch;
				
				audioE2_2_CorpseHandPickup_Asset.loop = info.loop;
				audioE2_2_CorpseHandPickup_Asset.Play ();
         }
		}
	}
	
	
	
	public void audioE2_2_CorpseHandPickup_Asset_Stop () {
		if (audioE2_2_CorpseHandPickup_Asset != null) {
			audioE2_2_CorpseHandPickup_Asset.Stop ();
		}
	}
	
	
	
	/// <summary>
	/// Coroutine that lowers the level by deltaTime/speed each frame, so speed is the seconds a
	/// fade from full level takes; from 0.6 with speed 2 it drops 0.5 per second and stops after
	/// 1.2 s. MoveTowards lands exactly on 0, which ends the loop; the stored volume field is left
	/// unchanged.
	/// </summary>
	public IEnumerator _audioE2_2_CorpseHandPickup_Asset_Stop (float speed) {
		float startVol = audioE2_2_CorpseHandPickup_Asset.volume;
		
		while (audioE2_2_CorpseHandPickup_Asset.volume != 0) {
			startVol = Mathf.MoveTowards (startVol, 0f, Time.deltaTime * (1 / speed));
			audioE2_2_CorpseHandPickup_Asset.volume = startVol;
			yield return null;
		}
		audioE2_2_CorpseHandPickup_Asset.Stop ();
	}
	
	
	
	/// <summary>
	/// WaitForSeconds counts scaled game time, so a timeScale of 0 holds the Play call back.
	/// </summary>
	public IEnumerator PlaySourceOnDelay (AudioSource s, float delay) {
		yield return new WaitForSeconds (delay);
		s.Play ();
	}
	
	
	
	
	// ----------------------------- BUS CHANGE MANAGEMENT ------------------------------ //
	
	public void AdjustPitchFromBus (float newPitch) {
		if (audioE2_2_CorpseHandPickup_Asset != null) {
			// Uses the stored clip pitch rather than the source's current pitch, so repeated bus
			// updates do not compound.
			audioE2_2_CorpseHandPickup_Asset.pitch = newPitch * pitch;
		}
		
		busPitch = newPitch;
	}
	
	
	
	public void AdjustVolumeFromBus (float newVolume) {
		if (audioE2_2_CorpseHandPickup_Asset != null) {
			audioE2_2_CorpseHandPickup_Asset.volume = newVolume * volume;
		}
		
		busVolume = newVolume;
	}
	
	
	
	
	// ------------------------------- STATE MANAGEMENT --------------------------------- //

	public void StateUpdated (string group, string state) {
		// If the state could possibly change (the state names are not identical and the group name is shared), then make the state change
		if (stateGroupName == group && lastSavedState != state) {
			// Shift AudioSource1, which contains the original sound, to AudioSource2 so that it can fade until inaudible
			StartCoroutine (ShiftAudioSource1ToSource2AndFadeOut ());
			
			// Ask the AudioSource1 to change states (so the new sound replaces the old sound) and then fade in to audibility
			StartCoroutine (CreateNewStateAtSource1AndFadeIn ());
			lastSavedState = state;
		}
	}
	
	
	
	/// <summary>
	/// StartCoroutine runs this body up to its first yield at once, so the ghost copies clip,
	/// position, volume and pitch before CreateNewStateAtSource1AndFadeIn swaps the clip and zeroes
	/// the level; the reverse order would copy the new clip at zero volume.
	/// </summary>
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut () {
		// The fade-in time is reused for the fade-out, so both halves of the crossfade last
		// equally long.
		float fadeTime = E2_2_CorpseHandPickup_Asset.ReturnFadeInTime ();
		
		AudioSource audioE2_2_CorpseHandPickup_Asset_Ghost = gameObject.AddComponent<AudioSource>();
		audioE2_2_CorpseHandPickup_Asset_Ghost.clip = audioE2_2_CorpseHandPickup_Asset.clip;
		audioE2_2_CorpseHandPickup_Asset_Ghost.Play ();
		// Set after Play so the ghost carries on from the main source's position rather than from
		// the start.
		audioE2_2_CorpseHandPickup_Asset_Ghost.time = audioE2_2_CorpseHandPickup_Asset.time;
		
		audioE2_2_CorpseHandPickup_Asset_Ghost.volume = audioE2_2_CorpseHandPickup_Asset.volume;
		audioE2_2_CorpseHandPickup_Asset_Ghost.pitch = audioE2_2_CorpseHandPickup_Asset.pitch;
		
		// Real time since startup keeps the fade length independent of Time.timeScale.
		float startTime = Time.realtimeSinceStartup;
		float startVolume = audioE2_2_CorpseHandPickup_Asset_Ghost.volume;
		float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
		
		while (audioE2_2_CorpseHandPickup_Asset_Ghost.volume > 0) {
			t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			// Lerp clamps t to 0..1, so the level reaches exactly 0 once fadeTime has passed and
			// the loop ends; e.g. start 0.6, fadeTime 2, after 0.5 s t = 0.25 and the level is
			// 0.45.
			audioE2_2_CorpseHandPickup_Asset_Ghost.volume = Mathf.Lerp (startVolume, 0, t);
			yield return null;
		}
		
		// A ghost that started at volume 0 skips the loop and is destroyed in the same frame.
		Destroy (audioE2_2_CorpseHandPickup_Asset_Ghost);
	}
	
	
	
	IEnumerator CreateNewStateAtSource1AndFadeIn () {
		WwiseClipInfo info = E2_2_CorpseHandPickup_Asset.ReturnClip ();
		// If the new information is not null, set information and play
		if (info.clipName != "NULL") {
			// Only volume is refreshed; pitch and loop keep what PlayEvent set.
			volume = info.volume;
			float fadeTime = E2_2_CorpseHandPickup_Asset.ReturnFadeInTime ();
			float newVolume = 0f;
			// E.g. clip 1 and bus 0.5 give a target of 0.5; with fadeTime 1 the level is 0.2 after
			// 0.4 s.
			float targetVolume = volume * busVolume;
			// Zeroed before the clip swap so the new clip starts silent.
			audioE2_2_CorpseHandPickup_Asset.volume = newVolume;
			
			audioE2_2_CorpseHandPickup_Asset.clip = Resources.Load ("SFX/" + info.clipName) as AudioClip;
			audioE2_2_CorpseHandPickup_Asset.Play ();
			
			float startTime = Time.realtimeSinceStartup;
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			
			// The loop ends once the clamped Lerp reaches the target; a target of 0 skips it.
			while (audioE2_2_CorpseHandPickup_Asset.volume < targetVolume) {
				t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_2_CorpseHandPickup_Asset.volume = Mathf.Lerp (0f, targetVolume, t);
				yield return null;
			}
			
			audioE2_2_CorpseHandPickup_Asset.volume = targetVolume;
		}
		else {
			// On "NULL" the old clip keeps playing at zero level, and the zeroed stored volume
			// makes later bus changes (bus × 0) keep it silent until PlayEvent loads a clip.
			audioE2_2_CorpseHandPickup_Asset.volume = 0;
			volume = 0;
		}
	}
}
