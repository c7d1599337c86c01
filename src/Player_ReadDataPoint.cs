/*
 * Plays one configured sound through an AudioSource that Awake adds and sets up, then starts right
 * away by calling PlayEvent. Volume and pitch are applied as the clip's own value times the latest
 * bus multiplier, and the two factors are kept in separate fields so either side can change
 * without losing the other. When a state group is reported, StateUpdated crossfades on a change: a
 * temporary second source carries on the old clip while fading out, and the main source restarts
 * with the newly returned clip and fades in. OnDestroy removes the bus and state handlers that
 * Awake added.
 */
using UnityEngine;
using System.Collections;

public class Player_ReadDataPoint : AudioEvent
{
	// High-level states
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;

	// High-level settings
	private float volume = 1.0f;
	/// <summary>
	/// Clip volume and bus multiplier are stored apart; e.g. clip 0.5 with bus 0.8 plays at 0.4,
	/// and a later bus change to 1.0 gives 0.5 without rereading the clip.
	/// </summary>
	private float busVolume = 1.0f;
	private float pitch = 1.0f;
	private float busPitch = 1.0f;

	// Audio sources
	private AudioSource audiosfx_ui_info_appear_Asset;

	// Initialize variables
	public bool init = false;
	/// <summary>
	/// Each Awake overwrites this, so with several instances it points at the one that woke last.
	/// </summary>
	public static Player_ReadDataPoint instance;
	
