/*
 * Plays the two sounds of a slug projectile hitting the player's shield, each on its own
 * AudioSource added in Awake. Awake sets up both sources, hooks the first asset's bus events and,
 * if that asset has a state group, the global state event, then calls PlayEvent. PlayEvent starts
 * each clip unless its name is "NULL". Bus events rescale the live sources from the stored clip
 * values. A state change crossfades only the hit source: a temporary copy fades out while the main
 * source fades in the new clip.
 */
using UnityEngine;
using System.Collections;

public class SlugProjectile_HitPlayerShield : AudioEvent {
	
	/// <summary>
	/// Set in Awake, so with several instances it refers to whichever woke last.
	/// </summary>
	public static SlugProjectile_HitPlayerShield instance;
	public bool init = false;
	protected AudioSource audioSlugProjectile_HitPlayer_Asset;
	protected AudioSource audioPlayer_ForceField_Damaged_Asset;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	/// <summary>
	/// Clip volumes kept without the bus factor, so a bus change can rescale each source from them.
	/// </summary>
	float volume = 1;
	float forceFieldVolume = 1;
	float busVolume = 1;
	float pitch = 1;
	float busPitch = 1;
	
	public void Awake() {
		
		instance = this; 
		
		audioSlugProjectile_HitPlayer_Asset = gameObject.AddComponent<AudioSource>();
		// With linear rolloff the source falls to silence at maxDistance, so the asset's
		// attenuation is the range of the sound.
		audioSlugProjectile_HitPlayer_Asset.maxDistance = SlugProjectile_HitPlayer_Asset.ReturnAttenuation();
		audioSlugProjectile_HitPlayer_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioSlugProjectile_HitPlayer_Asset.spread = 20;
		audioSlugProjectile_HitPlayer_Asset.playOnAwake = false;
		
		audioPlayer_ForceField_Damaged_Asset = gameObject.AddComponent<AudioSource>();
		audioPlayer_ForceField_Damaged_Asset.maxDistance = Player_ForceField_Damaged_Asset.ReturnAttenuation();
		audioPlayer_ForceField_Damaged_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioPlayer_ForceField_Damaged_Asset.spread = 20;
		audioPlayer_ForceField_Damaged_Asset.playOnAwake = false;
		
		AudioBus bus = SlugProjectile_HitPlayer_Asset.ReturnBusInstance();
		// Only the first asset's bus is hooked, and its events drive both sources; OnDestroy
		// removes these handlers.
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;
		stateGroupName = SlugProjectile_HitPlayer_Asset.ReturnStateGroupName();
		// A non-empty group name is replaced with this class's name, which is what StateUpdated
		// compares against, and the hit source is set to loop.
		if(stateGroupName != string.Empty) {
			stateGroupName = "SlugProjectile_HitPlayerShield";
			audioSlugProjectile_HitPlayer_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		init = true;
		// init must be set first, since PlayEvent does nothing while it is false.
		PlayEvent();
	}

	public void OnDestroy() {
		AudioBus bus = SlugProjectile_HitPlayer_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		// Removing a handler that was never added does nothing, so this also works when the asset
		// had no state group.
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent() {
		
		// Init SlugProjectile_HitPlayer_Asset
		
		if(init){
			
			// Switch Groups
			WwiseClipInfo clipInfo = SlugProjectile_HitPlayer_Asset.ReturnClip();
			// "NULL" means no clip, so the source is neither loaded nor played.
			if(clipInfo.clipName != "NULL") {
				lastSavedState = clipInfo.initialStateName;
				audioSlugProjectile_HitPlayer_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				// Example: clip volume 0.6 with bus volume 0.5 plays at 0.3, and 0.6 is stored for
				// later bus changes.
				audioSlugProjectile_HitPlayer_Asset.volume = clipInfo.volume * busVolume;			
				volume = clipInfo.volume;
				audioSlugProjectile_HitPlayer_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioSlugProjectile_HitPlayer_Asset.loop = clipInfo.loop;
				audioSlugProjectile_HitPlayer_Asset.Play();
			}
		}
		
		// Init Player_ForceField_Damaged_Asset
		
		if(init){
			
			// Switch Groups
			WwiseClipInfo clipInfo = Player_ForceField_Damaged_Asset.ReturnClip();
			if(clipInfo.clipName != "NULL") {
				// Both blocks write the shared lastSavedState and pitch, so the force field values
				// win when both clips exist.
				lastSavedState = clipInfo.initialStateName;
				audioPlayer_ForceField_Damaged_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				audioPlayer_ForceField_Damaged_Asset.volume = clipInfo.volume * busVolume;			
				forceFieldVolume = clipInfo.volume;
				audioPlayer_ForceField_Damaged_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioPlayer_ForceField_Damaged_Asset.loop = clipInfo.loop;
				audioPlayer_ForceField_Damaged_Asset.Play();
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
	/// Lowers the volume by 1/speed per second, so speed is the seconds a full-volume source takes
	/// to go silent. MoveTowards lands exactly on 0, which ends the loop before Stop.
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
	
	//--------------
	// Player_ForceField_Damaged_Asset
	//--------------
	
	public void audioPlayer_ForceField_Damaged_Asset_Stop() {
		if(audioPlayer_ForceField_Damaged_Asset != null) {
			audioPlayer_ForceField_Damaged_Asset.Stop();
		}
	}
	
	public IEnumerator _audioPlayer_ForceField_Damaged_Asset_Stop(float speed) {
		float startVol = audioPlayer_ForceField_Damaged_Asset.volume;
		while(audioPlayer_ForceField_Damaged_Asset.volume != 0) {
			startVol = Mathf.MoveTowards (startVol, 0, Time.deltaTime * ( 1 / speed));
			audioPlayer_ForceField_Damaged_Asset.volume = startVol;
			yield return null;
		}
		audioPlayer_ForceField_Damaged_Asset.Stop();
	}
	
	/// <summary>
	/// Waits delay seconds of scaled game time, then plays s; start it with StartCoroutine.
	/// </summary>
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		
		yield return new WaitForSeconds(delay);
		s.Play();
		
	}
	
	//--------------
	// Utility
	//--------------
	
	public void AdjustPitchFromBus(float newPitch) {
		// Both sources get newPitch times the single stored pitch.
		if(audioSlugProjectile_HitPlayer_Asset != null) {
			audioSlugProjectile_HitPlayer_Asset.pitch = newPitch * pitch;
		}
		if(audioPlayer_ForceField_Damaged_Asset != null) {
			audioPlayer_ForceField_Damaged_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	/// <summary>
	/// Each source keeps its own stored clip volume, so a bus change keeps their levels apart.
	/// </summary>
	public void AdjustVolumeFromBus(float newVolume) {
		if(audioSlugProjectile_HitPlayer_Asset != null) {
			audioSlugProjectile_HitPlayer_Asset.volume = newVolume * volume;
		}
		if(audioPlayer_ForceField_Damaged_Asset != null) {
			audioPlayer_ForceField_Damaged_Asset.volume = newVolume * forceFieldVolume;
		}
		busVolume = newVolume;
	}		
	
	/// <summary>
	/// The fade-out must start first: each coroutine runs until its first yield, so the copy takes
	/// the old clip, position and volume before the fade-in swaps the clip and sets the volume to
	/// 0.
	/// </summary>
	public void StateUpdated(string group, string state) {
		
		if(stateGroupName == group) {
			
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
		// Setting time after Play makes the copy continue from the main source's position.
		source2.time = audioSlugProjectile_HitPlayer_Asset.time;
		source2.volume = audioSlugProjectile_HitPlayer_Asset.volume;
		source2.pitch =	audioSlugProjectile_HitPlayer_Asset.pitch;
		
		// Real time keeps the fade independent of Time.timeScale. Example: start volume 0.8 and
		// fade time 2 s give 0.4 after 1 s. Lerp clamps t at 1, so the volume reaches 0 and the
		// loop ends.
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while(source2.volume > 0)
		{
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
			float targetVolume = volume * busVolume;
			
			audioSlugProjectile_HitPlayer_Asset.volume = 0;
			audioSlugProjectile_HitPlayer_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioSlugProjectile_HitPlayer_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			// Example: clip volume 0.5 and bus volume 0.8 give a target of 0.4, which is 0.2
			// halfway through the fade.
			while(audioSlugProjectile_HitPlayer_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioSlugProjectile_HitPlayer_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			
			audioSlugProjectile_HitPlayer_Asset.volume = targetVolume;
			
		} else {
			
			// Just Fade Out Old
			
			audioSlugProjectile_HitPlayer_Asset.volume = 0;
			// Setting the stored volume to 0 keeps later bus changes from making the source
			// audible again.
			volume = 0;
		}
	}
}
