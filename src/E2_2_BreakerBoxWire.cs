/*
 * Plays one sound on an AudioSource that it adds to its GameObject, configured in Awake from the
 * attenuation, bus and clip info returned by E2_2_BreakerBoxWire_Asset. The volume and pitch set
 * on the source are the clip's own factor times the latest bus factor. The bus callbacks and
 * PlayEvent each store one factor and reapply the product. When the asset reports a state group,
 * AudioWrapper state changes trigger a crossfade: a temporary second source fades out the old clip
 * while the main source fades in the new one.
 */
using UnityEngine;
using System.Collections;

public class E2_2_BreakerBoxWire : AudioEvent {

	/// <summary>
	/// Overwritten by every Awake, so with several instances this refers to the one that woke last.
	/// </summary>
	public static E2_2_BreakerBoxWire instance;

	/// <summary>
	/// Stays false until Awake has built the source, and PlayEvent does nothing while it is false.
	/// </summary>
	public bool init;

	private AudioSource audioE2_2_BreakerBoxWire_Asset;

	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	/// <summary>
	/// volume and pitch hold the clip's factors, and busVolume and busPitch hold the last bus
	/// values. For example, clip volume 0.8 on a 0.5 bus gives a source volume of 0.4.
	/// </summary>
	private float volume = 1f;
	private float busVolume = 1f;
	private float pitch = 1f;
	private float busPitch = 1f;
	
	public void Awake () {

		instance = this;

		audioE2_2_BreakerBoxWire_Asset = gameObject.AddComponent<AudioSource>();

		audioE2_2_BreakerBoxWire_Asset.maxDistance = E2_2_BreakerBoxWire_Asset.ReturnAttenuation();
		audioE2_2_BreakerBoxWire_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_2_BreakerBoxWire_Asset.spread = 20.0f;
		audioE2_2_BreakerBoxWire_Asset.playOnAwake = false;

		AudioBus bus_ = E2_2_BreakerBoxWire_Asset.ReturnBusInstance();
		bus_.OnVolumeAdjustment += new Delegates.VoidFloatDelegate (AdjustVolumeFromBus);		
		bus_.OnPitchAdjustment += new Delegates.VoidFloatDelegate (AdjustPitchFromBus);

		stateGroupName = E2_2_BreakerBoxWire_Asset.ReturnStateGroupName();
		
		// A non-empty group name from the asset is replaced by the class name, which is what
		// StateUpdated compares against. An empty name adds no state listener.
		if (stateGroupName != string.Empty) {
			
			stateGroupName = "E2_2_BreakerBoxWire";
			// PlayEvent, called below, sets loop again from the clip info.
			audioE2_2_BreakerBoxWire_Asset.loop = true;
			AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);

		}
		
		init = true;

