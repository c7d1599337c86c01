/*
 * Plays one sound for a game event from a single AudioSource that Awake adds to this object, using
 * attenuation and bus settings from the asset class and a clip loaded from Resources/SFX. The
 * source's volume and pitch are the clip values times the last bus values, so bus events can
 * rescale them. Awake sets init and plays at once; before that PlayEvent does nothing. If the
 * asset reports a state group, AudioWrapper state changes crossfade the old clip into a newly
 * fetched one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class E2_5_DroidJumpsOffCross : AudioEvent
{
	/// <summary>
	/// Each Awake overwrites this, so with several instances it holds the one awakened last.
	/// </summary>
	public static E2_5_DroidJumpsOffCross instance;

	public string stateGroupName = string.Empty; 

	/// <summary>
	/// The state now playing; an event carrying this same state starts no crossfade.
	/// </summary>
	public string lastSavedState = string.Empty;

	/// <summary>
	/// Becomes true only at the end of Awake, so earlier PlayEvent calls have no effect.
	/// </summary>
	public bool init;

	AudioSource audioE2_5_DroidJumpsOffCross_Asset;

	/// <summary>
	/// The clip's own volume and pitch, kept apart from the bus factors: clip 0.8 with bus 0.5
	/// plays at 0.4.
	/// </summary>
	private float volume = 1f;
	private float busVolume = 1f;
	private float pitch = 1f;
	private float busPitch = 1f;

	public void Awake()
	{
		instance = this;
		audioE2_5_DroidJumpsOffCross_Asset = (AudioSource)gameObject.AddComponent<AudioSource>();
		audioE2_5_DroidJumpsOffCross_Asset.maxDistance = E2_5_DroidJumpsOffCross_Asset.ReturnAttenuation ();
		audioE2_5_DroidJumpsOffCross_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioE2_5_DroidJumpsOffCross_Asset.spread = 20f;
		audioE2_5_DroidJumpsOffCross_Asset.playOnAwake = false;
		AudioBus audioBus = E2_5_DroidJumpsOffCross_Asset.ReturnBusInstance ();
		audioBus.OnVolumeAdjustment += AdjustVolumeFromBus;
		audioBus.OnPitchAdjustment += AdjustPitchFromBus;
		
		stateGroupName = E2_5_DroidJumpsOffCross_Asset.ReturnStateGroupName();
		// Only a non-empty group enables crossfading, under the class name as the group key.
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "E2_5_DroidJumpsOffCross";
			audioE2_5_DroidJumpsOffCross_Asset.loop = true;
			AudioWrapper.OnStateChange += this.StateUpdated;
		}
		
		// Must be set before PlayEvent, which otherwise returns at once.
		init = true;
		PlayEvent ();
	}

	public void OnDestroy()
	{
		AudioBus audioBus = E2_5_DroidJumpsOffCross_Asset.ReturnBusInstance ();
		audioBus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		audioBus.OnPitchAdjustment -= AdjustPitchFromBus;
		// Removing a handler that was never added is harmless for a C# event.
		AudioWrapper.OnStateChange -= this.StateUpdated;
	}

	public override void PlayEvent()
	{
		if (init) {
			WwiseClipInfo clipInfo = E2_5_DroidJumpsOffCross_Asset.ReturnClip ();
			// "NULL" as the clip name means nothing is played.
			if (clipInfo.clipName != "NULL") {
				lastSavedState = clipInfo.initialStateName;
				audioE2_5_DroidJumpsOffCross_Asset.clip = ((AudioClip)(Resources.Load (("SFX/" + clipInfo.clipName))));
				audioE2_5_DroidJumpsOffCross_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioE2_5_DroidJumpsOffCross_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioE2_5_DroidJumpsOffCross_Asset.loop = clipInfo.loop;
				audioE2_5_DroidJumpsOffCross_Asset.Play ();
			}
		}
	}

	public void audioE2_5_DroidJumpsOffCross_Asset_Stop()
	{
		if (audioE2_5_DroidJumpsOffCross_Asset != null) {
			audioE2_5_DroidJumpsOffCross_Asset.Stop ();
		}
	}

	public IEnumerator _audioE2_5_DroidJumpsOffCross_Asset_Stop(float speed)
	{
		// Lowers the volume by 1/speed per second of scaled time until it is exactly 0, then
		// stops: from 1 with speed 4 this takes 4 s.
		float startVol = audioE2_5_DroidJumpsOffCross_Asset.volume;
		while(audioE2_5_DroidJumpsOffCross_Asset.volume != 0) 
		{
			startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1/speed));
			audioE2_5_DroidJumpsOffCross_Asset.volume = startVol;
			yield return null;
		}
		audioE2_5_DroidJumpsOffCross_Asset.Stop ();
	}


	/// <summary>
	/// Waits the delay in scaled time before calling Play.
	/// </summary>
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play ();
	}

	public void AdjustPitchFromBus(float newPitch)
	{	
		if (audioE2_5_DroidJumpsOffCross_Asset != null) {
			audioE2_5_DroidJumpsOffCross_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}

	public void AdjustVolumeFromBus(float newVolume)
	{	

		// The bus value is also stored, so PlayEvent and the fade-in apply it to later clips.
		if (audioE2_5_DroidJumpsOffCross_Asset != null) {
			audioE2_5_DroidJumpsOffCross_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state)
	{
		if (stateGroupName == group && lastSavedState != state) {
			// Must start before the fade-in: each coroutine runs to its first yield at once, so
			// the copy takes the old clip before it is replaced.
			StartCoroutine (ShiftAudioSource1ToSource2AndFadeOut ());
			StartCoroutine (CreateNewStateAtSource1AndFadeIn ());
			lastSavedState = state;
		}
	}	

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		// The fade-in time also sets the fade-out length, so both halves end together.
		float fadeTime = E2_5_DroidJumpsOffCross_Asset.ReturnFadeInTime();
		// Take current position in time of the clip and play a clone of the clip at source2 at the same time-code 
		AudioSource source2 = (AudioSource)gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_5_DroidJumpsOffCross_Asset.clip;
		source2.Play(); 
		source2.time = audioE2_5_DroidJumpsOffCross_Asset.time;
		source2.volume = audioE2_5_DroidJumpsOffCross_Asset.volume;
		source2.pitch = audioE2_5_DroidJumpsOffCross_Asset.pitch;
		// realtimeSinceStartup keeps the fade running at its set speed whatever Time.timeScale is.
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		// Over a specified fade out time, fade out the volume of source2
		while (source2.volume > 0) {
			// Lerp clamps t at 1, so the copy reaches 0 after fadeTime and is then removed.
			float t = (Time.realtimeSinceStartup - startTime)/fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0f, t);
			yield return null;
		}
		GameObject.Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		// create new clip at source 1, at lowest volume, then fade
		WwiseClipInfo info = E2_5_DroidJumpsOffCross_Asset.ReturnClip();
		if (info.clipName != "NULL") {
			volume = info.volume;
			float fadeTime = E2_5_DroidJumpsOffCross_Asset.ReturnFadeInTime();
			// Clip volume times the current bus volume; a target of 0 skips the loop.
			float targetVolume = volume * busVolume;
			audioE2_5_DroidJumpsOffCross_Asset.volume = 0f;
			audioE2_5_DroidJumpsOffCross_Asset.clip = ((AudioClip)(Resources.Load (("SFX/" + info.clipName))));
			audioE2_5_DroidJumpsOffCross_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			while (audioE2_5_DroidJumpsOffCross_Asset.volume < targetVolume) {
				float t = (Time.realtimeSinceStartup - startTime)/fadeTime;
				audioE2_5_DroidJumpsOffCross_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
				yield return null;
			}
			audioE2_5_DroidJumpsOffCross_Asset.volume = targetVolume;
		} else {
			// Without a clip the source is silenced and volume zeroed, so bus changes keep it
			// silent.
			audioE2_5_DroidJumpsOffCross_Asset.volume = 0f;
			volume = 0f;
		}
	}


}
