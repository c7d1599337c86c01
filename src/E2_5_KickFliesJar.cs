/*
 * Plays one sound effect on a Unity AudioSource that Awake adds to the GameObject, with clip
 * settings from E2_5_KickFliesJar_Asset and volume and pitch scaled by an AudioBus that reports
 * changes through events. Awake wires the bus handlers and, when the asset gives a state group, an
 * AudioWrapper state handler, then calls PlayEvent. Clip values and bus factors are stored apart,
 * and the source always gets their product. A state change crossfades: a temporary copy of the
 * playing source fades out while the main source restarts and fades in.
 */
using UnityEngine;
using System.Collections;

public class E2_5_KickFliesJar : AudioEvent {
	
	/// <summary>
	/// Set in each Awake, so with several instances it points at the last one awoken.
	/// </summary>
	public static E2_5_KickFliesJar instance;
	public bool init = false;
	
	AudioSource 	audioE2_5_KickFliesJar_Asset;
	public string 	stateGroupName = string.Empty;
	public string 	lastSavedState = string.Empty;				
	                         	 
	//Volume settings
	private float 	volume    = 1.0f;
	/// <summary>
	/// Last factor pushed by the bus; PlayEvent and the fade-in multiply clip settings by it.
	/// </summary>
	private float 	busVolume = 1.0f;
	
	//Pitch settings
	private float 	pitch    = 1.0f;
	private float 	busPitch = 1.0f;	
		
	public void Awake() {

		instance = this;
		
		audioE2_5_KickFliesJar_Asset  				 = gameObject.AddComponent< AudioSource >();
		audioE2_5_KickFliesJar_Asset.maxDistance 	   = E2_5_KickFliesJar_Asset.ReturnAttenuation();
		audioE2_5_KickFliesJar_Asset.rolloffMode 	   = AudioRolloffMode.Custom;
		audioE2_5_KickFliesJar_Asset.spread 		   = 20;
		audioE2_5_KickFliesJar_Asset.playOnAwake 	   = false;
		
		AudioBus tempBus = E2_5_KickFliesJar_Asset.ReturnBusInstance();
		// A new delegate built from the same method compares equal, which lets OnDestroy remove
		// these with fresh instances.
		tempBus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		tempBus.OnPitchAdjustment  += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);

