/*
 * Plays a clip supplied by Area1_Ambience_Layer_Asset through an AudioSource that Awake adds to
 * this GameObject. Awake sets the source up and hooks the asset's bus volume and pitch events.
 * When the asset returns a state group name, it also hooks the static AudioWrapper state event,
 * then starts playback through PlayEvent. The clip's own volume and pitch are stored and
 * multiplied by the latest bus values whenever either side changes. On a state change two
 * coroutines crossfade: a temporary copy of the source fades out while the main source restarts
 * with a freshly returned clip and fades in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Area1_Ambience_Layer : AudioEvent
{
  /// <summary>
  /// Assigned in Awake, so with several instances it holds whichever one woke last.
  /// </summary>
  public static Area1_Ambience_Layer instance;

  public bool init;

  private AudioSource audioArea1_Ambience_Layer_Asset;

  public string stateGroupName;

  public string lastSavedState;

  /// <summary>
  /// The clip's own volume without the bus factor; the source plays at this times busVolume, e.g.
  /// 0.5 × 0.8 = 0.4.
  /// </summary>
  private float volume;

  private float busVolume;

  private float pitch;

  private float busPitch;

  public Area1_Ambience_Layer()
  {
    this.stateGroupName = string.Empty;
    this.lastSavedState = string.Empty;
    this.volume = 1f;
    this.busVolume = 1f;
    this.pitch = 1f;
    this.busPitch = 1f;
  }

  public void Awake()
  {
    Area1_Ambience_Layer.instance = this;
    this.audioArea1_Ambience_Layer_Asset = (AudioSource) base.gameObject.AddComponent<AudioSource>();
    this.audioArea1_Ambience_Layer_Asset.maxDistance = Area1_Ambience_Layer_Asset.ReturnAttenuation();
    this.audioArea1_Ambience_Layer_Asset.rolloffMode = AudioRolloffMode.Custom;
    this.audioArea1_Ambience_Layer_Asset.spread = 20f;
    this.audioArea1_Ambience_Layer_Asset.playOnAwake = false;
    AudioBus audioBus = Area1_Ambience_Layer_Asset.ReturnBusInstance();
    audioBus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(this.AdjustVolumeFromBus);
    audioBus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(this.AdjustPitchFromBus);
    this.stateGroupName = Area1_Ambience_Layer_Asset.ReturnStateGroupName();
    // The returned name only decides whether to listen for state changes; StateUpdated matches
    // incoming groups against the fixed literal set below, not this value.
    if (this.stateGroupName != string.Empty)
    {
      this.stateGroupName = "Area1_Ambience";
      this.audioArea1_Ambience_Layer_Asset.loop = true;
      AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(this.StateUpdated);
    }
    // init has to be true before the call below, because PlayEvent does nothing while it is false.
    this.init = true;
    this.PlayEvent();
  }

  private void OnDestroy()
  {
    // Removing a newly built delegate works because delegates compare equal when target and method
    // match; this stops the static event and the bus from calling into a destroyed component.
    AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(this.StateUpdated);
    AudioBus audioBus = Area1_Ambience_Layer_Asset.ReturnBusInstance();
    audioBus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(this.AdjustVolumeFromBus);
    audioBus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(this.AdjustPitchFromBus);
  }

  public override void PlayEvent()
  {
    if (!this.init)
      return;
    WwiseClipInfo info = Area1_Ambience_Layer_Asset.ReturnClip();
    if (!(info.clipName != "NULL"))
      return;
    // Recording the initial state makes StateUpdated ignore a later change to that same state.
    this.lastSavedState = info.initialStateName;
    this.audioArea1_Ambience_Layer_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
    this.audioArea1_Ambience_Layer_Asset.volume = info.volume * this.busVolume;
    this.volume = info.volume;
    this.audioArea1_Ambience_Layer_Asset.pitch = info.pitch * this.busPitch;
    this.pitch = info.pitch;
    // This overrides the loop = true that Awake set when state handling is on.
    this.audioArea1_Ambience_Layer_Asset.loop = info.loop;
    this.audioArea1_Ambience_Layer_Asset.Play();
  }

  public void audioArea1_Ambience_Layer_Asset_Stop()
  {
    if (!((UnityEngine.Object) this.audioArea1_Ambience_Layer_Asset != (UnityEngine.Object) null))
      return;
    this.audioArea1_Ambience_Layer_Asset.Stop();
  }

  public IEnumerator _audioArea1_Ambience_Layer_Asset_Stop(float speed)
  {
    float vol = this.audioArea1_Ambience_Layer_Asset.volume;
    // Each frame moves the volume by deltaTime / speed, so speed is seconds per unit of volume:
    // from 1 with speed 2 the fade takes about 2 seconds of scaled time. MoveTowards lands exactly
    // on 0, which ends the loop before Stop.
    while ((double) this.audioArea1_Ambience_Layer_Asset.volume != 0.0)
    {
      vol = Mathf.MoveTowards(vol, 0.0f, Time.deltaTime * (1f / speed));
      this.audioArea1_Ambience_Layer_Asset.volume = vol;
      yield return (object) null;
    }
    this.audioArea1_Ambience_Layer_Asset.Stop();
  }

  public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
  {
    yield return (object) new WaitForSeconds(delay);
    s.Play();
  }

  public void AdjustPitchFromBus(float newPitch)
  {
    if ((UnityEngine.Object) this.audioArea1_Ambience_Layer_Asset != (UnityEngine.Object) null)
      this.audioArea1_Ambience_Layer_Asset.pitch = newPitch * this.pitch;
    this.busPitch = newPitch;
  }

  public void AdjustVolumeFromBus(float newVolume)
  {
    if ((UnityEngine.Object) this.audioArea1_Ambience_Layer_Asset != (UnityEngine.Object) null)
      this.audioArea1_Ambience_Layer_Asset.volume = newVolume * this.volume;
    this.busVolume = newVolume;
  }

  public void StateUpdated(string group, string state)
  {
    if (!(this.stateGroupName == group) || !(this.lastSavedState != state))
      return;
    // Order matters: a coroutine runs up to its first yield at once, so the copy captures the old
    // clip, time, volume and pitch before the fade-in replaces the clip and zeroes the volume.
    this.StartCoroutine(this.ShiftAudioSource1ToSource2AndFadeOut());
    this.StartCoroutine(this.CreateNewStateAtSource1AndFadeIn());
    this.lastSavedState = state;
  }

  private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
  {
    float fadeTime = Area1_Ambience_Layer_Asset.ReturnFadeInTime();
    AudioSource source2 = (AudioSource) this.gameObject.AddComponent<AudioSource>();
    source2.clip = this.audioArea1_Ambience_Layer_Asset.clip;
    source2.Play();
    source2.time = this.audioArea1_Ambience_Layer_Asset.time;
    source2.volume = this.audioArea1_Ambience_Layer_Asset.volume;
    source2.pitch = this.audioArea1_Ambience_Layer_Asset.pitch;
    float startTime = Time.realtimeSinceStartup;
    float startVolume = source2.volume;
    while ((double) source2.volume > 0.0)
    {
      // Lerp clamps t to 0..1: with fadeTime 2 and startVolume 0.8, the volume is 0.4 after 1
      // second of real time and 0 at 2 seconds, which ends the loop.
      float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
      source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
      yield return (object) null;
    }
    UnityEngine.Object.Destroy((UnityEngine.Object) source2);
  }

  private IEnumerator CreateNewStateAtSource1AndFadeIn()
  {
    WwiseClipInfo info = Area1_Ambience_Layer_Asset.ReturnClip();
    if (info.clipName != "NULL")
    {
      this.volume = info.volume;
      float fadeTime = Area1_Ambience_Layer_Asset.ReturnFadeInTime();
      float targetVolume = this.volume * this.busVolume;
      this.audioArea1_Ambience_Layer_Asset.volume = 0.0f;
      this.audioArea1_Ambience_Layer_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
      this.audioArea1_Ambience_Layer_Asset.Play();
      float startTime = Time.realtimeSinceStartup;
      // With a target of 0 the loop is skipped; otherwise the volume climbs linearly until Lerp
      // returns the target once t reaches 1.
      while ((double) this.audioArea1_Ambience_Layer_Asset.volume < (double) targetVolume)
      {
        float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
        this.audioArea1_Ambience_Layer_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
        yield return (object) null;
      }
      this.audioArea1_Ambience_Layer_Asset.volume = targetVolume;
    }
    else
    {
      // Zeroing the stored volume keeps the source silent under later bus volume changes, since
      // each one multiplies by it.
      this.audioArea1_Ambience_Layer_Asset.volume = 0.0f;
      this.volume = 0.0f;
    }
  }
}
