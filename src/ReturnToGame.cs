using UnityEngine;
using System.Collections;

/// <summary>
/// Plays no sound; when triggered it raises environmental and music buses back to full level 1.0,
/// undoing the duck from PressStart.
/// </summary>
public class ReturnToGame : AudioEvent {

	public static ReturnToGame instance;

	public bool init;

	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	// *-- This AudioEvent's volume, to be modified by an AudioBus
	private float volume = 1.0f;
	// *-- The busVolume for this item. This is just the global bus volume(s), which the AudioEvent
	// *-- has to factor into its ShouldClipMove() function
	private float busVolume = 1.0f;

	// *-- This AudioEvent's pitch, to be modified by an AudioBus
	private float pitch = 1.0f;
	// *-- The busPitch for this item. This is just the global bus pitch(es), which the AudioEvent
	// *-- has to factor into its ShouldClipMove() function
	private float busPitch = 1.0f;

	// *-- Awake to set up audio source
	public void Awake () {

	// *-- Set the Awake instance so child actors calling a function in this AudioEvent script will have access
		instance = this;
		// Triggered on Awake, so the buses are restored as soon as this component appears.
		init = true;

	// *-- Play the event immediately
		PlayEvent ();
	}

	public override void PlayEvent() {

		// *-- playOnAwake is false so only play upon this.PlayEvent being explicitly called
		if (init) {
			// *-- This is not an emitter event, so send a new message to the audio busses
			Environmental_Bus.instance.SetVolume(0.0f, 1.5f, 1.0f);
			
			// Same timing arguments as PressStart, target 1.0 instead of the ducked level.
			Music_Bus.instance.SetVolume(0.0f, 1.5f, 1.0f);
		}

	}

	public IEnumerator PlaySourceOnDelay (AudioSource s, float delay) {
		yield return new WaitForSeconds(delay);
		s.Play ();
	}

	/// <summary>
	/// Only stored; there is no source to apply bus values to.
	/// </summary>
	public void AdjustPitchFromBus (float newPitch) {

		busPitch = newPitch;
	}

	public void AdjustVolumeFromBus (float newVolume) {
	
		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state) {

		if (stateGroupName == group && lastSavedState != state) {


			// *-- Update the last state
			lastSavedState = state;
		}
	}
}
