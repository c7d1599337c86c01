using UnityEngine;
using System.Collections;

/// <summary>
/// Same setup as the laser sight event, driven by Player_WeaponFire_ChargeDown_Asset, and also
/// stops the charge-up sound whenever it plays.
/// </summary>
public class Player_WeaponReleaseCharge : AudioEvent {

	/// <summary>
	/// Holds the most recently awoken component of this type.
	/// </summary>
	public static Player_WeaponReleaseCharge instance;

	/// <summary>
	/// Guards PlayEvent until Awake has created and bound the source.
	/// </summary>
	public bool init;

	AudioSource audioPlayer_WeaponFire_ChargeDown_Asset;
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
		audioPlayer_WeaponFire_ChargeDown_Asset = base.gameObject.AddComponent<AudioSource> ();
		// Distance comes from the asset; rolloff, spread 20 and playOnAwake false are fixed here.
		audioPlayer_WeaponFire_ChargeDown_Asset.maxDistance = Player_WeaponFire_ChargeDown_Asset.ReturnAttenuation ();
		audioPlayer_WeaponFire_ChargeDown_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioPlayer_WeaponFire_ChargeDown_Asset.spread = 20.0f;
		audioPlayer_WeaponFire_ChargeDown_Asset.playOnAwake = false;

	// *-- Get the bus instance associated with this audio source
		AudioBus audioBus = Player_WeaponFire_ChargeDown_Asset.ReturnBusInstance();

	// *-- Bind the volume and pitch adjustment functions to the audio bus calling it
		audioBus.OnVolumeAdjustment += AdjustVolumeFromBus;
		// Bus handlers are added once per Awake and removed in OnDestroy.
		audioBus.OnPitchAdjustment += AdjustPitchFromBus;

	// *-- If the asset file has a value for state group name, setup a state change
		stateGroupName = Player_WeaponFire_ChargeDown_Asset.ReturnStateGroupName ();
		if (stateGroupName != string.Empty) {
			// The asset's name only decides whether state changes are followed; the group matched
			// is always "Player_WeaponReleaseCharge".
			stateGroupName = "Player_WeaponReleaseCharge";

			// *-- Ensure looping since we are now using a state change that knows how to handle changing on demand
			audioPlayer_WeaponFire_ChargeDown_Asset.loop = true;

			// *-- Bind StateUpdated to the static AudioWrapper.OnStateChange event
			AudioWrapper.OnStateChange += StateUpdated;
		}
		// Must be true before the PlayEvent call below or the first play is skipped.
		init = true;

