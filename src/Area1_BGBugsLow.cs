/*
 * Drives one AudioSource, added to this GameObject in Awake, with clip data from
 * Area1_BGBugsLow_Asset. After setup, Awake subscribes to the asset's bus for volume and pitch
 * and, if a state group name is returned, to AudioWrapper state changes. Only then does it set
 * init and call PlayEvent. Bus callbacks and PlayEvent share the stored clip and bus values, so
 * outside of fades the source plays at clip value times bus value. A matching state change
 * crossfades from a fading copy of the old sound to a restarted source that fades in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Area1_BGBugsLow : AudioEvent
{
  /// <summary>
  /// Overwritten by each Awake, so it refers to the most recently woken instance.
  /// </summary>
  public static Area1_BGBugsLow instance;

  public bool init;

  private AudioSource audioArea1_BGBugsLow_Asset;

  public string stateGroupName;

  public string lastSavedState;

  private float volume;

  /// <summary>
  /// Starts at 1, so a clip played before any bus event uses its own volume unchanged.
  /// </summary>
  private float busVolume;

  private float pitch;

  private float busPitch;

  public Area1_BGBugsLow()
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
    Area1_BGBugsLow.instance = this;
    this.audioArea1_BGBugsLow_Asset = (AudioSource) base.gameObject.AddComponent<AudioSource>();
    this.audioArea1_BGBugsLow_Asset.maxDistance = Area1_BGBugsLow_Asset.ReturnAttenuation();
    this.audioArea1_BGBugsLow_Asset.rolloffMode = AudioRolloffMode.Custom;
    this.audioArea1_BGBugsLow_Asset.spread = 20f;
    // Playback is started explicitly by PlayEvent at the end of Awake instead.
    this.audioArea1_BGBugsLow_Asset.playOnAwake = false;
    AudioBus audioBus = Area1_BGBugsLow_Asset.ReturnBusInstance();
    audioBus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(this.AdjustVolumeFromBus);
    audioBus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(this.AdjustPitchFromBus);
    this.stateGroupName = Area1_BGBugsLow_Asset.ReturnStateGroupName();
    if (this.stateGroupName != string.Empty)
    {
      // StateUpdated compares incoming group names with this literal, not with the name the asset
      // returned.
      this.stateGroupName = "Area1_BGBugsLow";
      this.audioArea1_BGBugsLow_Asset.loop = true;
      AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(this.StateUpdated);
    }
    this.init = true;
    this.PlayEvent();
  }

  /// <summary>
  /// Unsubscribes from the bus and the static state event so neither calls into this component
  /// after it is destroyed.
  /// </summary>
  public void OnDestroy()
  {
    AudioBus audioBus = Area1_BGBugsLow_Asset.ReturnBusInstance();
    audioBus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(this.AdjustVolumeFromBus);
    audioBus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(this.AdjustPitchFromBus);
    AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(this.StateUpdated);
  }

  public override void PlayEvent()
  {
    if (!this.init)
      return;
    WwiseClipInfo info = Area1_BGBugsLow_Asset.ReturnClip();
    // A clip name of "NULL" means there is nothing to play; the source is left as it was.
    if (!(info.clipName != "NULL"))
      return;
    this.lastSavedState = info.initialStateName;
    this.audioArea1_BGBugsLow_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
    // The stored clip values stay separate from the bus values so later bus events can rescale
    // them.
    this.audioArea1_BGBugsLow_Asset.volume = info.volume * this.busVolume;
    this.volume = info.volume;
    this.audioArea1_BGBugsLow_Asset.pitch = info.pitch * this.busPitch;
    this.pitch = info.pitch;
    this.audioArea1_BGBugsLow_Asset.loop = info.loop;
    this.audioArea1_BGBugsLow_Asset.Play();
  }

  public void audioArea1_BGBugsLow_Asset_Stop()
  {
    if (!((UnityEngine.Object) this.audioArea1_BGBugsLow_Asset != (UnityEngine.Object) null))
      return;
    this.audioArea1_BGBugsLow_Asset.Stop();
  }

  public IEnumerator _audioArea1_BGBugsLow_Asset_Stop(float speed)
  {
    float vol = this.audioArea1_BGBugsLow_Asset.volume;
    while ((double) this.audioArea1_BGBugsLow_Asset.volume != 0.0)
    {
      // Each frame removes deltaTime / speed of volume, so with speed 0.5 a source at 1 goes
      // silent in about half a second of scaled time.
      vol = Mathf.MoveTowards(vol, 0.0f, Time.deltaTime * (1f / speed));
      this.audioArea1_BGBugsLow_Asset.volume = vol;
      yield return (object) null;
    }
    this.audioArea1_BGBugsLow_Asset.Stop();
  }

  public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
  {
    // WaitForSeconds follows Time.timeScale, so the delay stretches when game time slows.
    yield return (object) new WaitForSeconds(delay);
    s.Play();
  }

  public void AdjustPitchFromBus(float newPitch)
  {
    if ((UnityEngine.Object) this.audioArea1_BGBugsLow_Asset != (UnityEngine.Object) null)
      this.audioArea1_BGBugsLow_Asset.pitch = newPitch * this.pitch;
    this.busPitch = newPitch;
  }

  public void AdjustVolumeFromBus(float newVolume)
  {
    if ((UnityEngine.Object) this.audioArea1_BGBugsLow_Asset != (UnityEngine.Object) null)
      this.audioArea1_BGBugsLow_Asset.volume = newVolume * this.volume;
    // Stored even when the source is missing, so the next PlayEvent or fade-in multiplies by the
    // new bus volume.
    this.busVolume = newVolume;
  }

  public void StateUpdated(string group, string state)
  {
    // Only its own group, and only a state different from the last one, starts a crossfade;
    // repeated notices of the current state do nothing.
    if (!(this.stateGroupName == group) || !(this.lastSavedState != state))
      return;
    this.StartCoroutine(this.ShiftAudioSource1ToSource2AndFadeOut());
    // This starts in the same frame as the fade-out, whose first coroutine has already copied the
    // old clip and volume before this one changes them.
    this.StartCoroutine(this.CreateNewStateAtSource1AndFadeIn());
    this.lastSavedState = state;
  }

  private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
  {
    // The asset's fade-in time also sets how long the old sound takes to fade out.
    float fadeTime = Area1_BGBugsLow_Asset.ReturnFadeInTime();
    AudioSource source2 = (AudioSource) this.gameObject.AddComponent<AudioSource>();
    source2.clip = this.audioArea1_BGBugsLow_Asset.clip;
    // The copy plays first and then seeks to the main source's time, so the old sound carries on
    // from the same point.
    source2.Play();
    source2.time = this.audioArea1_BGBugsLow_Asset.time;
    source2.volume = this.audioArea1_BGBugsLow_Asset.volume;
    source2.pitch = this.audioArea1_BGBugsLow_Asset.pitch;
    float startTime = Time.realtimeSinceStartup;
    float startVolume = source2.volume;
    while ((double) source2.volume > 0.0)
    {
      float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
      source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
      yield return (object) null;
    }
    UnityEngine.Object.Destroy((UnityEngine.Object) source2);
  }

  private IEnumerator CreateNewStateAtSource1AndFadeIn()
  {
    WwiseClipInfo info = Area1_BGBugsLow_Asset.ReturnClip();
    if (info.clipName != "NULL")
    {
      this.volume = info.volume;
      float fadeTime = Area1_BGBugsLow_Asset.ReturnFadeInTime();
      // The target uses the new clip volume and the current bus volume, e.g. 0.6 × 0.5 = 0.3,
      // reached after fadeTime seconds of real time.
      float targetVolume = this.volume * this.busVolume;
      this.audioArea1_BGBugsLow_Asset.volume = 0.0f;
      this.audioArea1_BGBugsLow_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
      this.audioArea1_BGBugsLow_Asset.Play();
      float startTime = Time.realtimeSinceStartup;
      while ((double) this.audioArea1_BGBugsLow_Asset.volume < (double) targetVolume)
      {
        float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
        this.audioArea1_BGBugsLow_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
        yield return (object) null;
      }
      this.audioArea1_BGBugsLow_Asset.volume = targetVolume;
    }
    else
    {
      // With no clip, the main source keeps playing its old clip at volume 0, and the zeroed
      // stored volume holds it there under bus changes.
      this.audioArea1_BGBugsLow_Asset.volume = 0.0f;
      this.volume = 0.0f;
    }
  }
}
