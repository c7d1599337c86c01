/*
 * Drives two AudioSources on the same GameObject, a main source and a loop source, each set up
 * from its own asset class and played from PlayEvent after Awake finishes. Only the main asset
 * supplies the bus and the state group, and one bus event updates both sources. Each source has
 * its own stored volume, but the two share a single pitch field. A state change crossfades the
 * main source only: a temporary copy fades out while the main source fades in the returned clip,
 * and the loop source keeps playing unchanged.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class E2_4_GeneratorsPower : AudioEvent {

/// <summary>
/// Holds the most recently awakened component.
/// </summary>
public static E2_4_GeneratorsPower instance;

public bool init;
private AudioSource audioE2_4_GeneratorsPower_Asset;
/// <summary>
/// This second source has its own attenuation but shares the bus and state handling of the main
/// asset.
/// </summary>
private AudioSource audioE2_4_GeneratorsPower_loop_Asset;
public string stateGroupName = string.Empty;

public string lastSavedState = string.Empty;

private float volume = 1.0f;
/// <summary>
/// loopVolume is the loop source's unscaled volume; volume is the main source's.
/// </summary>
private float loopVolume = 1.0f;
private float busVolume = 1.0f;
/// <summary>
/// This one pitch field is shared by both sources; PlayEvent writes it from each clip that loads,
/// and the loop clip is last.
/// </summary>
private float pitch = 1.0f;
private float busPitch = 1.0f;

public void Awake() {
instance = this;

audioE2_4_GeneratorsPower_Asset = gameObject.AddComponent<AudioSource>();
audioE2_4_GeneratorsPower_Asset.maxDistance = E2_4_GeneratorsPower_Asset.ReturnAttenuation();
audioE2_4_GeneratorsPower_Asset.rolloffMode = AudioRolloffMode.Custom;
audioE2_4_GeneratorsPower_Asset.spread = 20f;
audioE2_4_GeneratorsPower_Asset.playOnAwake = false;
audioE2_4_GeneratorsPower_loop_Asset = gameObject.AddComponent<AudioSource>();
audioE2_4_GeneratorsPower_loop_Asset.maxDistance = E2_4_GeneratorsPower_loop_Asset.ReturnAttenuation();
audioE2_4_GeneratorsPower_loop_Asset.rolloffMode = AudioRolloffMode.Custom;
audioE2_4_GeneratorsPower_loop_Asset.spread = 20f;
audioE2_4_GeneratorsPower_loop_Asset.playOnAwake = false;

AudioBus bus = E2_4_GeneratorsPower_Asset.ReturnBusInstance();
bus.OnVolumeAdjustment += AdjustVolumeFromBus;
bus.OnPitchAdjustment += AdjustPitchFromBus;
stateGroupName = E2_4_GeneratorsPower_Asset.ReturnStateGroupName();
// When the main asset has a state group, the stored name becomes the class name and only the main
// source is forced to loop.
if (stateGroupName != string.Empty) {
stateGroupName = "E2_4_GeneratorsPower";
audioE2_4_GeneratorsPower_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
}

// PlayEvent needs init to be true, so it is set before the call.
init = true;
PlayEvent();
}

public void OnDestroy() {
AudioBus bus = E2_4_GeneratorsPower_Asset.ReturnBusInstance();
bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
bus.OnPitchAdjustment -= AdjustPitchFromBus;
// This runs even when no state handler was added, which C# events tolerate.
AudioWrapper.OnStateChange -= StateUpdated;
}

public override void PlayEvent() {
if (init) {
WwiseClipInfo info = E2_4_GeneratorsPower_Asset.ReturnClip();
if (info.clipName != "NULL") {
lastSavedState = info.initialStateName;
audioE2_4_GeneratorsPower_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
// Example: clip volume 0.5 under bus 0.8 plays at 0.4, while 0.5 is kept for later bus updates.
audioE2_4_GeneratorsPower_Asset.volume = info.volume * busVolume;
volume = info.volume;
audioE2_4_GeneratorsPower_Asset.pitch = info.pitch * busPitch;
pitch = info.pitch;
audioE2_4_GeneratorsPower_Asset.loop = info.loop;
audioE2_4_GeneratorsPower_Asset.Play();
}

// The loop source is handled after the main one. When its clip is not "NULL", its state name
// overwrites what the main clip stored.
WwiseClipInfo info1 = E2_4_GeneratorsPower_loop_Asset.ReturnClip();
// Both sources use the same bus factors, read at the moment PlayEvent runs.
if (info1.clipName != "NULL") {
lastSavedState = info1.initialStateName;
audioE2_4_GeneratorsPower_loop_Asset.clip = Resources.Load("SFX/" + info1.clipName) as AudioClip;
audioE2_4_GeneratorsPower_loop_Asset.volume = info1.volume * busVolume;
loopVolume = info1.volume;
audioE2_4_GeneratorsPower_loop_Asset.pitch = info1.pitch * busPitch;
// If both clips load, the main source keeps its earlier pitch, but later bus pitch updates use
// this value for both sources.
pitch = info1.pitch;
audioE2_4_GeneratorsPower_loop_Asset.loop = info1.loop;
audioE2_4_GeneratorsPower_loop_Asset.Play();
}

}
}

/// <summary>
/// Stops only the main source; the loop source has its own stop methods.
/// </summary>
public void audioE2_4_GeneratorsPower_Asset_Stop() {
if (audioE2_4_GeneratorsPower_Asset != null) {
audioE2_4_GeneratorsPower_Asset.Stop();
}

}

/// <summary>
/// Fade out and stop currently playing clip.
/// </summary>
/// <param name="speed">Fade Time</param>
public IEnumerator _audioE2_4_GeneratorsPower_Asset_Stop(float speed) {
float startVol = audioE2_4_GeneratorsPower_Asset.volume;

// MoveTowards lowers the volume by deltaTime/speed per frame and lands on exactly 0, which ends
// the loop. Volume 0.6 with speed 3 takes about 1.8 s.
while (audioE2_4_GeneratorsPower_Asset.volume != 0) {
startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
audioE2_4_GeneratorsPower_Asset.volume = startVol;

yield return null;
}

audioE2_4_GeneratorsPower_Asset.Stop();

}
/// <summary>
/// Stops only the loop source.
/// </summary>
public void audioE2_4_GeneratorsPower_loop_Asset_Stop() {
if (audioE2_4_GeneratorsPower_loop_Asset != null) {
audioE2_4_GeneratorsPower_loop_Asset.Stop();
}

}

/// <summary>
/// Fade out and stop currently playing clip.
/// </summary>
/// <param name="speed">Fade Time</param>
public IEnumerator _audioE2_4_GeneratorsPower_loop_Asset_Stop(float speed) {
float startVol = audioE2_4_GeneratorsPower_loop_Asset.volume;

// This has the same stepping as the main fade. Since it uses scaled deltaTime, it pauses while
// Time.timeScale is 0.
while (audioE2_4_GeneratorsPower_loop_Asset.volume != 0) {
startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
audioE2_4_GeneratorsPower_loop_Asset.volume = startVol;

yield return null;
}

audioE2_4_GeneratorsPower_loop_Asset.Stop();

}
// Intentional empty space for Programmers to add their own methods
// Programmer Methods Begin

public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
// The wait uses scaled game time before the given source starts.
yield return new WaitForSeconds(delay);
s.Play();
}

public void AdjustPitchFromBus(float newPitch) {
if (audioE2_4_GeneratorsPower_Asset != null) {
// Both sources get the shared pitch times the bus pitch; with pitch 1.1 and bus 0.5, each plays at
// 0.55.
audioE2_4_GeneratorsPower_Asset.pitch = newPitch * pitch;
}
if (audioE2_4_GeneratorsPower_loop_Asset != null) {
audioE2_4_GeneratorsPower_loop_Asset.pitch = newPitch * pitch;
}

// The bus pitch is stored even when no source exists, so the next PlayEvent uses it.
busPitch = newPitch;
}

public void AdjustVolumeFromBus(float newVolume) {
if (audioE2_4_GeneratorsPower_Asset != null) {
// Each source gets its own stored volume times the bus volume.
audioE2_4_GeneratorsPower_Asset.volume = newVolume * volume;
}
if (audioE2_4_GeneratorsPower_loop_Asset != null) {
audioE2_4_GeneratorsPower_loop_Asset.volume = newVolume * loopVolume;
}

// The stored bus volume feeds the fade-in target and the next PlayEvent.
busVolume = newVolume;
}

public void StateUpdated(string group, string state) {
// Only the matching group and a new state pass; the same state twice does nothing.
if (stateGroupName == group && lastSavedState != state) {
// Each coroutine runs to its first yield immediately, so this one copies the old main clip before
// the next one loads the new clip.
StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
StartCoroutine(CreateNewStateAtSource1AndFadeIn());
lastSavedState = state;
} 
}

private IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {
float fadeTime = E2_4_GeneratorsPower_Asset.ReturnFadeInTime();

AudioSource source2 = gameObject.AddComponent<AudioSource>();
source2.clip = audioE2_4_GeneratorsPower_Asset.clip;
source2.Play();
// Time is set after Play so the copy resumes where the main source was.
source2.time = audioE2_4_GeneratorsPower_Asset.time;
source2.volume = audioE2_4_GeneratorsPower_Asset.volume;
source2.pitch = audioE2_4_GeneratorsPower_Asset.pitch;

float startTime = Time.realtimeSinceStartup;
float startVolume = source2.volume;

while (source2.volume > 0) {
// Real time makes the fade independent of Time.timeScale. With fadeTime 4 and start 0.8, the
// volume is 0.4 at 2 s and 0 from 4 s onward, because Lerp clamps t.
float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
source2.volume = Mathf.Lerp(startVolume, 0, t);
yield return null;
}

// Only the temporary source is destroyed; the main and loop sources remain.
Destroy(source2);

}

private IEnumerator CreateNewStateAtSource1AndFadeIn() {
WwiseClipInfo info = E2_4_GeneratorsPower_Asset.ReturnClip();
if (info.clipName != "NULL") {
volume = info.volume;
float fadeTime = E2_4_GeneratorsPower_Asset.ReturnFadeInTime();
// The fade-in target is the new clip volume times the current bus volume.
float targetVolume = volume * busVolume;

audioE2_4_GeneratorsPower_Asset.volume = 0;
audioE2_4_GeneratorsPower_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
audioE2_4_GeneratorsPower_Asset.Play();

float startTime = Time.realtimeSinceStartup;

// The loop stops once Lerp reaches the target; with a target of 0, it never runs.
while (audioE2_4_GeneratorsPower_Asset.volume < targetVolume) {
float t = (Time.realtimeSinceStartup - startTime)/ fadeTime;
audioE2_4_GeneratorsPower_Asset.volume = Mathf.Lerp(0, targetVolume, t);
yield return null;
}

// This sets the exact target at the end. For example, volume 0.6 with bus 0.5 ends at 0.3.
audioE2_4_GeneratorsPower_Asset.volume = targetVolume;
} else {
// A "NULL" clip mutes the main source, and the zeroed volume keeps it muted on the next bus update.
audioE2_4_GeneratorsPower_Asset.volume = 0;
// Only the main source is muted here; the loop source keeps its volume.
volume = 0;
}
}
// Programmer Methods End
}