	// *-- Play the event immediately
		PlayEvent ();
	}

	// *-- Unbind from the audio bus and the static AudioWrapper.OnStateChange event
	void OnDestroy () {
		AudioBus audioBus = Player_WeaponFire_ChargeDown_Asset.ReturnBusInstance();
		audioBus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		audioBus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	/// <summary>
	/// Plays the asset's clip if one is named "NULL" is not, then asks the same GameObject to stop
	/// the charge-up sound.
	/// </summary>
	public override void PlayEvent() {

		// *-- playOnAwake is false so only play upon this.PlayEvent being explicitly called
		if (init) {

			// *-- Find all the attributes for this clip from the matching string
			WwiseClipInfo clip = Player_WeaponFire_ChargeDown_Asset.ReturnClip();

			// *-- Ensure we have a valid string; an asset file with no clip is valid
			if (clip.clipName != "NULL") {

				// *-- Update the last savedState
				lastSavedState = clip.initialStateName;

				// *-- Collect the clip itself
				audioPlayer_WeaponFire_ChargeDown_Asset.clip = Resources.Load("SFX/" + clip.clipName) as AudioClip;

				// *-- Collect the volume of the clip from the asset file and apply it to the current volume adjustment from the bus
				// *-- Cache volume Locally
				audioPlayer_WeaponFire_ChargeDown_Asset.volume = clip.volume * busVolume;
				// Cached apart from the bus so bus changes can rescale it: clip 0.8 times bus 0.5
				// gives 0.4.
				volume = clip.volume;

				// *-- Collect the pitch of the clip from the asset file and apply it to the current pitch adjustment from the bus
				// *-- Cache pitch Locally
				audioPlayer_WeaponFire_ChargeDown_Asset.pitch = clip.pitch * busPitch;
				// Clip pitch cached the same way; source pitch is clip pitch times bus pitch.
				pitch = clip.pitch;

				// *-- Collect the loop value from the asset file
				audioPlayer_WeaponFire_ChargeDown_Asset.loop = clip.loop;

				// *-- Play the clip with the above settings
				audioPlayer_WeaponFire_ChargeDown_Asset.Play ();
			}
		// Runs even when no clip plays; DontRequireReceiver keeps it silent if nothing on this
		// GameObject has that method.
		gameObject.SendMessage("audioPlayer_WeaponFire_ChargeUp_Asset_Stop", SendMessageOptions.DontRequireReceiver);
		}

	}

	/// <summary>
	/// Null check covers calls made before Awake created the source.
	/// </summary>
	public void audioPlayer_WeaponFire_ChargeDown_Asset_Stop() {
			if (audioPlayer_WeaponFire_ChargeDown_Asset != null) {
				audioPlayer_WeaponFire_ChargeDown_Asset.Stop();
			}
	}

	/// <summary>
	/// Fades at 1/speed volume per second in scaled time; volume 1 with speed 0.5 takes half a
	/// second.
	/// </summary>
	public IEnumerator _audioPlayer_WeaponFire_ChargeDown_Asset_Stop (float speed){
		float startVol = audioPlayer_WeaponFire_ChargeDown_Asset.volume;
			while (audioPlayer_WeaponFire_ChargeDown_Asset.volume != 0)
			{
				startVol = Mathf.MoveTowards (startVol, 0, Time.deltaTime * (1.0f/speed));
				audioPlayer_WeaponFire_ChargeDown_Asset.volume = startVol;
				yield return null;
			}
				audioPlayer_WeaponFire_ChargeDown_Asset.Stop();
	}

	/// <summary>
	/// Delay is in scaled time, so it waits longer while the game is paused.
	/// </summary>
	public IEnumerator PlaySourceOnDelay (AudioSource s, float delay) {
		yield return new WaitForSeconds(delay);
		s.Play ();
	}

	/// <summary>
	/// Stores the bus factor even with no source so the next play uses it.
	/// </summary>
	public void AdjustPitchFromBus (float newPitch) {
		if (audioPlayer_WeaponFire_ChargeDown_Asset != null) {
			audioPlayer_WeaponFire_ChargeDown_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}

	/// <summary>
	/// Source volume is kept as bus volume times cached clip volume.
	/// </summary>
	public void AdjustVolumeFromBus (float newVolume) {
		if (audioPlayer_WeaponFire_ChargeDown_Asset != null) {
			audioPlayer_WeaponFire_ChargeDown_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}

	/// <summary>
	/// A crossfade starts only when this group reports a state different from the last one.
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
	/// Moves the current sound to a temporary source and fades it out while the main source takes
	/// the new clip; must start before the fade-in coroutine.
	/// </summary>
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut () {

		// *-- Set up initial references
		float fadeTime = Player_WeaponFire_ChargeDown_Asset.ReturnFadeInTime();

		// Each state change adds one more source, removed once its fade finishes.
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioPlayer_WeaponFire_ChargeDown_Asset.clip;
		source2.Play ();

		// *-- Set the clip from where we left off @ source1
		source2.time = audioPlayer_WeaponFire_ChargeDown_Asset.time;
		// *-- Set the starting volume @ source1 to match for interp lerping
		source2.volume = audioPlayer_WeaponFire_ChargeDown_Asset.volume;
		// *-- Set the starting pitch @ source1 to match for interp lerping
		source2.pitch = audioPlayer_WeaponFire_ChargeDown_Asset.pitch;

		// *-- Set up for volume lerp
		float startTime = Time.realtimeSinceStartup;
		// Fade-out reuses the asset's fade-in time so both sides of the crossfade last equally.
		float startVolume = source2.volume;

		// *-- Implement volume lerp
			while (source2.volume > 0) {
			    // Real time keeps the fade running at timeScale 0; Lerp clamps at t 1 so volume
			    // reaches 0.
			    float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			    source2.volume = Mathf.Lerp (startVolume, 0, t);
			    yield return null;
			}

		// *-- Destroy source2 object now that it's faded
		Destroy(source2);
	}

	/// <summary>
	/// Loads the asset's clip and fades the main source from 0 to clip volume times bus volume.
	/// </summary>
	IEnumerator CreateNewStateAtSource1AndFadeIn () {

		// *-- Find all the attributes for this clip from the matching string
		WwiseClipInfo clip = Player_WeaponFire_ChargeDown_Asset.ReturnClip();

		if (clip.clipName != "NULL") {

			// *-- Update local volume cache
			volume = clip.volume;

			// *-- Get fade time
			float fadeTime = Player_WeaponFire_ChargeDown_Asset.ReturnFadeInTime();

			// *-- Setup target volume
			float targetVolume = volume * busVolume;

			// *-- Start the fade in from silence
			audioPlayer_WeaponFire_ChargeDown_Asset.volume = 0;

			// *-- Collect the new clip itself
			audioPlayer_WeaponFire_ChargeDown_Asset.clip = Resources.Load("SFX/" + clip.clipName) as AudioClip;

			// *-- Play new clip
			audioPlayer_WeaponFire_ChargeDown_Asset.Play ();

			// *-- Fade in new clip
			float startTime = Time.realtimeSinceStartup;

			// With fadeTime 1 s and target 0.6, volume is 0.3 after half a second.
			while (audioPlayer_WeaponFire_ChargeDown_Asset.volume < targetVolume) {
				float t = (Time.realtimeSinceStartup - startTime)/fadeTime;
				audioPlayer_WeaponFire_ChargeDown_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}

			// *-- Ensure volume is capped at target volume
			audioPlayer_WeaponFire_ChargeDown_Asset.volume = targetVolume;
		} else {
			// No clip: the main source is muted and stays at 0 through bus changes.
			audioPlayer_WeaponFire_ChargeDown_Asset.volume = 0;
			volume = 0;
		}
	}
}
