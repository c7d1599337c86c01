/*
 * Plays a single sound effect on an AudioSource added in Awake, configured from
 * E5_5_MainframeTerminalOn_Asset and scaled by the AudioBus that asset returns. The bus pushes
 * volume and pitch factors through events; the class keeps clip values and bus factors apart and
 * sets the source to their product. When the asset reports a state group, AudioWrapper state
 * changes start two coroutines together, one fading out a temporary copy of the current sound and
 * one restarting the main source on the returned clip and fading it in. Awake ends by calling
 * PlayEvent.
 */
using UnityEngine;
using System.Collections;

public class E2_5_MainframeTerminalOn : AudioEvent {
	
	/// <summary>
	/// Every Awake overwrites this, so it refers to the last instance awoken.
	/// </summary>
	public static E2_5_MainframeTerminalOn instance;
	public bool init = false;
	
	AudioSource 	audioE5_5_MainframeTerminalOn_Asset;
	public string 	stateGroupName = string.Empty;
	public string 	lastSavedState = string.Empty;				
	                         	 
	//Volume settings
	private float 	volume    = 1.0f;
	/// <summary>
	/// Last bus factor, applied again whenever a clip is (re)loaded.
	/// </summary>
	private float 	busVolume = 1.0f;
	
	//Pitch settings
	private float 	pitch    = 1.0f;
	private float 	busPitch = 1.0f;	
		
	public void Awake() {

		instance = this;
		
		audioE5_5_MainframeTerminalOn_Asset  				 = gameObject.AddComponent< AudioSource >();
		audioE5_5_MainframeTerminalOn_Asset.maxDistance 	   = E5_5_MainframeTerminalOn_Asset.ReturnAttenuation();
		audioE5_5_MainframeTerminalOn_Asset.rolloffMode 	   = AudioRolloffMode.Custom;
		audioE5_5_MainframeTerminalOn_Asset.spread 		   = 20;
		audioE5_5_MainframeTerminalOn_Asset.playOnAwake 	   = false;
		
		AudioBus tempBus = E5_5_MainframeTerminalOn_Asset.ReturnBusInstance();
		tempBus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		// OnDestroy can detach these with new delegate objects because delegates built from the
		// same target and method compare equal.
		tempBus.OnPitchAdjustment  += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);

