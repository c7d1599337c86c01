/*
 * Gives one sound effect its own AudioSource, fed from E2_2_PickUpFlowers_Asset and kept in step
 * with an AudioBus. The source's level and pitch are always the stored base times the last bus
 * value. Awake sets up the source and subscriptions before calling PlayEvent, which loads the clip
 * from Resources/SFX and starts it. For a reported state group, AudioWrapper state changes
 * cross-fade from the playing clip to a freshly loaded one over the asset's fade time.
 */
using System.Collections;
using UnityEngine;

public class E2_2_PickUpFlowers : AudioEvent
{
	public static E2_2_PickUpFlowers instance;
	public bool init = false;
	AudioSource audioE2_2_PickUpFlowers_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;

	/// <summary>
	/// Unscaled values from the last clip info; the bus handlers multiply these, never the source's
	/// current level.
	/// </summary>
	float volume = 1f;
	float busVolume = 1f;
	float pitch = 1f;
	float busPitch = 1f;

	public void Awake()
	{
		instance = this;
		audioE2_2_PickUpFlowers_Asset = gameObject.AddComponent<AudioSource>();
        audioE2_2_PickUpFlowers_Asset.maxDistance = E2_2_PickUpFlowers_Asset.ReturnAttenuation();
        audioE2_2_PickUpFlowers_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioE2_2_PickUpFlowers_Asset.spread = 20f;
        audioE2_2_PickUpFlowers_Asset.playOnAwake = false;

        AudioBus bus = E2_2_PickUpFlowers_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;

		stateGroupName = E2_2_PickUpFlowers_Asset.ReturnStateGroupName();
		
		if (stateGroupName != string.Empty)
		{
			stateGroupName = "E2_2_PickUpFlowers";
			// This forced loop is replaced by info.loop when PlayEvent runs at the end of Awake.
			audioE2_2_PickUpFlowers_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}

		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = E2_2_PickUpFlowers_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	public override void PlayEvent()
	{
		if (init)
		{
			WwiseClipInfo info = E2_2_PickUpFlowers_Asset.ReturnClip();
			
			if (info.clipName != "NULL")
			{
				lastSavedState = info.initialStateName;
				audioE2_2_PickUpFlowers_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
				// Applied as clip volume times bus volume, e.g. 0.8 × 0.5 = 0.4, while the field
				// keeps the unscaled 0.8.
				audioE2_2_PickUpFlowers_Asset.volume = info.volume * busVolume;
				volume = info.volume;
				audioE2_2_PickUpFlowers_Asset.pitch = info.pitch * busPitch;
				pitch = info.pitch;
				audioE2_2_PickUpFlowers_Asset.loop = info.loop;
				audioE2_2_PickUpFlowers_Asset.Play();
			}
            
		}
	}

	public void audioE2_2_PickUpFlowers_Asset_Stop()
    {
		if (audioE2_2_PickUpFlowers_Asset != null)
        {
			audioE2_2_PickUpFlowers_Asset.Stop();
		}
    }
	public IEnumerator _audioE2_2_PickUpFlowers_Asset_Stop(float speed)
    {
		float startVol = audioE2_2_PickUpFlowers_Asset.volume;
		// Ends only at exactly 0, which MoveTowards reaches because it returns the target once
		// within one step.
		while (audioE2_2_PickUpFlowers_Asset.volume != 0)
        {
            startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
            audioE2_2_PickUpFlowers_Asset.volume = startVol;
			yield return null;
		}
		audioE2_2_PickUpFlowers_Asset.Stop();	
    }

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch)
	{
		if (audioE2_2_PickUpFlowers_Asset != null)
		{
			// Bus pitch multiplies the base: base 1.2 with bus 0.5 gives 0.6.
			audioE2_2_PickUpFlowers_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if (audioE2_2_PickUpFlowers_Asset != null)
		{
			audioE2_2_PickUpFlowers_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state)
	{
		if (stateGroupName == group && lastSavedState != state)
		{
			// Both coroutines start in this frame and run up to their first yield in this order,
			// so the copy captures the old clip before the main source is changed.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = E2_2_PickUpFlowers_Asset.ReturnFadeInTime();

		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_2_PickUpFlowers_Asset.clip;
		source2.Play();
		source2.time = audioE2_2_PickUpFlowers_Asset.time;
		source2.volume = audioE2_2_PickUpFlowers_Asset.volume;
		source2.pitch = audioE2_2_PickUpFlowers_Asset.pitch;

        float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while (source2.volume > 0)
		{
			// The fade-in time from the asset also sets this fade-out length, so both halves of
			// the cross-fade take equally long.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}

		Destroy(source2);
	}

	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = E2_2_PickUpFlowers_Asset.ReturnClip();

		if (info.clipName != "NULL")
		{
			// Only the base volume is refreshed; pitch and loop stay as PlayEvent last set them.
			volume = info.volume;
			float fadeTime = E2_2_PickUpFlowers_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			audioE2_2_PickUpFlowers_Asset.volume = 0;
			audioE2_2_PickUpFlowers_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioE2_2_PickUpFlowers_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			// A target of 0 skips the loop; otherwise base 0.8 with bus 0.5 climbs from 0 to 0.4.
			while (audioE2_2_PickUpFlowers_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_2_PickUpFlowers_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}

			//Failsafe
			audioE2_2_PickUpFlowers_Asset.volume = targetVolume;
		}
		else
		{
			audioE2_2_PickUpFlowers_Asset.volume = 0;
			volume = 0;
		}
	}
}
