/*
 * Drives a single sound effect on an AudioSource that it creates and starts in Awake, with all
 * settings taken from E3_PlayerHelmetHitGround_Asset. Bus volume and pitch events are multiplied
 * into the live source. Each new clip resets the clip-side factor, and the latest bus factor is
 * applied again. With a configured state group, a matching AudioWrapper state change runs two
 * coroutines side by side: one fades a copy of the old sound out on a temporary AudioSource, and
 * the other restarts the main source with the current clip and fades it in over the same time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class E3_PlayerHelmetHitGround : AudioEvent {
  public static E3_PlayerHelmetHitGround instance; //You need this so the stop function can call a coroutine
	public bool init;
	private AudioSource audioE3_PlayerHelmetHitGround_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	/// <summary>
	/// Clip-side and bus-side factors are stored separately so that whichever changes can be
	/// multiplied by the other to get the source value.
	/// </summary>
	private float volume = 1.0f;
	private float busVolume = 1.0f;
  private float pitch = 1.0f;
  private float busPitch = 1.0f;

  public void Awake(){
    instance = this;
    
		//audio sources
    audioE3_PlayerHelmetHitGround_Asset = gameObject.AddComponent<AudioSource>();
      audioE3_PlayerHelmetHitGround_Asset.maxDistance = E3_PlayerHelmetHitGround_Asset.ReturnAttenuation();
      audioE3_PlayerHelmetHitGround_Asset.rolloffMode = AudioRolloffMode.Custom;
      audioE3_PlayerHelmetHitGround_Asset.spread = 20;
      audioE3_PlayerHelmetHitGround_Asset.playOnAwake = false;

    //if there is a state change section
    AudioBus bus = E3_PlayerHelmetHitGround_Asset.ReturnBusInstance();
    // Bus handlers are removed in OnDestroy. The source volume is always derived as clip volume
    // times bus volume.
    bus.OnVolumeAdjustment += AdjustVolumeFromBus;
    bus.OnPitchAdjustment += AdjustPitchFromBus;
    //make sure it's not set to "None"
    stateGroupName = E3_PlayerHelmetHitGround_Asset.ReturnStateGroupName();
    if(stateGroupName != string.Empty){
      // The fixed group name replaces any non-empty configured value and is the only group
      // StateUpdated reacts to.
      stateGroupName = "E3_PlayerHelmetHitGround";
      audioE3_PlayerHelmetHitGround_Asset.loop = true;
      AudioWrapper.OnStateChange += StateUpdated;
    }
    init = true;
    PlayEvent();
  }
  /// <summary>
  /// Undoes the subscriptions made in Awake; the bus is fetched again, so removal only takes effect
  /// if ReturnBusInstance returns the same instance Awake subscribed to.
  /// </summary>
  public void OnDestroy(){
    AudioBus bus = E3_PlayerHelmetHitGround_Asset.ReturnBusInstance();
    bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
    bus.OnPitchAdjustment -= AdjustPitchFromBus;
    AudioWrapper.OnStateChange -= StateUpdated;
  }
	public override void PlayEvent(){
		if(init){
			WwiseClipInfo clipInfo = E3_PlayerHelmetHitGround_Asset.ReturnClip();
			if(clipInfo.clipName != "NULL"){
				lastSavedState = clipInfo.initialStateName;
				audioE3_PlayerHelmetHitGround_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				// Example: a clip volume of 0.8 with a stored bus volume of 0.5 gives 0.4.
				audioE3_PlayerHelmetHitGround_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioE3_PlayerHelmetHitGround_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioE3_PlayerHelmetHitGround_Asset.loop = clipInfo.loop;
				audioE3_PlayerHelmetHitGround_Asset.Play();
			}
		}
  }
	public void audioE3_PlayerHelmetHitGround_Asset_Stop(){
		if(audioE3_PlayerHelmetHitGround_Asset != null){
			audioE3_PlayerHelmetHitGround_Asset.Stop();
		}
	}
	/// <summary>
	/// Fades at 1/speed volume units per second of scaled time, then stops. Example: from 0.5 with
	/// speed 2 the fade takes about one second, and MoveTowards reaches exactly 0, which ends the
	/// loop.
	/// </summary>
	public IEnumerator _audioE3_PlayerHelmetHitGround_Asset_Stop(float speed){
		float startVol = audioE3_PlayerHelmetHitGround_Asset.volume;
		while(audioE3_PlayerHelmetHitGround_Asset.volume != 0){
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
			audioE3_PlayerHelmetHitGround_Asset.volume = startVol;
			yield return null;
		}
		audioE3_PlayerHelmetHitGround_Asset.Stop();
	}
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay){
		yield return new WaitForSeconds(delay);
		// WaitForSeconds counts scaled time, so the delay stretches or pauses with Time.timeScale
		// before the given source plays.
		s.Play();
	}
	public void AdjustPitchFromBus(float newPitch){
		if(audioE3_PlayerHelmetHitGround_Asset != null){
			audioE3_PlayerHelmetHitGround_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	public void AdjustVolumeFromBus(float newVolume){
		if(audioE3_PlayerHelmetHitGround_Asset != null){
			audioE3_PlayerHelmetHitGround_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	public void StateUpdated(string group, string state){
    if(stateGroupName == group && lastSavedState != state){
      StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
      // Both coroutines run to their first yield at once, in this order, so the copy is taken
      // before the main source's clip is replaced.
      StartCoroutine(CreateNewStateAtSource1AndFadeIn());
      lastSavedState = state;
    }
	}
  IEnumerator ShiftAudioSource1ToSource2AndFadeOut(){
    float fadeTime = E3_PlayerHelmetHitGround_Asset.ReturnFadeInTime();
    AudioSource source2 = gameObject.AddComponent<AudioSource>();
    //set values
    source2.clip = audioE3_PlayerHelmetHitGround_Asset.clip;
    source2.Play();
    source2.time = audioE3_PlayerHelmetHitGround_Asset.time;
    source2.volume = audioE3_PlayerHelmetHitGround_Asset.volume;
    source2.pitch = audioE3_PlayerHelmetHitGround_Asset.pitch;
    float startTime = Time.realtimeSinceStartup;
    float startVolume = source2.volume;
    while(source2.volume > 0){
      float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
      source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
      yield return null;
    }
    //after the volume is down, destroy the component
    Destroy(source2);
  }
  IEnumerator CreateNewStateAtSource1AndFadeIn(){
    WwiseClipInfo info = E3_PlayerHelmetHitGround_Asset.ReturnClip();
    if(info.clipName != "NULL"){
      volume = info.volume;
      float fadeTime = E3_PlayerHelmetHitGround_Asset.ReturnFadeInTime();
      float targetVolume = volume * busVolume;
      audioE3_PlayerHelmetHitGround_Asset.volume = 0;
      audioE3_PlayerHelmetHitGround_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
      audioE3_PlayerHelmetHitGround_Asset.Play();
      float startTime = Time.realtimeSinceStartup;
      // Lerp clamps t at 1, so the volume reaches the target after fadeTime real seconds. Example:
      // a target of 0.8 and fadeTime 2 give 0.4 after 1 s. A target of 0 skips the loop.
      while(audioE3_PlayerHelmetHitGround_Asset.volume < targetVolume){
        float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
        audioE3_PlayerHelmetHitGround_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
        yield return null;
      }
      // Sets the exact target once the loop has ended.
      audioE3_PlayerHelmetHitGround_Asset.volume = targetVolume;
  
    }else{
      audioE3_PlayerHelmetHitGround_Asset.volume = 0;
      volume = 0;
    }
  }
}
