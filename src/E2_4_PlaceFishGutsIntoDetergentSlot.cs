using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Each instance owns one AudioSource added in Awake, and Awake starts playback itself, so the
/// sound begins as soon as the component wakes.
/// </summary>
public class E2_4_PlaceFishGutsIntoDetergentSlot : AudioEvent {
	/// <summary>
	/// Awake overwrites this on every instance, so with several copies in a scene it points at the
	/// one that woke last.
	/// </summary>
	public static E2_4_PlaceFishGutsIntoDetergentSlot instance;
	public bool init = false;
	private AudioSource audioE2_4_PlaceFishGutsIntoDetergentSlot_Asset;
	//Global vars for managing many aspects of audio playback
	public string stateGroupName = string.Empty; //sets the state group string for this group to change states at some time
	public string lastSavedState = string.Empty; //keeps track of the current state of the group
	/// <summary>
	/// The real source volume is always volume times busVolume, so both factors are kept apart and
	/// either can be changed without losing the other.
	/// </summary>
	float volume = 1f; //stores the last set volume, prior to multiplication with the bus volume
	float busVolume = 1f; //the volume of the bus
	float pitch = 1f; //the pitch of the bus, prior to multiplication with the bus pitch
	float busPitch = 1f; //the pitch of the bus
		
