/*
 * Plays one sound effect on an AudioSource that Awake adds, with attenuation, clip, fade time and
 * state group taken from E2_5_OpenSecurityBay_Asset and levels scaled by its AudioBus. Bus events
 * feed volume and pitch factors that are multiplied into the stored clip values. When the asset
 * reports a state group, each new state from AudioWrapper triggers a crossfade: a temporary copy
 * of the current sound fades out while the main source loads the returned clip and fades in. Awake
 * sets init and then calls PlayEvent.
 */
using UnityEngine;
using System.Collections;

public class E2_5_OpenSecurityBay : AudioEvent {
	
	/// <summary>
	/// Rewritten in each Awake, so several instances leave it on the last one.
	/// </summary>
	public static E2_5_OpenSecurityBay instance;
	public bool init = false;
	
	AudioSource 	audioE2_5_OpenSecurityBay_Asset;
	public string 	stateGroupName = string.Empty;
	public string 	lastSavedState = string.Empty;				
	                         	 
	//Volume settings
	private float 	volume    = 1.0f;
	/// <summary>
	/// Remembered so a clip loaded later is scaled to the current bus level.
	/// </summary>
	private float 	busVolume = 1.0f;
	
	//Pitch settings
	private float 	pitch    = 1.0f;
	private float 	busPitch = 1.0f;	
		
	public void Awake() {

		instance = this;
		
		audioE2_5_OpenSecurityBay_Asset  				 = gameObject.AddComponent< AudioSource >();
		audioE2_5_OpenSecurityBay_Asset.maxDistance 	   = E2_5_OpenSecurityBay_Asset.ReturnAttenuation();
		audioE2_5_OpenSecurityBay_Asset.rolloffMode 	   = AudioRolloffMode.Custom;
		audioE2_5_OpenSecurityBay_Asset.spread 		   = 20;
		audioE2_5_OpenSecurityBay_Asset.playOnAwake 	   = false;
		
		AudioBus tempBus = E2_5_OpenSecurityBay_Asset.ReturnBusInstance();
		tempBus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		// New delegates from the same method and target compare equal, so OnDestroy can remove
		// these by building fresh ones.
		tempBus.OnPitchAdjustment  += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);

