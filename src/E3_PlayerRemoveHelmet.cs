/*
 * Creates an AudioSource for one sound effect, sets its distance rolloff from
 * E3_PlayerRemoveHelmet_Asset, and plays the returned clip as soon as Awake finishes. The clip's
 * volume and pitch are multiplied with the current bus values at play time and again on every bus
 * event. When a state group name is configured, each new state for this group crossfades: the old
 * sound keeps playing on a temporary AudioSource that fades out and is destroyed, while the main
 * source loads the current clip and fades in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class E3_PlayerRemoveHelmet : AudioEvent {
  public static E3_PlayerRemoveHelmet instance; //You need this so the stop function can call a coroutine
	public bool init;
	private AudioSource audioE3_PlayerRemoveHelmet_Asset;
	public string stateGroupName = string.Empty;
	/// <summary>
	/// Starts as the clip's initial state name from PlayEvent and then holds the last state that
	/// triggered a crossfade.
	/// </summary>
	public string lastSavedState = string.Empty;
	private float volume = 1.0f;
	private float busVolume = 1.0f;
  private float pitch = 1.0f;
  private float busPitch = 1.0f;

  public void Awake(){
    instance = this;
    
		//audio sources
    audioE3_PlayerRemoveHelmet_Asset = gameObject.AddComponent<AudioSource>();
      audioE3_PlayerRemoveHelmet_Asset.maxDistance = E3_PlayerRemoveHelmet_Asset.ReturnAttenuation();
      audioE3_PlayerRemoveHelmet_Asset.rolloffMode = AudioRolloffMode.Custom;
      audioE3_PlayerRemoveHelmet_Asset.spread = 20;
      audioE3_PlayerRemoveHelmet_Asset.playOnAwake = false;

    //if there is a state change section
    AudioBus bus = E3_PlayerRemoveHelmet_Asset.ReturnBusInstance();
    // Attached until OnDestroy. The source volume is always the clip volume multiplied by the bus
    // volume.
    bus.OnVolumeAdjustment += AdjustVolumeFromBus;
    bus.OnPitchAdjustment += AdjustPitchFromBus;
    //make sure it's not set to "None"
    stateGroupName = E3_PlayerRemoveHelmet_Asset.ReturnStateGroupName();
    if(stateGroupName != string.Empty){
      // Any non-empty configured name becomes this fixed value, which StateUpdated matches against
      // the incoming group.
      stateGroupName = "E3_PlayerRemoveHelmet";
      audioE3_PlayerRemoveHelmet_Asset.loop = true;
      AudioWrapper.OnStateChange += StateUpdated;
    }
    init = true;
    // Playback begins here, and init must already be true or PlayEvent returns without playing.
    PlayEvent();
  }
  public void OnDestroy(){
    AudioBus bus = E3_PlayerRemoveHelmet_Asset.ReturnBusInstance();
    bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
    bus.OnPitchAdjustment -= AdjustPitchFromBus;
    AudioWrapper.OnStateChange -= StateUpdated;
  }
	public override void PlayEvent(){
		if(init){
			WwiseClipInfo clipInfo = E3_PlayerRemoveHelmet_Asset.ReturnClip();
			if(clipInfo.clipName != "NULL"){
				lastSavedState = clipInfo.initialStateName;
				audioE3_PlayerRemoveHelmet_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				// Example: a clip volume of 0.8 under a bus volume of 0.5 plays at 0.4.
				audioE3_PlayerRemoveHelmet_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioE3_PlayerRemoveHelmet_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioE3_PlayerRemoveHelmet_Asset.loop = clipInfo.loop;
				audioE3_PlayerRemoveHelmet_Asset.Play();
			}
		}
  }
	public void audioE3_PlayerRemoveHelmet_Asset_Stop(){
		if(audioE3_PlayerRemoveHelmet_Asset != null){
			audioE3_PlayerRemoveHelmet_Asset.Stop();
		}
	}
	public IEnumerator _audioE3_PlayerRemoveHelmet_Asset_Stop(float speed){
		float startVol = audioE3_PlayerRemoveHelmet_Asset.volume;
		while(audioE3_PlayerRemoveHelmet_Asset.volume != 0){
			// Each frame lowers the volume by deltaTime / speed. Example: from 1.0 with speed 3 it
			// takes about three seconds of scaled time to reach exactly 0.
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
			audioE3_PlayerRemoveHelmet_Asset.volume = startVol;
			yield return null;
		}
		audioE3_PlayerRemoveHelmet_Asset.Stop();
	}
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay){
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	public void AdjustPitchFromBus(float newPitch){
		if(audioE3_PlayerRemoveHelmet_Asset != null){
			// Example: a clip pitch of 1.2 under a new bus pitch of 0.5 gives 0.6.
			audioE3_PlayerRemoveHelmet_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	public void AdjustVolumeFromBus(float newVolume){
		if(audioE3_PlayerRemoveHelmet_Asset != null){
			audioE3_PlayerRemoveHelmet_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	public void StateUpdated(string group, string state){
    if(stateGroupName == group && lastSavedState != state){
      StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
      // The fade-out starts first and copies the main source before the fade-in replaces its clip.
      StartCoroutine(CreateNewStateAtSource1AndFadeIn());
      lastSavedState = state;
    }
	}
  IEnumerator ShiftAudioSource1ToSource2AndFadeOut(){
    float fadeTime = E3_PlayerRemoveHelmet_Asset.ReturnFadeInTime();
    AudioSource source2 = gameObject.AddComponent<AudioSource>();
    //set values
    source2.clip = audioE3_PlayerRemoveHelmet_Asset.clip;
    source2.Play();
    // The copy resumes at the main source's current playback position, so the outgoing sound
    // continues rather than restarting.
    source2.time = audioE3_PlayerRemoveHelmet_Asset.time;
    source2.volume = audioE3_PlayerRemoveHelmet_Asset.volume;
    source2.pitch = audioE3_PlayerRemoveHelmet_Asset.pitch;
    float startTime = Time.realtimeSinceStartup;
    float startVolume = source2.volume;
    while(source2.volume > 0){
      // Example: start 0.6 and fadeTime 2 give volume 0.45 after 0.5 real seconds, and 0 once t
      // reaches 1.
      float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
      source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
      yield return null;
    }
    //after the volume is down, destroy the component
    Destroy(source2);
  }
  IEnumerator CreateNewStateAtSource1AndFadeIn(){
    WwiseClipInfo info = E3_PlayerRemoveHelmet_Asset.ReturnClip();
    if(info.clipName != "NULL"){
      // Only volume is refreshed from the new clip info; pitch and the loop flag stay as PlayEvent
      // set them.
      volume = info.volume;
      float fadeTime = E3_PlayerRemoveHelmet_Asset.ReturnFadeInTime();
      float targetVolume = volume * busVolume;
      audioE3_PlayerRemoveHelmet_Asset.volume = 0;
      audioE3_PlayerRemoveHelmet_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
      audioE3_PlayerRemoveHelmet_Asset.Play();
      float startTime = Time.realtimeSinceStartup;
      while(audioE3_PlayerRemoveHelmet_Asset.volume < targetVolume){
        float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
        audioE3_PlayerRemoveHelmet_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
        yield return null;
      }
      audioE3_PlayerRemoveHelmet_Asset.volume = targetVolume;
  
    }else{
      // With no clip for the new state, the main source is silenced, and volume 0 keeps it silent
      // through later bus changes.
      audioE3_PlayerRemoveHelmet_Asset.volume = 0;
      volume = 0;
    }
  }
}
