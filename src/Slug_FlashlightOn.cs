/*
 * Plays two sounds from one GameObject, a flashlight-on clip and a screech clip, each on its own
 * AudioSource that Awake creates and configures before it starts both through PlayEvent. Shared
 * bus events rescale both sources by their stored clip values, and the bus values they carry are
 * kept so clips started later use them too. When the asset reports a state group, a matching state
 * change crossfades only the flashlight-on source: a copy of the playing source fades out while a
 * newly loaded clip fades in. OnDestroy removes the handlers that Awake added.
 */
using UnityEngine;
using System.Collections;

public class Slug_FlashlightOn : AudioEvent {
	public static Slug_FlashlightOn instance;
	public bool init;
	AudioSource audioSlug_FlashlightOn_Asset;
	AudioSource audioSlug_Screech_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	/// <summary>
	/// Clip values are kept apart from the bus multipliers so either side can change and the
	/// product be rebuilt; for example, clip volume 0.8 under bus volume 0.5 plays at 0.4.
	/// </summary>
	float volume = 1f;
	float screechVolume = 1f;
	float busVolume = 1f;
	float pitch = 1f;
	float busPitch = 1f;
	
	public void Awake()
	{
		// The static instance points at whichever component of this type ran Awake last.
		instance = this;
		audioSlug_FlashlightOn_Asset = gameObject.AddComponent<AudioSource>();
		audioSlug_FlashlightOn_Asset.maxDistance = Slug_FlashlightOn_Asset.ReturnAttenuation();
		audioSlug_FlashlightOn_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioSlug_FlashlightOn_Asset.spread = 20f;
		audioSlug_FlashlightOn_Asset.playOnAwake = false;
		audioSlug_Screech_Asset = gameObject.AddComponent<AudioSource>();
		audioSlug_Screech_Asset.maxDistance = Slug_Screech_Asset.ReturnAttenuation();
		audioSlug_Screech_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioSlug_Screech_Asset.spread = 20f;
		audioSlug_Screech_Asset.playOnAwake = false;
		var bus = Slug_FlashlightOn_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;
		stateGroupName = Slug_FlashlightOn_Asset.ReturnStateGroupName();
		// A non-empty group name from the asset is replaced by this event's own name, so
		// StateUpdated reacts only to that group; PlayEvent runs afterward and reassigns loop from
		// the clip info whenever a clip is found.
		if(stateGroupName != string.Empty){
			stateGroupName = "Slug_FlashlightOn"; 
			audioSlug_FlashlightOn_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		// init turns true only after setup, so a PlayEvent call that arrives before Awake has run
		// does nothing.
		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		var bus = Slug_FlashlightOn_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		// Removing a handler that was never added does nothing, so this line also runs cleanly
		// when Awake skipped the state subscription.
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	
	public override void PlayEvent () {
		if(init){
			var info = Slug_FlashlightOn_Asset.ReturnClip();
			// A clip name of "NULL" means no clip, and the source keeps its previous settings and
			// is not played.
			if(info.clipName != "NULL"){ 
				lastSavedState = info.initialStateName;
				// Clips load from an SFX folder under Resources; the as cast gives null when no
				// AudioClip is found at that path.
				audioSlug_FlashlightOn_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
				audioSlug_FlashlightOn_Asset.volume = info.volume * busVolume;
				volume = info.volume;
				audioSlug_FlashlightOn_Asset.pitch = info.pitch * busPitch;
				pitch = info.pitch;
				audioSlug_FlashlightOn_Asset.loop = info.loop;
				audioSlug_FlashlightOn_Asset.Play();
			}
			// The second clip runs after the first and overwrites pitch and lastSavedState; its
			// volume is kept apart, so bus volume changes scale each source by its own clip's
			// volume.
			var info1 = Slug_Screech_Asset.ReturnClip();
			if(info1.clipName != "NULL"){ 
				lastSavedState = info1.initialStateName;
				audioSlug_Screech_Asset.clip = Resources.Load("SFX/"+info1.clipName) as AudioClip;
				audioSlug_Screech_Asset.volume = info1.volume * busVolume;
				screechVolume = info1.volume;
				audioSlug_Screech_Asset.pitch = info1.pitch * busPitch;
				pitch = info1.pitch;
				audioSlug_Screech_Asset.loop = info1.loop;
				audioSlug_Screech_Asset.Play();
			}
		}
	}
	
	
	public void audioSlug_FlashlightOn_Asset_Stop()
	{
     // no fade
         if(audioSlug_FlashlightOn_Asset != null) {
         audioSlug_FlashlightOn_Asset.Stop();
         }
	}
	public IEnumerator _audioSlug_FlashlightOn_Asset_Stop(float speed)
	{    
    	// Volume drops by deltaTime divided by speed each frame, so speed is seconds per full unit
    	// of volume; starting from 0.8 with speed 0.5, it reaches 0 after 0.4 seconds, MoveTowards
    	// lands exactly on 0, and Stop runs.
    	float startVol = audioSlug_FlashlightOn_Asset.volume;
        while (audioSlug_FlashlightOn_Asset.volume != 0)
        {
            startVol = Mathf.MoveTowards (startVol, 0f, Time.deltaTime*(1/speed));
            audioSlug_FlashlightOn_Asset.volume = startVol;
            yield return null;
        }
        audioSlug_FlashlightOn_Asset.Stop();
	}
	public void audioSlug_Screech_Asset_Stop()
	{
     // no fade
         if(audioSlug_Screech_Asset != null) {
         audioSlug_Screech_Asset.Stop();
         }
	}
	public IEnumerator _audioSlug_Screech_Asset_Stop(float speed)
	{    
    	float startVol = audioSlug_Screech_Asset.volume;
        while (audioSlug_Screech_Asset.volume != 0)
        {
            startVol = Mathf.MoveTowards (startVol, 0f, Time.deltaTime*(1/speed));
            audioSlug_Screech_Asset.volume = startVol;
            yield return null;
        }
        audioSlug_Screech_Asset.Stop();
	}
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		// The wait uses scaled game time, unlike the crossfades below, which use
		// realtimeSinceStartup.
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	public void AdjustPitchFromBus(float newPitch)
	{
		// Both sources take the same stored pitch, which holds the value from the clip that
		// PlayEvent handled last.
		if(audioSlug_FlashlightOn_Asset != null) {
		audioSlug_FlashlightOn_Asset.pitch = newPitch*pitch;

		}
		if(audioSlug_Screech_Asset != null) {
		audioSlug_Screech_Asset.pitch = newPitch*pitch;

		}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioSlug_FlashlightOn_Asset != null) {
		audioSlug_FlashlightOn_Asset.volume = newVolume*volume;
		
		}
		if(audioSlug_Screech_Asset != null) {
		// The screech source uses its own stored volume, so a bus value of 0.5 with clip volumes 1
		// and 0.6 gives 0.5 and 0.3.
		audioSlug_Screech_Asset.volume = newVolume*screechVolume;
		
		}
		busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state) {
		// The handler reacts only to this event's group and only to a state that differs from the
		// last one, so repeating a state starts no second crossfade.
		if(this.stateGroupName == group && lastSavedState != state){
			// StartCoroutine runs each coroutine up to its first yield, so the fade-out copies the
			// current clip, time, volume and pitch before the fade-in swaps the clip and sets the
			// volume to 0; in the other order the copy would start silent.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		// The fade-out uses the asset's fade-in time, so both halves of the crossfade last equally
		// long.
		var fadeTime = Slug_FlashlightOn_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioSlug_FlashlightOn_Asset.clip;
		source2.Play();
		// The time is set after Play so the copy continues from the same playhead position as the
		// source it stands in for.
		source2.time = audioSlug_FlashlightOn_Asset.time;
		source2.volume = audioSlug_FlashlightOn_Asset.volume;
		source2.pitch = audioSlug_FlashlightOn_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		// fade out
		while (source2.volume > 0) {
			
			// Lerp clamps t to the range 0 to 1: with fadeTime 2 and a start volume of 0.6, the
			// volume is 0.3 after 1 second and 0 from 2 seconds on, which ends the loop.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			
			yield return null;
		}
		// Only the temporary copy is removed, and the original source stays for later states.
		Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = Slug_FlashlightOn_Asset.ReturnClip();
		if(info.clipName != "NULL"){ // if want to have state fade to silence or lack of sound
			volume = info.volume;
			var fadeTime = Slug_FlashlightOn_Asset.ReturnFadeInTime();
			// The target combines the new clip volume with the last bus value received, so 0.8 ×
			// 0.5 fades toward 0.4.
			float targetVolume = volume * busVolume;
			audioSlug_FlashlightOn_Asset.volume = 0;
			audioSlug_FlashlightOn_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
			audioSlug_FlashlightOn_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			while(audioSlug_FlashlightOn_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioSlug_FlashlightOn_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			audioSlug_FlashlightOn_Asset.volume = targetVolume;
		} else{
			// With no clip, the source is muted and the stored volume is zeroed, so later bus
			// changes keep it at 0 (0 × bus).
			audioSlug_FlashlightOn_Asset.volume = 0;
			volume = 0;
		}
	}
}
