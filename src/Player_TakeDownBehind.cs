/*
 * Drives a single sound effect on an AudioSource created in Awake, which then plays it through
 * PlayEvent. The clip's volume and pitch are multiplied by the bus values received through
 * AdjustVolumeFromBus and AdjustPitchFromBus, with each factor stored so the other can be
 * reapplied later. If the asset reports a state group, state changes for this class's group
 * trigger two coroutines together: one fades out a copy of what is playing on a temporary source,
 * the other loads the current clip on the main source and fades it in. OnDestroy undoes the
 * subscriptions made in Awake.
 */
using UnityEngine;
using System.Collections;

public class Player_TakeDownBehind : AudioEvent
{
	// High-level states
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;

	// High-level settings
	private float volume = 1.0f;
	/// <summary>
	/// busVolume and busPitch start at 1, so until the bus reports a value the clip settings pass
	/// through unchanged.
	/// </summary>
	private float busVolume = 1.0f;
	private float pitch = 1.0f;
	private float busPitch = 1.0f;

	// Audio sources
	private AudioSource audioPlayer_TakeDownBehind_Asset;

	// Initialize variables
	public bool init = false;
	/// <summary>
	/// Overwritten by every Awake, so only the most recently woken instance is reachable here.
	/// </summary>
	public static Player_TakeDownBehind instance;
	
