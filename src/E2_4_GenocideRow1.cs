/*
 * Plays two AudioSources from one component: a main row source and a second source, each
 * configured from its own asset class when Awake runs. The main asset provides the bus and state
 * group, and both sources follow the bus, each with its own stored volume but sharing one pitch
 * value. When AudioWrapper reports a new state for this component's group, a temporary source
 * carries the old main clip as it fades out while the main source fades in the new clip. The
 * second source is not touched by state changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class E2_4_GenocideRow1 : AudioEvent {

/// <summary>
/// Holds whichever component ran Awake last.
/// </summary>
public static E2_4_GenocideRow1 instance;

public bool init;
private AudioSource audioE2_4_GenocideRow1_Asset;
/// <summary>
/// This second source has its own attenuation but no separate bus or state group.
/// </summary>
private AudioSource audioE2_4_Genocide_Str_Asset;
public string stateGroupName = string.Empty;

public string lastSavedState = string.Empty;

private float volume = 1.0f;
/// <summary>
/// strVolume is the second source's unscaled volume, and volume is the main one's; bus updates
/// multiply each by the bus volume.
/// </summary>
private float strVolume = 1.0f;
private float busVolume = 1.0f;
/// <summary>
/// Both sources share this pitch, which holds the pitch of the last clip PlayEvent loaded.
/// </summary>
private float pitch = 1.0f;
private float busPitch = 1.0f;

public void Awake() {
instance = this;

audioE2_4_GenocideRow1_Asset = gameObject.AddComponent<AudioSource>();
audioE2_4_GenocideRow1_Asset.maxDistance = E2_4_GenocideRow1_Asset.ReturnAttenuation();
audioE2_4_GenocideRow1_Asset.rolloffMode = AudioRolloffMode.Custom;
audioE2_4_GenocideRow1_Asset.spread = 20f;
audioE2_4_GenocideRow1_Asset.playOnAwake = false;
audioE2_4_Genocide_Str_Asset = gameObject.AddComponent<AudioSource>();
audioE2_4_Genocide_Str_Asset.maxDistance = E2_4_Genocide_Str_Asset.ReturnAttenuation();
audioE2_4_Genocide_Str_Asset.rolloffMode = AudioRolloffMode.Custom;
audioE2_4_Genocide_Str_Asset.spread = 20f;
audioE2_4_Genocide_Str_Asset.playOnAwake = false;

AudioBus bus = E2_4_GenocideRow1_Asset.ReturnBusInstance();
bus.OnVolumeAdjustment += AdjustVolumeFromBus;
bus.OnPitchAdjustment += AdjustPitchFromBus;
stateGroupName = E2_4_GenocideRow1_Asset.ReturnStateGroupName();
// A non-empty group name from the main asset turns on state handling under the class name and
// makes the main source loop.
if (stateGroupName != string.Empty) {
stateGroupName = "E2_4_GenocideRow1";
audioE2_4_GenocideRow1_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
}

// init must be set first, or PlayEvent skips everything.
init = true;
PlayEvent();
}

public void OnDestroy() {
AudioBus bus = E2_4_GenocideRow1_Asset.ReturnBusInstance();
bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
bus.OnPitchAdjustment -= AdjustPitchFromBus;
// Unsubscribing is harmless even when Awake never subscribed.
AudioWrapper.OnStateChange -= StateUpdated;
}

public override void PlayEvent() {
if (init) {
WwiseClipInfo info = E2_4_GenocideRow1_Asset.ReturnClip();
// A "NULL" name skips the main source, but the second source is still checked below.
if (info.clipName != "NULL") {
lastSavedState = info.initialStateName;
audioE2_4_GenocideRow1_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
// For example, clip volume 0.7 with bus 0.5 plays at 0.35, while 0.7 is stored for later.
audioE2_4_GenocideRow1_Asset.volume = info.volume * busVolume;
volume = info.volume;
audioE2_4_GenocideRow1_Asset.pitch = info.pitch * busPitch;
pitch = info.pitch;
audioE2_4_GenocideRow1_Asset.loop = info.loop;
audioE2_4_GenocideRow1_Asset.Play();
}

// When the second clip is not "NULL", its state name overwrites the main clip's.
WwiseClipInfo info1 = E2_4_Genocide_Str_Asset.ReturnClip();
if (info1.clipName != "NULL") {
lastSavedState = info1.initialStateName;
audioE2_4_Genocide_Str_Asset.clip = Resources.Load("SFX/" + info1.clipName) as AudioClip;
audioE2_4_Genocide_Str_Asset.volume = info1.volume * busVolume;
strVolume = info1.volume;
audioE2_4_Genocide_Str_Asset.pitch = info1.pitch * busPitch;
// When both clips load, this pitch replaces the main clip's pitch in the shared field, so the next
// bus pitch update sets both sources from it.
pitch = info1.pitch;
audioE2_4_Genocide_Str_Asset.loop = info1.loop;
audioE2_4_Genocide_Str_Asset.Play();
}

}
}

/// <summary>
/// Stops only the main source.
/// </summary>
public void audioE2_4_GenocideRow1_Asset_Stop() {
if (audioE2_4_GenocideRow1_Asset != null) {
audioE2_4_GenocideRow1_Asset.Stop();
}

}

/// <summary>
/// Fade out and stop currently playing clip.
/// </summary>
/// <param name="speed">Fade Time</param>
public IEnumerator _audioE2_4_GenocideRow1_Asset_Stop(float speed) {
float startVol = audioE2_4_GenocideRow1_Asset.volume;

while (audioE2_4_GenocideRow1_Asset.volume != 0) {
startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
audioE2_4_GenocideRow1_Asset.volume = startVol;

yield return null;
}

audioE2_4_GenocideRow1_Asset.Stop();

}
/// <summary>
/// Stops only the second source.
/// </summary>
public void audioE2_4_Genocide_Str_Asset_Stop() {
if (audioE2_4_Genocide_Str_Asset != null) {
audioE2_4_Genocide_Str_Asset.Stop();
}

}

/// <summary>
/// Fade out and stop currently playing clip.
/// </summary>
/// <param name="speed">Fade Time</param>
public IEnumerator _audioE2_4_Genocide_Str_Asset_Stop(float speed) {
float startVol = audioE2_4_Genocide_Str_Asset.volume;

// This is the same stepping as the main fade, applied to the second source.
while (audioE2_4_Genocide_Str_Asset.volume != 0) {
startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
audioE2_4_Genocide_Str_Asset.volume = startVol;

yield return null;
}

audioE2_4_Genocide_Str_Asset.Stop();

}
// Intentional empty space for Programmers to add their own methods
// Programmer Methods Begin

public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
// The delay counts scaled game time, so it pauses while time is stopped.
yield return new WaitForSeconds(delay);
s.Play();
}

public void AdjustPitchFromBus(float newPitch) {
if (audioE2_4_GenocideRow1_Asset != null) {
// Pitch 0.8 with bus pitch 1.5 gives 1.2 on each source.
audioE2_4_GenocideRow1_Asset.pitch = newPitch * pitch;
}
if (audioE2_4_Genocide_Str_Asset != null) {
audioE2_4_Genocide_Str_Asset.pitch = newPitch * pitch;
}

// The bus pitch is kept for the next PlayEvent.
busPitch = newPitch;
}

public void AdjustVolumeFromBus(float newVolume) {
if (audioE2_4_GenocideRow1_Asset != null) {
// Each source is set to its own stored volume times bus volume.
audioE2_4_GenocideRow1_Asset.volume = newVolume * volume;
}
if (audioE2_4_Genocide_Str_Asset != null) {
audioE2_4_Genocide_Str_Asset.volume = newVolume * strVolume;
}

// The next fade-in target and PlayEvent use this stored bus volume.
busVolume = newVolume;
}

public void StateUpdated(string group, string state) {
// This passes only when the group matches and the state differs from the last one saved.
if (stateGroupName == group && lastSavedState != state) {
// This must start before the fade-in, since each coroutine runs to its first yield at once and
// this one copies the old clip before it is replaced.
StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
StartCoroutine(CreateNewStateAtSource1AndFadeIn());
lastSavedState = state;
} 
}

private IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {
float fadeTime = E2_4_GenocideRow1_Asset.ReturnFadeInTime();

AudioSource source2 = gameObject.AddComponent<AudioSource>();
source2.clip = audioE2_4_GenocideRow1_Asset.clip;
source2.Play();
// Time is set after Play so the copy continues from the main source's position.
source2.time = audioE2_4_GenocideRow1_Asset.time;
source2.volume = audioE2_4_GenocideRow1_Asset.volume;
source2.pitch = audioE2_4_GenocideRow1_Asset.pitch;

float startTime = Time.realtimeSinceStartup;
float startVolume = source2.volume;

while (source2.volume > 0) {
// Real time keeps the fade going while Time.timeScale is 0. With fadeTime 1 and start 0.4, the
// volume is 0.2 at 0.5 s, and Lerp clamps to 0 after 1 s.
float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
source2.volume = Mathf.Lerp(startVolume, 0, t);
yield return null;
}

// Destroys only the temporary component.
Destroy(source2);

}

private IEnumerator CreateNewStateAtSource1AndFadeIn() {
WwiseClipInfo info = E2_4_GenocideRow1_Asset.ReturnClip();
if (info.clipName != "NULL") {
volume = info.volume;
float fadeTime = E2_4_GenocideRow1_Asset.ReturnFadeInTime();
// For example, clip volume 0.9 with bus 0.5 targets 0.45.
float targetVolume = volume * busVolume;

audioE2_4_GenocideRow1_Asset.volume = 0;
audioE2_4_GenocideRow1_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
audioE2_4_GenocideRow1_Asset.Play();

float startTime = Time.realtimeSinceStartup;

// When the target is 0, the loop is skipped.
while (audioE2_4_GenocideRow1_Asset.volume < targetVolume) {
float t = (Time.realtimeSinceStartup - startTime)/ fadeTime;
audioE2_4_GenocideRow1_Asset.volume = Mathf.Lerp(0, targetVolume, t);
yield return null;
}

// This sets the exact target after the loop ends.
audioE2_4_GenocideRow1_Asset.volume = targetVolume;
} else {
// A "NULL" clip mutes the main source, and the zeroed volume keeps it muted on the next bus update.
audioE2_4_GenocideRow1_Asset.volume = 0;
volume = 0;
}
}
// Programmer Methods End
}
