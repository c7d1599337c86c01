/*
 * Adds an AudioSource to its GameObject and plays the clip sfx_area1_robot_arm_yank_Asset returns,
 * scaled by the asset's bus volume and pitch. Bus events update the live source from the stored
 * clip factors, and the same handlers are removed in OnDestroy. If the asset names a state group,
 * state changes from AudioWrapper trigger a crossfade from a temporary copy of the source to the
 * asset's current clip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Area1_RobotArmYank : AudioEvent {

/// <summary>
/// Overwritten by every Awake, so it holds the last instance woken.
/// </summary>
public static Area1_RobotArmYank instance;
public bool init;
private AudioSource audiosfx_area1_robot_arm_yank_Asset;
public string stateGroupName = string.Empty;
public string lastSavedState = string.Empty;
float volume = 1f;
float busVolume = 1f;
float pitch = 1f;
/// <summary>
/// Bus factors default to 1 so the clip plays at its own level until the bus sends a value.
/// </summary>
float busPitch = 1f;

public void Awake()
{
instance = this;
audiosfx_area1_robot_arm_yank_Asset = gameObject.AddComponent<AudioSource>();
// Range and rolloff come from the asset; spread is fixed at 20 degrees and the source does not
// play on its own.
audiosfx_area1_robot_arm_yank_Asset.maxDistance = sfx_area1_robot_arm_yank_Asset.ReturnAttenuation();
audiosfx_area1_robot_arm_yank_Asset.rolloffMode = AudioRolloffMode.Custom;
audiosfx_area1_robot_arm_yank_Asset.spread = 20f;
audiosfx_area1_robot_arm_yank_Asset.playOnAwake = false;

	AudioBus bus = sfx_area1_robot_arm_yank_Asset.ReturnBusInstance();

	bus.OnVolumeAdjustment += AdjustVolumeFromBus;
	bus.OnPitchAdjustment += AdjustPitchFromBus;
		
stateGroupName = sfx_area1_robot_arm_yank_Asset.ReturnStateGroupName();

	// Only then is the group renamed to the class name and the state handler subscribed.
	if(stateGroupName != string.Empty)
	{
		stateGroupName = "Area1_RobotArmYank";
		audiosfx_area1_robot_arm_yank_Asset.loop = true;
		AudioWrapper.OnStateChange += StateUpdated;
	}
init = true;
// Playback starts as soon as setup ends.
PlayEvent();
}

public void OnDestroy()
{
	AudioBus bus = sfx_area1_robot_arm_yank_Asset.ReturnBusInstance();
	bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
	bus.OnPitchAdjustment -= AdjustPitchFromBus;
	AudioWrapper.OnStateChange -= StateUpdated;
}

public override void PlayEvent()
{
	if(init)
	{
		WwiseClipInfo info = sfx_area1_robot_arm_yank_Asset.ReturnClip();
		if(info.clipName != "NULL")
		{
			lastSavedState = info.initialStateName;
			audiosfx_area1_robot_arm_yank_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			// The clip volume times the bus volume, e.g. 0.6 times 0.5 gives 0.3; the clip factor
			// is kept for later bus changes.
			audiosfx_area1_robot_arm_yank_Asset.volume = info.volume * busVolume;
			volume = info.volume;
			audiosfx_area1_robot_arm_yank_Asset.pitch = info.pitch * busPitch;
			pitch = info.pitch;
			audiosfx_area1_robot_arm_yank_Asset.loop = info.loop;
			audiosfx_area1_robot_arm_yank_Asset.Play();
		}
	}
	
}
public void audiosfx_area1_robot_arm_yank_Asset_Stop()
{
	if(audiosfx_area1_robot_arm_yank_Asset != null)
	{
		audiosfx_area1_robot_arm_yank_Asset.Stop();
	}
}

/// <summary>
/// Steps volume down by deltaTime/speed each frame, e.g. speed 0.5 takes 1.0 to 0 in half a second,
/// then stops the source.
/// </summary>
public IEnumerator _audiosfx_area1_robot_arm_yank_Asset_Stop(float speed)
{
	float startVol = audiosfx_area1_robot_arm_yank_Asset.volume;
	while (audiosfx_area1_robot_arm_yank_Asset.volume != 0)
	{
		startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1f / speed));
		audiosfx_area1_robot_arm_yank_Asset.volume = startVol;
	yield return null;
	}
	audiosfx_area1_robot_arm_yank_Asset.Stop();
}

public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
{
	yield return new WaitForSeconds(delay);
	s.Play();
}

public void AdjustPitchFromBus(float newPitch)
{
	if(audiosfx_area1_robot_arm_yank_Asset != null)
	{
		// Uses the stored clip pitch so the result stays clip pitch times the latest bus pitch.
		audiosfx_area1_robot_arm_yank_Asset.pitch = newPitch * pitch;
	}
	busPitch = newPitch;
}

public void AdjustVolumeFromBus(float newVolume)
{
	if(audiosfx_area1_robot_arm_yank_Asset != null)
	{
		audiosfx_area1_robot_arm_yank_Asset.volume = newVolume * volume;
	}
	
	busVolume = newVolume;
	
}

public void StateUpdated(string group, string state)
{
	if(stateGroupName == group)
	{
		// Only a state differing from the last applied one starts a crossfade.
		if(lastSavedState != state)
		{
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
}

IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
{
	float fadeTime = sfx_area1_robot_arm_yank_Asset.ReturnFadeInTime();
	
	AudioSource source2 = gameObject.AddComponent<AudioSource>();
	source2.clip = audiosfx_area1_robot_arm_yank_Asset.clip;
	source2.Play();
	// Set after Play so the copy keeps the position, volume and pitch of the main source.
	source2.time = audiosfx_area1_robot_arm_yank_Asset.time;
	source2.volume = audiosfx_area1_robot_arm_yank_Asset.volume;
	source2.pitch = audiosfx_area1_robot_arm_yank_Asset.pitch;
	
	float startTime = Time.realtimeSinceStartup;
	float startVolume = source2.volume;
	
	while(source2.volume > 0)
	{
		// Lerp clamps t, so the copy hits exactly 0 after fadeTime real seconds and is then
		// destroyed.
		float t = ((Time.realtimeSinceStartup - startTime) / fadeTime);
		
		source2.volume = Mathf.Lerp(startVolume, 0f, t);
	yield return null;
	}
	Destroy (source2);
}

IEnumerator CreateNewStateAtSource1AndFadeIn()
{	
	WwiseClipInfo info = sfx_area1_robot_arm_yank_Asset.ReturnClip();
	if(info.clipName != "NULL")
	{
		// The clip volume from the info replaces the stored factor before the target is computed.
		volume = info.volume;
		float fadeTime = sfx_area1_robot_arm_yank_Asset.ReturnFadeInTime();
		float targetVolume = volume * busVolume;
		audiosfx_area1_robot_arm_yank_Asset.volume = 0f;
		audiosfx_area1_robot_arm_yank_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
		audiosfx_area1_robot_arm_yank_Asset.Play();
		float startTime = Time.realtimeSinceStartup;

		while(audiosfx_area1_robot_arm_yank_Asset.volume < targetVolume)
		{
			float t = ((Time.realtimeSinceStartup - startTime) / fadeTime);
			audiosfx_area1_robot_arm_yank_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
		yield return null;
		}
		// Snaps to the target, which also covers a target of 0 where the loop never runs.
		audiosfx_area1_robot_arm_yank_Asset.volume = targetVolume;
	}
	else
	{
		// No clip: volume is zeroed so bus changes leave the source silent.
		audiosfx_area1_robot_arm_yank_Asset.volume = 0f;
		volume = 0;
	}
}

}
