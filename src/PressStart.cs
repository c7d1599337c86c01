using UnityEngine;
using System.Collections;

/// <summary>
/// Plays no sound of its own; when triggered it lowers environmental and music buses.
/// </summary>
public class PressStart : AudioEvent {

	public static PressStart instance;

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
		// Triggered right away on Awake, so the buses duck as soon as this component appears.
		init = true;

	// *-- Play the event immediately
		PlayEvent ();
	}

	public override void PlayEvent() {

		// *-- playOnAwake is false so only play upon this.PlayEvent being explicitly called
		if (init) {
			// *-- This is not an emitter event, so send a new message to the audio busses
			Environmental_Bus.instance.SetVolume(0.0f, 1.5f, 0.1778279f);
			
			// Music uses the same duck level and timing as the environmental bus.
			Music_Bus.instance.SetVolume(0.0f, 1.5f, 0.1778279f);
		}

	}

	public IEnumerator PlaySourceOnDelay (AudioSource s, float delay) {
		yield return new WaitForSeconds(delay);
		s.Play ();
	}

	/// <summary>
	/// Bus values are only stored; this event has no source to apply them to.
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
