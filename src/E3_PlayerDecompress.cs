/*
 * Plays one sound effect through an AudioSource that Awake adds to the GameObject, and starts it
 * at once with the clip, volume, pitch and loop flag from E3_PlayerDecompress_Asset.ReturnClip.
 * Bus events rescale the live source by multiplying the clip's own value by the latest bus value,
 * and both factors are kept in fields so either can be reapplied later. When a state group name is
 * configured, an AudioWrapper state change for this group starts a crossfade: a temporary second
 * source carries on the old clip and fades out while the main source restarts with the newly
 * returned clip and fades in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class E3_PlayerDecompress : AudioEvent {
  public static E3_PlayerDecompress instance; //You need this so the stop function can call a coroutine
	/// <summary>
	/// Set at the end of Awake, just before PlayEvent; PlayEvent does nothing while it is false.
	/// </summary>
	public bool init;
	private AudioSource audioE3_PlayerDecompress_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	private float volume = 1.0f;
	private float busVolume = 1.0f;
  private float pitch = 1.0f;
  private float busPitch = 1.0f;
  private AudioBus bus;

  public void Awake(){
    instance = this;
    
		//audio sources
    audioE3_PlayerDecompress_Asset = gameObject.AddComponent<AudioSource>();
      audioE3_PlayerDecompress_Asset.maxDistance = E3_PlayerDecompress_Asset.ReturnAttenuation();
      audioE3_PlayerDecompress_Asset.rolloffMode = AudioRolloffMode.Custom;
      audioE3_PlayerDecompress_Asset.spread = 20;
      audioE3_PlayerDecompress_Asset.playOnAwake = false;

    //if there is a state change section
    bus = E3_PlayerDecompress_Asset.ReturnBusInstance();
    bus.OnVolumeAdjustment += AdjustVolumeFromBus;
    bus.OnPitchAdjustment += AdjustPitchFromBus;
    //make sure it's not set to "None"
    stateGroupName = E3_PlayerDecompress_Asset.ReturnStateGroupName();
    if(stateGroupName != string.Empty){
      // A non-empty configured name is replaced by this fixed group name, which is the value
      // StateUpdated compares with the incoming group.
      stateGroupName = "E3_PlayerDecompress";
      audioE3_PlayerDecompress_Asset.loop = true;
      AudioWrapper.OnStateChange += StateUpdated;
    }
    init = true;
    PlayEvent();
  }
  private void OnDestroy(){
    bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
    bus.OnPitchAdjustment -= AdjustPitchFromBus;
    AudioWrapper.OnStateChange -= StateUpdated;
  }
	public override void PlayEvent(){
		if(init){
			WwiseClipInfo clipInfo = E3_PlayerDecompress_Asset.ReturnClip();
			if(clipInfo.clipName != "NULL"){
				lastSavedState = clipInfo.initialStateName;
				audioE3_PlayerDecompress_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				// Example: a clip volume of 0.8 with a bus volume of 0.5 plays at 0.4, while the
				// unscaled 0.8 is kept in volume for later bus changes.
				audioE3_PlayerDecompress_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioE3_PlayerDecompress_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioE3_PlayerDecompress_Asset.loop = clipInfo.loop;
				audioE3_PlayerDecompress_Asset.Play();
			}
		}
  }
	public void audioE3_PlayerDecompress_Asset_Stop(){
		if(audioE3_PlayerDecompress_Asset != null){
			audioE3_PlayerDecompress_Asset.Stop();
		}
	}
	/// <summary>
	/// Moves the volume toward 0 by deltaTime / speed each frame and then stops the source, so
	/// speed is the number of seconds a fade from full volume takes. Example: from 0.5 with speed 2
	/// the rate is 0.5 per second, so it is silent after about one second. MoveTowards lands
	/// exactly on 0, which ends the loop.
	/// </summary>
	public IEnumerator _audioE3_PlayerDecompress_Asset_Stop(float speed){
		float startVol = audioE3_PlayerDecompress_Asset.volume;
		while(audioE3_PlayerDecompress_Asset.volume != 0){
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
			audioE3_PlayerDecompress_Asset.volume = startVol;
			yield return null;
		}
		audioE3_PlayerDecompress_Asset.Stop();
	}
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay){
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	public void AdjustPitchFromBus(float newPitch){
		if(audioE3_PlayerDecompress_Asset != null){
			audioE3_PlayerDecompress_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	public void AdjustVolumeFromBus(float newVolume){
		if(audioE3_PlayerDecompress_Asset != null){
			audioE3_PlayerDecompress_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	public void StateUpdated(string group, string state){
    if(stateGroupName == group && lastSavedState != state){
      // Order matters: StartCoroutine runs each coroutine immediately up to its first yield, so
      // the fade-out copies the main source's clip, position and volume before the fade-in swaps
      // the clip and sets the volume to 0.
      StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
      StartCoroutine(CreateNewStateAtSource1AndFadeIn());
      lastSavedState = state;
    }
	}
  IEnumerator ShiftAudioSource1ToSource2AndFadeOut(){
    float fadeTime = E3_PlayerDecompress_Asset.ReturnFadeInTime();
    AudioSource source2 = gameObject.AddComponent<AudioSource>();
    //set values
    source2.clip = audioE3_PlayerDecompress_Asset.clip;
    source2.Play();
    source2.time = audioE3_PlayerDecompress_Asset.time;
    source2.volume = audioE3_PlayerDecompress_Asset.volume;
    source2.pitch = audioE3_PlayerDecompress_Asset.pitch;
    float startTime = Time.realtimeSinceStartup;
    float startVolume = source2.volume;
    // Lerp clamps t at 1, so the volume reaches 0 after fadeTime real seconds and the loop ends.
    // Example: start 0.6 and fadeTime 2 give t = 0.25 and volume 0.45 after 0.5 s.
    while(source2.volume > 0){
      float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
      source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
      yield return null;
    }
    //after the volume is down, destroy the component
    Destroy(source2);
  }
  IEnumerator CreateNewStateAtSource1AndFadeIn(){
    WwiseClipInfo info = E3_PlayerDecompress_Asset.ReturnClip();
    if(info.clipName != "NULL"){
      volume = info.volume;
      float fadeTime = E3_PlayerDecompress_Asset.ReturnFadeInTime();
      float targetVolume = volume * busVolume;
      audioE3_PlayerDecompress_Asset.volume = 0;
      audioE3_PlayerDecompress_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
      audioE3_PlayerDecompress_Asset.Play();
      float startTime = Time.realtimeSinceStartup;
      while(audioE3_PlayerDecompress_Asset.volume < targetVolume){
        float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
        audioE3_PlayerDecompress_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
        yield return null;
      }
      audioE3_PlayerDecompress_Asset.volume = targetVolume;
  
    }else{
      audioE3_PlayerDecompress_Asset.volume = 0;
      volume = 0;
    }
  }
}
