/*
 * Plays one sound effect on an AudioSource that this component adds. The clip is loaded from
 * Resources/SFX by the name E2_2_HeadPlacement_Asset returns, and its level is scaled by the
 * values an AudioBus pushes in. Awake configures the source and subscribes to the bus. If a state
 * group is reported, it also subscribes to AudioWrapper state changes. It then plays at once. A
 * state change cross-fades: a temporary copy of the old clip fades out while the main source
 * restarts on the new clip from silence.
 */
using System.Collections;
using UnityEngine;

public class E2_2_HeadPlacement : AudioEvent
{
	public static E2_2_HeadPlacement instance;
	public bool init = false;
	AudioSource audioE2_2_HeadPlacement_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;

	/// <summary>
	/// Base values from the clip info are kept apart from the bus values, so either can change and
	/// the product is rebuilt: base 0.8 with bus 0.5 plays at 0.4.
	/// </summary>
	float volume = 1f;
	float busVolume = 1f;
	float pitch = 1f;
	float busPitch = 1f;

	public void Awake()
	{
		instance = this;
		audioE2_2_HeadPlacement_Asset = gameObject.AddComponent<AudioSource>();
        audioE2_2_HeadPlacement_Asset.maxDistance = E2_2_HeadPlacement_Asset.ReturnAttenuation();
        audioE2_2_HeadPlacement_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioE2_2_HeadPlacement_Asset.spread = 20f;
        audioE2_2_HeadPlacement_Asset.playOnAwake = false;

        AudioBus bus = E2_2_HeadPlacement_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;

		stateGroupName = E2_2_HeadPlacement_Asset.ReturnStateGroupName();
		
		if (stateGroupName != string.Empty)
		{
			stateGroupName = "E2_2_HeadPlacement";
			// PlayEvent below then assigns loop from the clip info, so this value lasts only until
			// that call.
			audioE2_2_HeadPlacement_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}

		init = true;
		// init has to be true first, because PlayEvent does nothing while it is false.
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = E2_2_HeadPlacement_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	public override void PlayEvent()
	{
		if (init)
		{
			WwiseClipInfo info = E2_2_HeadPlacement_Asset.ReturnClip();
			
			if (info.clipName != "NULL")
			{
				lastSavedState = info.initialStateName;
				audioE2_2_HeadPlacement_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
				audioE2_2_HeadPlacement_Asset.volume = info.volume * busVolume;
				volume = info.volume;
				audioE2_2_HeadPlacement_Asset.pitch = info.pitch * busPitch;
				pitch = info.pitch;
				audioE2_2_HeadPlacement_Asset.loop = info.loop;
				audioE2_2_HeadPlacement_Asset.Play();
			}
            
		}
	}

	public void audioE2_2_HeadPlacement_Asset_Stop()
    {
		if (audioE2_2_HeadPlacement_Asset != null)
        {
			audioE2_2_HeadPlacement_Asset.Stop();
		}
    }
	public IEnumerator _audioE2_2_HeadPlacement_Asset_Stop(float speed)
    {
		float startVol = audioE2_2_HeadPlacement_Asset.volume;
		while (audioE2_2_HeadPlacement_Asset.volume != 0)
        {
            // Each frame lowers the level by deltaTime/speed, so speed is seconds per full unit of
            // volume: speed 2 from 0.5 takes 1 s. MoveTowards lands exactly on 0, which the loop
            // test needs.
            startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
            audioE2_2_HeadPlacement_Asset.volume = startVol;
			yield return null;
		}
		audioE2_2_HeadPlacement_Asset.Stop();	
    }

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch)
	{
		if (audioE2_2_HeadPlacement_Asset != null)
		{
			audioE2_2_HeadPlacement_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if (audioE2_2_HeadPlacement_Asset != null)
		{
			audioE2_2_HeadPlacement_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state)
	{
		if (stateGroupName == group && lastSavedState != state)
		{
			// StartCoroutine runs each coroutine to its first yield at once. So this copy takes
			// the old clip, time and volume before the next call zeroes the volume and swaps the
			// clip; the other order would copy the new, silent clip.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = E2_2_HeadPlacement_Asset.ReturnFadeInTime();

		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_2_HeadPlacement_Asset.clip;
		source2.Play();
		source2.time = audioE2_2_HeadPlacement_Asset.time;
		source2.volume = audioE2_2_HeadPlacement_Asset.volume;
		source2.pitch = audioE2_2_HeadPlacement_Asset.pitch;

        float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while (source2.volume > 0)
		{
			// Real time ignores timeScale, and Lerp clamps t to 1: with a 2 s fade from 0.6 the
			// level is 0.3 after 1 s and 0 at 2 s, which ends the loop.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}

		Destroy(source2);
	}

	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = E2_2_HeadPlacement_Asset.ReturnClip();

		if (info.clipName != "NULL")
		{
			volume = info.volume;
			float fadeTime = E2_2_HeadPlacement_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			audioE2_2_HeadPlacement_Asset.volume = 0;
			audioE2_2_HeadPlacement_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioE2_2_HeadPlacement_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			while (audioE2_2_HeadPlacement_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_2_HeadPlacement_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}

			//Failsafe
			audioE2_2_HeadPlacement_Asset.volume = targetVolume;
		}
		else
		{
			// With no clip the old clip keeps playing at volume 0, and the zero base keeps later
			// bus changes silent until PlayEvent runs again.
			audioE2_2_HeadPlacement_Asset.volume = 0;
			volume = 0;
		}
	}
}
