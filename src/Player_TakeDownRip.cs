/*
 * Owns one AudioSource that Awake adds, sets up from the asset's attenuation and bus, and starts
 * through PlayEvent. The level heard is the clip's volume times the bus volume, and pitch the
 * clip's pitch times the bus pitch, each factor stored separately so updates from either side
 * rebuild the product. Only when the asset reports a state group does the class subscribe to state
 * changes; a change within its group crossfades from the old clip, moved to a temporary source, to
 * the newly returned clip on the main source. OnDestroy drops the handlers again.
 */
using UnityEngine;
using System.Collections;

public class Player_TakeDownRip : AudioEvent
{
	// High-level states
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;

	// High-level settings
	private float volume = 1.0f;
	/// <summary>
	/// Effective source volume is volume × busVolume; e.g. volume 0.5 with busVolume 0.8 sets 0.4
	/// on the source.
	/// </summary>
	private float busVolume = 1.0f;
	private float pitch = 1.0f;
	private float busPitch = 1.0f;

	// Audio sources
	private AudioSource audioPlayer_TakeDownRip_Asset;

	// Initialize variables
	public bool init = false;
	/// <summary>
	/// Holds whichever instance ran Awake last, since each Awake assigns it.
	/// </summary>
	public static Player_TakeDownRip instance;
	
	public void Awake()
	{
		instance = this;

		// Initialize audio sources
		audioPlayer_TakeDownRip_Asset = gameObject.AddComponent<AudioSource>();
		audioPlayer_TakeDownRip_Asset.maxDistance = Player_TakeDownRip_Asset.ReturnAttenuation();
		audioPlayer_TakeDownRip_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioPlayer_TakeDownRip_Asset.spread = 20f;
		audioPlayer_TakeDownRip_Asset.playOnAwake = false;
		
		// Subscribe to bus function calls
		AudioBus bus = Player_TakeDownRip_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;
		
		// Get state group name if applicable
		stateGroupName = Player_TakeDownRip_Asset.ReturnStateGroupName();
		// The asset's group name is swapped for this class's name, the value StateUpdated checks;
		// loop is forced on here, but PlayEvent then sets it from the clip info when a clip is
		// found.
		if (stateGroupName != string.Empty) {
			stateGroupName = "Player_TakeDownRip";
			audioPlayer_TakeDownRip_Asset.loop = true;
			// Subscribe to state change events
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		// Set before PlayEvent, which does nothing until init is true.
		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = Player_TakeDownRip_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		// If no state group was found this handler was never added, and removing it then changes
		// nothing.
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent()
	{	
		if (init == true) {
			// Get audioPlayer_TakeDownRip_Asset wwise clip
			WwiseClipInfo audioPlayer_TakeDownRip_Asset_clipInfo = Player_TakeDownRip_Asset.ReturnClip();
			// When the clip name is "NULL" nothing is loaded or played and the stored state,
			// volume and pitch stay as they were.
			if (audioPlayer_TakeDownRip_Asset_clipInfo.clipName != "NULL") {
				lastSavedState = audioPlayer_TakeDownRip_Asset_clipInfo.initialStateName;
				audioPlayer_TakeDownRip_Asset.clip = Resources.Load("SFX/" + audioPlayer_TakeDownRip_Asset_clipInfo.clipName) as AudioClip;
				audioPlayer_TakeDownRip_Asset.volume = audioPlayer_TakeDownRip_Asset_clipInfo.volume * busVolume;				
				volume = audioPlayer_TakeDownRip_Asset_clipInfo.volume;				
				audioPlayer_TakeDownRip_Asset.pitch = audioPlayer_TakeDownRip_Asset_clipInfo.pitch * busPitch;
				pitch = audioPlayer_TakeDownRip_Asset_clipInfo.pitch;
				audioPlayer_TakeDownRip_Asset.loop = audioPlayer_TakeDownRip_Asset_clipInfo.loop;
				audioPlayer_TakeDownRip_Asset.Play();
			}
		}
	}

	public void audioPlayer_TakeDownRip_Asset_Stop()
	{
		// Calls that come before Awake find no source and do nothing.
		if (audioPlayer_TakeDownRip_Asset != null){
			audioPlayer_TakeDownRip_Asset.Stop();
		}
	}

	public IEnumerator _audioPlayer_TakeDownRip_Asset_Stop(float speed)
	{
		float startVol = audioPlayer_TakeDownRip_Asset.volume;

		while (audioPlayer_TakeDownRip_Asset.volume != 0)
		{
			// The step is deltaTime / speed, so speed is the seconds to fall by a full unit of
			// volume; MoveTowards ends exactly at 0, so the loop finishes.
			startVol = Mathf.MoveTowards (startVol, 0, Time.deltaTime * (1 / speed));
			audioPlayer_TakeDownRip_Asset.volume = startVol;
			yield return null;
		}
		audioPlayer_TakeDownRip_Asset.Stop ();
	}
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	} 

	public void AdjustPitchFromBus(float newPitch)
	{
		if (audioPlayer_TakeDownRip_Asset != null){
			// Clip pitch times bus pitch, e.g. 1.2 × 0.5 = 0.6; busPitch is saved even without a
			// source for the next PlayEvent.
			audioPlayer_TakeDownRip_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	} 
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if (audioPlayer_TakeDownRip_Asset != null){
			audioPlayer_TakeDownRip_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}

	// State handling with fades.
	public void StateUpdated(string group, string state)
	{
		// Unity runs each started coroutine up to its first yield immediately, so the fade-out
		// copies the old clip, time and volume before the fade-in swaps the clip and sets volume
		// to 0; reversing the two calls would copy the new, silent clip.
		if ( (stateGroupName == group) && (lastSavedState != state) ) {
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}

	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = Player_TakeDownRip_Asset.ReturnFadeInTime ();	
		AudioSource source2 = gameObject.AddComponent<AudioSource>(); 
		source2.clip = audioPlayer_TakeDownRip_Asset.clip;
		source2.Play();
		source2.time = audioPlayer_TakeDownRip_Asset.time;
		source2.volume = audioPlayer_TakeDownRip_Asset.volume;
		source2.pitch = audioPlayer_TakeDownRip_Asset.pitch;
		// Timed with real time so Time.timeScale does not slow the fade; e.g. fadeTime 1 and start
		// volume 0.6 reach 0.3 at 0.5 s and 0 at 1 s, after which source2 is destroyed.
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
		WwiseClipInfo info = Player_TakeDownRip_Asset.ReturnClip();
		if (info.clipName != "NULL") {
			volume = info.volume;
			float fadeTime = Player_TakeDownRip_Asset.ReturnFadeInTime ();
			// Lerp clamps t at 1, so the volume reaches this target once fadeTime has passed; a
			// target of 0 skips the loop.
			float targetVolume = volume * busVolume;
			audioPlayer_TakeDownRip_Asset.volume = 0f;
			audioPlayer_TakeDownRip_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioPlayer_TakeDownRip_Asset.Play();

			float startTime = Time.realtimeSinceStartup;
			while (audioPlayer_TakeDownRip_Asset.volume < targetVolume) {
				var t = (Time.realtimeSinceStartup - startTime) / fadeTime; 
				audioPlayer_TakeDownRip_Asset.volume = Mathf.Lerp (0f, targetVolume, t);
				yield return null;
			}
			audioPlayer_TakeDownRip_Asset.volume = targetVolume;
		} else {
			// With no clip the source is muted and volume set to 0, so later bus adjustments keep
			// it silent.
			audioPlayer_TakeDownRip_Asset.volume = 0f;
			volume = 0f;
		}
	}
	
}
