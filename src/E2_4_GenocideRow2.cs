/*
 * Plays one sound asset on an AudioSource that it adds to its GameObject. The source's volume and
 * pitch are set to the clip's own values times the latest values pushed through AudioBus events.
 * Awake configures the source and subscribes to the bus. When the asset reports a state group,
 * Awake also subscribes to AudioWrapper state changes; it then calls PlayEvent. A changed state
 * for this group crossfades: one coroutine copies the playing sound onto a temporary second source
 * and fades it out, while another loads the asset's current clip into the main source and fades it
 * in.
 */
using UnityEngine;
using System.Collections;

public class E2_4_GenocideRow2 : AudioEvent
{
	/// <summary>
	/// Set in Awake, so the last instance to wake overwrites it.
	/// </summary>
	public static E2_4_GenocideRow2 instance;
	public bool init;

	AudioSource audioE2_4_GenocideRow1_Asset;
	/// <summary>
	/// Awake replaces a non-empty group with the literal class name, so StateUpdated reacts only to
	/// events that carry that literal.
	/// </summary>
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;

	/// <summary>
	/// Unscaled clip values that PlayEvent and the bus handlers multiply by busVolume or busPitch.
	/// </summary>
	float volume = 1.0f;
	float busVolume = 1.0f;
	
	float pitch = 1.0f;
	float busPitch = 1.0f;

	public void Awake()
	{
		instance = this;
		
		audioE2_4_GenocideRow1_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_4_GenocideRow1_Asset.maxDistance = E2_4_GenocideRow1_Asset.ReturnAttenuation();
		audioE2_4_GenocideRow1_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_4_GenocideRow1_Asset.spread = 20;
		audioE2_4_GenocideRow1_Asset.playOnAwake = false;
		
		AudioBus E2_4_GenocideRow1_Asset_bus = E2_4_GenocideRow1_Asset.ReturnBusInstance();
		E2_4_GenocideRow1_Asset_bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		E2_4_GenocideRow1_Asset_bus.OnPitchAdjustment += AdjustPitchFromBus;

		stateGroupName = E2_4_GenocideRow1_Asset.ReturnStateGroupName();
		if (stateGroupName != string.Empty)
		{
			// PlayEvent runs next and overwrites this loop flag with clip.loop unless the clip
			// name is "NULL".
			stateGroupName = "E2_4_GenocideRow2";
			audioE2_4_GenocideRow1_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		// init must be true before PlayEvent, which does nothing while it is false.
		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus E2_4_GenocideRow1_Asset_bus = E2_4_GenocideRow1_Asset.ReturnBusInstance();
		E2_4_GenocideRow1_Asset_bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		E2_4_GenocideRow1_Asset_bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	public override void PlayEvent()
	{
		if (init)
		{
			WwiseClipInfo clip = E2_4_GenocideRow1_Asset.ReturnClip();
			if (clip.clipName != "NULL")
			{
				// Storing the initial state means a later event naming that same state starts no
				// crossfade.
				lastSavedState = clip.initialStateName;
				audioE2_4_GenocideRow1_Asset.clip = Resources.Load("SFX/" + clip.clipName) as AudioClip;
				// Example: clip.volume 0.8 and busVolume 0.5 give 0.4; a later bus value of 1.0
				// makes it 0.8 through AdjustVolumeFromBus.
				audioE2_4_GenocideRow1_Asset.volume = clip.volume * busVolume;
				volume = clip.volume;
				
				audioE2_4_GenocideRow1_Asset.pitch = clip.pitch * busPitch;
				pitch = clip.pitch;
				
				audioE2_4_GenocideRow1_Asset.loop = clip.loop;
				audioE2_4_GenocideRow1_Asset.Play();
			}
		}
	}

	public void audioE2_4_GenocideRow1_Asset_Stop()
	{
		if(audioE2_4_GenocideRow1_Asset != null)
		{
			audioE2_4_GenocideRow1_Asset.Stop();
		}
	}

	/// <summary>
	/// Lowers the volume by 1/speed per second, so from 0.6 with speed 2 it reaches 0 after 1.2 s.
	/// MoveTowards lands exactly on 0, which ends the loop before Stop.
	/// </summary>
	public IEnumerator _audioE2_4_GenocideRow1_Asset_Stop(float speed)
	{
		float startVol = audioE2_4_GenocideRow1_Asset.volume;
		while(audioE2_4_GenocideRow1_Asset.volume != 0)
		{
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * 1/speed);
			audioE2_4_GenocideRow1_Asset.volume = startVol;
			yield return null;
		}
		audioE2_4_GenocideRow1_Asset.Stop();
	}

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}

	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioE2_4_GenocideRow1_Asset != null)
		{
			audioE2_4_GenocideRow1_Asset.pitch = newPitch * pitch;
		}
		
		// Kept even when there is no source, so the next PlayEvent uses it.
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioE2_4_GenocideRow1_Asset != null)
		{
			audioE2_4_GenocideRow1_Asset.volume = newVolume * volume;
		}
		
		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state)
	{
		if(stateGroupName == group)
		{
			if(lastSavedState != state) //if state has changed
			{
				// Order matters: StartCoroutine runs each coroutine up to its first yield at once,
				// so the fade-out copies the old clip, position and volume before the fade-in
				// swaps in the new clip.
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());
				
				lastSavedState = state;
			}
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = E2_4_GenocideRow1_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_4_GenocideRow1_Asset.clip;
		source2.Play();
		// The position is set after Play so the copy carries on from where the main source was.
		source2.time = audioE2_4_GenocideRow1_Asset.time;
		source2.volume = audioE2_4_GenocideRow1_Asset.volume;
		source2.pitch = audioE2_4_GenocideRow1_Asset.pitch;
			
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while(source2.volume > 0)
		{
			// realtimeSinceStartup ignores time scale, and Lerp clamps t at 1. With fadeTime 2 and
			// a start of 0.6, the volume is 0.3 at 1 s and 0 at 2 s, which ends the loop.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		
		Destroy(source2);
	}

	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = E2_4_GenocideRow1_Asset.ReturnClip();
		if(info.clipName != "NULL")
		{
			// Only the volume comes from the new clip info; the pitch and loop keep their earlier
			// settings.
			volume = info.volume;
			float fadeTime = E2_4_GenocideRow1_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
	
			audioE2_4_GenocideRow1_Asset.volume = 0;

			audioE2_4_GenocideRow1_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioE2_4_GenocideRow1_Asset.Play();

			float startTime = Time.realtimeSinceStartup;
			while(audioE2_4_GenocideRow1_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_4_GenocideRow1_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			
			audioE2_4_GenocideRow1_Asset.volume = targetVolume;
		}
		else
		{
			// With no clip, the source keeps whatever it had at zero volume, and the stored volume
			// of 0 keeps later bus adjustments at 0.
			audioE2_4_GenocideRow1_Asset.volume = 0;
			volume = 0;
		}
	}
}
