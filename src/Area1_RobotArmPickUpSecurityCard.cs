/*
 * Drives a single sound effect for Area1_RobotArmPickUpSecurityCard_Asset: Awake adds and
 * configures an AudioSource, subscribes to the asset's bus for volume and pitch changes, and plays
 * the clip at once. If the asset has a state group, AudioWrapper state changes for that group
 * crossfade from the current clip to the one the asset returns next, using a second temporary
 * AudioSource that is destroyed once silent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Area1_RobotArmPickUpSecurityCard : AudioEvent {

public static Area1_RobotArmPickUpSecurityCard instance;
public bool init;
/// <summary>
/// The main source; every method here works on it, and the crossfade copies it into a short-lived
/// second source.
/// </summary>
private AudioSource audioArea1_RobotArmPickUpSecurityCard_Asset;
public string stateGroupName = string.Empty;
public string lastSavedState = string.Empty;
/// <summary>
/// volume and pitch are the clip's values; busVolume and busPitch are the last values sent by the
/// bus, starting at 1 so an unadjusted bus leaves the clip level as is.
/// </summary>
float volume = 1f;
float busVolume = 1f;
float pitch = 1f;
float busPitch = 1f;

public void Awake()
{
instance = this;
audioArea1_RobotArmPickUpSecurityCard_Asset = gameObject.AddComponent<AudioSource>();
audioArea1_RobotArmPickUpSecurityCard_Asset.maxDistance = Area1_RobotArmPickUpSecurityCard_Asset.ReturnAttenuation();
audioArea1_RobotArmPickUpSecurityCard_Asset.rolloffMode = AudioRolloffMode.Custom;
audioArea1_RobotArmPickUpSecurityCard_Asset.spread = 20f;
audioArea1_RobotArmPickUpSecurityCard_Asset.playOnAwake = false;

	AudioBus bus = Area1_RobotArmPickUpSecurityCard_Asset.ReturnBusInstance();

	bus.OnVolumeAdjustment += AdjustVolumeFromBus;
	bus.OnPitchAdjustment += AdjustPitchFromBus;
		
stateGroupName = Area1_RobotArmPickUpSecurityCard_Asset.ReturnStateGroupName();

	// Only with a state group is the source looped and the state handler subscribed; PlayEvent
	// then sets loop again from the clip info.
	if(stateGroupName != string.Empty)
	{
		stateGroupName = "Area1_RobotArmPickUpSecurityCard";
		audioArea1_RobotArmPickUpSecurityCard_Asset.loop = true;
		AudioWrapper.OnStateChange += StateUpdated;
	}
init = true;
PlayEvent();
}

public void OnDestroy()
{
	// Unsubscribes in the same order as Awake; removing the state handler when it was never added
	// has no effect.
	AudioBus bus = Area1_RobotArmPickUpSecurityCard_Asset.ReturnBusInstance();
	bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
	bus.OnPitchAdjustment -= AdjustPitchFromBus;
	AudioWrapper.OnStateChange -= StateUpdated;
}

public override void PlayEvent()
{
	if(init)
	{
		WwiseClipInfo info = Area1_RobotArmPickUpSecurityCard_Asset.ReturnClip();
		if(info.clipName != "NULL")
		{
			lastSavedState = info.initialStateName;
			audioArea1_RobotArmPickUpSecurityCard_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			// Bus volume is applied here because a bus adjustment may have arrived before
			// playback, e.g. busVolume 0.5 with clip volume 1 plays at 0.5.
			audioArea1_RobotArmPickUpSecurityCard_Asset.volume = info.volume * busVolume;
			volume = info.volume;
			audioArea1_RobotArmPickUpSecurityCard_Asset.pitch = info.pitch * busPitch;
			pitch = info.pitch;
			audioArea1_RobotArmPickUpSecurityCard_Asset.loop = info.loop;
			audioArea1_RobotArmPickUpSecurityCard_Asset.Play();
		}
	}
	
}
public void audioArea1_RobotArmPickUpSecurityCard_Asset_Stop()
{
	if(audioArea1_RobotArmPickUpSecurityCard_Asset != null)
	{
		audioArea1_RobotArmPickUpSecurityCard_Asset.Stop();
	}
}

/// <summary>
/// Fades from the current volume toward 0 in scaled time; larger speed means a slower fade, then
/// the source is stopped.
/// </summary>
public IEnumerator _audioArea1_RobotArmPickUpSecurityCard_Asset_Stop(float speed)
{
	float startVol = audioArea1_RobotArmPickUpSecurityCard_Asset.volume;
	while (audioArea1_RobotArmPickUpSecurityCard_Asset.volume != 0)
	{
		startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1f / speed));
		audioArea1_RobotArmPickUpSecurityCard_Asset.volume = startVol;
	yield return null;
	}
	audioArea1_RobotArmPickUpSecurityCard_Asset.Stop();
}

public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
{
	// WaitForSeconds counts scaled game time before the given source plays.
	yield return new WaitForSeconds(delay);
	s.Play();
}

public void AdjustPitchFromBus(float newPitch)
{
	if(audioArea1_RobotArmPickUpSecurityCard_Asset != null)
	{
		// Multiplies by the clip's pitch, not the current source pitch, so repeated bus changes do
		// not compound.
		audioArea1_RobotArmPickUpSecurityCard_Asset.pitch = newPitch * pitch;
	}
	busPitch = newPitch;
}

public void AdjustVolumeFromBus(float newVolume)
{
	if(audioArea1_RobotArmPickUpSecurityCard_Asset != null)
	{
		audioArea1_RobotArmPickUpSecurityCard_Asset.volume = newVolume * volume;
	}
	
	busVolume = newVolume;
	
}

public void StateUpdated(string group, string state)
{
	if(stateGroupName == group)
	{
		if(lastSavedState != state)
		{
			// The fade-out coroutine snapshots the main source before the fade-in swaps its clip,
			// both starting in this frame.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			// Recorded at once, so a second event with the same state during the crossfade is
			// ignored.
			lastSavedState = state;
		}
	}
}

IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
{
	float fadeTime = Area1_RobotArmPickUpSecurityCard_Asset.ReturnFadeInTime();
	
	AudioSource source2 = gameObject.AddComponent<AudioSource>();
	source2.clip = audioArea1_RobotArmPickUpSecurityCard_Asset.clip;
	source2.Play();
	// Setting time after Play makes the copy resume where the main source is.
	source2.time = audioArea1_RobotArmPickUpSecurityCard_Asset.time;
	source2.volume = audioArea1_RobotArmPickUpSecurityCard_Asset.volume;
	source2.pitch = audioArea1_RobotArmPickUpSecurityCard_Asset.pitch;
	
	float startTime = Time.realtimeSinceStartup;
	float startVolume = source2.volume;
	
	while(source2.volume > 0)
	{
		// Lerp clamps t to 0..1, so the copy reaches exactly 0 once fadeTime real seconds have
		// passed.
		float t = ((Time.realtimeSinceStartup - startTime) / fadeTime);
		
		source2.volume = Mathf.Lerp(startVolume, 0f, t);
	yield return null;
	}
	Destroy (source2);
}

IEnumerator CreateNewStateAtSource1AndFadeIn()
{	
	WwiseClipInfo info = Area1_RobotArmPickUpSecurityCard_Asset.ReturnClip();
	if(info.clipName != "NULL")
	{
		volume = info.volume;
		float fadeTime = Area1_RobotArmPickUpSecurityCard_Asset.ReturnFadeInTime();
		// Target uses the current bus volume, e.g. clip 0.8 and bus 0.5 fades in to 0.4.
		float targetVolume = volume * busVolume;
		audioArea1_RobotArmPickUpSecurityCard_Asset.volume = 0f;
		audioArea1_RobotArmPickUpSecurityCard_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
		audioArea1_RobotArmPickUpSecurityCard_Asset.Play();
		float startTime = Time.realtimeSinceStartup;

		while(audioArea1_RobotArmPickUpSecurityCard_Asset.volume < targetVolume)
		{
			float t = ((Time.realtimeSinceStartup - startTime) / fadeTime);
			audioArea1_RobotArmPickUpSecurityCard_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
		yield return null;
		}
		// Snaps to the exact target after the ramp; a target of 0 skips the loop.
		audioArea1_RobotArmPickUpSecurityCard_Asset.volume = targetVolume;
	}
	else
	{
		audioArea1_RobotArmPickUpSecurityCard_Asset.volume = 0f;
		volume = 0;
	}
}

}
