/*
 * Drives one sound effect through its own AudioSource, using E2_2_KillTubeCollapse_Asset for
 * range, bus, state group, clip info and fade time. Bus events rescale the stored base volume and
 * pitch. When the asset reports a state group, AudioWrapper state changes swap the clip with a
 * cross-fade: a temporary second source fades the old clip out while the main source fades the new
 * one in. Awake plays the clip immediately, and OnDestroy drops every subscription.
 */
using System.Collections;
using UnityEngine;

public class E2_2_KillTubeCollapse : AudioEvent
{
	/// <summary>
	/// Each Awake overwrites this, so with several copies it points to the one woken last.
	/// </summary>
	public static E2_2_KillTubeCollapse instance;
	public bool init = false;
	AudioSource audioE2_2_KillTubeCollapse_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;

	float volume = 1f;
	float busVolume = 1f;
	float pitch = 1f;
	float busPitch = 1f;

	public void Awake()
	{
		instance = this;
		audioE2_2_KillTubeCollapse_Asset = gameObject.AddComponent<AudioSource>();
        audioE2_2_KillTubeCollapse_Asset.maxDistance = E2_2_KillTubeCollapse_Asset.ReturnAttenuation();
        audioE2_2_KillTubeCollapse_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioE2_2_KillTubeCollapse_Asset.spread = 20f;
        audioE2_2_KillTubeCollapse_Asset.playOnAwake = false;

        AudioBus bus = E2_2_KillTubeCollapse_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;

		stateGroupName = E2_2_KillTubeCollapse_Asset.ReturnStateGroupName();
		
		// The asset's group name serves only as a non-empty test; it is then replaced by this
		// class's name, which StateUpdated compares with the incoming group.
		if (stateGroupName != string.Empty)
		{
			stateGroupName = "E2_2_KillTubeCollapse";
			audioE2_2_KillTubeCollapse_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}

		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = E2_2_KillTubeCollapse_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		// Removing a handler that was never added, as when no state group was reported, does
		// nothing for a C# event.
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	public override void PlayEvent()
	{
		if (init)
		{
			WwiseClipInfo info = E2_2_KillTubeCollapse_Asset.ReturnClip();
			
			if (info.clipName != "NULL")
			{
				// This seeds the state StateUpdated compares against, so a later change to that
				// same state starts no cross-fade.
				lastSavedState = info.initialStateName;
				audioE2_2_KillTubeCollapse_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
				audioE2_2_KillTubeCollapse_Asset.volume = info.volume * busVolume;
				volume = info.volume;
				audioE2_2_KillTubeCollapse_Asset.pitch = info.pitch * busPitch;
				pitch = info.pitch;
				audioE2_2_KillTubeCollapse_Asset.loop = info.loop;
				audioE2_2_KillTubeCollapse_Asset.Play();
			}
            
		}
	}

	public void audioE2_2_KillTubeCollapse_Asset_Stop()
    {
		if (audioE2_2_KillTubeCollapse_Asset != null)
        {
			audioE2_2_KillTubeCollapse_Asset.Stop();
		}
    }
	public IEnumerator _audioE2_2_KillTubeCollapse_Asset_Stop(float speed)
    {
		float startVol = audioE2_2_KillTubeCollapse_Asset.volume;
		while (audioE2_2_KillTubeCollapse_Asset.volume != 0)
        {
            // A speed of 0 makes the step infinite, and MoveTowards then snaps to 0 on the first
            // frame.
            startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
            audioE2_2_KillTubeCollapse_Asset.volume = startVol;
			yield return null;
		}
		audioE2_2_KillTubeCollapse_Asset.Stop();	
    }

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		// WaitForSeconds counts scaled time, so with timeScale 0 the Play never happens.
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch)
	{
		if (audioE2_2_KillTubeCollapse_Asset != null)
		{
			audioE2_2_KillTubeCollapse_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if (audioE2_2_KillTubeCollapse_Asset != null)
		{
			audioE2_2_KillTubeCollapse_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state)
	{
		// A repeat of the current state, or a state for another group, does nothing.
		if (stateGroupName == group && lastSavedState != state)
		{
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = E2_2_KillTubeCollapse_Asset.ReturnFadeInTime();

		// Only clip, time, volume and pitch are copied; distance, rolloff, spread and loop keep
		// AudioSource defaults.
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_2_KillTubeCollapse_Asset.clip;
		source2.Play();
		source2.time = audioE2_2_KillTubeCollapse_Asset.time;
		source2.volume = audioE2_2_KillTubeCollapse_Asset.volume;
		source2.pitch = audioE2_2_KillTubeCollapse_Asset.pitch;

        float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while (source2.volume > 0)
		{
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}

		// A start volume of 0 skips the loop, so the copy is removed in the same frame it was
		// made.
		Destroy(source2);
	}

	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		// The new state is not passed in; which clip comes back is decided by
		// E2_2_KillTubeCollapse_Asset.
		WwiseClipInfo info = E2_2_KillTubeCollapse_Asset.ReturnClip();

		if (info.clipName != "NULL")
		{
			volume = info.volume;
			float fadeTime = E2_2_KillTubeCollapse_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			audioE2_2_KillTubeCollapse_Asset.volume = 0;
			audioE2_2_KillTubeCollapse_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioE2_2_KillTubeCollapse_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			while (audioE2_2_KillTubeCollapse_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_2_KillTubeCollapse_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}

			//Failsafe
			audioE2_2_KillTubeCollapse_Asset.volume = targetVolume;
		}
		else
		{
			audioE2_2_KillTubeCollapse_Asset.volume = 0;
			volume = 0;
		}
	}
}