		PlayEvent();
		
	}

	void OnDestroy () {

		// Delegate removal matches on target object and method, so these new delegate instances
		// remove the ones that Awake added.
		AudioBus bus_ = E2_2_BreakerBoxWire_Asset.ReturnBusInstance();
		bus_.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate (AdjustVolumeFromBus);
		bus_.OnPitchAdjustment -= new Delegates.VoidFloatDelegate (AdjustPitchFromBus);
		AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);

	}

	public override void PlayEvent(){
		
		if (init == true) {
			
			WwiseClipInfo defaultClip = E2_2_BreakerBoxWire_Asset.ReturnClip();
			
			// When the asset returns the clip name "NULL", nothing is loaded or played and the
			// stored factors keep their old values.
			if (defaultClip.clipName != "NULL"){	
				
				// Records the starting state, so a later change to this same state is ignored by
				// StateUpdated.
				lastSavedState = defaultClip.initialStateName;
				
				audioE2_2_BreakerBoxWire_Asset.clip = Resources.Load("SFX/" + defaultClip.clipName) as AudioClip; 
				
				audioE2_2_BreakerBoxWire_Asset.volume = defaultClip.volume * busVolume;
				volume = defaultClip.volume;
				audioE2_2_BreakerBoxWire_Asset.pitch = defaultClip.pitch * busPitch;
				pitch = defaultClip.pitch;
				audioE2_2_BreakerBoxWire_Asset.loop = defaultClip.loop;

				audioE2_2_BreakerBoxWire_Asset.Play();

			}
						
		}
		
	}	

	public void audioE2_2_BreakerBoxWire_Asset_Stop () {
		
		if (audioE2_2_BreakerBoxWire_Asset != null) {
			
			audioE2_2_BreakerBoxWire_Asset.Stop();
			
		}
		
	}
	
	/// <summary>
	/// Lowers the volume by 1/speed per second of scaled time, then stops the source. For example,
	/// speed 2 removes 0.5 per second, so 1.0 reaches 0 in 2 seconds. MoveTowards lands exactly on
	/// 0, which ends the loop.
	/// </summary>
	public IEnumerator _audioE2_2_BreakerBoxWire_Asset_Stop (float speed) {
		
		float startVol = audioE2_2_BreakerBoxWire_Asset.volume;
		
		while (audioE2_2_BreakerBoxWire_Asset.volume != 0){
			
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * ( 1.0f / speed));		
			audioE2_2_BreakerBoxWire_Asset.volume = startVol;
			
			yield return null;
			
		}
		
		audioE2_2_BreakerBoxWire_Asset.Stop ();
		
	}

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay){
		yield return new WaitForSeconds(delay); 
		s.Play();
	}

	public void AdjustPitchFromBus(float newPitch){

		if (audioE2_2_BreakerBoxWire_Asset != null) {
			
			audioE2_2_BreakerBoxWire_Asset.pitch = newPitch * pitch;
			
		}
		
		busPitch = newPitch;
		
	}
	
	/// <summary>
	/// Stores the bus volume even without a source, so later plays use it. If the failed-clip
	/// branch has zeroed volume, the product stays 0.
	/// </summary>
	public void AdjustVolumeFromBus(float newVolume){
		
		if (audioE2_2_BreakerBoxWire_Asset != null) {
			
			audioE2_2_BreakerBoxWire_Asset.volume = newVolume * volume;
			
		}
		
		busVolume = newVolume;	
		
	}
	
	public void StateUpdated(string group, string state){
		
		if (stateGroupName == group && lastSavedState != state) {
			
			// StartCoroutine runs each coroutine up to its first yield at once. The copy therefore
			// takes the old clip, time, volume and pitch before the fade-in zeroes the volume and
			// swaps the clip.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			
			lastSavedState = state;
			
		}
		
	}
		
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut(){
		
		float fadeTime = E2_2_BreakerBoxWire_Asset.ReturnFadeInTime();
		
		//source 2 is currently empty, we duplicate the looping state variables
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		
		source2.clip = audioE2_2_BreakerBoxWire_Asset.clip;
		source2.Play ();
		source2.time = audioE2_2_BreakerBoxWire_Asset.time;
		source2.volume = audioE2_2_BreakerBoxWire_Asset.volume;
		source2.pitch = audioE2_2_BreakerBoxWire_Asset.pitch;
		
		
		// Real time is used, so the fade still progresses when the time scale is 0.
		float startTime = Time.realtimeSinceStartup;
		
		//we fade out source2
		float startVolume = source2.volume;	
		
		while (source2.volume > 0) {
			// Lerp clamps t to 0..1, so after fadeTime the volume is exactly 0 and the loop ends.
			// For example, a start volume of 0.6 with fadeTime 2 gives 0.3 after 1 second.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp (startVolume, 0, t);
			
			yield return null;
		}
		
		
		Destroy(source2);

	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn(){
		
		//we retrieve the new clip in the wwise bank for our state
		WwiseClipInfo info = E2_2_BreakerBoxWire_Asset.ReturnClip();
		
		//we check if theres any returned clips
		if (info.clipName != "NULL") {
			
			//we load the new volume and save it for later e.g the adjustvolume callbacks
			volume = info.volume;
			
			float fadeTime = E2_2_BreakerBoxWire_Asset.ReturnFadeInTime();
			// For example, clip volume 0.5 on a 0.8 bus gives a target of 0.4, and at t = 0.25 the
			// source is at 0.1. Pitch is left as it was.
			float targetVolume = volume * busVolume;
			
			//source 1 initially has zero volume
			audioE2_2_BreakerBoxWire_Asset.volume = 0;
			
			audioE2_2_BreakerBoxWire_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip; 
			audioE2_2_BreakerBoxWire_Asset.Play();
			
			
			//source 1 soft fades in
			float startTime = Time.realtimeSinceStartup;
			
			while (audioE2_2_BreakerBoxWire_Asset.volume < targetVolume) {
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_2_BreakerBoxWire_Asset.volume = Mathf.Lerp (0, targetVolume, t);
				
				yield return null;
			}
		
			audioE2_2_BreakerBoxWire_Asset.volume = targetVolume;
			
		} else {
			// The old clip keeps its place on the source, now at volume 0.
			audioE2_2_BreakerBoxWire_Asset.volume = 0;
			volume = 0;
		}
		
	}
	
}
