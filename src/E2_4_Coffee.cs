/*
 * Plays a single sound effect for E2_4_Coffee on an AudioSource that it adds to its GameObject,
 * with settings read from E2_4_Coffee_Asset. Awake prepares the source, hooks the bus volume and
 * pitch events and, for a non-empty state group, AudioWrapper state changes, then calls PlayEvent.
 * Bus handlers multiply the bus factor by the stored clip value. A matching state change runs two
 * coroutines together: a temporary copy of the playing clip fades out and is destroyed, while the
 * main source fades in the freshly returned clip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class E2_4_Coffee : AudioEvent {

/// <summary>
/// Holds the last component to run Awake.
/// </summary>
public static E2_4_Coffee instance;

public bool init;
private AudioSource audioE2_4_Coffee_Asset;
public string stateGroupName = string.Empty;

public string lastSavedState = string.Empty;

/// <summary>
/// These are the clip values without bus scaling plus the latest bus factors, kept apart so either
/// side can change.
/// </summary>
private float volume = 1.0f;
private float busVolume = 1.0f;
private float pitch = 1.0f;
private float busPitch = 1.0f;

public void Awake() {
instance = this;

audioE2_4_Coffee_Asset = gameObject.AddComponent<AudioSource>();
audioE2_4_Coffee_Asset.maxDistance = E2_4_Coffee_Asset.ReturnAttenuation();
audioE2_4_Coffee_Asset.rolloffMode = AudioRolloffMode.Custom;
audioE2_4_Coffee_Asset.spread = 20f;
audioE2_4_Coffee_Asset.playOnAwake = false;

AudioBus bus = E2_4_Coffee_Asset.ReturnBusInstance();
bus.OnVolumeAdjustment += AdjustVolumeFromBus;
bus.OnPitchAdjustment += AdjustPitchFromBus;
stateGroupName = E2_4_Coffee_Asset.ReturnStateGroupName();
// The asset's group name only decides whether state handling is on; the stored name becomes the
// class name, which is the group StateUpdated matches.
if (stateGroupName != string.Empty) {
stateGroupName = "E2_4_Coffee";
audioE2_4_Coffee_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
}

// PlayEvent returns at once unless init is already true.
init = true;
PlayEvent();
}

public void OnDestroy() {
AudioBus bus = E2_4_Coffee_Asset.ReturnBusInstance();
bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
bus.OnPitchAdjustment -= AdjustPitchFromBus;
// Removing a handler that was never added is harmless, so this runs whether or not a state group
// was set.
AudioWrapper.OnStateChange -= StateUpdated;
}

public override void PlayEvent() {
if (init) {
WwiseClipInfo info = E2_4_Coffee_Asset.ReturnClip();
// The source is left unchanged when the clip name is "NULL".
if (info.clipName != "NULL") {
lastSavedState = info.initialStateName;
// The "as" cast gives null when nothing of type AudioClip is found at that Resources path.
audioE2_4_Coffee_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
audioE2_4_Coffee_Asset.volume = info.volume * busVolume;
volume = info.volume;
audioE2_4_Coffee_Asset.pitch = info.pitch * busPitch;
pitch = info.pitch;
// The loop flag comes from the clip info, so it replaces the one set in Awake.
audioE2_4_Coffee_Asset.loop = info.loop;
audioE2_4_Coffee_Asset.Play();
}

}
}

public void audioE2_4_Coffee_Asset_Stop() {
if (audioE2_4_Coffee_Asset != null) {
audioE2_4_Coffee_Asset.Stop();
}

}

/// <summary>
/// Fade out and stop currently playing clip.
/// </summary>
/// <param name="speed">Fade Time</param>
public IEnumerator _audioE2_4_Coffee_Asset_Stop(float speed) {
float startVol = audioE2_4_Coffee_Asset.volume;

// Each frame lowers the volume by deltaTime/speed; with volume 1 and speed 0.5, it reaches 0 in
// about 0.5 s.
while (audioE2_4_Coffee_Asset.volume != 0) {
startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
audioE2_4_Coffee_Asset.volume = startVol;

yield return null;
}

audioE2_4_Coffee_Asset.Stop();

}
// Intentional empty space for Programmers to add their own methods
// Programmer Methods Begin

public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
yield return new WaitForSeconds(delay);
s.Play();
}

public void AdjustPitchFromBus(float newPitch) {
if (audioE2_4_Coffee_Asset != null) {
// Clip pitch 0.9 with bus pitch 2 plays at 1.8.
audioE2_4_Coffee_Asset.pitch = newPitch * pitch;
}

// PlayEvent reads the stored bus pitch later.
busPitch = newPitch;
}

public void AdjustVolumeFromBus(float newVolume) {
if (audioE2_4_Coffee_Asset != null) {
audioE2_4_Coffee_Asset.volume = newVolume * volume;
}

busVolume = newVolume;
}

public void StateUpdated(string group, string state) {
// The state is remembered only after both coroutines have started, so the same state arriving
// again has no effect.
if (stateGroupName == group && lastSavedState != state) {
// This must start first, because each coroutine runs to its first yield right away and this one
// copies the old clip before the other replaces it.
StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
StartCoroutine(CreateNewStateAtSource1AndFadeIn());
lastSavedState = state;
} 
}

private IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {
float fadeTime = E2_4_Coffee_Asset.ReturnFadeInTime();

AudioSource source2 = gameObject.AddComponent<AudioSource>();
source2.clip = audioE2_4_Coffee_Asset.clip;
source2.Play();
source2.time = audioE2_4_Coffee_Asset.time;
source2.volume = audioE2_4_Coffee_Asset.volume;
source2.pitch = audioE2_4_Coffee_Asset.pitch;

float startTime = Time.realtimeSinceStartup;
float startVolume = source2.volume;

while (source2.volume > 0) {
// Real time is used, so the fade runs even at time scale 0. t passes 1 once fadeTime has elapsed,
// and Lerp clamps it there to give 0.
float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
source2.volume = Mathf.Lerp(startVolume, 0, t);
yield return null;
}

// Only the temporary AudioSource component is removed.
Destroy(source2);

}

private IEnumerator CreateNewStateAtSource1AndFadeIn() {
WwiseClipInfo info = E2_4_Coffee_Asset.ReturnClip();
if (info.clipName != "NULL") {
volume = info.volume;
float fadeTime = E2_4_Coffee_Asset.ReturnFadeInTime();
float targetVolume = volume * busVolume;

audioE2_4_Coffee_Asset.volume = 0;
audioE2_4_Coffee_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
audioE2_4_Coffee_Asset.Play();

float startTime = Time.realtimeSinceStartup;

// For example, stored volume 1 with bus 0.5 targets 0.5, reaching 0.25 midway.
while (audioE2_4_Coffee_Asset.volume < targetVolume) {
float t = (Time.realtimeSinceStartup - startTime)/ fadeTime;
audioE2_4_Coffee_Asset.volume = Mathf.Lerp(0, targetVolume, t);
yield return null;
}

audioE2_4_Coffee_Asset.volume = targetVolume;
} else {
// Muting both the source and the stored volume keeps the source silent through later bus changes.
audioE2_4_Coffee_Asset.volume = 0;
volume = 0;
}
}
// Programmer Methods End
}
