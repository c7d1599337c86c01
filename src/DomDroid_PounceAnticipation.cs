/*
 * Owns an AudioSource for one effect and keeps its loudness and pitch at the clip's own values
 * times factors pushed by an audio bus. When its state group reports a new state, it moves the old
 * sound onto a temporary source that fades out, while the main source restarts from silence and
 * fades in. init gates playback until Awake has finished setup.
 */
using UnityEngine;
using System.Collections;

public class DomDroid_PounceAnticipation : AudioEvent
{
/// <summary>
/// Holds whichever component ran Awake last, so a second copy in the scene replaces the first.
/// </summary>
public static DomDroid_PounceAnticipation instance;
public bool init = false;
private AudioSource audioDomDroid_Anticipation_Asset;
public string stateGroupName = string.Empty;
public string lastSavedState = string.Empty;
private float volume = 1f;
private float busVolume = 1f;
private float pitch = 1f;
private float busPitch = 1f;


public void Awake ()
{
	instance = this;
	audioDomDroid_Anticipation_Asset = gameObject.AddComponent<AudioSource>();
	audioDomDroid_Anticipation_Asset.maxDistance = DomDroid_Anticipation_Asset.ReturnAttenuation ();
	audioDomDroid_Anticipation_Asset.rolloffMode = AudioRolloffMode.Linear;
	audioDomDroid_Anticipation_Asset.spread = 20f;
	audioDomDroid_Anticipation_Asset.playOnAwake = false;
	AudioBus bus = DomDroid_Anticipation_Asset.ReturnBusInstance();
	bus.OnVolumeAdjustment += AdjustVolumeFromBus;
	bus.OnPitchAdjustment += AdjustPitchFromBus;
	stateGroupName = DomDroid_Anticipation_Asset.ReturnStateGroupName();
	if (stateGroupName != string.Empty)
	{
		stateGroupName = "DomDroid_PounceAnticipation";
		audioDomDroid_Anticipation_Asset.loop = true;
		AudioWrapper.OnStateChange += StateUpdated;
	}
	init = true;
	PlayEvent ();
}

public void OnDestroy ()
{
	AudioBus bus = DomDroid_Anticipation_Asset.ReturnBusInstance();
	bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
	bus.OnPitchAdjustment -= AdjustPitchFromBus;
	AudioWrapper.OnStateChange -= StateUpdated;
}


public override void PlayEvent ()
{
	if (init)
	{
		WwiseClipInfo info = DomDroid_Anticipation_Asset.ReturnClip();
		if (info.clipName != "NULL")
		{
			lastSavedState = info.initialStateName;
			audioDomDroid_Anticipation_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			// With info.volume 0.5 and busVolume 0.8, the source plays at 0.4, while volume keeps
			// the unscaled 0.5.
			audioDomDroid_Anticipation_Asset.volume = info.volume*busVolume;
			volume = info.volume;
			audioDomDroid_Anticipation_Asset.pitch = info.pitch*busPitch;
			pitch = info.pitch;
			audioDomDroid_Anticipation_Asset.loop = info.loop;
			audioDomDroid_Anticipation_Asset.Play ();
		}
	}
}


public void audioDomDroid_Anticipation_Asset_Stop ()
{
	if (audioDomDroid_Anticipation_Asset != null)
		audioDomDroid_Anticipation_Asset.Stop ();
}


public IEnumerator _audioDomDroid_Anticipation_Asset_Stop (float speed)
{
	float startVol = audioDomDroid_Anticipation_Asset.volume;
	while (audioDomDroid_Anticipation_Asset.volume != 0.0f)
	{
		startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime*(float)(1.0f/speed));
		audioDomDroid_Anticipation_Asset.volume = startVol;
		yield return null;
	}
	audioDomDroid_Anticipation_Asset.Stop ();
}


/// <summary>
/// Waits delay seconds of scaled game time and then plays the given source. It touches none of this
/// component's own fields.
/// </summary>
public IEnumerator PlaySourceOnDelay (AudioSource s, float delay)
{
	yield return new WaitForSeconds(delay);
	s.Play ();
}


public void AdjustPitchFromBus (float newPitch)
{
	if (audioDomDroid_Anticipation_Asset != null)
		audioDomDroid_Anticipation_Asset.pitch = newPitch*pitch;
	busPitch = newPitch;
}


/// <summary>
/// The new factor multiplies the stored clip volume, and it is saved so later clip loads and
/// fade-ins use it.
/// </summary>
public void AdjustVolumeFromBus (float newVolume)
{
	if (audioDomDroid_Anticipation_Asset != null)
		audioDomDroid_Anticipation_Asset.volume = newVolume*volume;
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


private IEnumerator ShiftAudioSource1ToSource2AndFadeOut ()
{
	float fadeTime = DomDroid_Anticipation_Asset.ReturnFadeInTime ();
	AudioSource source2 = gameObject.AddComponent<AudioSource>();
	source2.clip = audioDomDroid_Anticipation_Asset.clip;
	source2.Play ();
	source2.time = audioDomDroid_Anticipation_Asset.time;
	source2.volume = audioDomDroid_Anticipation_Asset.volume;
	source2.pitch = audioDomDroid_Anticipation_Asset.pitch;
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


/// <summary>
/// Reads the clip info again and restarts the main source from silence on that clip. It then raises
/// the volume to clip volume times bus volume over the fade time.
/// </summary>
private IEnumerator CreateNewStateAtSource1AndFadeIn ()
{
	WwiseClipInfo info = DomDroid_Anticipation_Asset.ReturnClip();
	if (info.clipName != "NULL")
	{
		volume = info.volume;
		float fadeTime = DomDroid_Anticipation_Asset.ReturnFadeInTime ();
		float targetVolume = volume*busVolume;
		audioDomDroid_Anticipation_Asset.volume = 0.0f;
		audioDomDroid_Anticipation_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
		audioDomDroid_Anticipation_Asset.Play ();
		float startTime = Time.realtimeSinceStartup;
		// When the target is 0, this condition is false at once and no fade runs.
		while (audioDomDroid_Anticipation_Asset.volume < targetVolume)
		{
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			audioDomDroid_Anticipation_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
			yield return null;
		}
		audioDomDroid_Anticipation_Asset.volume = targetVolume;
	}
	else
	{
		// With no clip, the main source is muted and its base volume is set to 0. Later bus
		// changes multiply by this base, so they keep it silent.
		audioDomDroid_Anticipation_Asset.volume = 0f;
		volume = 0f;
	}
}

}
