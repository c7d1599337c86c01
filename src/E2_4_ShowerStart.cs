using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// This follows the same pattern as the other events. Waking the component plays its clip straight
/// away.
/// </summary>
public class E2_4_ShowerStart : AudioEvent {
	public static E2_4_ShowerStart instance;
	public bool init = false;
	private AudioSource audioE2_4_ShowerStart_Asset;
	//Global vars for managing many aspects of audio playback
	public string stateGroupName = string.Empty; //sets the state group string for this group to change states at some time
	public string lastSavedState = string.Empty; //keeps track of the current state of the group
	float volume = 1f; //stores the last set volume, prior to multiplication with the bus volume
	float busVolume = 1f; //the volume of the bus
	float pitch = 1f; //the pitch of the bus, prior to multiplication with the bus pitch
	float busPitch = 1f; //the pitch of the bus
		
	public void Awake () { //This function is called once when instantiated and is used to initialize the sound, setup the delegate of the bus, and the event for a state change if any
		instance = this; //Creates a static global type
		audioE2_4_ShowerStart_Asset = gameObject.AddComponent<AudioSource>(); //Adds an audio source to the appropriate asset
		// The static E2_4_ShowerStart_Asset is the settings holder, and the audio-prefixed field
		// is the runtime source.
		audioE2_4_ShowerStart_Asset.maxDistance = E2_4_ShowerStart_Asset.ReturnAttenuation(); //Sets the attenuation
		audioE2_4_ShowerStart_Asset.rolloffMode = AudioRolloffMode.Custom; //Sets the attenuation to be custom per asset
		audioE2_4_ShowerStart_Asset.spread = 20; //Sets the spread to 20, so no matter how large a speaker is, it will always be 360 degree coverage.
		audioE2_4_ShowerStart_Asset.playOnAwake = false; //Sets the audio file to not play upon being instantiated
		
		AudioBus bus = E2_4_ShowerStart_Asset.ReturnBusInstance(); //Grabs the reference to the bus
		bus.OnVolumeAdjustment += AdjustVolumeFromBus; //Assigns the bus volume to whenever the bus makes its volume delegate call
		bus.OnPitchAdjustment += AdjustPitchFromBus; //Assigns the bus volume to whenever the bus make its pitch delegate call
		
		stateGroupName = E2_4_ShowerStart_Asset.ReturnStateGroupName();
		// A non-empty group name from the settings turns on looping and state tracking under this
		// event's own name.
		if (stateGroupName != string.Empty) { //If the stateGroupName is not empty, then that means there are states to check and we need to set this asset to play in musical aspects
			stateGroupName = "E2_4_ShowerStart"; //Set the state group name to the name of the event
			audioE2_4_ShowerStart_Asset.loop = true; //Make sure for a musical asset to loop the clips always
			AudioWrapper.OnStateChange += StateUpdated; //Set the StateUpdated delegate function to the delegate of when the state updates
		}
		init = true; //Once done, subscribe to init and be ready to begin
		PlayEvent();
	}
	public void OnDestroy () {
		AudioBus bus = E2_4_ShowerStart_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	public override void PlayEvent () { //This plays the event upon being called in an external script
		if (init) { //Plays the event once it has been initialized
			WwiseClipInfo clipInfoE2_4_ShowerStart = E2_4_ShowerStart_Asset.ReturnClip (); //Reference to the data of the music sound that will be played and was chosen in the editor
			// The text "NULL" skips playback and leaves lastSavedState unchanged.
			if (clipInfoE2_4_ShowerStart.clipName != "NULL") { //Sets this if there is an actual track to play and is not empty
				lastSavedState = clipInfoE2_4_ShowerStart.initialStateName; //In the editor side, we chose an initial state. So we grab the name from the clip file here and save it to the lastSavedState to play the right type of match when the music needs to cross-fade from one state to another
				
				audioE2_4_ShowerStart_Asset.clip = Resources.Load ("SFX/" + clipInfoE2_4_ShowerStart.clipName) as AudioClip; //Loads in the music from the resource folder. You will need to use this to read the clip
				audioE2_4_ShowerStart_Asset.volume = clipInfoE2_4_ShowerStart.volume * busVolume; //Set the volume of the audio asset multiplied with the volume of the bus it is plugged into.
				volume = clipInfoE2_4_ShowerStart.volume;
				audioE2_4_ShowerStart_Asset.pitch = clipInfoE2_4_ShowerStart.pitch * busPitch; //Set the pitch of the audio asset multiplied with the pitch of the bus it is plugged into.
				pitch = clipInfoE2_4_ShowerStart.pitch;
				audioE2_4_ShowerStart_Asset.loop = clipInfoE2_4_ShowerStart.loop; //Loop the clip from the wwise side
				audioE2_4_ShowerStart_Asset.Play(); //Play the clip
			}
		}
	}
	public void audioE2_4_ShowerStart_Asset_Stop() { //Used to fully stop the clip immediately
		if (audioE2_4_ShowerStart_Asset != null) {
		audioE2_4_ShowerStart_Asset.Stop (); 
		}
	}
	/// <summary>
	/// Run this with StartCoroutine. speed is the seconds for a fade from volume 1, and 0 stops at
	/// once.
	/// </summary>
	public IEnumerator _audioE2_4_ShowerStart_Asset_Stop(float speed) { //Used to fade out the sound over time and then cut it off when it reaches a volume of 0
		float startVol = audioE2_4_ShowerStart_Asset.volume;
		while (audioE2_4_ShowerStart_Asset.volume != 0) {
			startVol = Mathf.MoveTowards (startVol, 0, Time.deltaTime * (1 / (speed)));
			audioE2_4_ShowerStart_Asset.volume = startVol;
			yield return null;
		}
		audioE2_4_ShowerStart_Asset.Stop(); //Stop once the volume has been lowered to 0.
	}
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) { //Plays audio with a delay before playing
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	public void AdjustPitchFromBus(float newPitch) { //Used to adjust the pitch of the bus on the fly
		if (audioE2_4_ShowerStart_Asset != null) {
			audioE2_4_ShowerStart_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	public void AdjustVolumeFromBus(float newVolume) { //Used to adjust the volume of the bus on the fly
		if (audioE2_4_ShowerStart_Asset != null) {
			audioE2_4_ShowerStart_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	public void StateUpdated(string group, string state) { //Used for all music assets to create a crossfade upon changing from one clip to another type of state
		// A repeated state or another group's change is ignored.
		if (stateGroupName == group && lastSavedState != state) { //Set this on a state change matching this events group name and a differing state from the saved state
			StartCoroutine (ShiftAudioSource1ToSource2AndFadeOut ()); //Shifts the main audiosource to a new audiosource to keep playing it while this one fades out
			StartCoroutine (CreateNewStateAtSource1AndFadeIn ()); //Creates the audio of the two clips playing simultaneously with the original sound fading out as it is loaded in and fades in
			lastSavedState = state; //Saves the state
		}
	}
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut() { //Used to shift states on a music clip that still need to play out
		float fadeTime = E2_4_ShowerStart_Asset.ReturnFadeInTime(); //Get the time assigned for the new clip fade in and apply to this as well
		AudioSource source2 = gameObject.AddComponent<AudioSource>(); //Adds the new audio source type
		source2.clip = audioE2_4_ShowerStart_Asset.clip; //Shifts the AudioSource1 clip info over to the new audio source
		// Setting time after Play keeps the playback position of the old clip on the copy.
		source2.Play (); //Tell it to start playing now
		source2.time = audioE2_4_ShowerStart_Asset.time; //Set the play time where we left off
		source2.volume = audioE2_4_ShowerStart_Asset.volume; //Set the volume to where AudioSource1's clip was playing at
		source2.pitch = audioE2_4_ShowerStart_Asset.pitch; //Set the pitch to where AudioSource1's clip was playing at
		float startTime = Time.realtimeSinceStartup; //Get the current time
		float startVolume = source2.volume; //Get the current volume set
		while (source2.volume > 0f) { //Once done, fade it out linearly
			// Past fadeTime, t is above 1 and is clamped, so the copy reaches 0 and is destroyed.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime; //Timer of total fade time
			source2.volume = Mathf.Lerp(startVolume, 0f, t); //lerp it there according to the time so it fades over the total fade time
			yield return null;
		}
		Destroy (source2); //Destroy this new audio source because it's done fading out
	}
	IEnumerator CreateNewStateAtSource1AndFadeIn() { //This is used to create the new state for the clip at AudioSource1 so all music clips play together
		WwiseClipInfo info = E2_4_ShowerStart_Asset.ReturnClip(); //Reference to new clip to play
		if (info.clipName != "NULL") {
			volume = info.volume; //Sets the new volume to the set volume in wwise
			float fadeTime = E2_4_ShowerStart_Asset.ReturnFadeInTime(); //Sets the fadetime to what was set in wwise
			float targetVolume = volume * busVolume; //Sets the volume to the set volume from wwise multiplied by the bus volume
			audioE2_4_ShowerStart_Asset.volume = 0f; //Sets AudioSource1 to a volume of 0
			audioE2_4_ShowerStart_Asset.clip = Resources.Load ("SFX/" + info.clipName) as AudioClip; //Loads up the new clip
			audioE2_4_ShowerStart_Asset.Play(); //Plays the clip
			float startTime = Time.realtimeSinceStartup; //Gets the time at which it was told to begin
			// Reaches the target after fadeTime through the clamped Lerp; a target of 0 skips the
			// loop.
			while (audioE2_4_ShowerStart_Asset.volume < targetVolume) { //Fades in the clip over time until it reaches it's set volume
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime; //Timer of total fade time
				audioE2_4_ShowerStart_Asset.volume = Mathf.Lerp(0f, targetVolume, t); //Lerps up the volume according to the time so it fades over the total fade time
				yield return null;
			}
			audioE2_4_ShowerStart_Asset.volume = targetVolume; //Sets the volume to the target value when finished
		} else { //If the clip is blank, silence it
			audioE2_4_ShowerStart_Asset.volume = 0f;
			volume = 0f;
		}
	}
}
