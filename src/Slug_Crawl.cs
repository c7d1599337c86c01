/*
 * Plays the slug's crawl sound on one AudioSource that Awake creates and configures from
 * Slug_Crawl_Asset. Awake hooks the asset's bus events, and also the global state event when the
 * asset names a state group, then calls PlayEvent to load and start the clip. Bus events rescale
 * the playing source from the stored clip values. A state change crossfades the old clip on a
 * temporary source against the new clip on the main source.
 */
using UnityEngine;
using System.Collections;

public class Slug_Crawl : AudioEvent {
	
	/// <summary>
	/// Assigned in Awake, so the last instance to wake wins.
	/// </summary>
	public static Slug_Crawl instance;
	public bool init = false;
	protected AudioSource audioSlug_Crawl_Asset;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	float volume = 1;
	float busVolume = 1;
	float pitch = 1;
	float busPitch = 1;
	
	public void Awake() {
		
		instance = this; 
		
		audioSlug_Crawl_Asset = gameObject.AddComponent<AudioSource>();
		audioSlug_Crawl_Asset.maxDistance = Slug_Crawl_Asset.ReturnAttenuation();
		audioSlug_Crawl_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioSlug_Crawl_Asset.spread = 20;
		audioSlug_Crawl_Asset.playOnAwake = false;
		
		AudioBus bus = Slug_Crawl_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;
		stateGroupName = Slug_Crawl_Asset.ReturnStateGroupName();
		if(stateGroupName != string.Empty) {
			// The asset's group name only switches the feature on; StateUpdated matches against
			// this class's name.
			stateGroupName = "Slug_Crawl";
			audioSlug_Crawl_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		init = true;
		// PlayEvent runs straight away, so the crawl sound starts as soon as the component wakes.
		PlayEvent();
	}

	public void OnDestroy() {
		AudioBus bus = Slug_Crawl_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		// Also unsubscribes from the static state event, which would otherwise keep calling into
		// this component after it is destroyed.
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent() {
		
		// Init Slug_Crawl_Asset
		
		if(init){
			
			// Switch Groups
			WwiseClipInfo clipInfo = Slug_Crawl_Asset.ReturnClip();
			// "NULL" marks a missing clip, so nothing is loaded or played.
			if(clipInfo.clipName != "NULL") {
				lastSavedState = clipInfo.initialStateName;
				audioSlug_Crawl_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				// The played level is the clip volume times the current bus volume; the clip
				// volume alone is stored for later rescaling.
				audioSlug_Crawl_Asset.volume = clipInfo.volume * busVolume;			
				volume = clipInfo.volume;
				audioSlug_Crawl_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioSlug_Crawl_Asset.loop = clipInfo.loop;
				audioSlug_Crawl_Asset.Play();
			}
		}
	}
	
	//--------------
	// Slug_Crawl_Asset
	//--------------
	
	public void audioSlug_Crawl_Asset_Stop() {
		if(audioSlug_Crawl_Asset != null) {
			audioSlug_Crawl_Asset.Stop();
		}
	}
	
	/// <summary>
	/// Each frame lowers the volume by deltaTime/speed, for example 1/60 × 1/2 ≈ 0.0083 at 60
	/// frames per second with speed 2, so silencing from full volume takes 2 s.
	/// </summary>
	public IEnumerator _audioSlug_Crawl_Asset_Stop(float speed) {
		float startVol = audioSlug_Crawl_Asset.volume;
		while(audioSlug_Crawl_Asset.volume != 0) {
			startVol = Mathf.MoveTowards (startVol, 0, Time.deltaTime * ( 1 / speed));
			audioSlug_Crawl_Asset.volume = startVol;
			yield return null;
		}
		audioSlug_Crawl_Asset.Stop();
	}
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		
		yield return new WaitForSeconds(delay);
		s.Play();
		
	}
	
	//--------------
	// Utility
	//--------------
	
	public void AdjustPitchFromBus(float newPitch) {
		// Multiplies the new bus pitch by the stored clip pitch and remembers it for the next
		// PlayEvent.
		if(audioSlug_Crawl_Asset != null) {
			audioSlug_Crawl_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume) {
		if(audioSlug_Crawl_Asset != null) {
			audioSlug_Crawl_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}		
	
	public void StateUpdated(string group, string state) {
		
		if(stateGroupName == group) {
			
			// The crossfade starts only when the state actually changes; the fade-out coroutine
			// must start first so its copy takes the old clip before the fade-in replaces it.
			if(lastSavedState != state) {	
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());
				lastSavedState = state;
			}
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {
		
		// Grab Source
		
		float fadeTime = Slug_Crawl_Asset.ReturnFadeInTime();
		
		// The temporary source copies the old clip, position, volume and pitch, and is removed
		// once silent.
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioSlug_Crawl_Asset.clip;
		source2.Play();
		source2.time = audioSlug_Crawl_Asset.time;
		source2.volume = audioSlug_Crawl_Asset.volume;
		source2.pitch =	audioSlug_Crawl_Asset.pitch;
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while(source2.volume > 0)
		{
			// With fade time 2 s and start volume 0.6, the volume is 0.3 after 1 s of real time;
			// Lerp clamps t at 1, which ends the loop.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		
		Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn() {
		
		WwiseClipInfo info = Slug_Crawl_Asset.ReturnClip();
		
		if(info.clipName != "NULL") {
			
			// Fade-In New Source
			
			volume = info.volume;
			
			float fadeTime = Slug_Crawl_Asset.ReturnFadeInTime();
			// Example: clip volume 0.5 times bus volume 0.8 gives a target of 0.4.
			float targetVolume = volume * busVolume;
			
			audioSlug_Crawl_Asset.volume = 0;
			audioSlug_Crawl_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioSlug_Crawl_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			while(audioSlug_Crawl_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioSlug_Crawl_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			
			// Sets the target exactly once the ramp ends.
			audioSlug_Crawl_Asset.volume = targetVolume;
			
		} else {
			
			// Just Fade Out Old
			
			audioSlug_Crawl_Asset.volume = 0;
			// The stored volume becomes 0, so bus changes keep the source silent.
			volume = 0;
		}
	}
}
