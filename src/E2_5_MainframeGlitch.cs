/*
 * Drives one sound effect through an AudioSource created in Awake, reading clip, attenuation, fade
 * time and state group from E2_5_MainframeGlitch_Asset and scaling by that asset's AudioBus. Bus
 * volume and pitch changes arrive as events and are multiplied into the stored clip values. If the
 * asset names a state group, AudioWrapper state changes trigger a crossfade, where a temporary
 * AudioSource copy of the current sound fades out as the main source fades in the clip now
 * returned. PlayEvent runs once from Awake after init is set.
 */
using UnityEngine;
using System.Collections;

public class E2_5_MainframeGlitch : AudioEvent {
	
	/// <summary>
	/// Assigned in every Awake; with more than one instance the latest one wins.
	/// </summary>
	public static E2_5_MainframeGlitch instance;
	public bool init = false;
	
	AudioSource 	audioE2_5_MainframeGlitch_Asset;
	public string 	stateGroupName = string.Empty;
	public string 	lastSavedState = string.Empty;				
	                         	 
	//Volume settings
	private float 	volume    = 1.0f;
	/// <summary>
	/// Bus factor kept so a clip loaded later is scaled to the current bus level.
	/// </summary>
	private float 	busVolume = 1.0f;
	
	//Pitch settings
	private float 	pitch    = 1.0f;
	private float 	busPitch = 1.0f;	
		
	public void Awake() {

		instance = this;
		
		audioE2_5_MainframeGlitch_Asset  				 = gameObject.AddComponent< AudioSource >();
		audioE2_5_MainframeGlitch_Asset.maxDistance 	   = E2_5_MainframeGlitch_Asset.ReturnAttenuation();
		audioE2_5_MainframeGlitch_Asset.rolloffMode 	   = AudioRolloffMode.Custom;
		audioE2_5_MainframeGlitch_Asset.spread 		   = 20;
		audioE2_5_MainframeGlitch_Asset.playOnAwake 	   = false;
		
		AudioBus tempBus = E2_5_MainframeGlitch_Asset.ReturnBusInstance();
		tempBus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		// Removal in OnDestroy works with new delegate instances because delegates from the same
		// target and method are equal.
		tempBus.OnPitchAdjustment  += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);

