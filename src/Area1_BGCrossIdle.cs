/*
 * Loads a clip from Resources/SFX as directed by Area1_CloakedARIDloop_Asset and plays it on an
 * AudioSource created in Awake. Bus events from that asset rescale the source's volume and pitch
 * by multiplying the stored clip values. A state event from AudioWrapper, accepted only for this
 * component's group and a new state, runs two coroutines together. One plays a temporary copy of
 * the old sound from the same position and fades it out. The other restarts the main source with
 * the clip now returned and fades it in over the same time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Area1_BGCrossIdle : AudioEvent
{
  public static Area1_BGCrossIdle instance;

  public bool init;

  /// <summary>
  /// The main source added in Awake; during a state change the fade-out coroutine adds a second,
  /// temporary source beside it.
  /// </summary>
  private AudioSource audioArea1_CloakedARIDloop_Asset;

  public string stateGroupName;

  public string lastSavedState;

  private float volume;

  private float busVolume;

  private float pitch;

  /// <summary>
  /// Last pitch received from the bus; PlayEvent multiplies the clip pitch by it.
  /// </summary>
  private float busPitch;

  public Area1_BGCrossIdle()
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
    Area1_BGCrossIdle.instance = this;
    this.audioArea1_CloakedARIDloop_Asset = (AudioSource) base.gameObject.AddComponent<AudioSource>();
    // With custom rolloff, this value sets how far the source's rolloff curve reaches.
    this.audioArea1_CloakedARIDloop_Asset.maxDistance = Area1_CloakedARIDloop_Asset.ReturnAttenuation();
    this.audioArea1_CloakedARIDloop_Asset.rolloffMode = AudioRolloffMode.Custom;
    this.audioArea1_CloakedARIDloop_Asset.spread = 20f;
    this.audioArea1_CloakedARIDloop_Asset.playOnAwake = false;
    AudioBus audioBus = Area1_CloakedARIDloop_Asset.ReturnBusInstance();
    audioBus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(this.AdjustVolumeFromBus);
    audioBus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(this.AdjustPitchFromBus);
    this.stateGroupName = Area1_CloakedARIDloop_Asset.ReturnStateGroupName();
    // Any non-empty name switches on looping and state handling, but the group later matched is
    // the literal assigned below.
    if (this.stateGroupName != string.Empty)
    {
      this.stateGroupName = "Area1_BGCrossIdle";
      this.audioArea1_CloakedARIDloop_Asset.loop = true;
      AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(this.StateUpdated);
    }
    // Set before PlayEvent, which returns at once while init is false.
    this.init = true;
    this.PlayEvent();
  }

  public void OnDestroy()
  {
    // Subscriptions from Awake are removed here; delegates wrapping the same method on the same
    // object compare equal, so the new instances remove the originals.
    AudioBus audioBus = Area1_CloakedARIDloop_Asset.ReturnBusInstance();
    audioBus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(this.AdjustVolumeFromBus);
    audioBus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(this.AdjustPitchFromBus);
    AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(this.StateUpdated);
  }

  public override void PlayEvent()
  {
    if (!this.init)
      return;
    WwiseClipInfo info = Area1_CloakedARIDloop_Asset.ReturnClip();
    if (!(info.clipName != "NULL"))
      return;
    // StateUpdated ignores any later notice naming this same initial state.
    this.lastSavedState = info.initialStateName;
    this.audioArea1_CloakedARIDloop_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
    this.audioArea1_CloakedARIDloop_Asset.volume = info.volume * this.busVolume;
    this.volume = info.volume;
    this.audioArea1_CloakedARIDloop_Asset.pitch = info.pitch * this.busPitch;
    this.pitch = info.pitch;
    // Replaces the loop = true from Awake with the clip's own setting whenever a clip is found.
    this.audioArea1_CloakedARIDloop_Asset.loop = info.loop;
    this.audioArea1_CloakedARIDloop_Asset.Play();
  }

  public void audioArea1_CloakedARIDloop_Asset_Stop()
  {
    if (!((UnityEngine.Object) this.audioArea1_CloakedARIDloop_Asset != (UnityEngine.Object) null))
      return;
    this.audioArea1_CloakedARIDloop_Asset.Stop();
  }

  public IEnumerator _audioArea1_CloakedARIDloop_Asset_Stop(float speed)
  {
    float vol = this.audioArea1_CloakedARIDloop_Asset.volume;
    // The loop tests the source but steps a local copy, which is written back each frame;
    // MoveTowards stops exactly at 0, so the loop ends and Stop runs.
    while ((double) this.audioArea1_CloakedARIDloop_Asset.volume != 0.0)
    {
      vol = Mathf.MoveTowards(vol, 0.0f, Time.deltaTime * (1f / speed));
      this.audioArea1_CloakedARIDloop_Asset.volume = vol;
      yield return (object) null;
    }
    this.audioArea1_CloakedARIDloop_Asset.Stop();
  }

  public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
  {
    // The delay runs in scaled time and the given source plays once it elapses.
    yield return (object) new WaitForSeconds(delay);
    s.Play();
  }

  public void AdjustPitchFromBus(float newPitch)
  {
    // Effective pitch is bus pitch times clip pitch, e.g. 1.2 × 0.9 = 1.08; busPitch is stored
    // below even without a source.
    if ((UnityEngine.Object) this.audioArea1_CloakedARIDloop_Asset != (UnityEngine.Object) null)
      this.audioArea1_CloakedARIDloop_Asset.pitch = newPitch * this.pitch;
    this.busPitch = newPitch;
  }

  public void AdjustVolumeFromBus(float newVolume)
  {
    if ((UnityEngine.Object) this.audioArea1_CloakedARIDloop_Asset != (UnityEngine.Object) null)
      this.audioArea1_CloakedARIDloop_Asset.volume = newVolume * this.volume;
    this.busVolume = newVolume;
  }

  public void StateUpdated(string group, string state)
  {
    // Returns unless the group matches and the state is new, so one state can trigger at most one
    // crossfade until another state arrives.
    if (!(this.stateGroupName == group) || !(this.lastSavedState != state))
      return;
    // Must start before the fade-in: its code up to the first yield runs now, copying the old
    // clip, time and volume before they are replaced.
    this.StartCoroutine(this.ShiftAudioSource1ToSource2AndFadeOut());
    this.StartCoroutine(this.CreateNewStateAtSource1AndFadeIn());
    this.lastSavedState = state;
  }

  private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
  {
    float fadeTime = Area1_CloakedARIDloop_Asset.ReturnFadeInTime();
    AudioSource source2 = (AudioSource) this.gameObject.AddComponent<AudioSource>();
    source2.clip = this.audioArea1_CloakedARIDloop_Asset.clip;
    source2.Play();
    // Seeking after Play lets the copy continue from where the main source was. Only clip, time,
    // volume and pitch are copied, so other settings keep AudioSource defaults.
    source2.time = this.audioArea1_CloakedARIDloop_Asset.time;
    source2.volume = this.audioArea1_CloakedARIDloop_Asset.volume;
    source2.pitch = this.audioArea1_CloakedARIDloop_Asset.pitch;
    float startTime = Time.realtimeSinceStartup;
    float startVolume = source2.volume;
    while ((double) source2.volume > 0.0)
    {
      // Real time keeps the fade length unchanged by Time.timeScale, even when the game is paused
      // at scale 0.
      float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
      source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
      yield return (object) null;
    }
    // The copy is removed once Lerp has brought it to silence.
    UnityEngine.Object.Destroy((UnityEngine.Object) source2);
  }

  private IEnumerator CreateNewStateAtSource1AndFadeIn()
  {
    WwiseClipInfo info = Area1_CloakedARIDloop_Asset.ReturnClip();
    if (info.clipName != "NULL")
    {
      this.volume = info.volume;
      float fadeTime = Area1_CloakedARIDloop_Asset.ReturnFadeInTime();
      float targetVolume = this.volume * this.busVolume;
      // The main source restarts from silence while the copy fades out, so the two overlap for the
      // whole fade.
      this.audioArea1_CloakedARIDloop_Asset.volume = 0.0f;
      this.audioArea1_CloakedARIDloop_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
      this.audioArea1_CloakedARIDloop_Asset.Play();
      float startTime = Time.realtimeSinceStartup;
      // A zero target skips the loop; otherwise the volume rises linearly from 0 until t reaches
      // 1.
      while ((double) this.audioArea1_CloakedARIDloop_Asset.volume < (double) targetVolume)
      {
        float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
        this.audioArea1_CloakedARIDloop_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
        yield return (object) null;
      }
      this.audioArea1_CloakedARIDloop_Asset.volume = targetVolume;
    }
    else
    {
      // No clip leaves the main source at volume 0, and the zeroed stored volume keeps later bus
      // changes from raising it.
      this.audioArea1_CloakedARIDloop_Asset.volume = 0.0f;
      this.volume = 0.0f;
    }
  }
}