     	stateGroupName = E2_5_KickFliesJar_Asset.ReturnStateGroupName();	
     	// Any non-empty group from the asset is swapped for the fixed name StateUpdated compares
     	// against; PlayEvent later replaces this loop flag with the clip's own when a clip plays.
     	if( stateGroupName != string.Empty) {
			stateGroupName = "E2_5_KickFliesJar";
			
	     	audioE2_5_KickFliesJar_Asset.loop = true;
	
			AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);	     	
     	}
     	
		// Must come before PlayEvent, which does nothing while init is false.
		init = true;
     	
		PlayEvent();				
	}

	public void OnDestroy() {
		AudioBus tempBus = E2_5_KickFliesJar_Asset.ReturnBusInstance();
		tempBus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		tempBus.OnPitchAdjustment  -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
	}
	
	public override void PlayEvent () {	
		if(init) {
			WwiseClipInfo clip = E2_5_KickFliesJar_Asset.ReturnClip(); 
			
			// "NULL" marks no clip, leaving the source silent and unconfigured.
			if(clip.clipName != "NULL") {
			    lastSavedState = clip.initialStateName;
			    audioE2_5_KickFliesJar_Asset.clip = Resources.Load("SFX/" + clip.clipName) as AudioClip;
			    // Example: clip.volume 0.8 with busVolume 0.5 plays at 0.4; a later bus value of
			    // 1.0 lifts it to 0.8 through AdjustVolumeFromBus.
			    audioE2_5_KickFliesJar_Asset.volume = clip.volume * busVolume;
				volume = clip.volume;
			    audioE2_5_KickFliesJar_Asset.pitch = clip.pitch * busPitch;
				pitch = clip.pitch;
			    audioE2_5_KickFliesJar_Asset.loop = clip.loop;
			    audioE2_5_KickFliesJar_Asset.Play();
			}
		}
	}

	public void audioE2_5_KickFliesJar_Asset_Stop() {
		if(audioE2_5_KickFliesJar_Asset != null) {
			audioE2_5_KickFliesJar_Asset.Stop();
		}
	}

	public IEnumerator _audioE2_5_KickFliesJar_Asset_Stop(float speed) {			
		float startVol = audioE2_5_KickFliesJar_Asset.volume;
		while (audioE2_5_KickFliesJar_Asset.volume != 0) {
			// Each frame drops the volume by deltaTime/speed, so speed is seconds per full unit:
			// from 0.6 with speed 2 the fade takes 1.2 s. MoveTowards lands exactly on 0, which
			// ends the loop.
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * 1.0f/speed);
			audioE2_5_KickFliesJar_Asset.volume = startVol;
			yield return null;
		} 
		audioE2_5_KickFliesJar_Asset.Stop();
	}	
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		// WaitForSeconds counts scaled time, so the wait stalls while timeScale is 0.
		yield return new WaitForSeconds(delay);
		s.Play();
	} 
	
	public void AdjustPitchFromBus(float newPitch) {
		
		if(audioE2_5_KickFliesJar_Asset != null) {
			audioE2_5_KickFliesJar_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}

	public void AdjustVolumeFromBus(float newVolume) {
		
		if(audioE2_5_KickFliesJar_Asset != null) {
			audioE2_5_KickFliesJar_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state) {
		// Other groups and repeats of the current state are ignored, so a duplicate notification
		// starts no second crossfade.
		if(stateGroupName == group && lastSavedState != state) {
			// StartCoroutine runs this up to its first yield at once, so it copies the old clip
			// before the next coroutine loads the new one.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());					
			lastSavedState = state;
		}
	}
	
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {

		float fadeTime = E2_5_KickFliesJar_Asset.ReturnFadeInTime();

		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_5_KickFliesJar_Asset.clip;
		source2.Play();
		// Copying the position lets the fading copy carry on from where the main source was.
		source2.time = audioE2_5_KickFliesJar_Asset.time;
		source2.volume = audioE2_5_KickFliesJar_Asset.volume;
		source2.pitch = audioE2_5_KickFliesJar_Asset.pitch;
		
		float startTime   = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		while(source2.volume > 0.0f) {
		  // Real time makes the fade ignore timeScale; Lerp clamps t at 1, so volume hits 0 once
		  // fadeTime passes. Example: start 0.6, fadeTime 2, after 1 s volume is 0.3.
		  float t = (Time.realtimeSinceStartup - startTime) / fadeTime;      
		  source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
		  yield return null;
		}
		
		// Removing the temporary source keeps repeated state changes from piling up components.
		Destroy(source2);
	}
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn() {
		WwiseClipInfo clip = E2_5_KickFliesJar_Asset.ReturnClip(); 
		
		if(clip.clipName != "NULL") {		   		
			volume = clip.volume;

			float fadeTime = E2_5_KickFliesJar_Asset.ReturnFadeInTime();
			// Pitch and loop are left as they were; only volume is re-derived.
			float targetVolume = volume * busVolume;
			
			audioE2_5_KickFliesJar_Asset.volume = 0.0f;
		    audioE2_5_KickFliesJar_Asset.clip = Resources.Load("SFX/" + clip.clipName) as AudioClip;
		    audioE2_5_KickFliesJar_Asset.Play();
		    
		    float startTime   = Time.realtimeSinceStartup;
		    // Example: target 0.4 with fadeTime 2 gives 0.2 after 1 s; a target of 0 skips the
		    // loop.
		    while(audioE2_5_KickFliesJar_Asset.volume < targetVolume) {
			  float t = (Time.realtimeSinceStartup - startTime) / fadeTime;      
			  audioE2_5_KickFliesJar_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
			  yield return null;
			}
			audioE2_5_KickFliesJar_Asset.volume = targetVolume;						
		}
		else {
			// With no clip, both the source and the stored volume go to 0, so later bus changes
			// keep it silent.
			audioE2_5_KickFliesJar_Asset.volume = 0.0f;
			volume = 0.0f;
		}	    
	}  
}
