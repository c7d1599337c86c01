using UnityEngine;
using System.Collections;

/// <summary>
/// Plays one clip described by Player_WeaponActivateLaserSight_Asset on its own AudioSource, scales
/// it by the shared bus volume and pitch, and crossfades to a new clip when its state group
/// changes.
/// </summary>
public class Player_WeaponLaserSight : AudioEvent {

	/// <summary>
	/// Holds the most recently awoken component; a second copy in the scene replaces the first
	/// here.
	/// </summary>
	public static Player_WeaponLaserSight instance;

	/// <summary>
	/// PlayEvent does nothing until Awake has finished setting up the source and bus bindings.
	/// </summary>
	public bool init;

	AudioSource audioPlayer_WeaponActivateLaserSight_Asset;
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

	// *-- Add an audio source and configure it to the values specified in the asset file
		audioPlayer_WeaponActivateLaserSight_Asset = base.gameObject.AddComponent<AudioSource> ();
		// Attenuation distance and custom rolloff come from the asset; spread is fixed at 20
		// degrees for every clip of this event.
		audioPlayer_WeaponActivateLaserSight_Asset.maxDistance = Player_WeaponActivateLaserSight_Asset.ReturnAttenuation ();
		audioPlayer_WeaponActivateLaserSight_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioPlayer_WeaponActivateLaserSight_Asset.spread = 20.0f;
		audioPlayer_WeaponActivateLaserSight_Asset.playOnAwake = false;

	// *-- Get the bus instance associated with this audio source
		AudioBus audioBus = Player_WeaponActivateLaserSight_Asset.ReturnBusInstance();

	// *-- Bind the volume and pitch adjustment functions to the audio bus calling it
		audioBus.OnVolumeAdjustment += AdjustVolumeFromBus;
		// Handlers are added on every Awake and removed in OnDestroy.
		audioBus.OnPitchAdjustment += AdjustPitchFromBus;

	// *-- If the asset file has a value for state group name, setup a state change
		stateGroupName = Player_WeaponActivateLaserSight_Asset.ReturnStateGroupName ();
		// Any non-empty group name from the asset is replaced by the class name, so StateUpdated
		// reacts only to the group "Player_WeaponLaserSight".
		if (stateGroupName != string.Empty) {
			stateGroupName = "Player_WeaponLaserSight";

			// *-- Ensure looping since we are now using a state change that knows how to handle changing on demand
			audioPlayer_WeaponActivateLaserSight_Asset.loop = true;

			// *-- Bind StateUpdated to the static AudioWrapper.OnStateChange event
			AudioWrapper.OnStateChange += StateUpdated;
		}
		// Set before PlayEvent so the first play happens right in Awake.
		init = true;

