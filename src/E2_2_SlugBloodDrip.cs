/*
 * Plays one sound effect through an AudioSource added at wake-up, reading its setup and clips from
 * Area1_BloodDrip_Asset. The state group it answers to is still named E2_2_SlugBloodDrip. AudioBus
 * events rescale the stored base volume and pitch. On a matching AudioWrapper state change, a
 * temporary source carries the old clip out while the main source fades the new clip in.
 */
using System.Collections;
using UnityEngine;

public class E2_2_SlugBloodDrip : AudioEvent
{
	public static E2_2_SlugBloodDrip instance;
	public bool init = false;
	/// <summary>
	/// The one persistent source; bus handlers, the stop methods and the cross-fade all write to
	/// it.
	/// </summary>
	AudioSource audioArea1_BloodDrip_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;

	float volume = 1f;
	float busVolume = 1f;
	float pitch = 1f;
	float busPitch = 1f;

	public void Awake()
	{
		instance = this;
		audioArea1_BloodDrip_Asset = gameObject.AddComponent<AudioSource>();
        audioArea1_BloodDrip_Asset.maxDistance = Area1_BloodDrip_Asset.ReturnAttenuation();
        audioArea1_BloodDrip_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioArea1_BloodDrip_Asset.spread = 20f;
        audioArea1_BloodDrip_Asset.playOnAwake = false;

        AudioBus bus = Area1_BloodDrip_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;

		stateGroupName = Area1_BloodDrip_Asset.ReturnStateGroupName();
		
		if (stateGroupName != string.Empty)
		{
			// This literal, not a name from Area1_BloodDrip_Asset, is what StateUpdated matches
			// incoming groups against.
			stateGroupName = "E2_2_SlugBloodDrip";
			audioArea1_BloodDrip_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}

		init = true;
		// PlayEvent is ignored until init is set, so it must be set first.
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = Area1_BloodDrip_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	public override void PlayEvent()
	{
		if (init)
		{
			WwiseClipInfo info = Area1_BloodDrip_Asset.ReturnClip();
			
			// The literal "NULL" marks a missing clip; the source is then left untouched.
			if (info.clipName != "NULL")
			{
				lastSavedState = info.initialStateName;
				audioArea1_BloodDrip_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
				audioArea1_BloodDrip_Asset.volume = info.volume * busVolume;
				volume = info.volume;
				audioArea1_BloodDrip_Asset.pitch = info.pitch * busPitch;
				pitch = info.pitch;
				audioArea1_BloodDrip_Asset.loop = info.loop;
				audioArea1_BloodDrip_Asset.Play();
			}
            
		}
	}

	public void audioArea1_BloodDrip_Asset_Stop()
    {
		if (audioArea1_BloodDrip_Asset != null)
        {
			audioArea1_BloodDrip_Asset.Stop();
		}
    }
	public IEnumerator _audioArea1_BloodDrip_Asset_Stop(float speed)
    {
		float startVol = audioArea1_BloodDrip_Asset.volume;
		while (audioArea1_BloodDrip_Asset.volume != 0)
        {
            // Each frame removes deltaTime/speed: at 60 fps with speed 1, 1/60 per frame, so a
            // full-volume source falls silent in about 1 s.
            startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
            audioArea1_BloodDrip_Asset.volume = startVol;
			yield return null;
		}
		audioArea1_BloodDrip_Asset.Stop();	
    }

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch)
	{
		if (audioArea1_BloodDrip_Asset != null)
		{
			audioArea1_BloodDrip_Asset.pitch = newPitch * pitch;
		}
		// Stored even without a source, so the next PlayEvent applies it.
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if (audioArea1_BloodDrip_Asset != null)
		{
			audioArea1_BloodDrip_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state)
	{
		if (stateGroupName == group && lastSavedState != state)
		{
			// The fade-out copy must start first, since it reads the clip, time and volume the
			// next coroutine immediately overwrites.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = Area1_BloodDrip_Asset.ReturnFadeInTime();

		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioArea1_BloodDrip_Asset.clip;
		source2.Play();
		// Copying the position makes the fading copy continue where the main source was.
		source2.time = audioArea1_BloodDrip_Asset.time;
		source2.volume = audioArea1_BloodDrip_Asset.volume;
		source2.pitch = audioArea1_BloodDrip_Asset.pitch;

        float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while (source2.volume > 0)
		{
			// t is elapsed real time over the fade time, clamped by Lerp: after 1 s of a 4 s fade
			// from 0.8 the level is 0.6.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}

		Destroy(source2);
	}

	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = Area1_BloodDrip_Asset.ReturnClip();

		if (info.clipName != "NULL")
		{
			volume = info.volume;
			float fadeTime = Area1_BloodDrip_Asset.ReturnFadeInTime();
			// A base of 0.5 with bus 0.6 gives a target of 0.3, reached when t hits 1.
			float targetVolume = volume * busVolume;
			audioArea1_BloodDrip_Asset.volume = 0;
			audioArea1_BloodDrip_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioArea1_BloodDrip_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			while (audioArea1_BloodDrip_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioArea1_BloodDrip_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}

			//Failsafe
			audioArea1_BloodDrip_Asset.volume = targetVolume;
		}
		else
		{
			// With no clip the old clip keeps playing at volume 0, and a zero base keeps later bus
			// changes silent.
			audioArea1_BloodDrip_Asset.volume = 0;
			volume = 0;
		}
	}
}
