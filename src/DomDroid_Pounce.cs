/*
 * Drives one sound effect through its own AudioSource. The source plays at the clip's base volume
 * and pitch times the bus factors, and it crossfades to a new clip when its state group changes.
 * Bus and state events reach it through handlers subscribed in Awake and removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;

public class DomDroid_Pounce : AudioEvent
{
public static DomDroid_Pounce instance;
/// <summary>
/// Stays false until Awake has built the source, so an earlier PlayEvent call does nothing.
/// </summary>
public bool init = false;
private AudioSource audioDomDroid_Pounce_Asset;
public string stateGroupName = string.Empty;
public string lastSavedState = string.Empty;
private float volume = 1f;
private float busVolume = 1f;
private float pitch = 1f;
private float busPitch = 1f;


public void Awake ()
{
	instance = this;
	audioDomDroid_Pounce_Asset = gameObject.AddComponent<AudioSource>();
	audioDomDroid_Pounce_Asset.maxDistance = DomDroid_Pounce_Asset.ReturnAttenuation ();
	audioDomDroid_Pounce_Asset.rolloffMode = AudioRolloffMode.Linear;
	audioDomDroid_Pounce_Asset.spread = 20f;
	audioDomDroid_Pounce_Asset.playOnAwake = false;
	AudioBus bus = DomDroid_Pounce_Asset.ReturnBusInstance();
	bus.OnVolumeAdjustment += AdjustVolumeFromBus;
	bus.OnPitchAdjustment += AdjustPitchFromBus;
	stateGroupName = DomDroid_Pounce_Asset.ReturnStateGroupName();
	if (stateGroupName != string.Empty)
	{
		stateGroupName = "DomDroid_Pounce";
		audioDomDroid_Pounce_Asset.loop = true;
		AudioWrapper.OnStateChange += StateUpdated;
	}
	init = true;
	PlayEvent ();
}

public void OnDestroy ()
{
	AudioBus bus = DomDroid_Pounce_Asset.ReturnBusInstance();
	bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
	bus.OnPitchAdjustment -= AdjustPitchFromBus;
	// Removing a handler that was never added has no effect in C#, so this line is harmless when
	// no state group was set.
	AudioWrapper.OnStateChange -= StateUpdated;
}


public override void PlayEvent ()
{
	if (init)
	{
		WwiseClipInfo info = DomDroid_Pounce_Asset.ReturnClip();
		// A clipName of "NULL" means there is no clip, so the source is left idle.
		if (info.clipName != "NULL")
		{
			lastSavedState = info.initialStateName;
			// Clips load by name from a Resources SFX folder. The unscaled base values are kept so
			// that later bus changes multiply against them instead of compounding.
			audioDomDroid_Pounce_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioDomDroid_Pounce_Asset.volume = info.volume*busVolume;
			volume = info.volume;
			audioDomDroid_Pounce_Asset.pitch = info.pitch*busPitch;
			pitch = info.pitch;
			audioDomDroid_Pounce_Asset.loop = info.loop;
			audioDomDroid_Pounce_Asset.Play ();
		}
	}
}


public void audioDomDroid_Pounce_Asset_Stop ()
{
	if (audioDomDroid_Pounce_Asset != null)
		audioDomDroid_Pounce_Asset.Stop ();
}


public IEnumerator _audioDomDroid_Pounce_Asset_Stop (float speed)
{
	float startVol = audioDomDroid_Pounce_Asset.volume;
	while (audioDomDroid_Pounce_Asset.volume != 0.0f)
	{
		startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime*(float)(1.0f/speed));
		audioDomDroid_Pounce_Asset.volume = startVol;
		yield return null;
	}
	audioDomDroid_Pounce_Asset.Stop ();
}


public IEnumerator PlaySourceOnDelay (AudioSource s, float delay)
{
	yield return new WaitForSeconds(delay);
	s.Play ();
}


/// <summary>
/// Clip pitch 1.2 with bus factor 0.5 gives 0.6. The factor is also stored so the next PlayEvent
/// uses it.
/// </summary>
public void AdjustPitchFromBus (float newPitch)
{
	if (audioDomDroid_Pounce_Asset != null)
		audioDomDroid_Pounce_Asset.pitch = newPitch*pitch;
	busPitch = newPitch;
}


public void AdjustVolumeFromBus (float newVolume)
{
	if (audioDomDroid_Pounce_Asset != null)
		audioDomDroid_Pounce_Asset.volume = newVolume*volume;
	busVolume = newVolume;
}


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


/// <summary>
/// Fades a temporary copy of the old sound over the asset's fade time. It uses real time, so a zero
/// timeScale does not freeze the fade. Lerp clamps t at 1, so the volume reaches exactly 0 after
/// fadeTime seconds. For example, a start of 0.6 with a fadeTime of 2 gives 0.3 after one second.
/// </summary>
private IEnumerator ShiftAudioSource1ToSource2AndFadeOut ()
{
	float fadeTime = DomDroid_Pounce_Asset.ReturnFadeInTime ();
	AudioSource source2 = gameObject.AddComponent<AudioSource>();
	source2.clip = audioDomDroid_Pounce_Asset.clip;
	source2.Play ();
	source2.time = audioDomDroid_Pounce_Asset.time;
	source2.volume = audioDomDroid_Pounce_Asset.volume;
	source2.pitch = audioDomDroid_Pounce_Asset.pitch;
	float startTime = Time.realtimeSinceStartup;
	float startVolume = source2.volume;
	while (source2.volume > 0.0f)
	{
		float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
		source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
		yield return null;
	}
	// Removing the copy keeps repeated state changes from piling up extra AudioSource components.
	Destroy (source2);
}


private IEnumerator CreateNewStateAtSource1AndFadeIn ()
{
	WwiseClipInfo info = DomDroid_Pounce_Asset.ReturnClip();
	if (info.clipName != "NULL")
	{
		volume = info.volume;
		float fadeTime = DomDroid_Pounce_Asset.ReturnFadeInTime ();
		float targetVolume = volume*busVolume;
		audioDomDroid_Pounce_Asset.volume = 0.0f;
		audioDomDroid_Pounce_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
		audioDomDroid_Pounce_Asset.Play ();
		float startTime = Time.realtimeSinceStartup;
		while (audioDomDroid_Pounce_Asset.volume < targetVolume)
		{
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			audioDomDroid_Pounce_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
			yield return null;
		}
		audioDomDroid_Pounce_Asset.volume = targetVolume;
	}
	else
	{
		audioDomDroid_Pounce_Asset.volume = 0f;
		volume = 0f;
	}
}

}