	// *-- Play the event immediately
		PlayEvent ();
	}

	public void OnDestroy () {
		AudioBus audioBus = Player_WeaponActivateLaserSight_Asset.ReturnBusInstance();
		audioBus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		audioBus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	/// <summary>
	/// The string "NULL" marks an asset with no clip; in that case nothing plays and the cached
	/// volume and pitch keep their old values.
	/// </summary>
	public override void PlayEvent() {

		// *-- playOnAwake is false so only play upon this.PlayEvent being explicitly called
		if (init) {

			// *-- Find all the attributes for this clip from the matching string
			WwiseClipInfo clip = Player_WeaponActivateLaserSight_Asset.ReturnClip();

			// *-- Ensure we have a valid string; an asset file with no clip is valid
			if (clip.clipName != "NULL") {

				// *-- Update the last savedState
				lastSavedState = clip.initialStateName;

				// *-- Collect the clip itself
				audioPlayer_WeaponActivateLaserSight_Asset.clip = Resources.Load("SFX/" + clip.clipName) as AudioClip;

				// *-- Collect the volume of the clip from the asset file and apply it to the current volume adjustment from the bus
				// *-- Cache volume Locally
				audioPlayer_WeaponActivateLaserSight_Asset.volume = clip.volume * busVolume;
				// The clip's own volume is cached apart from the bus level so a later bus change
				// can recompute the product, e.g. clip 0.8 with bus 0.5 gives 0.4.
				volume = clip.volume;

				// *-- Collect the pitch of the clip from the asset file and apply it to the current pitch adjustment from the bus
				// *-- Cache pitch Locally
				audioPlayer_WeaponActivateLaserSight_Asset.pitch = clip.pitch * busPitch;
				// Same split as volume: clip 1.2 with bus pitch 0.5 plays at 0.6.
				pitch = clip.pitch;

				// *-- Collect the loop value from the asset file
				audioPlayer_WeaponActivateLaserSight_Asset.loop = clip.loop;

				// *-- Play the clip with the above settings
				audioPlayer_WeaponActivateLaserSight_Asset.Play ();
			}
		}

	}

	/// <summary>
	/// Immediate stop; the null check covers calls that arrive before Awake has created the source.
	/// </summary>
	public void audioPlayer_WeaponActivateLaserSight_Asset_Stop() {
			if (audioPlayer_WeaponActivateLaserSight_Asset != null) {
				audioPlayer_WeaponActivateLaserSight_Asset.Stop();
			}
	}

	/// <summary>
	/// Fades out at a rate of 1/speed volume units per second, so speed is seconds per full unit:
	/// volume 0.5 with speed 2 takes 1 second. Uses scaled deltaTime, so it stalls while
	/// Time.timeScale is 0.
	/// </summary>
	public IEnumerator _audioPlayer_WeaponActivateLaserSight_Asset_Stop (float speed){
		float startVol = audioPlayer_WeaponActivateLaserSight_Asset.volume;
			// MoveTowards lands exactly on 0, which is what ends this loop.
			while (audioPlayer_WeaponActivateLaserSight_Asset.volume != 0)
			{
				startVol = Mathf.MoveTowards (startVol, 0, Time.deltaTime * (1.0f/speed));
				audioPlayer_WeaponActivateLaserSight_Asset.volume = startVol;
				yield return null;
			}
				audioPlayer_WeaponActivateLaserSight_Asset.Stop();
	}

	/// <summary>
	/// Waits in scaled time, so a paused game also pauses the delay.
	/// </summary>
	public IEnumerator PlaySourceOnDelay (AudioSource s, float delay) {
		yield return new WaitForSeconds(delay);
		s.Play ();
	}

	/// <summary>
	/// The bus sends its own factor; the source gets that times the cached clip pitch. The factor
	/// is stored even without a source so the next PlayEvent picks it up.
	/// </summary>
	public void AdjustPitchFromBus (float newPitch) {
		if (audioPlayer_WeaponActivateLaserSight_Asset != null) {
			audioPlayer_WeaponActivateLaserSight_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}

	/// <summary>
	/// Same rule as pitch: source volume is always clip volume times the latest bus volume.
	/// </summary>
	public void AdjustVolumeFromBus (float newVolume) {
		if (audioPlayer_WeaponActivateLaserSight_Asset != null) {
			audioPlayer_WeaponActivateLaserSight_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}

	/// <summary>
	/// Only a real change in this event's group starts a crossfade; repeating the current state
	/// does nothing.
	/// </summary>
	public void StateUpdated(string group, string state) {

		if (stateGroupName == group && lastSavedState != state) {

			// *-- Shift clip from source1 to source2, which then fades out.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut ());

			// *-- Add new clip based off state to source1 and fade it in.
			StartCoroutine(CreateNewStateAtSource1AndFadeIn ());

			// *-- Update the last state
			lastSavedState = state;
		}
	}

	/// <summary>
	/// Copies the playing clip, position, volume and pitch onto a temporary second source so the
	/// old sound can fade while the main source starts the new clip.
	/// </summary>
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut () {

		// *-- Set up initial references
		float fadeTime = Player_WeaponActivateLaserSight_Asset.ReturnFadeInTime();

		// Started before CreateNewStateAtSource1AndFadeIn in the same frame, so this copies the
		// old clip before the main source is given the new one.
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioPlayer_WeaponActivateLaserSight_Asset.clip;
		source2.Play ();

		// *-- Set the clip from where we left off @ source1
		source2.time = audioPlayer_WeaponActivateLaserSight_Asset.time;
		// *-- Set the starting volume @ source1 to match for interp lerping
		source2.volume = audioPlayer_WeaponActivateLaserSight_Asset.volume;
		// *-- Set the starting pitch @ source1 to match for interp lerping
		source2.pitch = audioPlayer_WeaponActivateLaserSight_Asset.pitch;

		// *-- Set up for volume lerp
		float startTime = Time.realtimeSinceStartup;
		// Fade length comes from the asset's fade-in time, so the outgoing and incoming clips take
		// the same time.
		float startVolume = source2.volume;

		// *-- Implement volume lerp
			while (source2.volume > 0) {
			    // Uses real time, so the crossfade runs even when Time.timeScale is 0. Lerp clamps
			    // t at 1, giving exactly 0 and ending the loop; e.g. fadeTime 2 s and 1 s elapsed
			    // gives half the start volume.
			    float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			    source2.volume = Mathf.Lerp (startVolume, 0, t);
			    yield return null;
			}

		// *-- Destroy source2 object now that it's faded
		Destroy(source2);
	}

	/// <summary>
	/// Loads the asset's clip onto the main source and raises it from silence to clip volume times
	/// bus volume over the fade time.
	/// </summary>
	IEnumerator CreateNewStateAtSource1AndFadeIn () {

		// *-- Find all the attributes for this clip from the matching string
		WwiseClipInfo clip = Player_WeaponActivateLaserSight_Asset.ReturnClip();

		if (clip.clipName != "NULL") {

			// *-- Update local volume cache
			volume = clip.volume;

			// *-- Get fade time
			float fadeTime = Player_WeaponActivateLaserSight_Asset.ReturnFadeInTime();

			// *-- Setup target volume
			float targetVolume = volume * busVolume;

			// *-- Start the fade in from silence
			audioPlayer_WeaponActivateLaserSight_Asset.volume = 0;

			// *-- Collect the new clip itself
			audioPlayer_WeaponActivateLaserSight_Asset.clip = Resources.Load("SFX/" + clip.clipName) as AudioClip;

			// *-- Play new clip
			audioPlayer_WeaponActivateLaserSight_Asset.Play ();

			// *-- Fade in new clip
			float startTime = Time.realtimeSinceStartup;

			// A zero target ends the loop at once; volume is then set to the target below.
			while (audioPlayer_WeaponActivateLaserSight_Asset.volume < targetVolume) {
				float t = (Time.realtimeSinceStartup - startTime)/fadeTime;
				audioPlayer_WeaponActivateLaserSight_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}

			// *-- Ensure volume is capped at target volume
			audioPlayer_WeaponActivateLaserSight_Asset.volume = targetVolume;
		} else {
			// With no clip the main source is muted and the cached volume zeroed, so later bus
			// changes keep it silent.
			audioPlayer_WeaponActivateLaserSight_Asset.volume = 0;
			volume = 0;
		}
	}
}