	public void Awake()
	{
		instance = this;

		// Initialize audio sources
		audioPlayer_TakeDownBehind_Asset = gameObject.AddComponent<AudioSource>();
		// The attenuation value from the asset becomes the distance limit used with the custom
		// rolloff curve.
		audioPlayer_TakeDownBehind_Asset.maxDistance = Player_TakeDownBehind_Asset.ReturnAttenuation();
		audioPlayer_TakeDownBehind_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioPlayer_TakeDownBehind_Asset.spread = 20f;
		audioPlayer_TakeDownBehind_Asset.playOnAwake = false;
		
		// Subscribe to bus function calls
		AudioBus bus = Player_TakeDownBehind_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;
		
		// Get state group name if applicable
		stateGroupName = Player_TakeDownBehind_Asset.ReturnStateGroupName();
		// The group name kept is this class's name, not the asset's; StateUpdated compares
		// incoming groups with it.
		if (stateGroupName != string.Empty) {
			stateGroupName = "Player_TakeDownBehind";
			audioPlayer_TakeDownBehind_Asset.loop = true;
			// Subscribe to state change events
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		init = true;
		// Called after init is set, since PlayEvent returns early while init is false.
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = Player_TakeDownBehind_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent()
	{	
		if (init == true) {
			// Get audioPlayer_TakeDownBehind_Asset wwise clip
			WwiseClipInfo audioPlayer_TakeDownBehind_Asset_clipInfo = Player_TakeDownBehind_Asset.ReturnClip();
			// A "NULL" clip name skips loading and playing; fields such as lastSavedState and
			// pitch keep their previous values.
			if (audioPlayer_TakeDownBehind_Asset_clipInfo.clipName != "NULL") {
				lastSavedState = audioPlayer_TakeDownBehind_Asset_clipInfo.initialStateName;
				// Resources.Load gives null when no asset exists under "SFX/" with that name, and
				// the cast also yields null for a non-clip asset.
				audioPlayer_TakeDownBehind_Asset.clip = Resources.Load("SFX/" + audioPlayer_TakeDownBehind_Asset_clipInfo.clipName) as AudioClip;
				audioPlayer_TakeDownBehind_Asset.volume = audioPlayer_TakeDownBehind_Asset_clipInfo.volume * busVolume;				
				volume = audioPlayer_TakeDownBehind_Asset_clipInfo.volume;				
				audioPlayer_TakeDownBehind_Asset.pitch = audioPlayer_TakeDownBehind_Asset_clipInfo.pitch * busPitch;
				pitch = audioPlayer_TakeDownBehind_Asset_clipInfo.pitch;
				audioPlayer_TakeDownBehind_Asset.loop = audioPlayer_TakeDownBehind_Asset_clipInfo.loop;
				audioPlayer_TakeDownBehind_Asset.Play();
			}
		}
	}

	public void audioPlayer_TakeDownBehind_Asset_Stop()
	{
		// The null check covers calls that arrive before Awake has created the source.
		if (audioPlayer_TakeDownBehind_Asset != null){
			audioPlayer_TakeDownBehind_Asset.Stop();
		}
	}

	public IEnumerator _audioPlayer_TakeDownBehind_Asset_Stop(float speed)
	{
		float startVol = audioPlayer_TakeDownBehind_Asset.volume;

		while (audioPlayer_TakeDownBehind_Asset.volume != 0)
		{
			// With speed 0.5 and a 0.02 s frame the step is 0.04, so a volume of 0.8 reaches 0 in
			// 20 frames; MoveTowards stops exactly at 0, letting the loop end.
			startVol = Mathf.MoveTowards (startVol, 0, Time.deltaTime * (1 / speed));
			audioPlayer_TakeDownBehind_Asset.volume = startVol;
			yield return null;
		}
		audioPlayer_TakeDownBehind_Asset.Stop ();
	}
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	} 

	public void AdjustPitchFromBus(float newPitch)
	{
		if (audioPlayer_TakeDownBehind_Asset != null){
			// The stored clip pitch is multiplied here; busPitch is kept even without a source, so
			// the next PlayEvent applies it.
			audioPlayer_TakeDownBehind_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	} 
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if (audioPlayer_TakeDownBehind_Asset != null){
			audioPlayer_TakeDownBehind_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}

	// State handling with fades.
	public void StateUpdated(string group, string state)
	{
		// Both coroutines run to their first yield before returning, so the copy onto source2
		// reads the old clip before the fade-in replaces it; lastSavedState is updated last, so a
		// repeat of the same state is ignored.
		if ( (stateGroupName == group) && (lastSavedState != state) ) {
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}

	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = Player_TakeDownBehind_Asset.ReturnFadeInTime ();	
		AudioSource source2 = gameObject.AddComponent<AudioSource>(); 
		source2.clip = audioPlayer_TakeDownBehind_Asset.clip;
		source2.Play();
		source2.time = audioPlayer_TakeDownBehind_Asset.time;
		source2.volume = audioPlayer_TakeDownBehind_Asset.volume;
		source2.pitch = audioPlayer_TakeDownBehind_Asset.pitch;
		// Fade timing uses real time, unaffected by Time.timeScale; a starting volume of 0 skips
		// the loop and removes source2 at once.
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
		WwiseClipInfo info = Player_TakeDownBehind_Asset.ReturnClip();
		if (info.clipName != "NULL") {
			volume = info.volume;
			float fadeTime = Player_TakeDownBehind_Asset.ReturnFadeInTime ();
			// Target is the fresh clip volume times the current bus volume, e.g. 0.5 × 0.8 = 0.4;
			// after half of fadeTime the source is at 0.2.
			float targetVolume = volume * busVolume;
			audioPlayer_TakeDownBehind_Asset.volume = 0f;
			audioPlayer_TakeDownBehind_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioPlayer_TakeDownBehind_Asset.Play();

			float startTime = Time.realtimeSinceStartup;
			while (audioPlayer_TakeDownBehind_Asset.volume < targetVolume) {
				var t = (Time.realtimeSinceStartup - startTime) / fadeTime; 
				audioPlayer_TakeDownBehind_Asset.volume = Mathf.Lerp (0f, targetVolume, t);
				yield return null;
			}
			// Sets the exact target once the loop exits.
			audioPlayer_TakeDownBehind_Asset.volume = targetVolume;
		} else {
			// Without a clip the main source goes silent, and zeroing volume keeps later bus
			// changes at 0 too.
			audioPlayer_TakeDownBehind_Asset.volume = 0f;
			volume = 0f;
		}
	}
	
}