	public void Awake()
	{
		instance = this;

		// Initialize audio sources
		audiosfx_ui_info_appear_Asset = gameObject.AddComponent<AudioSource>();
		audiosfx_ui_info_appear_Asset.maxDistance = sfx_ui_info_appear_Asset.ReturnAttenuation();
		audiosfx_ui_info_appear_Asset.rolloffMode = AudioRolloffMode.Custom;
		audiosfx_ui_info_appear_Asset.spread = 20f;
		audiosfx_ui_info_appear_Asset.playOnAwake = false;
		
		// Subscribe to bus function calls
		AudioBus bus = sfx_ui_info_appear_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;
		
		// Get state group name if applicable
		stateGroupName = sfx_ui_info_appear_Asset.ReturnStateGroupName();
		// A non-empty group name from the asset is replaced by this class's own name, which is the
		// group StateUpdated matches against; the looping set here is overwritten by PlayEvent
		// whenever a clip is found.
		if (stateGroupName != string.Empty) {
			stateGroupName = "Player_ReadDataPoint";
			audiosfx_ui_info_appear_Asset.loop = true;
			// Subscribe to state change events
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		// PlayEvent does nothing while init is false, so this must come first.
		init = true;
		PlayEvent();
	}

	private void OnDestroy()
	{
		AudioBus bus = sfx_ui_info_appear_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		// Removing a handler that was never added, as when no state group was found, leaves the
		// event unchanged.
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent()
	{	
		if (init == true) {
			// Get sfx_ui_info_appear_Asset wwise clip
			WwiseClipInfo sfx_ui_info_appear_Asset_clipInfo = sfx_ui_info_appear_Asset.ReturnClip();
			// For a clip name of "NULL", nothing is loaded or played and lastSavedState keeps its
			// old value.
			if (sfx_ui_info_appear_Asset_clipInfo.clipName != "NULL") {
				lastSavedState = sfx_ui_info_appear_Asset_clipInfo.initialStateName;
				audiosfx_ui_info_appear_Asset.clip = Resources.Load("SFX/" + sfx_ui_info_appear_Asset_clipInfo.clipName) as AudioClip;
				audiosfx_ui_info_appear_Asset.volume = sfx_ui_info_appear_Asset_clipInfo.volume * busVolume;				
				volume = sfx_ui_info_appear_Asset_clipInfo.volume;				
				audiosfx_ui_info_appear_Asset.pitch = sfx_ui_info_appear_Asset_clipInfo.pitch * busPitch;
				pitch = sfx_ui_info_appear_Asset_clipInfo.pitch;
				audiosfx_ui_info_appear_Asset.loop = sfx_ui_info_appear_Asset_clipInfo.loop;
				audiosfx_ui_info_appear_Asset.Play();
			}
		}
	}

	public void audiosfx_ui_info_appear_Asset_Stop()
	{
		if (audiosfx_ui_info_appear_Asset != null){
			audiosfx_ui_info_appear_Asset.Stop();
		}
	}

	public IEnumerator _audiosfx_ui_info_appear_Asset_Stop(float speed)
	{
		float startVol = audiosfx_ui_info_appear_Asset.volume;

		// MoveTowards lands exactly on 0, so the loop ends; speed is the seconds per whole unit of
		// volume, e.g. speed 2 lowers 0.5 per second, so 0.8 fades out in 1.6 s of scaled time.
		while (audiosfx_ui_info_appear_Asset.volume != 0)
		{
			startVol = Mathf.MoveTowards (startVol, 0, Time.deltaTime * (1 / speed));
			audiosfx_ui_info_appear_Asset.volume = startVol;
			yield return null;
		}
		audiosfx_ui_info_appear_Asset.Stop ();
	}
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	} 

	public void AdjustPitchFromBus(float newPitch)
	{
		if (audiosfx_ui_info_appear_Asset != null){
			audiosfx_ui_info_appear_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	} 
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if (audiosfx_ui_info_appear_Asset != null){
			audiosfx_ui_info_appear_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}

	// State handling with fades.
	public void StateUpdated(string group, string state)
	{
		// Unity runs each coroutine up to its first yield at once, so the fade-out copy takes the
		// old clip, time and volume before the fade-in swaps the clip and zeroes the volume;
		// swapping these two calls would copy the silent new clip instead.
		if ( (stateGroupName == group) && (lastSavedState != state) ) {
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}

	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = sfx_ui_info_appear_Asset.ReturnFadeInTime ();	
		AudioSource source2 = gameObject.AddComponent<AudioSource>(); 
		source2.clip = audiosfx_ui_info_appear_Asset.clip;
		source2.Play();
		source2.time = audiosfx_ui_info_appear_Asset.time;
		source2.volume = audiosfx_ui_info_appear_Asset.volume;
		source2.pitch = audiosfx_ui_info_appear_Asset.pitch;
		// Real time keeps the fade speed independent of Time.timeScale; e.g. fadeTime 2 and start
		// volume 0.6 give 0.3 after 1 s and 0 after 2 s, when the loop ends and the extra source
		// is removed.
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
		WwiseClipInfo info = sfx_ui_info_appear_Asset.ReturnClip();
		if (info.clipName != "NULL") {
			volume = info.volume;
			float fadeTime = sfx_ui_info_appear_Asset.ReturnFadeInTime ();
			// E.g. clip 0.5 times bus 0.8 gives 0.4; Lerp clamps t at 1, so the target is reached
			// once fadeTime has passed, and a target of 0 skips the loop.
			float targetVolume = volume * busVolume;
			audiosfx_ui_info_appear_Asset.volume = 0f;
			audiosfx_ui_info_appear_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audiosfx_ui_info_appear_Asset.Play();

			float startTime = Time.realtimeSinceStartup;
			while (audiosfx_ui_info_appear_Asset.volume < targetVolume) {
				var t = (Time.realtimeSinceStartup - startTime) / fadeTime; 
				audiosfx_ui_info_appear_Asset.volume = Mathf.Lerp (0f, targetVolume, t);
				yield return null;
			}
			audiosfx_ui_info_appear_Asset.volume = targetVolume;
		} else {
			// With no clip the source is silenced and the stored volume zeroed, so later bus
			// volume changes also yield 0.
			audiosfx_ui_info_appear_Asset.volume = 0f;
			volume = 0f;
		}
	}
	
}
