/*
 * Plays the slug projectile's surface-hit sound on one AudioSource that Awake adds and configures
 * from the SlugProjectile_HitPlayer_Asset settings. Awake hooks that asset's bus events, and also
 * the global state event when the asset has a state group, then starts playback through PlayEvent.
 * Bus handlers rescale the source from the stored clip volume and pitch. A state change
 * crossfades: a temporary copy of the source fades out while the main source fades the new clip
 * in.
 */
using UnityEngine;
using System.Collections;

public class SlugProjectile_HitSurface : AudioEvent {
	
	/// <summary>
	/// Set in Awake, so it refers to the last instance that woke.
	/// </summary>
	public static SlugProjectile_HitSurface instance;
	public bool init = false;
	protected AudioSource audioSlugProjectile_HitPlayer_Asset;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	/// <summary>
	/// Clip volume and pitch kept without the bus factors, so a bus event can rescale from them.
	/// </summary>
	float volume = 1;
	float busVolume = 1;
	float pitch = 1;
	float busPitch = 1;
	
	public void Awake() {
		
		instance = this; 
		
		audioSlugProjectile_HitPlayer_Asset = gameObject.AddComponent<AudioSource>();
		audioSlugProjectile_HitPlayer_Asset.maxDistance = SlugProjectile_HitPlayer_Asset.ReturnAttenuation();
		audioSlugProjectile_HitPlayer_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioSlugProjectile_HitPlayer_Asset.spread = 20;
		audioSlugProjectile_HitPlayer_Asset.playOnAwake = false;
		
		AudioBus bus = SlugProjectile_HitPlayer_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;
		stateGroupName = SlugProjectile_HitPlayer_Asset.ReturnStateGroupName();
		// A non-empty group name is replaced by this class's name, which StateUpdated matches, and
		// the source is set to loop between state changes.
		if(stateGroupName != string.Empty) {
			stateGroupName = "SlugProjectile_HitSurface";
			audioSlugProjectile_HitPlayer_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		// PlayEvent returns without doing anything until init is true.
		init = true;
		PlayEvent();
	}

	public void OnDestroy() {
		AudioBus bus = SlugProjectile_HitPlayer_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		// Unsubscribing also covers the static state event, which would otherwise keep calling
		// into this destroyed component.
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent() {
		
		// Init SlugProjectile_HitPlayer_Asset
		
		if(init){
			
			// Switch Groups
			WwiseClipInfo clipInfo = SlugProjectile_HitPlayer_Asset.ReturnClip();
			// A "NULL" clip name leaves the source silent and the stored values unchanged.
			if(clipInfo.clipName != "NULL") {
				lastSavedState = clipInfo.initialStateName;
				audioSlugProjectile_HitPlayer_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				// Example: clip volume 0.6 at bus volume 0.5 plays at 0.3.
				audioSlugProjectile_HitPlayer_Asset.volume = clipInfo.volume * busVolume;			
				volume = clipInfo.volume;
				audioSlugProjectile_HitPlayer_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioSlugProjectile_HitPlayer_Asset.loop = clipInfo.loop;
				audioSlugProjectile_HitPlayer_Asset.Play();
			}
		}
	}
	
	//--------------
	// SlugProjectile_HitPlayer_Asset
	//--------------
	
	public void audioSlugProjectile_HitPlayer_Asset_Stop() {
		if(audioSlugProjectile_HitPlayer_Asset != null) {
			audioSlugProjectile_HitPlayer_Asset.Stop();
		}
	}
	
	/// <summary>
	/// Steps the volume toward 0 by deltaTime/speed each frame, so speed 1 silences a full-volume
	/// source in one second. The loop ends when MoveTowards reaches exactly 0, and then the source
	/// stops.
	/// </summary>
	public IEnumerator _audioSlugProjectile_HitPlayer_Asset_Stop(float speed) {
		float startVol = audioSlugProjectile_HitPlayer_Asset.volume;
		while(audioSlugProjectile_HitPlayer_Asset.volume != 0) {
			startVol = Mathf.MoveTowards (startVol, 0, Time.deltaTime * ( 1 / speed));
			audioSlugProjectile_HitPlayer_Asset.volume = startVol;
			yield return null;
		}
		audioSlugProjectile_HitPlayer_Asset.Stop();
	}
	
	/// <summary>
	/// Uses scaled time, so a paused game also delays playback.
	/// </summary>
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		
		yield return new WaitForSeconds(delay);
		s.Play();
		
	}
	
	//--------------
	// Utility
	//--------------
	
	public void AdjustPitchFromBus(float newPitch) {
		if(audioSlugProjectile_HitPlayer_Asset != null) {
			audioSlugProjectile_HitPlayer_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	/// <summary>
	/// The source volume becomes newVolume times the stored clip volume; busVolume is stored so the
	/// next PlayEvent or fade-in uses it.
	/// </summary>
	public void AdjustVolumeFromBus(float newVolume) {
		if(audioSlugProjectile_HitPlayer_Asset != null) {
			audioSlugProjectile_HitPlayer_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}		
	
	public void StateUpdated(string group, string state) {
		
		if(stateGroupName == group) {
			
			// Only a new state in this group triggers the crossfade. The fade-out starts first so
			// that its copy takes the old clip before the fade-in replaces it.
			if(lastSavedState != state) {	
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());
				lastSavedState = state;
			}
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {
		
		// Grab Source
		
		float fadeTime = SlugProjectile_HitPlayer_Asset.ReturnFadeInTime();
		
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioSlugProjectile_HitPlayer_Asset.clip;
		source2.Play();
		// time is set after Play so the copy continues from where the main source was.
		source2.time = audioSlugProjectile_HitPlayer_Asset.time;
		source2.volume = audioSlugProjectile_HitPlayer_Asset.volume;
		source2.pitch =	audioSlugProjectile_HitPlayer_Asset.pitch;
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while(source2.volume > 0)
		{
			// Uses real time, so timeScale has no effect. Lerp clamps t at 1, so after fadeTime
			// seconds the volume is 0 and the copy is destroyed.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		
		Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn() {
		
		WwiseClipInfo info = SlugProjectile_HitPlayer_Asset.ReturnClip();
		
		if(info.clipName != "NULL") {
			
			// Fade-In New Source
			
			volume = info.volume;
			
			float fadeTime = SlugProjectile_HitPlayer_Asset.ReturnFadeInTime();
			// Example: clip volume 0.5 with bus volume 0.8 ramps from 0 to 0.4 over fadeTime
			// seconds.
			float targetVolume = volume * busVolume;
			
			audioSlugProjectile_HitPlayer_Asset.volume = 0;
			audioSlugProjectile_HitPlayer_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioSlugProjectile_HitPlayer_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			while(audioSlugProjectile_HitPlayer_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioSlugProjectile_HitPlayer_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			
			// Sets the exact target, which also covers a target of 0 where the loop never runs.
			audioSlugProjectile_HitPlayer_Asset.volume = targetVolume;
			
		} else {
			
			// Just Fade Out Old
			
			audioSlugProjectile_HitPlayer_Asset.volume = 0;
			// The stored volume becomes 0 too, so later bus changes keep the source silent.
			volume = 0;
		}
	}
}