     	stateGroupName = E5_5_MainframeTerminalOn_Asset.ReturnStateGroupName();	
     	// The asset's group name only decides whether states are tracked; it is then replaced by
     	// the fixed string StateUpdated matches. PlayEvent overwrites this loop flag with the
     	// clip's setting when a clip plays.
     	if( stateGroupName != string.Empty) {
			stateGroupName = "E2_5_MainframeTerminalOn";
			
	     	audioE5_5_MainframeTerminalOn_Asset.loop = true;
	
			AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);	     	
     	}
     	
		// Set first because PlayEvent returns without doing anything while init is false.
		init = true;
     	
		PlayEvent();				
	}

	public void OnDestroy() {
		AudioBus tempBus = E5_5_MainframeTerminalOn_Asset.ReturnBusInstance();
		tempBus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		tempBus.OnPitchAdjustment  -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
	}
	
	public override void PlayEvent () {	
		if(init) {
			WwiseClipInfo clip = E5_5_MainframeTerminalOn_Asset.ReturnClip(); 
			
			// "NULL" is the no-clip marker; nothing is loaded or played.
			if(clip.clipName != "NULL") {
			    lastSavedState = clip.initialStateName;
			    audioE5_5_MainframeTerminalOn_Asset.clip = Resources.Load("SFX/" + clip.clipName) as AudioClip;
			    // Example: clip.volume 0.6 with busVolume 0.5 sets 0.3; volume keeps 0.6 so a bus
			    // change to 1.0 restores 0.6.
			    audioE5_5_MainframeTerminalOn_Asset.volume = clip.volume * busVolume;
				volume = clip.volume;
			    audioE5_5_MainframeTerminalOn_Asset.pitch = clip.pitch * busPitch;
				pitch = clip.pitch;
			    audioE5_5_MainframeTerminalOn_Asset.loop = clip.loop;
			    audioE5_5_MainframeTerminalOn_Asset.Play();
			}
		}
	}

	public void audioE5_5_MainframeTerminalOn_Asset_Stop() {
		if(audioE5_5_MainframeTerminalOn_Asset != null) {
			audioE5_5_MainframeTerminalOn_Asset.Stop();
		}
	}

	public IEnumerator _audioE5_5_MainframeTerminalOn_Asset_Stop(float speed) {			
		float startVol = audioE5_5_MainframeTerminalOn_Asset.volume;
		while (audioE5_5_MainframeTerminalOn_Asset.volume != 0) {
			// The step per frame is deltaTime/speed, so speed is seconds for a full unit; 0.5 with
			// speed 4 takes 2 s. MoveTowards ends exactly at 0, so the inequality check
			// terminates.
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * 1.0f/speed);
			audioE5_5_MainframeTerminalOn_Asset.volume = startVol;
			yield return null;
		} 
		audioE5_5_MainframeTerminalOn_Asset.Stop();
	}	
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		// WaitForSeconds follows scaled time and pauses while timeScale is 0.
		yield return new WaitForSeconds(delay);
		s.Play();
	} 
	
	public void AdjustPitchFromBus(float newPitch) {
		
		if(audioE5_5_MainframeTerminalOn_Asset != null) {
			// Uses the stored clip pitch, not the current source pitch, so repeated bus changes
			// don't compound.
			audioE5_5_MainframeTerminalOn_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}

	public void AdjustVolumeFromBus(float newVolume) {
		
		if(audioE5_5_MainframeTerminalOn_Asset != null) {
			audioE5_5_MainframeTerminalOn_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state) {
		// A different group or the same state again does nothing, so duplicate notifications start
		// no second crossfade.
		if(stateGroupName == group && lastSavedState != state) {
			// StartCoroutine runs this to its first yield right away, so the copy takes the old
			// clip before the next coroutine loads the new one.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());					
			lastSavedState = state;
		}
	}
	
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {

		float fadeTime = E5_5_MainframeTerminalOn_Asset.ReturnFadeInTime();

		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE5_5_MainframeTerminalOn_Asset.clip;
		source2.Play();
		// Matching the playback position lets the copy continue seamlessly under the fade.
		source2.time = audioE5_5_MainframeTerminalOn_Asset.time;
		source2.volume = audioE5_5_MainframeTerminalOn_Asset.volume;
		source2.pitch = audioE5_5_MainframeTerminalOn_Asset.pitch;
		
		float startTime   = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		while(source2.volume > 0.0f) {
		  // Real time keeps the fade independent of timeScale; Lerp clamps t at 1, so volume hits
		  // 0 after fadeTime. Start 0.3 with fadeTime 1.5 is 0.1 at 1 s.
		  float t = (Time.realtimeSinceStartup - startTime) / fadeTime;      
		  source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
		  yield return null;
		}
		
		// The temporary source is removed so each crossfade leaves no extra component behind.
		Destroy(source2);
	}
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn() {
		WwiseClipInfo clip = E5_5_MainframeTerminalOn_Asset.ReturnClip(); 
		
		if(clip.clipName != "NULL") {		   		
			volume = clip.volume;

			float fadeTime = E5_5_MainframeTerminalOn_Asset.ReturnFadeInTime();
			// Only volume is recomputed from the clip; pitch and loop stay as PlayEvent left them.
			float targetVolume = volume * busVolume;
			
			audioE5_5_MainframeTerminalOn_Asset.volume = 0.0f;
		    audioE5_5_MainframeTerminalOn_Asset.clip = Resources.Load("SFX/" + clip.clipName) as AudioClip;
		    audioE5_5_MainframeTerminalOn_Asset.Play();
		    
		    float startTime   = Time.realtimeSinceStartup;
		    // Ends when Lerp reaches targetVolume; with a target of 0 the loop is skipped.
		    while(audioE5_5_MainframeTerminalOn_Asset.volume < targetVolume) {
			  float t = (Time.realtimeSinceStartup - startTime) / fadeTime;      
			  audioE5_5_MainframeTerminalOn_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
			  yield return null;
			}
			audioE5_5_MainframeTerminalOn_Asset.volume = targetVolume;						
		}
		else {
			// No clip: both the source and the stored volume are zeroed, so bus changes leave it
			// silent.
			audioE5_5_MainframeTerminalOn_Asset.volume = 0.0f;
			volume = 0.0f;
		}	    
	}  
}
