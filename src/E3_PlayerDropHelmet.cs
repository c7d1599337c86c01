/*
 * Gives one sound effect its own AudioSource, configured in Awake from E3_PlayerDropHelmet_Asset
 * and played right away through PlayEvent. The clip's volume and pitch are stored apart from the
 * bus factors, so a bus change or a new clip can each reapply the product. If a state group name
 * is configured, the component listens to AudioWrapper state changes and crossfades from the
 * current clip to whatever ReturnClip gives, using a short-lived second AudioSource for the
 * outgoing sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class E3_PlayerDropHelmet : AudioEvent {
  public static E3_PlayerDropHelmet instance; //You need this so the stop function can call a coroutine
	/// <summary>
	/// Guards PlayEvent, which does nothing until Awake has built the source and set this to true.
	/// </summary>
	public bool init;
	private AudioSource audioE3_PlayerDropHelmet_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	private float volume = 1.0f;
	private float busVolume = 1.0f;
  private float pitch = 1.0f;
  private float busPitch = 1.0f;

  public void Awake(){
    instance = this;
    
		//audio sources
    audioE3_PlayerDropHelmet_Asset = gameObject.AddComponent<AudioSource>();
      audioE3_PlayerDropHelmet_Asset.maxDistance = E3_PlayerDropHelmet_Asset.ReturnAttenuation();
      audioE3_PlayerDropHelmet_Asset.rolloffMode = AudioRolloffMode.Custom;
      audioE3_PlayerDropHelmet_Asset.spread = 20;
      audioE3_PlayerDropHelmet_Asset.playOnAwake = false;

    //if there is a state change section
    AudioBus bus = E3_PlayerDropHelmet_Asset.ReturnBusInstance();
    // These handlers stay attached until the component is destroyed. The final source volume is the
    // clip volume multiplied by the bus volume.
    bus.OnVolumeAdjustment += AdjustVolumeFromBus;
    bus.OnPitchAdjustment += AdjustPitchFromBus;
    //make sure it's not set to "None"
    stateGroupName = E3_PlayerDropHelmet_Asset.ReturnStateGroupName();
    if(stateGroupName != string.Empty){
      stateGroupName = "E3_PlayerDropHelmet";
      // PlayEvent, called below, overwrites this with the clip's own loop flag whenever ReturnClip
      // gives a clip name other than "NULL".
      audioE3_PlayerDropHelmet_Asset.loop = true;
      AudioWrapper.OnStateChange += StateUpdated;
    }
    init = true;
    PlayEvent();
  }
  private void OnDestroy(){
    AudioBus bus = E3_PlayerDropHelmet_Asset.ReturnBusInstance();
    // The bus is fetched again rather than kept in a field, and the null check skips
    // unsubscription when no bus instance comes back.
    if(bus != null){
      bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
      bus.OnPitchAdjustment -= AdjustPitchFromBus;
    }
    // Removing a handler that was never added has no effect in C#, so this line is harmless when
    // no state group was configured.
    AudioWrapper.OnStateChange -= StateUpdated;
  }
	public override void PlayEvent(){
		if(init){
			WwiseClipInfo clipInfo = E3_PlayerDropHelmet_Asset.ReturnClip();
			if(clipInfo.clipName != "NULL"){
				lastSavedState = clipInfo.initialStateName;
				audioE3_PlayerDropHelmet_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				audioE3_PlayerDropHelmet_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioE3_PlayerDropHelmet_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioE3_PlayerDropHelmet_Asset.loop = clipInfo.loop;
				audioE3_PlayerDropHelmet_Asset.Play();
			}
		}
  }
	public void audioE3_PlayerDropHelmet_Asset_Stop(){
		if(audioE3_PlayerDropHelmet_Asset != null){
			audioE3_PlayerDropHelmet_Asset.Stop();
		}
	}
	public IEnumerator _audioE3_PlayerDropHelmet_Asset_Stop(float speed){
		float startVol = audioE3_PlayerDropHelmet_Asset.volume;
		while(audioE3_PlayerDropHelmet_Asset.volume != 0){
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
			audioE3_PlayerDropHelmet_Asset.volume = startVol;
			yield return null;
		}
		audioE3_PlayerDropHelmet_Asset.Stop();
	}
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay){
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	public void AdjustPitchFromBus(float newPitch){
		if(audioE3_PlayerDropHelmet_Asset != null){
			audioE3_PlayerDropHelmet_Asset.pitch = newPitch * pitch;
		}
		// Example: a clip pitch of 1.2 under a bus pitch of 0.5 gives 0.6, and storing busPitch
		// lets the next PlayEvent apply the same factor.
		busPitch = newPitch;
	}
	public void AdjustVolumeFromBus(float newVolume){
		if(audioE3_PlayerDropHelmet_Asset != null){
			audioE3_PlayerDropHelmet_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	public void StateUpdated(string group, string state){
    // An unchanged state or another group's event is ignored, so sending the same state twice
    // starts no second crossfade.
    if(stateGroupName == group && lastSavedState != state){
      StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
      StartCoroutine(CreateNewStateAtSource1AndFadeIn());
      lastSavedState = state;
    }
	}
  IEnumerator ShiftAudioSource1ToSource2AndFadeOut(){
    float fadeTime = E3_PlayerDropHelmet_Asset.ReturnFadeInTime();
    AudioSource source2 = gameObject.AddComponent<AudioSource>();
    //set values
    source2.clip = audioE3_PlayerDropHelmet_Asset.clip;
    source2.Play();
    source2.time = audioE3_PlayerDropHelmet_Asset.time;
    source2.volume = audioE3_PlayerDropHelmet_Asset.volume;
    source2.pitch = audioE3_PlayerDropHelmet_Asset.pitch;
    float startTime = Time.realtimeSinceStartup;
    float startVolume = source2.volume;
    // Timing uses realtimeSinceStartup, so this fade keeps its pace even when Time.timeScale is
    // changed or set to 0.
    while(source2.volume > 0){
      float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
      source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
      yield return null;
    }
    //after the volume is down, destroy the component
    Destroy(source2);
  }
  IEnumerator CreateNewStateAtSource1AndFadeIn(){
    WwiseClipInfo info = E3_PlayerDropHelmet_Asset.ReturnClip();
    if(info.clipName != "NULL"){
      volume = info.volume;
      float fadeTime = E3_PlayerDropHelmet_Asset.ReturnFadeInTime();
      float targetVolume = volume * busVolume;
      audioE3_PlayerDropHelmet_Asset.volume = 0;
      audioE3_PlayerDropHelmet_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
      audioE3_PlayerDropHelmet_Asset.Play();
      float startTime = Time.realtimeSinceStartup;
      while(audioE3_PlayerDropHelmet_Asset.volume < targetVolume){
        float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
        audioE3_PlayerDropHelmet_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
        yield return null;
      }
      audioE3_PlayerDropHelmet_Asset.volume = targetVolume;
  
    }else{
      // When the new state has no clip, the main source goes silent, and setting volume to 0 keeps
      // later bus changes silent as well.
      audioE3_PlayerDropHelmet_Asset.volume = 0;
      volume = 0;
    }
  }
}
