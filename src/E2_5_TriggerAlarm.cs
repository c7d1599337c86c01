/*
 * Plays one sound on the object this component sits on. Awake adds an AudioSource, sets its
 * distance falloff from the asset class and subscribes to that asset's bus volume and pitch
 * events, and to global state changes when a state group is set; it then calls PlayEvent.
 * PlayEvent loads the clip named by the clip info from Resources under SFX/ and plays it. It keeps
 * the clip's own volume and pitch apart from the bus factors, so either one can change later and
 * the product is recomputed. A state change for this object's group starts two coroutines together
 * that crossfade: a temporary source fades the old clip out while the main source fades the new
 * clip in.
 */
using System.Collections;
using UnityEngine;

public class E2_5_TriggerAlarm : AudioEvent
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened instance.
    /// </summary>
    public static E2_5_TriggerAlarm instance;
    public bool init = false;
    private AudioSource audioE2_5_TriggerAlarm_Asset;
    public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;
    /// <summary>
    /// The base volume and pitch come from the clip info, and the bus fields hold the latest bus
    /// factors; the source gets their product, e.g. a base volume of 0.8 with a bus volume of 0.5
    /// gives 0.4.
    /// </summary>
    private float volume = 1.0f;
    private float busVolume = 1.0f;
    private float pitch = 1.0f;
    private float busPitch = 1.0f;

	public void Awake()
	{
		instance = this;
		audioE2_5_TriggerAlarm_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_5_TriggerAlarm_Asset.maxDistance = E2_5_TriggerAlarm_Asset.ReturnAttenuation();
		audioE2_5_TriggerAlarm_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioE2_5_TriggerAlarm_Asset.spread = 20;
		audioE2_5_TriggerAlarm_Asset.playOnAwake = false;
		AudioBus _BUS = E2_5_TriggerAlarm_Asset.ReturnBusInstance();
		_BUS.OnVolumeAdjustment += AdjustVolumeFromBus;
		_BUS.OnPitchAdjustment += AdjustPitchFromBus;
		stateGroupName = E2_5_TriggerAlarm_Asset.ReturnStateGroupName();
		// A non-empty group from the asset turns on state switching, and the name is then replaced
		// by the class name, which StateUpdated compares against. PlayEvent below sets loop from
		// the clip info, so the forced loop only stays when no clip is played.
		if (stateGroupName != string.Empty)
		{
			stateGroupName = "E2_5_TriggerAlarm";
			audioE2_5_TriggerAlarm_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		// Must come before PlayEvent, whose body is skipped while init is false.
		init = true;
		PlayEvent();
	}

	private void OnDestroy()
	{
		AudioBus _BUS = E2_5_TriggerAlarm_Asset.ReturnBusInstance();
		// Removing the state handler below does nothing harmful when Awake never added it, since
		// removing an unsubscribed delegate is a no-op.
		if (_BUS != null)
		{
			_BUS.OnVolumeAdjustment -= AdjustVolumeFromBus;
			_BUS.OnPitchAdjustment -= AdjustPitchFromBus;
		}
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	public override void PlayEvent()
	{
		if (init)
		{
			#region Asset Code (Do not remove this comment)

			WwiseClipInfo info = E2_5_TriggerAlarm_Asset.ReturnClip();
			// "NULL" marks that there is no clip; the source is then left as it was.
			if (info.clipName != "NULL")
			{
				// Recording the initial state means a later StateUpdated with the same state does
				// nothing.
				lastSavedState = info.initialStateName;
				audioE2_5_TriggerAlarm_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
				audioE2_5_TriggerAlarm_Asset.volume = info.volume * busVolume;
				volume = info.volume;
				audioE2_5_TriggerAlarm_Asset.pitch = info.pitch * busPitch;
				pitch = info.pitch;
				audioE2_5_TriggerAlarm_Asset.loop = info.loop;
				audioE2_5_TriggerAlarm_Asset.Play();
			}

			#endregion
		}
	}

	public void audioE2_5_TriggerAlarm_Asset_Stop()
	{
		if (audioE2_5_TriggerAlarm_Asset != null)
		{
			audioE2_5_TriggerAlarm_Asset.Stop();
		}
	}

	public IEnumerator _audioE2_5_TriggerAlarm_Asset_Stop(float speed)
    {
        float startVol = audioE2_5_TriggerAlarm_Asset.volume;
        while (audioE2_5_TriggerAlarm_Asset.volume != 0)
        {
            // Each frame steps by deltaTime divided by speed, so speed is the number of seconds a
            // fade from volume 1 would take; from 0.6 with a speed of 2 the fade lasts 1.2
            // seconds. MoveTowards lands exactly on 0, which ends the loop.
            startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
            audioE2_5_TriggerAlarm_Asset.volume = startVol;
            yield return null;
        }
        audioE2_5_TriggerAlarm_Asset.Stop();
    }

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		// WaitForSeconds counts scaled game time.
		yield return new WaitForSeconds(delay);
		s.Play();
	}

	public void AdjustPitchFromBus(float newPitch)
	{
		#region Asset Code (Do not remove this comment)

		if (audioE2_5_TriggerAlarm_Asset != null)
		{
			// The bus factor is applied on top of the stored base pitch. busPitch is kept so that
			// the next PlayEvent applies it to a new clip.
			audioE2_5_TriggerAlarm_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;

		#endregion
	}

	public void AdjustVolumeFromBus(float newVolume)
	{
		#region Asset Code (Do not remove this comment)

		if (audioE2_5_TriggerAlarm_Asset != null)
		{
			audioE2_5_TriggerAlarm_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;

		#endregion
	}

	public void StateUpdated(string group, string state)
	{
		#region State/switch Function Code (Do not remove this comment)
		if (stateGroupName == group && lastSavedState != state)
		{
			// StartCoroutine runs each coroutine up to its first yield straight away. The fade-out
			// therefore copies the current clip, time and volume before the fade-in swaps the clip
			// and zeroes the volume. Swapping these two calls would copy the new, silent clip.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
		#endregion
	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = E2_5_TriggerAlarm_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_5_TriggerAlarm_Asset.clip;
		source2.Play();
		// Setting time after Play seeks the copy to the main source's position, so the old sound
		// carries on without a jump.
		source2.time = audioE2_5_TriggerAlarm_Asset.time;
		source2.volume = audioE2_5_TriggerAlarm_Asset.volume;
		source2.pitch = audioE2_5_TriggerAlarm_Asset.pitch;

		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while (source2.volume > 0)
		{
			// Real time makes the fade ignore Time.timeScale, and the fade-in time also sets the
			// fade-out length. Lerp clamps t at 1, so the volume reaches 0 and the loop ends; from
			// 0.6 over 2 seconds it is 0.3 after 1 second.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
			yield return null;
		}
		Destroy(source2);
	}

	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = E2_5_TriggerAlarm_Asset.ReturnClip();
		if (info.clipName != "NULL")
		{
			volume = info.volume;
			float fadeTime = E2_5_TriggerAlarm_Asset.ReturnFadeInTime();
			// Only the volume is refreshed here; pitch and loop keep their earlier values.
			float targetVolume = volume * busVolume;
			audioE2_5_TriggerAlarm_Asset.volume = 0.0f;
			audioE2_5_TriggerAlarm_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioE2_5_TriggerAlarm_Asset.Play();

			float startTime = Time.realtimeSinceStartup;
			// When targetVolume is 0 the loop is skipped. Each frame overwrites the volume, so a
			// bus change during the fade is replaced by a value based on the busVolume read before
			// the loop.
			while (audioE2_5_TriggerAlarm_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_5_TriggerAlarm_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
				yield return null;
			}
			audioE2_5_TriggerAlarm_Asset.volume = targetVolume;
		}
		else
		{
			// With no clip the source is silenced, not stopped. A zero base volume keeps later bus
			// adjustments at 0.
			audioE2_5_TriggerAlarm_Asset.volume = 0.0f;
			volume = 0.0f;
		}
	}
}
