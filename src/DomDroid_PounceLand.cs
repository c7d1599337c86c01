/*
 * Plays one sound effect on an AudioSource added at Awake, at base clip values scaled by an audio
 * bus. A change of state in its group starts a crossfade from the old clip to a newly loaded one.
 * The bus and state handlers are subscribed in Awake and removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;

public class DomDroid_PounceLand : AudioEvent
{
public static DomDroid_PounceLand instance;
public bool init = false;
private AudioSource audioDomDroid_PounceLand_Asset;
public string stateGroupName = string.Empty;
public string lastSavedState = string.Empty;
/// <summary>
/// Base values from the last clip info, kept apart from the bus factors so each can change without
/// losing the other.
/// </summary>
private float volume = 1f;
private float busVolume = 1f;
private float pitch = 1f;
private float busPitch = 1f;


public void Awake ()
{
	instance = this;
	audioDomDroid_PounceLand_Asset = gameObject.AddComponent<AudioSource>();
	audioDomDroid_PounceLand_Asset.maxDistance = DomDroid_PounceLand_Asset.ReturnAttenuation ();
	audioDomDroid_PounceLand_Asset.rolloffMode = AudioRolloffMode.Linear;
	audioDomDroid_PounceLand_Asset.spread = 20f;
	audioDomDroid_PounceLand_Asset.playOnAwake = false;
	AudioBus bus = DomDroid_PounceLand_Asset.ReturnBusInstance();
	bus.OnVolumeAdjustment += AdjustVolumeFromBus;
	bus.OnPitchAdjustment += AdjustPitchFromBus;
	stateGroupName = DomDroid_PounceLand_Asset.ReturnStateGroupName();
	if (stateGroupName != string.Empty)
	{
		// The loop flag set here holds only if PlayEvent finds no clip, since otherwise info.loop
		// replaces it.
		stateGroupName = "DomDroid_PounceLand";
		audioDomDroid_PounceLand_Asset.loop = true;
		AudioWrapper.OnStateChange += StateUpdated;
	}
	// This must come before PlayEvent, which returns immediately while init is false.
	init = true;
	PlayEvent ();
}

public void OnDestroy ()
{
	AudioBus bus = DomDroid_PounceLand_Asset.ReturnBusInstance();
	bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
	bus.OnPitchAdjustment -= AdjustPitchFromBus;
	AudioWrapper.OnStateChange -= StateUpdated;
}


public override void PlayEvent ()
{
	if (init)
	{
		WwiseClipInfo info = DomDroid_PounceLand_Asset.ReturnClip();
		if (info.clipName != "NULL")
		{
			lastSavedState = info.initialStateName;
			audioDomDroid_PounceLand_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioDomDroid_PounceLand_Asset.volume = info.volume*busVolume;
			volume = info.volume;
			audioDomDroid_PounceLand_Asset.pitch = info.pitch*busPitch;
			pitch = info.pitch;
			audioDomDroid_PounceLand_Asset.loop = info.loop;
			audioDomDroid_PounceLand_Asset.Play ();
		}
	}
}


public void audioDomDroid_PounceLand_Asset_Stop ()
{
	if (audioDomDroid_PounceLand_Asset != null)
		audioDomDroid_PounceLand_Asset.Stop ();
}


/// <summary>
/// Speed is the seconds for a fade from volume 1 to 0. A volume of 0.3 with speed 1 reaches 0 after
/// 0.3 seconds, and then the source stops.
/// </summary>
public IEnumerator _audioDomDroid_PounceLand_Asset_Stop (float speed)
{
	float startVol = audioDomDroid_PounceLand_Asset.volume;
	while (audioDomDroid_PounceLand_Asset.volume != 0.0f)
	{
		startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime*(float)(1.0f/speed));
		audioDomDroid_PounceLand_Asset.volume = startVol;
		yield return null;
	}
	audioDomDroid_PounceLand_Asset.Stop ();
}


public IEnumerator PlaySourceOnDelay (AudioSource s, float delay)
{
	yield return new WaitForSeconds(delay);
	s.Play ();
}


public void AdjustPitchFromBus (float newPitch)
{
	if (audioDomDroid_PounceLand_Asset != null)
		audioDomDroid_PounceLand_Asset.pitch = newPitch*pitch;
	busPitch = newPitch;
}


public void AdjustVolumeFromBus (float newVolume)
{
	if (audioDomDroid_PounceLand_Asset != null)
		audioDomDroid_PounceLand_Asset.volume = newVolume*volume;
	busVolume = newVolume;
}


/// <summary>
/// Acts only when the group matches this object's stored name and the state differs from the last
/// one, so repeating the same state starts no crossfade.
/// </summary>
public void StateUpdated (string group, string state)
{
	if (stateGroupName == group)
	{
		if (lastSavedState != state)
		{
			// The fade-out coroutine must start first, because its synchronous part copies the old
			// clip, position and volume before the fade-in resets them.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
}


private IEnumerator ShiftAudioSource1ToSource2AndFadeOut ()
{
	float fadeTime = DomDroid_PounceLand_Asset.ReturnFadeInTime ();
	AudioSource source2 = gameObject.AddComponent<AudioSource>();
	source2.clip = audioDomDroid_PounceLand_Asset.clip;
	source2.Play ();
	source2.time = audioDomDroid_PounceLand_Asset.time;
	source2.volume = audioDomDroid_PounceLand_Asset.volume;
	source2.pitch = audioDomDroid_PounceLand_Asset.pitch;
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
	WwiseClipInfo info = DomDroid_PounceLand_Asset.ReturnClip();
	if (info.clipName != "NULL")
	{
		volume = info.volume;
		float fadeTime = DomDroid_PounceLand_Asset.ReturnFadeInTime ();
		float targetVolume = volume*busVolume;
		audioDomDroid_PounceLand_Asset.volume = 0.0f;
		audioDomDroid_PounceLand_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
		audioDomDroid_PounceLand_Asset.Play ();
		float startTime = Time.realtimeSinceStartup;
		while (audioDomDroid_PounceLand_Asset.volume < targetVolume)
		{
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			audioDomDroid_PounceLand_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
			yield return null;
		}
		// Writes the exact target after the loop, including the case where a target of 0 skipped
		// the loop.
		audioDomDroid_PounceLand_Asset.volume = targetVolume;
	}
	else
	{
		// No clip mutes the main source and zeroes its base volume, while the fade-out copy still
		// finishes on its own.
		audioDomDroid_PounceLand_Asset.volume = 0f;
		volume = 0f;
	}
}

}
