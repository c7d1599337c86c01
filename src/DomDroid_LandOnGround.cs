/*
 * Plays one sound effect on an AudioSource it adds to its own GameObject, scales it by an audio
 * bus, and crossfades it when a matching state changes. Awake configures the source, hooks the bus
 * volume and pitch events, joins state notifications only when the asset names a state group, and
 * then starts playback. OnDestroy removes those hooks. StateUpdated runs two crossfade coroutines
 * that share the main source and the stored base volume.
 */
using UnityEngine;
using System.Collections;

public class DomDroid_LandOnGround : AudioEvent
{
public static DomDroid_LandOnGround instance;
public bool init = false;
private AudioSource audioDomDroid_LandOnGround_Asset;
public string stateGroupName = string.Empty;
public string lastSavedState = string.Empty;
/// <summary>
/// volume and pitch hold the clip's own values, and the bus fields hold the last factors the bus
/// sent. The source is set to their product: clip volume 0.8 with bus 0.5 gives 0.4.
/// </summary>
private float volume = 1f;
private float busVolume = 1f;
private float pitch = 1f;
private float busPitch = 1f;


public void Awake ()
{
	instance = this;
	audioDomDroid_LandOnGround_Asset = gameObject.AddComponent<AudioSource>();
	audioDomDroid_LandOnGround_Asset.maxDistance = DomDroid_LandOnGround_Asset.ReturnAttenuation ();
	audioDomDroid_LandOnGround_Asset.rolloffMode = AudioRolloffMode.Linear;
	audioDomDroid_LandOnGround_Asset.spread = 20f;
	audioDomDroid_LandOnGround_Asset.playOnAwake = false;
	AudioBus bus = DomDroid_LandOnGround_Asset.ReturnBusInstance();
	bus.OnVolumeAdjustment += AdjustVolumeFromBus;
	bus.OnPitchAdjustment += AdjustPitchFromBus;
	stateGroupName = DomDroid_LandOnGround_Asset.ReturnStateGroupName();
	// A non-empty group turns on state handling, but the stored name becomes this class's own name
	// string, and StateUpdated compares against that. PlayEvent replaces this loop flag with
	// info.loop when it finds a clip.
	if (stateGroupName != string.Empty)
	{
		stateGroupName = "DomDroid_LandOnGround";
		audioDomDroid_LandOnGround_Asset.loop = true;
		AudioWrapper.OnStateChange += StateUpdated;
	}
	init = true;
	PlayEvent ();
}

public void OnDestroy ()
{
	AudioBus bus = DomDroid_LandOnGround_Asset.ReturnBusInstance();
	bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
	bus.OnPitchAdjustment -= AdjustPitchFromBus;
	AudioWrapper.OnStateChange -= StateUpdated;
}


public override void PlayEvent ()
{
	if (init)
	{
		WwiseClipInfo info = DomDroid_LandOnGround_Asset.ReturnClip();
		if (info.clipName != "NULL")
		{
			lastSavedState = info.initialStateName;
			audioDomDroid_LandOnGround_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioDomDroid_LandOnGround_Asset.volume = info.volume*busVolume;
			volume = info.volume;
			audioDomDroid_LandOnGround_Asset.pitch = info.pitch*busPitch;
			pitch = info.pitch;
			audioDomDroid_LandOnGround_Asset.loop = info.loop;
			audioDomDroid_LandOnGround_Asset.Play ();
		}
	}
}


public void audioDomDroid_LandOnGround_Asset_Stop ()
{
	if (audioDomDroid_LandOnGround_Asset != null)
		audioDomDroid_LandOnGround_Asset.Stop ();
}


/// <summary>
/// Lowers volume by 1/speed per second, so speed is the time a full-volume source takes to go
/// silent. Volume 0.6 with speed 2 falls 0.5 per second and ends after 1.2 seconds. MoveTowards
/// lands exactly on 0, which ends the loop before Stop.
/// </summary>
public IEnumerator _audioDomDroid_LandOnGround_Asset_Stop (float speed)
{
	float startVol = audioDomDroid_LandOnGround_Asset.volume;
	while (audioDomDroid_LandOnGround_Asset.volume != 0.0f)
	{
		startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime*(float)(1.0f/speed));
		audioDomDroid_LandOnGround_Asset.volume = startVol;
		yield return null;
	}
	audioDomDroid_LandOnGround_Asset.Stop ();
}


public IEnumerator PlaySourceOnDelay (AudioSource s, float delay)
{
	yield return new WaitForSeconds(delay);
	s.Play ();
}


public void AdjustPitchFromBus (float newPitch)
{
	if (audioDomDroid_LandOnGround_Asset != null)
		audioDomDroid_LandOnGround_Asset.pitch = newPitch*pitch;
	busPitch = newPitch;
}


public void AdjustVolumeFromBus (float newVolume)
{
	if (audioDomDroid_LandOnGround_Asset != null)
		audioDomDroid_LandOnGround_Asset.volume = newVolume*volume;
	busVolume = newVolume;
}


/// <summary>
/// StartCoroutine runs the fade-out copy up to its first yield before the fade-in starts. The copy
/// therefore takes the old clip, position and volume before the main source is silenced and given
/// its new clip. Swapping these two calls would copy the new clip at zero volume.
/// </summary>
public void StateUpdated (string group, string state)
{
	if (stateGroupName == group)
	{
		if (lastSavedState != state)
		{
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
}


private IEnumerator ShiftAudioSource1ToSource2AndFadeOut ()
{
	float fadeTime = DomDroid_LandOnGround_Asset.ReturnFadeInTime ();
	AudioSource source2 = gameObject.AddComponent<AudioSource>();
	source2.clip = audioDomDroid_LandOnGround_Asset.clip;
	source2.Play ();
	source2.time = audioDomDroid_LandOnGround_Asset.time;
	source2.volume = audioDomDroid_LandOnGround_Asset.volume;
	source2.pitch = audioDomDroid_LandOnGround_Asset.pitch;
	float startTime = Time.realtimeSinceStartup;
	float startVolume = source2.volume;
	while (source2.volume > 0.0f)
	{
		float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
		source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
		yield return null;
	}
	Destroy (source2);
}


private IEnumerator CreateNewStateAtSource1AndFadeIn ()
{
	WwiseClipInfo info = DomDroid_LandOnGround_Asset.ReturnClip();
	if (info.clipName != "NULL")
	{
		volume = info.volume;
		float fadeTime = DomDroid_LandOnGround_Asset.ReturnFadeInTime ();
		float targetVolume = volume*busVolume;
		audioDomDroid_LandOnGround_Asset.volume = 0.0f;
		audioDomDroid_LandOnGround_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
		audioDomDroid_LandOnGround_Asset.Play ();
		float startTime = Time.realtimeSinceStartup;
		while (audioDomDroid_LandOnGround_Asset.volume < targetVolume)
		{
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			audioDomDroid_LandOnGround_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
			yield return null;
		}
		// Writes the target once more, which also covers a target of 0, where the loop body never
		// runs.
		audioDomDroid_LandOnGround_Asset.volume = targetVolume;
	}
	else
	{
		audioDomDroid_LandOnGround_Asset.volume = 0f;
		volume = 0f;
	}
}

}
