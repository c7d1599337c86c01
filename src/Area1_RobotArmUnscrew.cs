/*
 * Plays the clip reported by sfx_area1_unscrew_arm_Asset on an AudioSource it adds to its own
 * GameObject, starting it from Awake. Volume and pitch on the source are products of per-clip
 * values and bus values, kept in fields so bus events can recompute them. For a state group, each
 * new state from AudioWrapper crossfades to the asset's current clip over its fade time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Area1_RobotArmUnscrew : AudioEvent {

public static Area1_RobotArmUnscrew instance;
/// <summary>
/// Gate for PlayEvent; false until Awake has built the source.
/// </summary>
public bool init;
private AudioSource audiosfx_area1_unscrew_arm_Asset;
public string stateGroupName = string.Empty;
/// <summary>
/// The state last applied, seeded from the clip info in PlayEvent and compared in StateUpdated.
/// </summary>
public string lastSavedState = string.Empty;
float volume = 1f;
float busVolume = 1f;
float pitch = 1f;
float busPitch = 1f;

public void Awake()
{
instance = this;
audiosfx_area1_unscrew_arm_Asset = gameObject.AddComponent<AudioSource>();
audiosfx_area1_unscrew_arm_Asset.maxDistance = sfx_area1_unscrew_arm_Asset.ReturnAttenuation();
audiosfx_area1_unscrew_arm_Asset.rolloffMode = AudioRolloffMode.Custom;
audiosfx_area1_unscrew_arm_Asset.spread = 20f;
audiosfx_area1_unscrew_arm_Asset.playOnAwake = false;

	AudioBus bus = sfx_area1_unscrew_arm_Asset.ReturnBusInstance();

	bus.OnVolumeAdjustment += AdjustVolumeFromBus;
	bus.OnPitchAdjustment += AdjustPitchFromBus;
		
stateGroupName = sfx_area1_unscrew_arm_Asset.ReturnStateGroupName();

	// A reported group is swapped for the class name before subscribing, so only that group name
	// triggers a crossfade.
	if(stateGroupName != string.Empty)
	{
		stateGroupName = "Area1_RobotArmUnscrew";
		audiosfx_area1_unscrew_arm_Asset.loop = true;
		AudioWrapper.OnStateChange += StateUpdated;
	}
init = true;
PlayEvent();
}

public void OnDestroy()
{
	AudioBus bus = sfx_area1_unscrew_arm_Asset.ReturnBusInstance();
	bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
	bus.OnPitchAdjustment -= AdjustPitchFromBus;
	AudioWrapper.OnStateChange -= StateUpdated;
}

public override void PlayEvent()
{
	if(init)
	{
		WwiseClipInfo info = sfx_area1_unscrew_arm_Asset.ReturnClip();
		// The string "NULL" marks no clip; playback is skipped.
		if(info.clipName != "NULL")
		{
			lastSavedState = info.initialStateName;
			audiosfx_area1_unscrew_arm_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audiosfx_area1_unscrew_arm_Asset.volume = info.volume * busVolume;
			volume = info.volume;
			audiosfx_area1_unscrew_arm_Asset.pitch = info.pitch * busPitch;
			pitch = info.pitch;
			// Overrides the loop flag set in Awake with the clip info's value.
			audiosfx_area1_unscrew_arm_Asset.loop = info.loop;
			audiosfx_area1_unscrew_arm_Asset.Play();
		}
	}
	
}
public void audiosfx_area1_unscrew_arm_Asset_Stop()
{
	if(audiosfx_area1_unscrew_arm_Asset != null)
	{
		audiosfx_area1_unscrew_arm_Asset.Stop();
	}
}

public IEnumerator _audiosfx_area1_unscrew_arm_Asset_Stop(float speed)
{
	float startVol = audiosfx_area1_unscrew_arm_Asset.volume;
	// The exact 0 MoveTowards reaches ends the loop, after which the source is stopped.
	while (audiosfx_area1_unscrew_arm_Asset.volume != 0)
	{
		startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1f / speed));
		audiosfx_area1_unscrew_arm_Asset.volume = startVol;
	yield return null;
	}
	audiosfx_area1_unscrew_arm_Asset.Stop();
}

public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
{
	yield return new WaitForSeconds(delay);
	s.Play();
}

public void AdjustPitchFromBus(float newPitch)
{
	if(audiosfx_area1_unscrew_arm_Asset != null)
	{
		// e.g. bus pitch 1.5 on a clip pitch of 0.8 gives 1.2.
		audiosfx_area1_unscrew_arm_Asset.pitch = newPitch * pitch;
	}
	busPitch = newPitch;
}

public void AdjustVolumeFromBus(float newVolume)
{
	if(audiosfx_area1_unscrew_arm_Asset != null)
	{
		audiosfx_area1_unscrew_arm_Asset.volume = newVolume * volume;
	}
	
	// Kept even when there is no source, and used by PlayEvent and the fade-in.
	busVolume = newVolume;
	
}

public void StateUpdated(string group, string state)
{
	if(stateGroupName == group)
	{
		if(lastSavedState != state)
		{
			// Both coroutines run in parallel: the copy fades out while the main source fades in
			// on the new clip.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
}

IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
{
	float fadeTime = sfx_area1_unscrew_arm_Asset.ReturnFadeInTime();
	
	AudioSource source2 = gameObject.AddComponent<AudioSource>();
	source2.clip = audiosfx_area1_unscrew_arm_Asset.clip;
	// Play before setting time, so the copy carries on from the main source's position with its
	// volume and pitch.
	source2.Play();
	source2.time = audiosfx_area1_unscrew_arm_Asset.time;
	source2.volume = audiosfx_area1_unscrew_arm_Asset.volume;
	source2.pitch = audiosfx_area1_unscrew_arm_Asset.pitch;
	
	float startTime = Time.realtimeSinceStartup;
	float startVolume = source2.volume;
	
	while(source2.volume > 0)
	{
		// Real time keeps the fade going when timeScale is 0; with a fade time of 1, t is 0.5 at
		// half a second.
		float t = ((Time.realtimeSinceStartup - startTime) / fadeTime);
		
		source2.volume = Mathf.Lerp(startVolume, 0f, t);
	yield return null;
	}
	Destroy (source2);
}

IEnumerator CreateNewStateAtSource1AndFadeIn()
{	
	WwiseClipInfo info = sfx_area1_unscrew_arm_Asset.ReturnClip();
	if(info.clipName != "NULL")
	{
		volume = info.volume;
		float fadeTime = sfx_area1_unscrew_arm_Asset.ReturnFadeInTime();
		float targetVolume = volume * busVolume;
		// Starts from silence and restarts the main source on the newly loaded clip.
		audiosfx_area1_unscrew_arm_Asset.volume = 0f;
		audiosfx_area1_unscrew_arm_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
		audiosfx_area1_unscrew_arm_Asset.Play();
		float startTime = Time.realtimeSinceStartup;

		while(audiosfx_area1_unscrew_arm_Asset.volume < targetVolume)
		{
			float t = ((Time.realtimeSinceStartup - startTime) / fadeTime);
			// Lerp clamps t, so the volume reaches the target once the fade time has passed.
			audiosfx_area1_unscrew_arm_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
		yield return null;
		}
		audiosfx_area1_unscrew_arm_Asset.volume = targetVolume;
	}
	else
	{
		// With no clip, both the source and stored volume go to 0, so bus changes keep it silent.
		audiosfx_area1_unscrew_arm_Asset.volume = 0f;
		volume = 0;
	}
}

}
