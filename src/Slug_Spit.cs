/*
 * Plays a spit sound on one AudioSource that Awake adds, configures and starts through PlayEvent.
 * Bus volume and pitch events multiply the stored clip values, and the last bus values are kept
 * for clips started later. If the asset names a state group, a state change for that group
 * crossfades from a fading copy of the current source to a newly loaded clip that fades in.
 * OnDestroy removes the handlers that Awake added.
 */
using UnityEngine;
using System.Collections;

public class Slug_Spit : AudioEvent {
	public static Slug_Spit instance;
	public bool init;
	AudioSource audioSlug_Spit_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	/// <summary>
	/// The clip volume and pitch are stored apart from the bus values so a bus change can rebuild
	/// their product, for example 0.8 × 0.5 = 0.4.
	/// </summary>
	float volume = 1f;
	float busVolume = 1f;
	float pitch = 1f;
	float busPitch = 1f;
	
	public void Awake()
	{
		instance = this;
		audioSlug_Spit_Asset = gameObject.AddComponent<AudioSource>();
		audioSlug_Spit_Asset.maxDistance = Slug_Spit_Asset.ReturnAttenuation();
		audioSlug_Spit_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioSlug_Spit_Asset.spread = 20f;
		audioSlug_Spit_Asset.playOnAwake = false;
		var bus = Slug_Spit_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;
		stateGroupName = Slug_Spit_Asset.ReturnStateGroupName();
		// The asset's group name is swapped for this event's own name, which is the group that
		// StateUpdated compares against; PlayEvent then reassigns loop from the clip info if a
		// clip is found.
		if(stateGroupName != string.Empty){
			stateGroupName = "Slug_Spit"; 
			audioSlug_Spit_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		// PlayEvent checks this flag, so it plays nothing until Awake has set up the source.
		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		var bus = Slug_Spit_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		// Removing a handler that was never added is a no-op, which covers the case where no state
		// group was reported.
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	
	public override void PlayEvent () {
		if(init){
			var info = Slug_Spit_Asset.ReturnClip();
			// A "NULL" clip name leaves the source as it was and plays nothing.
			if(info.clipName != "NULL"){ 
				lastSavedState = info.initialStateName;
				audioSlug_Spit_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
				audioSlug_Spit_Asset.volume = info.volume * busVolume;
				volume = info.volume;
				audioSlug_Spit_Asset.pitch = info.pitch * busPitch;
				pitch = info.pitch;
				audioSlug_Spit_Asset.loop = info.loop;
				audioSlug_Spit_Asset.Play();
			}
		}
	}
	
	
	public void audioSlug_Spit_Asset_Stop()
	{
     // no fade
         if(audioSlug_Spit_Asset != null) {
         audioSlug_Spit_Asset.Stop();
         }
	}
	public IEnumerator _audioSlug_Spit_Asset_Stop(float speed)
	{    
    	// The volume falls linearly by deltaTime / speed per frame; at speed 1, full volume takes
    	// 1 second, and the exact 0 that MoveTowards reaches ends the loop before Stop.
    	float startVol = audioSlug_Spit_Asset.volume;
        while (audioSlug_Spit_Asset.volume != 0)
        {
            startVol = Mathf.MoveTowards (startVol, 0f, Time.deltaTime*(1/speed));
            audioSlug_Spit_Asset.volume = startVol;
            yield return null;
        }
        audioSlug_Spit_Asset.Stop();
	}
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioSlug_Spit_Asset != null) {
		audioSlug_Spit_Asset.pitch = newPitch*pitch;

		}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioSlug_Spit_Asset != null) {
		audioSlug_Spit_Asset.volume = newVolume*volume;
		
		}
		busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state) {
		// Only a different state within this event's group triggers a crossfade, and recording it
		// blocks a repeat.
		if(this.stateGroupName == group && lastSavedState != state){
			// Order matters: the fade-out coroutine copies the live clip and volume at its start,
			// before the fade-in coroutine mutes the source and loads the new clip.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		var fadeTime = Slug_Spit_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioSlug_Spit_Asset.clip;
		source2.Play();
		// The time is set after Play so the copy keeps the original's playhead position.
		source2.time = audioSlug_Spit_Asset.time;
		source2.volume = audioSlug_Spit_Asset.volume;
		source2.pitch = audioSlug_Spit_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		// fade out
		while (source2.volume > 0) {
			
			// The elapsed real time over fadeTime gives t, which Lerp clamps to 1, so the volume
			// hits 0 once fadeTime has passed.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			
			yield return null;
		}
		Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = Slug_Spit_Asset.ReturnClip();
		if(info.clipName != "NULL"){ // if want to have state fade to silence or lack of sound
			volume = info.volume;
			var fadeTime = Slug_Spit_Asset.ReturnFadeInTime();
			// The new clip fades toward its own volume times the last bus volume.
			float targetVolume = volume * busVolume;
			audioSlug_Spit_Asset.volume = 0;
			audioSlug_Spit_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
			audioSlug_Spit_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			while(audioSlug_Spit_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioSlug_Spit_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			audioSlug_Spit_Asset.volume = targetVolume;
		} else{
			// When no clip is found, the muted source and zeroed stored volume stay silent through
			// later bus changes.
			audioSlug_Spit_Asset.volume = 0;
			volume = 0;
		}
	}
}
