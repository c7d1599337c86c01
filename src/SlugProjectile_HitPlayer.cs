using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the clip from SlugProjectile_HitPlayer_Asset on its own source, scaled by bus volume and
/// pitch, with a crossfade on state change.
/// </summary>
public class SlugProjectile_HitPlayer : AudioEvent {

	public static SlugProjectile_HitPlayer instance;

	public bool init;

	AudioSource audioSlugProjectile_HitPlayer_Asset;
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
		audioSlugProjectile_HitPlayer_Asset = base.gameObject.AddComponent<AudioSource> ();
		// Distance from the asset; rolloff, spread 20 and playOnAwake false are fixed.
		audioSlugProjectile_HitPlayer_Asset.maxDistance = SlugProjectile_HitPlayer_Asset.ReturnAttenuation ();
		audioSlugProjectile_HitPlayer_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioSlugProjectile_HitPlayer_Asset.spread = 20.0f;
		audioSlugProjectile_HitPlayer_Asset.playOnAwake = false;

	// *-- Get the bus instance associated with this audio source
		AudioBus audioBus = SlugProjectile_HitPlayer_Asset.ReturnBusInstance();

	// *-- Bind the volume and pitch adjustment functions to the audio bus calling it
		audioBus.OnVolumeAdjustment += AdjustVolumeFromBus;
		audioBus.OnPitchAdjustment += AdjustPitchFromBus;

	// *-- If the asset file has a value for state group name, setup a state change
		stateGroupName = SlugProjectile_HitPlayer_Asset.ReturnStateGroupName ();
		if (stateGroupName != string.Empty) {
			// Only the group "SlugProjectile_HitPlayer" is matched, whatever name the asset gave.
			stateGroupName = "SlugProjectile_HitPlayer";

			// *-- Ensure looping since we are now using a state change that knows how to handle changing on demand
			audioSlugProjectile_HitPlayer_Asset.loop = true;

			// *-- Bind StateUpdated to the static AudioWrapper.OnStateChange event
			AudioWrapper.OnStateChange += StateUpdated;
		}
		// Set before PlayEvent so Awake plays the clip at once.
		init = true;

