/*
 * Plays the sound for one game event through an AudioSource added in Awake, set up from the asset
 * class, with its clip loaded from Resources/SFX. Volume and pitch are stored apart from the bus
 * factors and multiplied with them whenever a clip starts or the bus changes. Awake sets init and
 * then plays. When the asset reports a state group, each new state from AudioWrapper fades a copy
 * of the current clip out while the newly fetched clip fades in on the main source.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class E2_5_DroidLands : AudioEvent
{
	/// <summary>
	/// Overwritten on every Awake, so it points at the latest awakened instance.
	/// </summary>
	public static E2_5_DroidLands instance;

	public string stateGroupName = string.Empty; 

	/// <summary>
	/// StateUpdated compares against this, so the same state twice in a row is ignored.
	/// </summary>
	public string lastSavedState = string.Empty;

	/// <summary>
	/// PlayEvent does nothing until Awake sets this.
	/// </summary>
	public bool init;

	AudioSource audioE2_5_DroidLands_Asset;

	/// <summary>
	/// Clip volume and pitch before bus scaling: clip 0.5 with bus 0.6 plays at 0.3.
	/// </summary>
	private float volume = 1f;
	private float busVolume = 1f;
	private float pitch = 1f;
	private float busPitch = 1f;

	public void Awake()
	{
		instance = this;
		audioE2_5_DroidLands_Asset = (AudioSource)gameObject.AddComponent<AudioSource>();
		audioE2_5_DroidLands_Asset.maxDistance = E2_5_DroidLands_Asset.ReturnAttenuation ();
		audioE2_5_DroidLands_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioE2_5_DroidLands_Asset.spread = 20f;
		audioE2_5_DroidLands_Asset.playOnAwake = false;
		AudioBus audioBus = E2_5_DroidLands_Asset.ReturnBusInstance ();
		audioBus.OnVolumeAdjustment += AdjustVolumeFromBus;
		audioBus.OnPitchAdjustment += AdjustPitchFromBus;
		
		stateGroupName = E2_5_DroidLands_Asset.ReturnStateGroupName();
		// Only with a non-empty group does the source loop and listen for state changes, under the
		// class name as the group.
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "E2_5_DroidLands";
			audioE2_5_DroidLands_Asset.loop = true;
			AudioWrapper.OnStateChange += this.StateUpdated;
		}
		
		init = true;
		PlayEvent ();
	}

	public void OnDestroy()
	{
		AudioBus audioBus = E2_5_DroidLands_Asset.ReturnBusInstance ();
		audioBus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		audioBus.OnPitchAdjustment -= AdjustPitchFromBus;
		// Removing a handler never added is a no-op for C# events.
		AudioWrapper.OnStateChange -= this.StateUpdated;
	}

	public override void PlayEvent()
	{
		if (init) {
			WwiseClipInfo clipInfo = E2_5_DroidLands_Asset.ReturnClip ();
			// A clip named "NULL" leaves the source silent and unchanged.
			if (clipInfo.clipName != "NULL") {
				lastSavedState = clipInfo.initialStateName;
				audioE2_5_DroidLands_Asset.clip = ((AudioClip)(Resources.Load (("SFX/" + clipInfo.clipName))));
				audioE2_5_DroidLands_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioE2_5_DroidLands_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioE2_5_DroidLands_Asset.loop = clipInfo.loop;
				audioE2_5_DroidLands_Asset.Play ();
			}
		}
	}

	public void audioE2_5_DroidLands_Asset_Stop()
	{
		if (audioE2_5_DroidLands_Asset != null) {
			audioE2_5_DroidLands_Asset.Stop ();
		}
	}

	public IEnumerator _audioE2_5_DroidLands_Asset_Stop(float speed)
	{
		// Drops 1/speed volume per second of scaled time down to exactly 0, then stops: 0.5 with
		// speed 1 takes 0.5 s.
		float startVol = audioE2_5_DroidLands_Asset.volume;
		while(audioE2_5_DroidLands_Asset.volume != 0) 
		{
			startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1/speed));
			audioE2_5_DroidLands_Asset.volume = startVol;
			yield return null;
		}
		audioE2_5_DroidLands_Asset.Stop ();
	}


	/// <summary>
	/// Plays the source after the delay, counted in scaled time.
	/// </summary>
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play ();
	}

	public void AdjustPitchFromBus(float newPitch)
	{	
		if (audioE2_5_DroidLands_Asset != null) {
			audioE2_5_DroidLands_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}

	public void AdjustVolumeFromBus(float newVolume)
	{	

		if (audioE2_5_DroidLands_Asset != null) {
			audioE2_5_DroidLands_Asset.volume = newVolume * volume;
		}
		// The stored bus value is applied to clips started later.
		busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state)
	{
		if (stateGroupName == group && lastSavedState != state) {
			// Starting the fade-out first lets its copy read the old clip, position and volume
			// before the fade-in changes them.
			StartCoroutine (ShiftAudioSource1ToSource2AndFadeOut ());
			StartCoroutine (CreateNewStateAtSource1AndFadeIn ());
			lastSavedState = state;
		}
	}	

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = E2_5_DroidLands_Asset.ReturnFadeInTime();
		// Take current position in time of the clip and play a clone of the clip at source2 at the same time-code 
		AudioSource source2 = (AudioSource)gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_5_DroidLands_Asset.clip;
		source2.Play(); 
		source2.time = audioE2_5_DroidLands_Asset.time;
		source2.volume = audioE2_5_DroidLands_Asset.volume;
		source2.pitch = audioE2_5_DroidLands_Asset.pitch;
		// realtimeSinceStartup makes the fade independent of Time.timeScale.
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		// Over a specified fade out time, fade out the volume of source2
		while (source2.volume > 0) {
			// t clamps at 1 in Lerp, so the volume is 0 after fadeTime and the copy is destroyed.
			float t = (Time.realtimeSinceStartup - startTime)/fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0f, t);
			yield return null;
		}
		GameObject.Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		// create new clip at source 1, at lowest volume, then fade
		WwiseClipInfo info = E2_5_DroidLands_Asset.ReturnClip();
		if (info.clipName != "NULL") {
			volume = info.volume;
			float fadeTime = E2_5_DroidLands_Asset.ReturnFadeInTime();
			// When the target is 0, the fade loop is skipped.
			float targetVolume = volume * busVolume;
			audioE2_5_DroidLands_Asset.volume = 0f;
			audioE2_5_DroidLands_Asset.clip = ((AudioClip)(Resources.Load (("SFX/" + info.clipName))));
			audioE2_5_DroidLands_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			while (audioE2_5_DroidLands_Asset.volume < targetVolume) {
				float t = (Time.realtimeSinceStartup - startTime)/fadeTime;
				audioE2_5_DroidLands_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
				yield return null;
			}
			audioE2_5_DroidLands_Asset.volume = targetVolume;
		} else {
			// With no clip, a zeroed volume keeps the source silent through later bus changes.
			audioE2_5_DroidLands_Asset.volume = 0f;
			volume = 0f;
		}
	}


}
