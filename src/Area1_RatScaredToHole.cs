/*
 * Plays one sound effect on an AudioSource that it adds to its GameObject, loading the clip
 * reported by Area1_RatScaredToHole_Asset from Resources under SFX/ and starting it at the end of
 * Awake. The source's volume and pitch are the clip's own values times the latest bus values, and
 * the bus events rescale the live source. When a state group is reported, StateUpdated crossfades:
 * a temporary copy fades out while the main source restarts on the newly returned clip and fades
 * in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Area1_RatScaredToHole : AudioEvent {

/// <summary>
/// Each Awake overwrites this, so it refers to the most recently woken instance.
/// </summary>
public static Area1_RatScaredToHole instance;
public bool init;
private AudioSource audioArea1_RatScaredToHole_Asset;
public string stateGroupName = string.Empty;
public string lastSavedState = string.Empty;
/// <summary>
/// The clip's own factors are kept apart from the bus factors so either side can change and the
/// product be rebuilt, e.g. clip 0.8 times bus 0.5 puts 0.4 on the source.
/// </summary>
float volume = 1f;
float busVolume = 1f;
float pitch = 1f;
float busPitch = 1f;

public void Awake()
{
instance = this;
audioArea1_RatScaredToHole_Asset = gameObject.AddComponent<AudioSource>();
audioArea1_RatScaredToHole_Asset.maxDistance = Area1_RatScaredToHole_Asset.ReturnAttenuation();
audioArea1_RatScaredToHole_Asset.rolloffMode = AudioRolloffMode.Custom;
audioArea1_RatScaredToHole_Asset.spread = 20f;
audioArea1_RatScaredToHole_Asset.playOnAwake = false;

	AudioBus bus = Area1_RatScaredToHole_Asset.ReturnBusInstance();

	bus.OnVolumeAdjustment += AdjustVolumeFromBus;
	bus.OnPitchAdjustment += AdjustPitchFromBus;
		
stateGroupName = Area1_RatScaredToHole_Asset.ReturnStateGroupName();

	// A non-empty group name from the asset is replaced by the class name, which is what
	// StateUpdated compares incoming groups against.
	if(stateGroupName != string.Empty)
	{
		stateGroupName = "Area1_RatScaredToHole";
		audioArea1_RatScaredToHole_Asset.loop = true;
		AudioWrapper.OnStateChange += StateUpdated;
	}
// init must be true before PlayEvent, which does nothing otherwise.
init = true;
PlayEvent();
}

public void OnDestroy()
{
	AudioBus bus = Area1_RatScaredToHole_Asset.ReturnBusInstance();
	bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
	bus.OnPitchAdjustment -= AdjustPitchFromBus;
	AudioWrapper.OnStateChange -= StateUpdated;
}

public override void PlayEvent()
{
	if(init)
	{
		WwiseClipInfo info = Area1_RatScaredToHole_Asset.ReturnClip();
		// A clip name of "NULL" skips loading and playing and leaves the source untouched.
		if(info.clipName != "NULL")
		{
			lastSavedState = info.initialStateName;
			audioArea1_RatScaredToHole_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioArea1_RatScaredToHole_Asset.volume = info.volume * busVolume;
			volume = info.volume;
			audioArea1_RatScaredToHole_Asset.pitch = info.pitch * busPitch;
			pitch = info.pitch;
			audioArea1_RatScaredToHole_Asset.loop = info.loop;
			audioArea1_RatScaredToHole_Asset.Play();
		}
		// Runs whether or not a clip played; DontRequireReceiver means no error when nothing on
		// this GameObject has that method.
		gameObject.SendMessage("audioArea1_RatBeginEating_Asset_Stop", SendMessageOptions.DontRequireReceiver);
	}
	
}
public void audioArea1_RatScaredToHole_Asset_Stop()
{
	if(audioArea1_RatScaredToHole_Asset != null)
	{
		audioArea1_RatScaredToHole_Asset.Stop();
	}
}

/// <summary>
/// MoveTowards lowers volume by 1/speed per scaled second, e.g. speed 2 takes 1.0 to 0 in 2
/// seconds, then the source is stopped.
/// </summary>
public IEnumerator _audioArea1_RatScaredToHole_Asset_Stop(float speed)
{
	float startVol = audioArea1_RatScaredToHole_Asset.volume;
	while (audioArea1_RatScaredToHole_Asset.volume != 0)
	{
		startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1f / speed));
		audioArea1_RatScaredToHole_Asset.volume = startVol;
	yield return null;
	}
	audioArea1_RatScaredToHole_Asset.Stop();
}

public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
{
	yield return new WaitForSeconds(delay);
	s.Play();
}

public void AdjustPitchFromBus(float newPitch)
{
	if(audioArea1_RatScaredToHole_Asset != null)
	{
		audioArea1_RatScaredToHole_Asset.pitch = newPitch * pitch;
	}
	// Stored even without a source so later playback picks up the current bus pitch.
	busPitch = newPitch;
}

public void AdjustVolumeFromBus(float newVolume)
{
	if(audioArea1_RatScaredToHole_Asset != null)
	{
		audioArea1_RatScaredToHole_Asset.volume = newVolume * volume;
	}
	
	busVolume = newVolume;
	
}

public void StateUpdated(string group, string state)
{
	if(stateGroupName == group)
	{
		// A repeat of the current state does nothing; a new one starts both coroutines in the same
		// frame.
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
	float fadeTime = Area1_RatScaredToHole_Asset.ReturnFadeInTime();
	
	AudioSource source2 = gameObject.AddComponent<AudioSource>();
	source2.clip = audioArea1_RatScaredToHole_Asset.clip;
	source2.Play();
	// Time is copied after Play so the copy continues from the main source's position.
	source2.time = audioArea1_RatScaredToHole_Asset.time;
	source2.volume = audioArea1_RatScaredToHole_Asset.volume;
	source2.pitch = audioArea1_RatScaredToHole_Asset.pitch;
	
	float startTime = Time.realtimeSinceStartup;
	float startVolume = source2.volume;
	
	while(source2.volume > 0)
	{
		// Uses real time, so the fade ignores timeScale; Lerp clamps t, e.g. fadeTime 2 and start
		// 0.6 give 0.3 after 1 s and exactly 0 at 2 s, which ends the loop.
		float t = ((Time.realtimeSinceStartup - startTime) / fadeTime);
		
		source2.volume = Mathf.Lerp(startVolume, 0f, t);
	yield return null;
	}
	Destroy (source2);
}

IEnumerator CreateNewStateAtSource1AndFadeIn()
{	
	WwiseClipInfo info = Area1_RatScaredToHole_Asset.ReturnClip();
	if(info.clipName != "NULL")
	{
		volume = info.volume;
		float fadeTime = Area1_RatScaredToHole_Asset.ReturnFadeInTime();
		float targetVolume = volume * busVolume;
		audioArea1_RatScaredToHole_Asset.volume = 0f;
		audioArea1_RatScaredToHole_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
		audioArea1_RatScaredToHole_Asset.Play();
		float startTime = Time.realtimeSinceStartup;

		while(audioArea1_RatScaredToHole_Asset.volume < targetVolume)
		{
			float t = ((Time.realtimeSinceStartup - startTime) / fadeTime);
			audioArea1_RatScaredToHole_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
		yield return null;
		}
		audioArea1_RatScaredToHole_Asset.volume = targetVolume;
	}
	else
	{
		// With no clip, volume is zeroed so later bus changes also keep the source silent.
		audioArea1_RatScaredToHole_Asset.volume = 0f;
		volume = 0;
	}
}

}
