/*
 * Plays one sound on an AudioSource that this component adds to its own GameObject, using settings
 * from the E2_4_CircutboardPlugin_Asset class. Awake builds and configures the source, subscribes
 * to the bus volume and pitch events, and subscribes to AudioWrapper state changes only when a
 * state group is set; it then starts playback through PlayEvent. The clip's own volume and pitch
 * are stored apart from the bus factors, so a change on either side can recompute the product. On
 * a state change the current clip is copied to a temporary source that fades out while the main
 * source fades in the clip now returned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class E2_4_CircutboardPlugin : AudioEvent {

/// <summary>
/// Holds the most recently awakened component; a later one replaces an earlier one.
/// </summary>
public static E2_4_CircutboardPlugin instance;

public bool init;
private AudioSource audioE2_4_CircutboardPlugin_Asset;
public string stateGroupName = string.Empty;

public string lastSavedState = string.Empty;

/// <summary>
/// These are the unscaled clip volume and pitch plus the latest bus factors; the source's resting
/// level is each clip value times its bus factor.
/// </summary>
private float volume = 1.0f;
private float busVolume = 1.0f;
private float pitch = 1.0f;
private float busPitch = 1.0f;

public void Awake() {
instance = this;

audioE2_4_CircutboardPlugin_Asset = gameObject.AddComponent<AudioSource>();
audioE2_4_CircutboardPlugin_Asset.maxDistance = E2_4_CircutboardPlugin_Asset.ReturnAttenuation();
audioE2_4_CircutboardPlugin_Asset.rolloffMode = AudioRolloffMode.Custom;
audioE2_4_CircutboardPlugin_Asset.spread = 20f;
audioE2_4_CircutboardPlugin_Asset.playOnAwake = false;

AudioBus bus = E2_4_CircutboardPlugin_Asset.ReturnBusInstance();
bus.OnVolumeAdjustment += AdjustVolumeFromBus;
bus.OnPitchAdjustment += AdjustPitchFromBus;
stateGroupName = E2_4_CircutboardPlugin_Asset.ReturnStateGroupName();
// A non-empty group name from the asset is replaced by the class name, and only then is the source
// made to loop and listen for state changes.
if (stateGroupName != string.Empty) {
stateGroupName = "E2_4_CircutboardPlugin";
audioE2_4_CircutboardPlugin_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
}

// init must be true before PlayEvent runs, because PlayEvent does nothing while it is false.
init = true;
PlayEvent();
}

public void OnDestroy() {
AudioBus bus = E2_4_CircutboardPlugin_Asset.ReturnBusInstance();
bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
bus.OnPitchAdjustment -= AdjustPitchFromBus;
// This runs even if Awake never subscribed; removing a handler that was never added to a C# event
// does nothing.
AudioWrapper.OnStateChange -= StateUpdated;
}

public override void PlayEvent() {
if (init) {
WwiseClipInfo info = E2_4_CircutboardPlugin_Asset.ReturnClip();
// A clip name of "NULL" leaves the source as it was and starts nothing.
if (info.clipName != "NULL") {
lastSavedState = info.initialStateName;
audioE2_4_CircutboardPlugin_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
audioE2_4_CircutboardPlugin_Asset.volume = info.volume * busVolume;
volume = info.volume;
audioE2_4_CircutboardPlugin_Asset.pitch = info.pitch * busPitch;
pitch = info.pitch;
// This replaces the loop = true set in Awake.
audioE2_4_CircutboardPlugin_Asset.loop = info.loop;
audioE2_4_CircutboardPlugin_Asset.Play();
}

}
}

public void audioE2_4_CircutboardPlugin_Asset_Stop() {
if (audioE2_4_CircutboardPlugin_Asset != null) {
audioE2_4_CircutboardPlugin_Asset.Stop();
}

}

/// <summary>
/// Fade out and stop currently playing clip.
/// </summary>
/// <param name="speed">Fade Time</param>
public IEnumerator _audioE2_4_CircutboardPlugin_Asset_Stop(float speed) {
float startVol = audioE2_4_CircutboardPlugin_Asset.volume;

// MoveTowards steps by deltaTime/speed each frame, so speed is the seconds needed to fall from 1
// to 0. For example, volume 0.8 with speed 2 reaches 0 in about 1.6 s. Because deltaTime is
// scaled, a zero time scale stalls the fade.
while (audioE2_4_CircutboardPlugin_Asset.volume != 0) {
startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
audioE2_4_CircutboardPlugin_Asset.volume = startVol;

yield return null;
}

audioE2_4_CircutboardPlugin_Asset.Stop();

}
// Intentional empty space for Programmers to add their own methods
// Programmer Methods Begin

public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
// WaitForSeconds counts scaled game time.
yield return new WaitForSeconds(delay);
s.Play();
}

public void AdjustPitchFromBus(float newPitch) {
if (audioE2_4_CircutboardPlugin_Asset != null) {
// Clip pitch 1.2 under bus pitch 0.5 plays at 0.6.
audioE2_4_CircutboardPlugin_Asset.pitch = newPitch * pitch;
}

busPitch = newPitch;
}

public void AdjustVolumeFromBus(float newVolume) {
if (audioE2_4_CircutboardPlugin_Asset != null) {
audioE2_4_CircutboardPlugin_Asset.volume = newVolume * volume;
}

busVolume = newVolume;
}

public void StateUpdated(string group, string state) {
// Only this component's group counts, and a repeat of the current state is ignored.
if (stateGroupName == group && lastSavedState != state) {
// StartCoroutine runs each coroutine up to its first yield at once, so the copy of the old clip,
// time and volume is made before the second coroutine swaps the main clip.
StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
StartCoroutine(CreateNewStateAtSource1AndFadeIn());
lastSavedState = state;
} 
}

private IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {
float fadeTime = E2_4_CircutboardPlugin_Asset.ReturnFadeInTime();

AudioSource source2 = gameObject.AddComponent<AudioSource>();
source2.clip = audioE2_4_CircutboardPlugin_Asset.clip;
source2.Play();
// Time is set after Play so the copy continues from the old source's position.
source2.time = audioE2_4_CircutboardPlugin_Asset.time;
source2.volume = audioE2_4_CircutboardPlugin_Asset.volume;
source2.pitch = audioE2_4_CircutboardPlugin_Asset.pitch;

float startTime = Time.realtimeSinceStartup;
float startVolume = source2.volume;

while (source2.volume > 0) {
// Real time is used, so the fade ignores Time.timeScale. With fadeTime 2 and start volume 0.6, the
// volume is 0.3 after 1 s and 0 at 2 s, because Lerp clamps t to 1.
float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
source2.volume = Mathf.Lerp(startVolume, 0, t);
yield return null;
}

Destroy(source2);

}

private IEnumerator CreateNewStateAtSource1AndFadeIn() {
WwiseClipInfo info = E2_4_CircutboardPlugin_Asset.ReturnClip();
if (info.clipName != "NULL") {
volume = info.volume;
float fadeTime = E2_4_CircutboardPlugin_Asset.ReturnFadeInTime();
// For example, clip volume 0.5 with bus 0.8 gives a target of 0.4, which is 0.2 halfway through
// the fade.
float targetVolume = volume * busVolume;

audioE2_4_CircutboardPlugin_Asset.volume = 0;
audioE2_4_CircutboardPlugin_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
audioE2_4_CircutboardPlugin_Asset.Play();

float startTime = Time.realtimeSinceStartup;

// When the target is 0, the loop body never runs.
while (audioE2_4_CircutboardPlugin_Asset.volume < targetVolume) {
float t = (Time.realtimeSinceStartup - startTime)/ fadeTime;
audioE2_4_CircutboardPlugin_Asset.volume = Mathf.Lerp(0, targetVolume, t);
yield return null;
}

// This sets the exact target after the loop exits.
audioE2_4_CircutboardPlugin_Asset.volume = targetVolume;
} else {
audioE2_4_CircutboardPlugin_Asset.volume = 0;
// Zeroing the stored volume keeps later bus updates at 0 too.
volume = 0;
}
}
// Programmer Methods End
}
