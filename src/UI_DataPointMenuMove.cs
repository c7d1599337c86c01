/*
 * Plays a UI sound on one AudioSource that Awake adds to the GameObject, configures and starts
 * through PlayEvent. Bus volume and pitch events multiply the stored clip values, and the last bus
 * values are kept so a clip loaded later starts at the right level. If the asset reports a state
 * group, a change to a new state in that group crossfades: a copy of the current source fades out
 * while the original fades in a newly loaded clip. OnDestroy removes the handlers that Awake
 * added.
 */
using UnityEngine;
using System.Collections;

public class UI_DataPointMenuMove : AudioEvent {
	public static UI_DataPointMenuMove instance;
	public bool init;
	AudioSource audioUI_DataPointMenuMove_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	/// <summary>
	/// Clip-level volume and pitch, kept so bus changes can rescale them; for example, volume 0.7
	/// under bus volume 0.5 gives 0.35.
	/// </summary>
	float volume = 1f;
	float busVolume = 1f;
	float pitch = 1f;
	float busPitch = 1f;
	
	public void Awake()
	{
		instance = this;
		audioUI_DataPointMenuMove_Asset = gameObject.AddComponent<AudioSource>();
		audioUI_DataPointMenuMove_Asset.maxDistance = UI_DataPointMenuMove_Asset.ReturnAttenuation();
		audioUI_DataPointMenuMove_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioUI_DataPointMenuMove_Asset.spread = 20f;
		audioUI_DataPointMenuMove_Asset.playOnAwake = false;
		var bus = UI_DataPointMenuMove_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;
		stateGroupName = UI_DataPointMenuMove_Asset.ReturnStateGroupName();
		// A non-empty group from the asset is swapped for this event's own name, which
		// StateUpdated checks against; PlayEvent runs next and overwrites loop with the clip's
		// setting if a clip is found.
		if(stateGroupName != string.Empty){
			stateGroupName = "UI_DataPointMenuMove"; 
			audioUI_DataPointMenuMove_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		// PlayEvent is guarded by this flag, so calls made before setup finishes are ignored.
		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		var bus = UI_DataPointMenuMove_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		// This unsubscribe runs even when Awake added no state handler, and removing an absent
		// handler does nothing.
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	
	public override void PlayEvent () {
		if(init){
			var info = UI_DataPointMenuMove_Asset.ReturnClip();
			// The "NULL" clip name marks that there is no clip, and the source keeps its old
			// settings and stays silent.
			if(info.clipName != "NULL"){ 
				lastSavedState = info.initialStateName;
				// The clip path is taken relative to Resources, and the as cast yields null if no
				// AudioClip is there.
				audioUI_DataPointMenuMove_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
				audioUI_DataPointMenuMove_Asset.volume = info.volume * busVolume;
				volume = info.volume;
				audioUI_DataPointMenuMove_Asset.pitch = info.pitch * busPitch;
				pitch = info.pitch;
				audioUI_DataPointMenuMove_Asset.loop = info.loop;
				audioUI_DataPointMenuMove_Asset.Play();
			}
		}
	}
	
	
	public void audioUI_DataPointMenuMove_Asset_Stop()
	{
     // no fade
         if(audioUI_DataPointMenuMove_Asset != null) {
         audioUI_DataPointMenuMove_Asset.Stop();
         }
	}
	public IEnumerator _audioUI_DataPointMenuMove_Asset_Stop(float speed)
	{    
    	// The fade is linear in time: volume drops by deltaTime / speed each frame, so from 0.6 at
    	// speed 2 it takes 1.2 seconds to reach exactly 0 before Stop.
    	float startVol = audioUI_DataPointMenuMove_Asset.volume;
        while (audioUI_DataPointMenuMove_Asset.volume != 0)
        {
            startVol = Mathf.MoveTowards (startVol, 0f, Time.deltaTime*(1/speed));
            audioUI_DataPointMenuMove_Asset.volume = startVol;
            yield return null;
        }
        audioUI_DataPointMenuMove_Asset.Stop();
	}
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioUI_DataPointMenuMove_Asset != null) {
		audioUI_DataPointMenuMove_Asset.pitch = newPitch*pitch;

		}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioUI_DataPointMenuMove_Asset != null) {
		// The source volume is rebuilt from the new bus value and the stored clip volume, and
		// busVolume is kept for later fade-ins.
		audioUI_DataPointMenuMove_Asset.volume = newVolume*volume;
		
		}
		busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state) {
		// The handler acts only for this event's group and a state different from the one last
		// recorded, so a repeated state does nothing.
		if(this.stateGroupName == group && lastSavedState != state){
			// Each StartCoroutine runs up to its first yield immediately, so the copy is made from
			// the live source before the fade-in mutes it and loads the new clip.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		var fadeTime = UI_DataPointMenuMove_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioUI_DataPointMenuMove_Asset.clip;
		source2.Play();
		// Setting the time after Play starts the copy at the original's current position.
		source2.time = audioUI_DataPointMenuMove_Asset.time;
		source2.volume = audioUI_DataPointMenuMove_Asset.volume;
		source2.pitch = audioUI_DataPointMenuMove_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		// fade out
		while (source2.volume > 0) {
			
			// Elapsed real time over fadeTime gives t, which Lerp clamps to 1; with fadeTime 1,
			// half the start volume remains at 0.5 seconds and 0 at 1 second.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			
			yield return null;
		}
		Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = UI_DataPointMenuMove_Asset.ReturnClip();
		if(info.clipName != "NULL"){ // if want to have state fade to silence or lack of sound
			volume = info.volume;
			var fadeTime = UI_DataPointMenuMove_Asset.ReturnFadeInTime();
			// For example, a new clip volume of 0.8 with bus 0.5 fades in toward 0.4.
			float targetVolume = volume * busVolume;
			audioUI_DataPointMenuMove_Asset.volume = 0;
			audioUI_DataPointMenuMove_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
			audioUI_DataPointMenuMove_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			while(audioUI_DataPointMenuMove_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioUI_DataPointMenuMove_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			audioUI_DataPointMenuMove_Asset.volume = targetVolume;
		} else{
			// When no clip is found, the source is muted and the stored volume zeroed, so bus
			// updates (0 × bus) leave it silent.
			audioUI_DataPointMenuMove_Asset.volume = 0;
			volume = 0;
		}
	}
}