     	stateGroupName = E2_5_OpenSecurityBay_Asset.ReturnStateGroupName();	
     	// A non-empty group from the asset turns state tracking on and is replaced by the fixed
     	// name StateUpdated compares with; PlayEvent overwrites the loop flag set here when a clip
     	// plays.
     	if( stateGroupName != string.Empty) {
			stateGroupName = "E2_5_OpenSecurityBay";
			
	     	audioE2_5_OpenSecurityBay_Asset.loop = true;
	
			AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);	     	
     	}
     	
		// PlayEvent is gated on this flag, so it is set just before the call.
		init = true;
     	
		PlayEvent();				
	}

	public void OnDestroy() {
		AudioBus tempBus = E2_5_OpenSecurityBay_Asset.ReturnBusInstance();
		tempBus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		tempBus.OnPitchAdjustment  -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
	}
	
	public override void PlayEvent () {	
		if(init) {
			WwiseClipInfo clip = E2_5_OpenSecurityBay_Asset.ReturnClip(); 
			
			// "NULL" means no clip; the source is left silent.
			if(clip.clipName != "NULL") {
			    lastSavedState = clip.initialStateName;
			    audioE2_5_OpenSecurityBay_Asset.clip = Resources.Load("SFX/" + clip.clipName) as AudioClip;
			    // Example: clip.volume 1.0 and busVolume 0.25 set 0.25; volume keeps 1.0 for later
			    // bus changes.
			    audioE2_5_OpenSecurityBay_Asset.volume = clip.volume * busVolume;
				volume = clip.volume;
			    audioE2_5_OpenSecurityBay_Asset.pitch = clip.pitch * busPitch;
				pitch = clip.pitch;
			    audioE2_5_OpenSecurityBay_Asset.loop = clip.loop;
			    audioE2_5_OpenSecurityBay_Asset.Play();
			}
		}
	}

	public void audioE2_5_OpenSecurityBay_Asset_Stop() {
		if(audioE2_5_OpenSecurityBay_Asset != null) {
			audioE2_5_OpenSecurityBay_Asset.Stop();
		}
	}

	public IEnumerator _audioE2_5_OpenSecurityBay_Asset_Stop(float speed) {			
		float startVol = audioE2_5_OpenSecurityBay_Asset.volume;
		while (audioE2_5_OpenSecurityBay_Asset.volume != 0) {
			// Volume drops by deltaTime/speed each frame, so speed is seconds per full unit: 0.25
			// with speed 2 takes 0.5 s. MoveTowards lands exactly on 0, so the loop ends and Stop
			// runs.
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * 1.0f/speed);
			audioE2_5_OpenSecurityBay_Asset.volume = startVol;
			yield return null;
		} 
		audioE2_5_OpenSecurityBay_Asset.Stop();
	}	
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		// Scaled time: the wait does not progress while timeScale is 0.
		yield return new WaitForSeconds(delay);
		s.Play();
	} 
	
	public void AdjustPitchFromBus(float newPitch) {
		
		if(audioE2_5_OpenSecurityBay_Asset != null) {
			audioE2_5_OpenSecurityBay_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}

	public void AdjustVolumeFromBus(float newVolume) {
		
		if(audioE2_5_OpenSecurityBay_Asset != null) {
			// Multiplies by the stored clip volume, not the current source volume, so repeated bus
			// changes don't compound.
			audioE2_5_OpenSecurityBay_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state) {
		// Ignores other groups and repeats of the saved state, so only a real change starts a
		// crossfade.
		if(stateGroupName == group && lastSavedState != state) {
			// This coroutine runs up to its first yield immediately, so it copies the outgoing
			// clip before the next one swaps it out.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());					
			lastSavedState = state;
		}
	}
	
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {

		float fadeTime = E2_5_OpenSecurityBay_Asset.ReturnFadeInTime();

		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_5_OpenSecurityBay_Asset.clip;
		source2.Play();
		// Copying the position keeps the fading copy in step with what was playing.
		source2.time = audioE2_5_OpenSecurityBay_Asset.time;
		source2.volume = audioE2_5_OpenSecurityBay_Asset.volume;
		source2.pitch = audioE2_5_OpenSecurityBay_Asset.pitch;
		
		float startTime   = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		while(source2.volume > 0.0f) {
		  // Uses real time so timeScale has no effect; Lerp clamps t at 1, so volume reaches 0
		  // after fadeTime. Start 0.25 with fadeTime 0.5 is 0.125 at 0.25 s.
		  float t = (Time.realtimeSinceStartup - startTime) / fadeTime;      
		  source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
		  yield return null;
		}
		
		// Removes the temporary source so crossfades leave no extra components.
		Destroy(source2);
	}
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn() {
		WwiseClipInfo clip = E2_5_OpenSecurityBay_Asset.ReturnClip(); 
		
		if(clip.clipName != "NULL") {		   		
			volume = clip.volume;

			float fadeTime = E2_5_OpenSecurityBay_Asset.ReturnFadeInTime();
			// Only volume is taken from the new clip; pitch and loop are kept.
			float targetVolume = volume * busVolume;
			
			audioE2_5_OpenSecurityBay_Asset.volume = 0.0f;
		    audioE2_5_OpenSecurityBay_Asset.clip = Resources.Load("SFX/" + clip.clipName) as AudioClip;
		    audioE2_5_OpenSecurityBay_Asset.Play();
		    
		    float startTime   = Time.realtimeSinceStartup;
		    // Exits once Lerp reaches targetVolume; a target of 0 skips it.
		    while(audioE2_5_OpenSecurityBay_Asset.volume < targetVolume) {
			  float t = (Time.realtimeSinceStartup - startTime) / fadeTime;      
			  audioE2_5_OpenSecurityBay_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
			  yield return null;
			}
			audioE2_5_OpenSecurityBay_Asset.volume = targetVolume;						
		}
		else {
			// With no clip, the source and stored volume are zeroed, so bus changes keep it
			// silent.
			audioE2_5_OpenSecurityBay_Asset.volume = 0.0f;
			volume = 0.0f;
		}	    
	}  
}
