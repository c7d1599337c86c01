/*
 * Plays one sound through an AudioSource that Awake adds to the GameObject, configures from the
 * asset and starts by calling PlayEvent. Clip volume and pitch are stored alongside the last bus
 * volume and pitch, and whichever side changes is multiplied by the other before being written to
 * the source. If the asset names a state group, a change of state for this class's group starts a
 * crossfade: the current sound continues on a temporary source fading to silence, while the main
 * source plays the newly returned clip rising from 0. OnDestroy removes the handlers Awake
 * attached.
 */
using UnityEngine;
using System.Collections;

public class Player_TakeDownVault : AudioEvent
{
	// High-level states
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;

	// High-level settings
	private float volume = 1.0f;
	/// <summary>
	/// Both bus factors default to 1, so the clip's values are used as they are until the bus
	/// reports otherwise.
	/// </summary>
	private float busVolume = 1.0f;
	private float pitch = 1.0f;
	private float busPitch = 1.0f;

	// Audio sources
	private AudioSource audioPlayer_TakeDownVault_Asset;

	// Initialize variables
	public bool init = false;
	/// <summary>
	/// Each Awake replaces this, leaving the last woken instance here.
	/// </summary>
	public static Player_TakeDownVault instance;
	
	public void Awake()
	{
		instance = this;

		// Initialize audio sources
		audioPlayer_TakeDownVault_Asset = gameObject.AddComponent<AudioSource>();
		audioPlayer_TakeDownVault_Asset.maxDistance = Player_TakeDownVault_Asset.ReturnAttenuation();
		audioPlayer_TakeDownVault_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioPlayer_TakeDownVault_Asset.spread = 20f;
		// playOnAwake is off so the source plays only when PlayEvent or a fade coroutine starts
		// it.
		audioPlayer_TakeDownVault_Asset.playOnAwake = false;
		
		// Subscribe to bus function calls
		AudioBus bus = Player_TakeDownVault_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;
		
		// Get state group name if applicable
		stateGroupName = Player_TakeDownVault_Asset.ReturnStateGroupName();
		// Keeps this class's name as the group StateUpdated compares with, rather than the asset's
		// name; loop set here is replaced in PlayEvent whenever a clip is found.
		if (stateGroupName != string.Empty) {
			stateGroupName = "Player_TakeDownVault";
			audioPlayer_TakeDownVault_Asset.loop = true;
			// Subscribe to state change events
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		init = true;
		// init is already true here, so PlayEvent goes on to load and play.
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = Player_TakeDownVault_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent()
	{	
		if (init == true) {
			// Get audioPlayer_TakeDownVault_Asset wwise clip
			WwiseClipInfo audioPlayer_TakeDownVault_Asset_clipInfo = Player_TakeDownVault_Asset.ReturnClip();
			// A clip name of "NULL" leaves the source unplayed and the stored values untouched.
			if (audioPlayer_TakeDownVault_Asset_clipInfo.clipName != "NULL") {
				lastSavedState = audioPlayer_TakeDownVault_Asset_clipInfo.initialStateName;
				// Resources.Load returns null for a missing path, and the cast gives null for an
				// asset that is not an AudioClip.
				audioPlayer_TakeDownVault_Asset.clip = Resources.Load("SFX/" + audioPlayer_TakeDownVault_Asset_clipInfo.clipName) as AudioClip;
				audioPlayer_TakeDownVault_Asset.volume = audioPlayer_TakeDownVault_Asset_clipInfo.volume * busVolume;				
				volume = audioPlayer_TakeDownVault_Asset_clipInfo.volume;				
				audioPlayer_TakeDownVault_Asset.pitch = audioPlayer_TakeDownVault_Asset_clipInfo.pitch * busPitch;
				pitch = audioPlayer_TakeDownVault_Asset_clipInfo.pitch;
				audioPlayer_TakeDownVault_Asset.loop = audioPlayer_TakeDownVault_Asset_clipInfo.loop;
				audioPlayer_TakeDownVault_Asset.Play();
			}
		}
	}

	public void audioPlayer_TakeDownVault_Asset_Stop()
	{
		// Skips the call when Awake has not yet created the source.
		if (audioPlayer_TakeDownVault_Asset != null){
			audioPlayer_TakeDownVault_Asset.Stop();
		}
	}

	public IEnumerator _audioPlayer_TakeDownVault_Asset_Stop(float speed)
	{
		float startVol = audioPlayer_TakeDownVault_Asset.volume;

		while (audioPlayer_TakeDownVault_Asset.volume != 0)
		{
			// Step size is deltaTime / speed; with speed 2 the volume falls 0.5 per second, so 0.8
			// reaches 0 in 1.6 s of scaled time, and MoveTowards stops exactly at 0 so the loop
			// ends.
			startVol = Mathf.MoveTowards (startVol, 0, Time.deltaTime * (1 / speed));
			audioPlayer_TakeDownVault_Asset.volume = startVol;
			yield return null;
		}
		audioPlayer_TakeDownVault_Asset.Stop ();
	}
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	} 

	public void AdjustPitchFromBus(float newPitch)
	{
		if (audioPlayer_TakeDownVault_Asset != null){
			audioPlayer_TakeDownVault_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	} 
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if (audioPlayer_TakeDownVault_Asset != null){
			// The saved clip volume is multiplied by the new bus value, e.g. 0.5 × 0.6 = 0.3;
			// busVolume is stored for PlayEvent and the fade-in.
			audioPlayer_TakeDownVault_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}

	// State handling with fades.
	public void StateUpdated(string group, string state)
	{
		// Each coroutine runs until its first yield before StartCoroutine returns, so source2
		// copies the old clip and volume before the fade-in replaces the clip; lastSavedState is
		// updated afterwards so a repeated state does nothing.
		if ( (stateGroupName == group) && (lastSavedState != state) ) {
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}

	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = Player_TakeDownVault_Asset.ReturnFadeInTime ();	
		AudioSource source2 = gameObject.AddComponent<AudioSource>(); 
		source2.clip = audioPlayer_TakeDownVault_Asset.clip;
		source2.Play();
		source2.time = audioPlayer_TakeDownVault_Asset.time;
		source2.volume = audioPlayer_TakeDownVault_Asset.volume;
		source2.pitch = audioPlayer_TakeDownVault_Asset.pitch;
		// Real time keeps the fade length unaffected by Time.timeScale; e.g. fadeTime 2 from 0.6
		// gives 0.3 after 1 s, and at 0 the loop ends and source2 is destroyed.
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while (source2.volume > 0f) {
			var t = (Time.realtimeSinceStartup - startTime) / fadeTime; 
			source2.volume = Mathf.Lerp (startVolume, 0, t);
			yield return null;
		}
		Destroy (source2);
	}

	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = Player_TakeDownVault_Asset.ReturnClip();
		if (info.clipName != "NULL") {
			volume = info.volume;
			float fadeTime = Player_TakeDownVault_Asset.ReturnFadeInTime ();
			// E.g. clip volume 0.5 and bus 0.8 give 0.4, reached when t hits 1, since Lerp clamps
			// t; a target of 0 skips the loop.
			float targetVolume = volume * busVolume;
			audioPlayer_TakeDownVault_Asset.volume = 0f;
			audioPlayer_TakeDownVault_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioPlayer_TakeDownVault_Asset.Play();

			float startTime = Time.realtimeSinceStartup;
			while (audioPlayer_TakeDownVault_Asset.volume < targetVolume) {
				var t = (Time.realtimeSinceStartup - startTime) / fadeTime; 
				audioPlayer_TakeDownVault_Asset.volume = Mathf.Lerp (0f, targetVolume, t);
				yield return null;
			}
			audioPlayer_TakeDownVault_Asset.volume = targetVolume;
		} else {
			// Without a clip the source is muted and volume zeroed, so any later bus volume still
			// multiplies to 0.
			audioPlayer_TakeDownVault_Asset.volume = 0f;
			volume = 0f;
		}
	}
	
}