	// *-- Play the event immediately
		PlayEvent ();
	}

	// *-- Unbind from the audio bus and state change event when this object is destroyed
	void OnDestroy () {
		AudioBus audioBus = SlugProjectile_HitPlayer_Asset.ReturnBusInstance();
		if (audioBus != null) {
			audioBus.OnVolumeAdjustment -= AdjustVolumeFromBus;
			audioBus.OnPitchAdjustment -= AdjustPitchFromBus;
		}
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	public override void PlayEvent() {

		// *-- playOnAwake is false so only play upon this.PlayEvent being explicitly called
		if (init) {

			// *-- Find all the attributes for this clip from the matching string
			WwiseClipInfo clip = SlugProjectile_HitPlayer_Asset.ReturnClip();

			// *-- Ensure we have a valid string; an asset file with no clip is valid
			if (clip.clipName != "NULL") {

				// *-- Update the last savedState
				lastSavedState = clip.initialStateName;

				// *-- Collect the clip itself
				audioSlugProjectile_HitPlayer_Asset.clip = Resources.Load("SFX/" + clip.clipName) as AudioClip;

				// *-- Collect the volume of the clip from the asset file and apply it to the current volume adjustment from the bus
				// *-- Cache volume Locally
				audioSlugProjectile_HitPlayer_Asset.volume = clip.volume * busVolume;
				// Clip volume cached so bus changes rescale it: 0.8 times bus 0.5 gives 0.4.
				volume = clip.volume;

				// *-- Collect the pitch of the clip from the asset file and apply it to the current pitch adjustment from the bus
				// *-- Cache pitch Locally
				audioSlugProjectile_HitPlayer_Asset.pitch = clip.pitch * busPitch;
				// Source pitch stays clip pitch times bus pitch.
				pitch = clip.pitch;

				// *-- Collect the loop value from the asset file
				audioSlugProjectile_HitPlayer_Asset.loop = clip.loop;

				// *-- Play the clip with the above settings
				audioSlugProjectile_HitPlayer_Asset.Play ();
			}
		}

	}

	public void audioSlugProjectile_HitPlayer_Asset_Stop() {
			if (audioSlugProjectile_HitPlayer_Asset != null) {
				audioSlugProjectile_HitPlayer_Asset.Stop();
			}
	}

	/// <summary>
	/// Fades at 1/speed per second in scaled time and stops once volume is exactly 0.
	/// </summary>
	public IEnumerator _audioSlugProjectile_HitPlayer_Asset_Stop (float speed){
		float startVol = audioSlugProjectile_HitPlayer_Asset.volume;
			while (audioSlugProjectile_HitPlayer_Asset.volume != 0)
			{
				startVol = Mathf.MoveTowards (startVol, 0, Time.deltaTime * (1.0f/speed));
				audioSlugProjectile_HitPlayer_Asset.volume = startVol;
				yield return null;
			}
				audioSlugProjectile_HitPlayer_Asset.Stop();
	}

	public IEnumerator PlaySourceOnDelay (AudioSource s, float delay) {
		yield return new WaitForSeconds(delay);
		s.Play ();
	}

	/// <summary>
	/// Bus factor is stored even before a source exists.
	/// </summary>
	public void AdjustPitchFromBus (float newPitch) {
		if (audioSlugProjectile_HitPlayer_Asset != null) {
			audioSlugProjectile_HitPlayer_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}

	public void AdjustVolumeFromBus (float newVolume) {
		if (audioSlugProjectile_HitPlayer_Asset != null) {
			audioSlugProjectile_HitPlayer_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state) {

		// Repeated reports of the current state start no crossfade.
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
	/// Must start before the fade-in so it copies the old clip and playback position.
	/// </summary>
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut () {

		// *-- Set up initial references
		float fadeTime = SlugProjectile_HitPlayer_Asset.ReturnFadeInTime();

		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioSlugProjectile_HitPlayer_Asset.clip;
		source2.Play ();

		// *-- Set the clip from where we left off @ source1
		source2.time = audioSlugProjectile_HitPlayer_Asset.time;
		// *-- Set the starting volume @ source1 to match for interp lerping
		source2.volume = audioSlugProjectile_HitPlayer_Asset.volume;
		// *-- Set the starting pitch @ source1 to match for interp lerping
		source2.pitch = audioSlugProjectile_HitPlayer_Asset.pitch;

		// *-- Set up for volume lerp
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;

		// *-- Implement volume lerp
			while (source2.volume > 0) {
			    // Real-time fade, unaffected by timeScale; Lerp clamping ends it at 0.
			    float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			    source2.volume = Mathf.Lerp (startVolume, 0, t);
			    yield return null;
			}

		// *-- Destroy source2 object now that it's faded
		Destroy(source2);
	}

	/// <summary>
	/// Fades the new clip from 0 up to clip volume times bus volume over the asset's fade time.
	/// </summary>
	IEnumerator CreateNewStateAtSource1AndFadeIn () {

		// *-- Find all the attributes for this clip from the matching string
		WwiseClipInfo clip = SlugProjectile_HitPlayer_Asset.ReturnClip();

		if (clip.clipName != "NULL") {

			// *-- Update local volume cache
			volume = clip.volume;

			// *-- Get fade time
			float fadeTime = SlugProjectile_HitPlayer_Asset.ReturnFadeInTime();

			// *-- Setup target volume
			float targetVolume = volume * busVolume;

			// *-- Start the fade in from silence
			audioSlugProjectile_HitPlayer_Asset.volume = 0;

			// *-- Collect the new clip itself
			audioSlugProjectile_HitPlayer_Asset.clip = Resources.Load("SFX/" + clip.clipName) as AudioClip;

			// *-- Play new clip
			audioSlugProjectile_HitPlayer_Asset.Play ();

			// *-- Fade in new clip
			float startTime = Time.realtimeSinceStartup;

			while (audioSlugProjectile_HitPlayer_Asset.volume < targetVolume) {
				float t = (Time.realtimeSinceStartup - startTime)/fadeTime;
				audioSlugProjectile_HitPlayer_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}

			// *-- Ensure volume is capped at target volume
			audioSlugProjectile_HitPlayer_Asset.volume = targetVolume;
		} else {
			// No clip: source muted and cached volume zeroed.
			audioSlugProjectile_HitPlayer_Asset.volume = 0;
			volume = 0;
		}
	}
}