     	stateGroupName = E2_5_MainframeGlitch_Asset.ReturnStateGroupName();	
     	// Any non-empty group from the asset becomes the fixed name below, which StateUpdated
     	// matches; the loop flag set here is overwritten by the clip's own in PlayEvent when a
     	// clip plays.
     	if( stateGroupName != string.Empty) {
			stateGroupName = "E2_5_MainframeGlitch";
			
	     	audioE2_5_MainframeGlitch_Asset.loop = true;
	
			AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);	     	
     	}
     	
		// PlayEvent checks this flag, so it has to be set before the call.
		init = true;
     	
		PlayEvent();				
	}

	public void OnDestroy() {
		AudioBus tempBus = E2_5_MainframeGlitch_Asset.ReturnBusInstance();
		tempBus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		tempBus.OnPitchAdjustment  -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
	}
	
	public override void PlayEvent () {	
		if(init) {
			WwiseClipInfo clip = E2_5_MainframeGlitch_Asset.ReturnClip(); 
			
			// A clip name of "NULL" means nothing to play, and the source stays silent.
			if(clip.clipName != "NULL") {
			    lastSavedState = clip.initialStateName;
			    audioE2_5_MainframeGlitch_Asset.clip = Resources.Load("SFX/" + clip.clipName) as AudioClip;
			    // Example: clip.volume 0.5 and busVolume 0.8 give 0.4; the raw 0.5 is kept in
			    // volume for later bus changes.
			    audioE2_5_MainframeGlitch_Asset.volume = clip.volume * busVolume;
				volume = clip.volume;
			    audioE2_5_MainframeGlitch_Asset.pitch = clip.pitch * busPitch;
				pitch = clip.pitch;
			    audioE2_5_MainframeGlitch_Asset.loop = clip.loop;
			    audioE2_5_MainframeGlitch_Asset.Play();
			}
		}
	}

	public void audioE2_5_MainframeGlitch_Asset_Stop() {
		if(audioE2_5_MainframeGlitch_Asset != null) {
			audioE2_5_MainframeGlitch_Asset.Stop();
		}
	}

	public IEnumerator _audioE2_5_MainframeGlitch_Asset_Stop(float speed) {			
		float startVol = audioE2_5_MainframeGlitch_Asset.volume;
		while (audioE2_5_MainframeGlitch_Asset.volume != 0) {
			// Volume falls by deltaTime/speed per frame, so speed is seconds per full unit; 0.4
			// with speed 1 reaches 0 in 0.4 s. MoveTowards stops exactly at 0, ending the loop
			// before Stop.
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * 1.0f/speed);
			audioE2_5_MainframeGlitch_Asset.volume = startVol;
			yield return null;
		} 
		audioE2_5_MainframeGlitch_Asset.Stop();
	}	
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		// Waits in scaled time, so it does not advance while timeScale is 0.
		yield return new WaitForSeconds(delay);
		s.Play();
	} 
	
	public void AdjustPitchFromBus(float newPitch) {
		
		if(audioE2_5_MainframeGlitch_Asset != null) {
			// Example: clip pitch 1.2 and bus pitch 0.5 give 0.6.
			audioE2_5_MainframeGlitch_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}

	public void AdjustVolumeFromBus(float newVolume) {
		
		if(audioE2_5_MainframeGlitch_Asset != null) {
			audioE2_5_MainframeGlitch_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state) {
		// Only a new state for this group counts; a repeated notification starts no second
		// crossfade.
		if(stateGroupName == group && lastSavedState != state) {
			// This runs up to its first yield before the next StartCoroutine, so it copies the
			// outgoing clip before it is replaced.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());					
			lastSavedState = state;
		}
	}
	
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {

		float fadeTime = E2_5_MainframeGlitch_Asset.ReturnFadeInTime();

		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_5_MainframeGlitch_Asset.clip;
		source2.Play();
		// Copying the position keeps the fade-out aligned with what was heard.
		source2.time = audioE2_5_MainframeGlitch_Asset.time;
		source2.volume = audioE2_5_MainframeGlitch_Asset.volume;
		source2.pitch = audioE2_5_MainframeGlitch_Asset.pitch;
		
		float startTime   = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		while(source2.volume > 0.0f) {
		  // Real time ignores timeScale, and Lerp clamps t at 1, so volume reaches 0 once fadeTime
		  // has passed; start 0.4 with fadeTime 2 is 0.2 at 1 s.
		  float t = (Time.realtimeSinceStartup - startTime) / fadeTime;      
		  source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
		  yield return null;
		}
		
		// Destroys the temporary component so crossfades do not pile up sources.
		Destroy(source2);
	}
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn() {
		WwiseClipInfo clip = E2_5_MainframeGlitch_Asset.ReturnClip(); 
		
		if(clip.clipName != "NULL") {		   		
			volume = clip.volume;

			float fadeTime = E2_5_MainframeGlitch_Asset.ReturnFadeInTime();
			// Volume alone is re-derived here; pitch and loop keep their earlier values.
			float targetVolume = volume * busVolume;
			
			audioE2_5_MainframeGlitch_Asset.volume = 0.0f;
		    audioE2_5_MainframeGlitch_Asset.clip = Resources.Load("SFX/" + clip.clipName) as AudioClip;
		    audioE2_5_MainframeGlitch_Asset.Play();
		    
		    float startTime   = Time.realtimeSinceStartup;
		    // The loop exits once Lerp reaches targetVolume; a target of 0 never enters it.
		    while(audioE2_5_MainframeGlitch_Asset.volume < targetVolume) {
			  float t = (Time.realtimeSinceStartup - startTime) / fadeTime;      
			  audioE2_5_MainframeGlitch_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
			  yield return null;
			}
			audioE2_5_MainframeGlitch_Asset.volume = targetVolume;						
		}
		else {
			// With no clip, the source and stored volume are both zeroed, and bus changes then
			// keep it at 0.
			audioE2_5_MainframeGlitch_Asset.volume = 0.0f;
			volume = 0.0f;
		}	    
	}  
}
