/*
 * Plays the slug's explosion sound on one AudioSource that Awake creates from Slug_Explode_Asset.
 * Each call to PlayEvent also sends a stop message to the other components on this GameObject.
 * Awake hooks the asset's bus events and, when the asset has a state group, the global state
 * event, then calls PlayEvent. Bus events rescale from the stored clip volume and pitch. State
 * changes crossfade a temporary copy of the old clip against the new clip on the main source.
 */
using UnityEngine;
using System.Collections;

public class Slug_Explode : AudioEvent {
	
	/// <summary>
	/// Assigned in Awake, so it refers to the last instance that woke.
	/// </summary>
	public static Slug_Explode instance;
	public bool init = false;
	protected AudioSource audioSlug_Explode_Asset;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	float volume = 1;
	float busVolume = 1;
	float pitch = 1;
	float busPitch = 1;
	
	public void Awake() {
		
		instance = this; 
		
		audioSlug_Explode_Asset = gameObject.AddComponent<AudioSource>();
		audioSlug_Explode_Asset.maxDistance = Slug_Explode_Asset.ReturnAttenuation();
		audioSlug_Explode_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioSlug_Explode_Asset.spread = 20;
		audioSlug_Explode_Asset.playOnAwake = false;
		
		AudioBus bus = Slug_Explode_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;
		stateGroupName = Slug_Explode_Asset.ReturnStateGroupName();
		if(stateGroupName != string.Empty) {
			// A non-empty asset group name is swapped for this class's name, which is the group
			// StateUpdated matches, and the source is set to loop.
			stateGroupName = "Slug_Explode";
			audioSlug_Explode_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		init = true;
		// init is set first, since PlayEvent does nothing while it is false.
		PlayEvent();
	}

	public void OnDestroy() {
		AudioBus bus = Slug_Explode_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		// Removing a handler that was never added does nothing, so this is harmless when no state
		// group was hooked.
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent() {
		
		// Init Slug_Explode_Asset
		
		if(init){
			
			// Switch Groups
			WwiseClipInfo clipInfo = Slug_Explode_Asset.ReturnClip();
			// A "NULL" clip name skips loading and playing, but the stop message below is still
			// sent.
			if(clipInfo.clipName != "NULL") {
				lastSavedState = clipInfo.initialStateName;
				audioSlug_Explode_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				// Example: clip volume 0.9 at bus volume 0.5 plays at 0.45.
				audioSlug_Explode_Asset.volume = clipInfo.volume * busVolume;			
				volume = clipInfo.volume;
				audioSlug_Explode_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioSlug_Explode_Asset.loop = clipInfo.loop;
				audioSlug_Explode_Asset.Play();
			}
			
			// SendMessage calls a method of that name on every component of this GameObject;
			// DontRequireReceiver means no error is raised when none has it.
			gameObject.SendMessage("audioSlug_FlashlightOn_Asset_Stop", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	//--------------
	// Slug_Explode_Asset
	//--------------
	
	public void audioSlug_Explode_Asset_Stop() {
		if(audioSlug_Explode_Asset != null) {
			audioSlug_Explode_Asset.Stop();
		}
	}
	
	/// <summary>
	/// Fades at 1/speed volume per second until MoveTowards lands exactly on 0, then stops the
	/// source; speed 3 takes 3 s from full volume.
	/// </summary>
	public IEnumerator _audioSlug_Explode_Asset_Stop(float speed) {
		float startVol = audioSlug_Explode_Asset.volume;
		while(audioSlug_Explode_Asset.volume != 0) {
			startVol = Mathf.MoveTowards (startVol, 0, Time.deltaTime * ( 1 / speed));
			audioSlug_Explode_Asset.volume = startVol;
			yield return null;
		}
		audioSlug_Explode_Asset.Stop();
	}
	
	/// <summary>
	/// Waits delay seconds of scaled time, then plays s.
	/// </summary>
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		
		yield return new WaitForSeconds(delay);
		s.Play();
		
	}
	
	//--------------
	// Utility
	//--------------
	
	public void AdjustPitchFromBus(float newPitch) {
		if(audioSlug_Explode_Asset != null) {
			audioSlug_Explode_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	/// <summary>
	/// The new level is newVolume times the stored clip volume; busVolume is also used by later
	/// PlayEvent calls and fade-ins.
	/// </summary>
	public void AdjustVolumeFromBus(float newVolume) {
		if(audioSlug_Explode_Asset != null) {
			audioSlug_Explode_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}		
	
	public void StateUpdated(string group, string state) {
		
		if(stateGroupName == group) {
			
			// The crossfade runs only for a new state; the fade-out starts first so its copy takes
			// the old clip and position before the fade-in swaps the clip.
			if(lastSavedState != state) {	
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());
				lastSavedState = state;
			}
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {
		
		// Grab Source
		
		float fadeTime = Slug_Explode_Asset.ReturnFadeInTime();
		
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioSlug_Explode_Asset.clip;
		source2.Play();
		// Set after Play so the copy continues from the main source's position.
		source2.time = audioSlug_Explode_Asset.time;
		source2.volume = audioSlug_Explode_Asset.volume;
		source2.pitch =	audioSlug_Explode_Asset.pitch;
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while(source2.volume > 0)
		{
			// Real time keeps the fade unaffected by timeScale; t reaches 1 after fadeTime
			// seconds, Lerp gives 0 there, and the loop ends.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		
		Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn() {
		
		WwiseClipInfo info = Slug_Explode_Asset.ReturnClip();
		
		if(info.clipName != "NULL") {
			
			// Fade-In New Source
			
			volume = info.volume;
			
			float fadeTime = Slug_Explode_Asset.ReturnFadeInTime();
			// Example: clip volume 0.5 times bus volume 0.8 ramps to 0.4, reaching 0.2 halfway.
			float targetVolume = volume * busVolume;
			
			audioSlug_Explode_Asset.volume = 0;
			audioSlug_Explode_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioSlug_Explode_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			while(audioSlug_Explode_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioSlug_Explode_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			
			// Sets the exact target, which also covers a target of 0 where the loop is skipped.
			audioSlug_Explode_Asset.volume = targetVolume;
			
		} else {
			
			// Just Fade Out Old
			
			audioSlug_Explode_Asset.volume = 0;
			// The stored volume becomes 0, so bus changes keep the source silent.
			volume = 0;
		}
	}
}
