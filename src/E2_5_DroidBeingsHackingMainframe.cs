/*
 * Plays a two-layer sound for one game event: a main AudioSource that starts at once and a loop
 * AudioSource that starts half a second later, both created on this object and given clips loaded
 * from Resources/SFX. Each source's level is its clip volume times the last bus volume, kept in
 * separate fields so bus events can re-multiply them. Awake creates the sources and sets init, and
 * PlayEvent does nothing before that. When the asset reports a state group, an AudioWrapper state
 * change crossfades the main source: a temporary copy of the old clip fades out while the new clip
 * fades in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class E2_5_DroidBeingsHackingMainframe : AudioEvent
{
	/// <summary>
	/// Set in Awake; each Awake overwrites it, so with several instances it refers to the one
	/// awakened last.
	/// </summary>
	public static E2_5_DroidBeingsHackingMainframe instance;

	/// <summary>
	/// Stays empty unless the asset reports a non-empty group, in which case Awake replaces it with
	/// the class name, and StateUpdated matches incoming groups against that.
	/// </summary>
	public string stateGroupName = string.Empty; 

	/// <summary>
	/// The state now playing; StateUpdated ignores an event carrying this same state, so a repeated
	/// state starts no crossfade.
	/// </summary>
	public string lastSavedState = string.Empty;

	/// <summary>
	/// Set only at the end of Awake, so PlayEvent calls that arrive before the sources exist are
	/// dropped.
	/// </summary>
	public bool init;

	AudioSource audioE2_5_DroidBeingsHackingMainframe_Asset;
	AudioSource audioE2_5_DroidBeingsHackingMainframe_loop_Asset;
	/// <summary>
	/// Clip values are kept apart from the bus factors: clip volume 0.8 with bus volume 0.5 plays
	/// at 0.4, and a later bus change to 1 raises it to 0.8.
	/// </summary>
	private float volume = 1f;
	private float loopVolume = 1f;
	private float busVolume = 1f;
	private float pitch = 1f;
	private float busPitch = 1f;

	public void Awake()
	{
		instance = this;
		audioE2_5_DroidBeingsHackingMainframe_Asset = (AudioSource)gameObject.AddComponent<AudioSource>();
		audioE2_5_DroidBeingsHackingMainframe_Asset.maxDistance = E2_5_DroidBeingsHackingMainframe_Asset.ReturnAttenuation ();
		audioE2_5_DroidBeingsHackingMainframe_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioE2_5_DroidBeingsHackingMainframe_Asset.spread = 20f;
		audioE2_5_DroidBeingsHackingMainframe_Asset.playOnAwake = false;
		audioE2_5_DroidBeingsHackingMainframe_loop_Asset = (AudioSource)gameObject.AddComponent<AudioSource>();
		audioE2_5_DroidBeingsHackingMainframe_loop_Asset.maxDistance = E2_5_DroidBeingsHackingMainframe_loop_Asset.ReturnAttenuation ();
		audioE2_5_DroidBeingsHackingMainframe_loop_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioE2_5_DroidBeingsHackingMainframe_loop_Asset.spread = 20f;
		audioE2_5_DroidBeingsHackingMainframe_loop_Asset.playOnAwake = false;
		// These subscriptions are paired with the removals in OnDestroy.
		AudioBus audioBus = E2_5_DroidBeingsHackingMainframe_Asset.ReturnBusInstance ();
		audioBus.OnVolumeAdjustment += AdjustVolumeFromBus;
		audioBus.OnPitchAdjustment += AdjustPitchFromBus;
		
		stateGroupName = E2_5_DroidBeingsHackingMainframe_Asset.ReturnStateGroupName();
		// A non-empty group turns on state crossfading: the main source is set to loop and
		// StateUpdated is subscribed.
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "E2_5_DroidBeingsHackingMainframe";
			audioE2_5_DroidBeingsHackingMainframe_Asset.loop = true;
			AudioWrapper.OnStateChange += this.StateUpdated;
		}
		
		// init has to be true before this call, or PlayEvent would return without playing
		// anything.
		init = true;
		PlayEvent ();
	}

	void OnDestroy()
	{
		AudioBus audioBus = E2_5_DroidBeingsHackingMainframe_Asset.ReturnBusInstance ();
		if (audioBus != null) {
			audioBus.OnVolumeAdjustment -= AdjustVolumeFromBus;
			audioBus.OnPitchAdjustment -= AdjustPitchFromBus;
		}
		// Removing a handler that was never added does nothing for a C# event, so this also runs
		// when Awake skipped the subscription.
		AudioWrapper.OnStateChange -= this.StateUpdated;
	}

	public override void PlayEvent()
	{
		if (init) {
			WwiseClipInfo clipInfo = E2_5_DroidBeingsHackingMainframe_Asset.ReturnClip ();
			// A clip name of "NULL" means nothing to play, and the source is left as it was.
			if (clipInfo.clipName != "NULL") {
				lastSavedState = clipInfo.initialStateName;
				audioE2_5_DroidBeingsHackingMainframe_Asset.clip = ((AudioClip)(Resources.Load (("SFX/" + clipInfo.clipName))));
				audioE2_5_DroidBeingsHackingMainframe_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioE2_5_DroidBeingsHackingMainframe_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioE2_5_DroidBeingsHackingMainframe_Asset.loop = clipInfo.loop;
				audioE2_5_DroidBeingsHackingMainframe_Asset.Play ();
			}
			WwiseClipInfo clipInfo_loop = E2_5_DroidBeingsHackingMainframe_loop_Asset.ReturnClip ();
			if (clipInfo_loop.clipName != "NULL") {
				// The loop layer overwrites the state saved from the main clip, and keeps its own
				// volume for later bus changes.
				lastSavedState = clipInfo_loop.initialStateName;
				audioE2_5_DroidBeingsHackingMainframe_loop_Asset.clip = ((AudioClip)(Resources.Load (("SFX/" + clipInfo_loop.clipName))));
				audioE2_5_DroidBeingsHackingMainframe_loop_Asset.volume = clipInfo_loop.volume * busVolume;
				loopVolume = clipInfo_loop.volume;
				audioE2_5_DroidBeingsHackingMainframe_loop_Asset.pitch = clipInfo_loop.pitch * busPitch;
				pitch = clipInfo_loop.pitch;
				audioE2_5_DroidBeingsHackingMainframe_loop_Asset.loop = clipInfo_loop.loop;
				// The loop layer starts through a coroutine after a 0.5 s WaitForSeconds, which
				// runs on scaled game time.
				StartCoroutine(PlaySourceOnDelay (audioE2_5_DroidBeingsHackingMainframe_loop_Asset, 0.5f));
			}
		}
	}

	public void audioE2_5_DroidBeingsHackingMainframe_Asset_Stop()
	{
		if (audioE2_5_DroidBeingsHackingMainframe_Asset != null) {
			audioE2_5_DroidBeingsHackingMainframe_Asset.Stop ();
		}
	}

	public IEnumerator _audioE2_5_DroidBeingsHackingMainframe_Asset_Stop(float speed)
	{
		// Fades linearly by 1/speed volume per second of scaled time: from 0.6 with speed 2 it
		// drops 0.5 per second and stops after 1.2 s. MoveTowards lands exactly on 0, which ends
		// the loop, and a speed of 0 gives an infinite step that silences the source in one frame.
		float startVol = audioE2_5_DroidBeingsHackingMainframe_Asset.volume;
		while(audioE2_5_DroidBeingsHackingMainframe_Asset.volume != 0) 
		{
			startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1/speed));
			audioE2_5_DroidBeingsHackingMainframe_Asset.volume = startVol;
			yield return null;
		}
		audioE2_5_DroidBeingsHackingMainframe_Asset.Stop ();
	}


	public void audioE2_5_DroidBeingsHackingMainframe_loop_Asset_Stop()
	{
		if (audioE2_5_DroidBeingsHackingMainframe_loop_Asset != null) {
			audioE2_5_DroidBeingsHackingMainframe_loop_Asset.Stop ();
		}
	}

	public IEnumerator _audioE2_5_DroidBeingsHackingMainframe_loop_Asset_Stop(float speed)
	{
		// Same fade-and-stop as the main source's, applied to the loop layer only.
		float startVol = audioE2_5_DroidBeingsHackingMainframe_loop_Asset.volume;
		while(audioE2_5_DroidBeingsHackingMainframe_loop_Asset.volume != 0) 
		{
			startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1/speed));
			audioE2_5_DroidBeingsHackingMainframe_loop_Asset.volume = startVol;
			yield return null;
		}
		audioE2_5_DroidBeingsHackingMainframe_loop_Asset.Stop ();
	}

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play ();
	}

	/// <summary>
	/// Both sources get the new bus pitch times the local pitch.
	/// </summary>
	public void AdjustPitchFromBus(float newPitch)
	{	
		if (audioE2_5_DroidBeingsHackingMainframe_Asset != null) {
			audioE2_5_DroidBeingsHackingMainframe_Asset.pitch = newPitch * pitch;
		}
		if (audioE2_5_DroidBeingsHackingMainframe_loop_Asset != null) {
			audioE2_5_DroidBeingsHackingMainframe_loop_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}

	/// <summary>
	/// The main source scales volume and the loop source scales loopVolume. The bus value is stored
	/// so that PlayEvent and the fade-in apply it to clips started later.
	/// </summary>
	public void AdjustVolumeFromBus(float newVolume)
	{	

		if (audioE2_5_DroidBeingsHackingMainframe_Asset != null) {
			audioE2_5_DroidBeingsHackingMainframe_Asset.volume = newVolume * volume;
		}
		if (audioE2_5_DroidBeingsHackingMainframe_loop_Asset != null) {
			audioE2_5_DroidBeingsHackingMainframe_loop_Asset.volume = newVolume * loopVolume;
		}
		busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state)
	{
		if (stateGroupName == group && lastSavedState != state) {
			// The order matters: StartCoroutine runs each coroutine up to its first yield at once,
			// so the copy grabs the old clip, time and volume before the fade-in swaps the clip
			// and zeroes the volume. Swapped, the copy would start from the new clip at volume 0.
			StartCoroutine (ShiftAudioSource1ToSource2AndFadeOut ());
			StartCoroutine (CreateNewStateAtSource1AndFadeIn ());
			lastSavedState = state;
		}
	}	

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		// The fade-in time is reused as the fade-out length, so both halves of the crossfade take
		// the same time.
		float fadeTime = E2_5_DroidBeingsHackingMainframe_Asset.ReturnFadeInTime();
		// Take current position in time of the clip and play a clone of the clip at source2 at the same time-code 
		AudioSource source2 = (AudioSource)gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_5_DroidBeingsHackingMainframe_Asset.clip;
		source2.Play(); 
		source2.time = audioE2_5_DroidBeingsHackingMainframe_Asset.time;
		source2.volume = audioE2_5_DroidBeingsHackingMainframe_Asset.volume;
		source2.pitch = audioE2_5_DroidBeingsHackingMainframe_Asset.pitch;
		// Timed with realtimeSinceStartup, so Time.timeScale does not slow or stop the fade.
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		// Over a specified fade out time, fade out the volume of source2
		while (source2.volume > 0) {
			// Lerp clamps t at 1, so the volume reaches exactly 0 once fadeTime has passed: a
			// start of 0.8 with fadeTime 2 is 0.4 after 1 s. The temporary source is then removed.
			float t = (Time.realtimeSinceStartup - startTime)/fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0f, t);
			yield return null;
		}
		GameObject.Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		// create new clip at source 1, at lowest volume, then fade
		WwiseClipInfo info = E2_5_DroidBeingsHackingMainframe_Asset.ReturnClip();
		if (info.clipName != "NULL") {
			volume = info.volume;
			float fadeTime = E2_5_DroidBeingsHackingMainframe_Asset.ReturnFadeInTime();
			// The target is clip volume times the current bus volume; when it is 0 the fade loop
			// is skipped.
			float targetVolume = volume * busVolume;
			audioE2_5_DroidBeingsHackingMainframe_Asset.volume = 0f;
			audioE2_5_DroidBeingsHackingMainframe_Asset.clip = ((AudioClip)(Resources.Load (("SFX/" + info.clipName))));
			audioE2_5_DroidBeingsHackingMainframe_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			while (audioE2_5_DroidBeingsHackingMainframe_Asset.volume < targetVolume) {
				float t = (Time.realtimeSinceStartup - startTime)/fadeTime;
				audioE2_5_DroidBeingsHackingMainframe_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
				yield return null;
			}
			// Sets the exact target once Lerp has reached it.
			audioE2_5_DroidBeingsHackingMainframe_Asset.volume = targetVolume;
		} else {
			// With no clip, the main source is silenced and volume is zeroed, so later bus changes
			// keep it silent while the copy finishes fading out the old clip.
			audioE2_5_DroidBeingsHackingMainframe_Asset.volume = 0f;
			volume = 0f;
		}
	}


}