	public void Awake () { //This function is called once when instantiated and is used to initialize the sound, setup the delegate of the bus, and the event for a state change if any
		instance = this; //Creates a static global type
		audioE2_4_PlaceFishGutsIntoDetergentSlot_Asset = gameObject.AddComponent<AudioSource>(); //Adds an audio source to the appropriate asset
		// E2_4_PlaceFishGutsIntoDetergentSlot_Asset, with the trailing suffix, is a separate
		// static holder of the editor settings, not the AudioSource field with the audio prefix.
		audioE2_4_PlaceFishGutsIntoDetergentSlot_Asset.maxDistance = E2_4_PlaceFishGutsIntoDetergentSlot_Asset.ReturnAttenuation(); //Sets the attenuation
		audioE2_4_PlaceFishGutsIntoDetergentSlot_Asset.rolloffMode = AudioRolloffMode.Custom; //Sets the attenuation to be custom per asset
		audioE2_4_PlaceFishGutsIntoDetergentSlot_Asset.spread = 20; //Sets the spread to 20, so no matter how large a speaker is, it will always be 360 degree coverage.
		audioE2_4_PlaceFishGutsIntoDetergentSlot_Asset.playOnAwake = false; //Sets the audio file to not play upon being instantiated
		
		AudioBus bus = E2_4_PlaceFishGutsIntoDetergentSlot_Asset.ReturnBusInstance(); //Grabs the reference to the bus
		// These handlers are removed in OnDestroy.
		bus.OnVolumeAdjustment += AdjustVolumeFromBus; //Assigns the bus volume to whenever the bus makes its volume delegate call
		bus.OnPitchAdjustment += AdjustPitchFromBus; //Assigns the bus volume to whenever the bus make its pitch delegate call
		
		stateGroupName = E2_4_PlaceFishGutsIntoDetergentSlot_Asset.ReturnStateGroupName();
		// Any non-empty group name from the settings switches on looping and state tracking, and
		// the name is then replaced by the event's own name. A StateUpdated call must use this
		// fixed name to match.
		if (stateGroupName != string.Empty) { //If the stateGroupName is not empty, then that means there are states to check and we need to set this asset to play in musical aspects
			stateGroupName = "E2_4_PlaceFishGutsIntoDetergentSlot"; //Set the state group name to the name of the event
			audioE2_4_PlaceFishGutsIntoDetergentSlot_Asset.loop = true; //Make sure for a musical asset to loop the clips always
			AudioWrapper.OnStateChange += StateUpdated; //Set the StateUpdated delegate function to the delegate of when the state updates
		}
		// init has to be true before PlayEvent runs, because PlayEvent does nothing while it is
		// false.
		init = true; //Once done, subscribe to init and be ready to begin
		PlayEvent();
	}
	public void OnDestroy () {
		AudioBus bus = E2_4_PlaceFishGutsIntoDetergentSlot_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	public override void PlayEvent () { //This plays the event upon being called in an external script
		if (init) { //Plays the event once it has been initialized
			WwiseClipInfo clipInfoE2_4_PlaceFishGutsIntoDetergentSlot = E2_4_PlaceFishGutsIntoDetergentSlot_Asset.ReturnClip (); //Reference to the data of the music sound that will be played and was chosen in the editor
			// The literal text "NULL" marks "no clip". Any other name is loaded, and if
			// Resources.Load finds nothing the source gets a null clip.
			if (clipInfoE2_4_PlaceFishGutsIntoDetergentSlot.clipName != "NULL") { //Sets this if there is an actual track to play and is not empty
				lastSavedState = clipInfoE2_4_PlaceFishGutsIntoDetergentSlot.initialStateName; //In the editor side, we chose an initial state. So we grab the name from the clip file here and save it to the lastSavedState to play the right type of match when the music needs to cross-fade from one state to another
				
				audioE2_4_PlaceFishGutsIntoDetergentSlot_Asset.clip = Resources.Load ("SFX/" + clipInfoE2_4_PlaceFishGutsIntoDetergentSlot.clipName) as AudioClip; //Loads in the music from the resource folder. You will need to use this to read the clip
				audioE2_4_PlaceFishGutsIntoDetergentSlot_Asset.volume = clipInfoE2_4_PlaceFishGutsIntoDetergentSlot.volume * busVolume; //Set the volume of the audio asset multiplied with the volume of the bus it is plugged into.
				volume = clipInfoE2_4_PlaceFishGutsIntoDetergentSlot.volume;
				audioE2_4_PlaceFishGutsIntoDetergentSlot_Asset.pitch = clipInfoE2_4_PlaceFishGutsIntoDetergentSlot.pitch * busPitch; //Set the pitch of the audio asset multiplied with the pitch of the bus it is plugged into.
				pitch = clipInfoE2_4_PlaceFishGutsIntoDetergentSlot.pitch;
				// This replaces the loop = true set in Awake for state-driven assets, so the clip
				// setting decides looping.
				audioE2_4_PlaceFishGutsIntoDetergentSlot_Asset.loop = clipInfoE2_4_PlaceFishGutsIntoDetergentSlot.loop; //Loop the clip from the wwise side
				audioE2_4_PlaceFishGutsIntoDetergentSlot_Asset.Play(); //Play the clip
			}
		}
	}
	public void audioE2_4_PlaceFishGutsIntoDetergentSlot_Asset_Stop() { //Used to fully stop the clip immediately
		if (audioE2_4_PlaceFishGutsIntoDetergentSlot_Asset != null) {
		audioE2_4_PlaceFishGutsIntoDetergentSlot_Asset.Stop (); 
		}
	}
	/// <summary>
	/// This is a coroutine and must be run with StartCoroutine. speed is the number of seconds to
	/// fade from full volume: for example, speed 2 removes 0.5 of volume per second. A speed of 0
	/// gives an infinite step, which drops straight to 0.
	/// </summary>
	public IEnumerator _audioE2_4_PlaceFishGutsIntoDetergentSlot_Asset_Stop(float speed) { //Used to fade out the sound over time and then cut it off when it reaches a volume of 0
		float startVol = audioE2_4_PlaceFishGutsIntoDetergentSlot_Asset.volume;
		// The loop exits only when the volume reaches exactly 0. MoveTowards lands on 0 exactly,
		// so the loop ends.
		while (audioE2_4_PlaceFishGutsIntoDetergentSlot_Asset.volume != 0) {
			startVol = Mathf.MoveTowards (startVol, 0, Time.deltaTime * (1 / (speed)));
			audioE2_4_PlaceFishGutsIntoDetergentSlot_Asset.volume = startVol;
			yield return null;
		}
		audioE2_4_PlaceFishGutsIntoDetergentSlot_Asset.Stop(); //Stop once the volume has been lowered to 0.
	}
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) { //Plays audio with a delay before playing
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	public void AdjustPitchFromBus(float newPitch) { //Used to adjust the pitch of the bus on the fly
		if (audioE2_4_PlaceFishGutsIntoDetergentSlot_Asset != null) {
			audioE2_4_PlaceFishGutsIntoDetergentSlot_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	public void AdjustVolumeFromBus(float newVolume) { //Used to adjust the volume of the bus on the fly
		if (audioE2_4_PlaceFishGutsIntoDetergentSlot_Asset != null) {
			// This re-applies only the last stored clip volume, so it also overrides any fade that
			// is running at this point.
			audioE2_4_PlaceFishGutsIntoDetergentSlot_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	public void StateUpdated(string group, string state) { //Used for all music assets to create a crossfade upon changing from one clip to another type of state
		// This fires only for this event's own group and only for a state different from the saved
		// one, so a repeated state does not restart the crossfade.
		if (stateGroupName == group && lastSavedState != state) { //Set this on a state change matching this events group name and a differing state from the saved state
			// Both coroutines start in the same frame. The fade-out copies the current clip, time
			// and volume before the fade-in replaces them.
			StartCoroutine (ShiftAudioSource1ToSource2AndFadeOut ()); //Shifts the main audiosource to a new audiosource to keep playing it while this one fades out
			StartCoroutine (CreateNewStateAtSource1AndFadeIn ()); //Creates the audio of the two clips playing simultaneously with the original sound fading out as it is loaded in and fades in
			lastSavedState = state; //Saves the state
		}
	}
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut() { //Used to shift states on a music clip that still need to play out
		// The outgoing copy uses the same fade time as the incoming clip, so the two fades take
		// the same length.
		float fadeTime = E2_4_PlaceFishGutsIntoDetergentSlot_Asset.ReturnFadeInTime(); //Get the time assigned for the new clip fade in and apply to this as well
		AudioSource source2 = gameObject.AddComponent<AudioSource>(); //Adds the new audio source type
		source2.clip = audioE2_4_PlaceFishGutsIntoDetergentSlot_Asset.clip; //Shifts the AudioSource1 clip info over to the new audio source
		// Play is called before time is set, so the copy resumes from the old position instead of
		// restarting from the beginning.
		source2.Play (); //Tell it to start playing now
		source2.time = audioE2_4_PlaceFishGutsIntoDetergentSlot_Asset.time; //Set the play time where we left off
		source2.volume = audioE2_4_PlaceFishGutsIntoDetergentSlot_Asset.volume; //Set the volume to where AudioSource1's clip was playing at
		source2.pitch = audioE2_4_PlaceFishGutsIntoDetergentSlot_Asset.pitch; //Set the pitch to where AudioSource1's clip was playing at
		// This uses real time, so the fade runs at the same speed when Time.timeScale is changed
		// or set to 0.
		float startTime = Time.realtimeSinceStartup; //Get the current time
		float startVolume = source2.volume; //Get the current volume set
		while (source2.volume > 0f) { //Once done, fade it out linearly
			// t goes above 1 after fadeTime. Lerp clamps, so the volume then reaches 0 and the
			// loop ends. For example, with fadeTime 2, after 1 second the volume is half the
			// starting volume.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime; //Timer of total fade time
			source2.volume = Mathf.Lerp(startVolume, 0f, t); //lerp it there according to the time so it fades over the total fade time
			yield return null;
		}
		// Only the temporary copy is removed; the main source remains.
		Destroy (source2); //Destroy this new audio source because it's done fading out
	}
	IEnumerator CreateNewStateAtSource1AndFadeIn() { //This is used to create the new state for the clip at AudioSource1 so all music clips play together
		// ReturnClip is read again, so the new state's clip is whatever that call gives now, not
		// something chosen from the state argument.
		WwiseClipInfo info = E2_4_PlaceFishGutsIntoDetergentSlot_Asset.ReturnClip(); //Reference to new clip to play
		if (info.clipName != "NULL") {
			volume = info.volume; //Sets the new volume to the set volume in wwise
			float fadeTime = E2_4_PlaceFishGutsIntoDetergentSlot_Asset.ReturnFadeInTime(); //Sets the fadetime to what was set in wwise
			float targetVolume = volume * busVolume; //Sets the volume to the set volume from wwise multiplied by the bus volume
			audioE2_4_PlaceFishGutsIntoDetergentSlot_Asset.volume = 0f; //Sets AudioSource1 to a volume of 0
			audioE2_4_PlaceFishGutsIntoDetergentSlot_Asset.clip = Resources.Load ("SFX/" + info.clipName) as AudioClip; //Loads up the new clip
			audioE2_4_PlaceFishGutsIntoDetergentSlot_Asset.Play(); //Plays the clip
			float startTime = Time.realtimeSinceStartup; //Gets the time at which it was told to begin
			// If targetVolume is 0, the loop is skipped at once. Lerp clamps t at 1, so the loop
			// always reaches the target.
			while (audioE2_4_PlaceFishGutsIntoDetergentSlot_Asset.volume < targetVolume) { //Fades in the clip over time until it reaches it's set volume
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime; //Timer of total fade time
				audioE2_4_PlaceFishGutsIntoDetergentSlot_Asset.volume = Mathf.Lerp(0f, targetVolume, t); //Lerps up the volume according to the time so it fades over the total fade time
				yield return null;
			}
			audioE2_4_PlaceFishGutsIntoDetergentSlot_Asset.volume = targetVolume; //Sets the volume to the target value when finished
		} else { //If the clip is blank, silence it
			audioE2_4_PlaceFishGutsIntoDetergentSlot_Asset.volume = 0f;
			volume = 0f;
		}
	}
}
