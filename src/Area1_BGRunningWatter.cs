/*
 * Sets up an AudioSource on this GameObject for a clip described by Area1_BGRunningWater_Asset and
 * keeps its volume and pitch tied to that asset's bus. Awake must run before PlayEvent does
 * anything, since it creates the source and then sets init. Clip values and bus values are stored
 * separately and multiplied, so either can change without losing the other. State changes from
 * AudioWrapper swap the sound with a crossfade: a copy fades out in real time while the main
 * source fades in the newly returned clip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Area1_BGRunningWatter : AudioEvent
{
  public static Area1_BGRunningWatter instance;

  public bool init;

  /// <summary>
  /// The main source; during a state crossfade its clip and volume are replaced in place.
  /// </summary>
  private AudioSource audioArea1_BGRunningWater_Asset;

  public string stateGroupName;

  public string lastSavedState;

  /// <summary>
  /// Clip volume from the last PlayEvent or fade-in, kept without the bus factor.
  /// </summary>
  private float volume;

  private float busVolume;

  private float pitch;

  private float busPitch;

  public Area1_BGRunningWatter()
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
    Area1_BGRunningWatter.instance = this;
    this.audioArea1_BGRunningWater_Asset = (AudioSource) base.gameObject.AddComponent<AudioSource>();
    this.audioArea1_BGRunningWater_Asset.maxDistance = Area1_BGRunningWater_Asset.ReturnAttenuation();
    this.audioArea1_BGRunningWater_Asset.rolloffMode = AudioRolloffMode.Custom;
    this.audioArea1_BGRunningWater_Asset.spread = 20f;
    this.audioArea1_BGRunningWater_Asset.playOnAwake = false;
    AudioBus audioBus = Area1_BGRunningWater_Asset.ReturnBusInstance();
    audioBus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(this.AdjustVolumeFromBus);
    audioBus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(this.AdjustPitchFromBus);
    this.stateGroupName = Area1_BGRunningWater_Asset.ReturnStateGroupName();
    // Any non-empty returned name enables state handling, but the group matched later is the
    // literal below.
    if (this.stateGroupName != string.Empty)
    {
      this.stateGroupName = "Area1_BGRunningWatter";
      this.audioArea1_BGRunningWater_Asset.loop = true;
      AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(this.StateUpdated);
    }
    this.init = true;
    // Runs last, after init is set, so the first clip starts as soon as the component wakes.
    this.PlayEvent();
  }

  public void OnDestroy()
  {
    AudioBus audioBus = Area1_BGRunningWater_Asset.ReturnBusInstance();
    audioBus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(this.AdjustVolumeFromBus);
    audioBus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(this.AdjustPitchFromBus);
    // Unsubscribing from the static event matters most, since it would otherwise keep calling
    // StateUpdated on this destroyed component.
    AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(this.StateUpdated);
  }

  public override void PlayEvent()
  {
    if (!this.init)
      return;
    WwiseClipInfo info = Area1_BGRunningWater_Asset.ReturnClip();
    // "NULL" stands for no clip; PlayEvent then leaves the source and stored values unchanged.
    if (!(info.clipName != "NULL"))
      return;
    // Matching this initial state, a later state notice causes no crossfade.
    this.lastSavedState = info.initialStateName;
    this.audioArea1_BGRunningWater_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
    this.audioArea1_BGRunningWater_Asset.volume = info.volume * this.busVolume;
    this.volume = info.volume;
    // Pitch follows the same rule as volume, e.g. clip pitch 0.9 on a bus at 1.1 plays at 0.99.
    this.audioArea1_BGRunningWater_Asset.pitch = info.pitch * this.busPitch;
    this.pitch = info.pitch;
    this.audioArea1_BGRunningWater_Asset.loop = info.loop;
    this.audioArea1_BGRunningWater_Asset.Play();
  }

  public void audioArea1_BGRunningWater_Asset_Stop()
  {
    if (!((UnityEngine.Object) this.audioArea1_BGRunningWater_Asset != (UnityEngine.Object) null))
      return;
    this.audioArea1_BGRunningWater_Asset.Stop();
  }

  public IEnumerator _audioArea1_BGRunningWater_Asset_Stop(float speed)
  {
    float vol = this.audioArea1_BGRunningWater_Asset.volume;
    // MoveTowards steps a local copy by deltaTime / speed and stops exactly at 0; that value is
    // written back, so the test here turns false and Stop runs.
    while ((double) this.audioArea1_BGRunningWater_Asset.volume != 0.0)
    {
      vol = Mathf.MoveTowards(vol, 0.0f, Time.deltaTime * (1f / speed));
      this.audioArea1_BGRunningWater_Asset.volume = vol;
      yield return (object) null;
    }
    this.audioArea1_BGRunningWater_Asset.Stop();
  }

  public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
  {
    yield return (object) new WaitForSeconds(delay);
    // Plays the given source once the scaled-time delay has passed.
    s.Play();
  }

  public void AdjustPitchFromBus(float newPitch)
  {
    if ((UnityEngine.Object) this.audioArea1_BGRunningWater_Asset != (UnityEngine.Object) null)
      this.audioArea1_BGRunningWater_Asset.pitch = newPitch * this.pitch;
    this.busPitch = newPitch;
  }

  public void AdjustVolumeFromBus(float newVolume)
  {
    if ((UnityEngine.Object) this.audioArea1_BGRunningWater_Asset != (UnityEngine.Object) null)
      this.audioArea1_BGRunningWater_Asset.volume = newVolume * this.volume;
    // Kept even without a source, so the next PlayEvent or fade-in uses it.
    this.busVolume = newVolume;
  }

  public void StateUpdated(string group, string state)
  {
    // Only this component's group with a state different from the last one goes on to the
    // crossfade.
    if (!(this.stateGroupName == group) || !(this.lastSavedState != state))
      return;
    this.StartCoroutine(this.ShiftAudioSource1ToSource2AndFadeOut());
    this.StartCoroutine(this.CreateNewStateAtSource1AndFadeIn());
    // No coroutine reads lastSavedState, so updating it after starting both is safe for this
    // ordering.
    this.lastSavedState = state;
  }

  private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
  {
    float fadeTime = Area1_BGRunningWater_Asset.ReturnFadeInTime();
    AudioSource source2 = (AudioSource) this.gameObject.AddComponent<AudioSource>();
    source2.clip = this.audioArea1_BGRunningWater_Asset.clip;
    source2.Play();
    // The copy is started, then seeked to the main source's position so the old sound continues
    // seamlessly.
    source2.time = this.audioArea1_BGRunningWater_Asset.time;
    source2.volume = this.audioArea1_BGRunningWater_Asset.volume;
    source2.pitch = this.audioArea1_BGRunningWater_Asset.pitch;
    float startTime = Time.realtimeSinceStartup;
    float startVolume = source2.volume;
    while ((double) source2.volume > 0.0)
    {
      float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
      // With fadeTime 4 and startVolume 1, t is 0.25 after 1 second and the volume 0.75; at 4
      // seconds it is 0 and the loop ends.
      source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
      yield return (object) null;
    }
    // Destroying only the temporary component leaves the main source in place.
    UnityEngine.Object.Destroy((UnityEngine.Object) source2);
  }

  private IEnumerator CreateNewStateAtSource1AndFadeIn()
  {
    WwiseClipInfo info = Area1_BGRunningWater_Asset.ReturnClip();
    if (info.clipName != "NULL")
    {
      this.volume = info.volume;
      float fadeTime = Area1_BGRunningWater_Asset.ReturnFadeInTime();
      // The target combines the new clip volume with the current bus volume; the loop below
      // approaches it from 0.
      float targetVolume = this.volume * this.busVolume;
      this.audioArea1_BGRunningWater_Asset.volume = 0.0f;
      this.audioArea1_BGRunningWater_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
      this.audioArea1_BGRunningWater_Asset.Play();
      float startTime = Time.realtimeSinceStartup;
      while ((double) this.audioArea1_BGRunningWater_Asset.volume < (double) targetVolume)
      {
        float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
        this.audioArea1_BGRunningWater_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
        yield return (object) null;
      }
      // The target is written once more after the loop so the final volume is exact.
      this.audioArea1_BGRunningWater_Asset.volume = targetVolume;
    }
    else
    {
      // Without a clip the main source keeps playing silently, and the zeroed stored volume holds
      // it at 0 through later bus changes.
      this.audioArea1_BGRunningWater_Asset.volume = 0.0f;
      this.volume = 0.0f;
    }
  }
}
