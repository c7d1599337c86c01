/*
 * Drives a single AudioSource for this object from its asset class. Awake creates the source, sets
 * a linear falloff out to the asset's attenuation distance and hooks the bus's volume and pitch
 * events, plus the global state event when a state group is set. It then calls PlayEvent, which
 * loads and plays the clip named by the clip info. Bus handlers rescale the stored base volume and
 * pitch rather than the current source values. When this object's state group changes, the old
 * clip is moved to a temporary source and faded out while the new clip fades in on the main
 * source.
 */
using System.Collections;
using UnityEngine;

public class E2_5_UseKnifeOnFish : AudioEvent
{
    /// <summary>
    /// Each Awake overwrites this, so it holds the last instance to wake.
    /// </summary>
    public static E2_5_UseKnifeOnFish instance;
    public bool init = false;
    private AudioSource audioE2_5_UseKnifeOnFish_Asset;
    public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;
    private float volume = 1.0f;
    /// <summary>
    /// The bus factors start at 1, so until a bus event arrives the source plays at the clip's own
    /// volume and pitch.
    /// </summary>
    private float busVolume = 1.0f;
    private float pitch = 1.0f;
    private float busPitch = 1.0f;

	public void Awake()
	{
		instance = this;
		audioE2_5_UseKnifeOnFish_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_5_UseKnifeOnFish_Asset.maxDistance = E2_5_UseKnifeOnFish_Asset.ReturnAttenuation();
		audioE2_5_UseKnifeOnFish_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioE2_5_UseKnifeOnFish_Asset.spread = 20;
		audioE2_5_UseKnifeOnFish_Asset.playOnAwake = false;
		AudioBus _BUS = E2_5_UseKnifeOnFish_Asset.ReturnBusInstance();
		_BUS.OnVolumeAdjustment += AdjustVolumeFromBus;
		_BUS.OnPitchAdjustment += AdjustPitchFromBus;
		stateGroupName = E2_5_UseKnifeOnFish_Asset.ReturnStateGroupName();
		// Only a non-empty group from the asset enables switching, and the stored name becomes the
		// class name. The loop forced here is reset by PlayEvent to the clip info's value whenever
		// a clip is played.
		if (stateGroupName != string.Empty)
		{
			stateGroupName = "E2_5_UseKnifeOnFish";
			audioE2_5_UseKnifeOnFish_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		// PlayEvent does nothing until this flag is true.
		init = true;
		PlayEvent();
	}

	private void OnDestroy()
	{
		AudioBus _BUS = E2_5_UseKnifeOnFish_Asset.ReturnBusInstance();
		// Unsubscribing the state handler is harmless even if Awake skipped subscribing, since
		// removing a delegate that was never added does nothing.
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

			WwiseClipInfo info = E2_5_UseKnifeOnFish_Asset.ReturnClip();
			// A clip name of "NULL" means nothing is loaded or played.
			if (info.clipName != "NULL")
			{
				lastSavedState = info.initialStateName;
				audioE2_5_UseKnifeOnFish_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
				// The effective volume is the base times the bus factor, e.g. 0.5 × 0.8 = 0.4. The
				// base is stored next so that later bus changes scale from it.
				audioE2_5_UseKnifeOnFish_Asset.volume = info.volume * busVolume;
				volume = info.volume;
				audioE2_5_UseKnifeOnFish_Asset.pitch = info.pitch * busPitch;
				pitch = info.pitch;
				audioE2_5_UseKnifeOnFish_Asset.loop = info.loop;
				audioE2_5_UseKnifeOnFish_Asset.Play();
			}

			#endregion
		}
	}

	public void audioE2_5_UseKnifeOnFish_Asset_Stop()
	{
		if (audioE2_5_UseKnifeOnFish_Asset != null)
		{
			audioE2_5_UseKnifeOnFish_Asset.Stop();
		}
	}

	public IEnumerator _audioE2_5_UseKnifeOnFish_Asset_Stop(float speed)
    {
        float startVol = audioE2_5_UseKnifeOnFish_Asset.volume;
        while (audioE2_5_UseKnifeOnFish_Asset.volume != 0)
        {
            // The volume falls by 1/speed per second; at speed 0.5, a volume of 1 reaches 0 in 0.5
            // seconds. The loop ends once MoveTowards reaches exactly 0, and only then is the
            // source stopped.
            startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
            audioE2_5_UseKnifeOnFish_Asset.volume = startVol;
            yield return null;
        }
        audioE2_5_UseKnifeOnFish_Asset.Stop();
    }

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		// Uses scaled time, so the delay stretches when Time.timeScale is below 1.
		yield return new WaitForSeconds(delay);
		s.Play();
	}

	public void AdjustPitchFromBus(float newPitch)
	{
		#region Asset Code (Do not remove this comment)

		if (audioE2_5_UseKnifeOnFish_Asset != null)
		{
			audioE2_5_UseKnifeOnFish_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;

		#endregion
	}

	public void AdjustVolumeFromBus(float newVolume)
	{
		#region Asset Code (Do not remove this comment)

		if (audioE2_5_UseKnifeOnFish_Asset != null)
		{
			// The new bus volume multiplies the stored base volume. Saving busVolume lets
			// PlayEvent and the fade-in use it later.
			audioE2_5_UseKnifeOnFish_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;

		#endregion
	}

	public void StateUpdated(string group, string state)
	{
		#region State/switch Function Code (Do not remove this comment)
		// The handler acts only for its own group name and only when the state differs from the
		// last one recorded. A repeated state does not restart the crossfade.
		if (stateGroupName == group && lastSavedState != state)
		{
			// Must start before the fade-in. Each coroutine runs synchronously to its first yield,
			// so the copy picks up the old clip before it is replaced.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
		#endregion
	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = E2_5_UseKnifeOnFish_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_5_UseKnifeOnFish_Asset.clip;
		source2.Play();
		// Seeking after Play keeps the outgoing copy in step with where the main source had
		// reached.
		source2.time = audioE2_5_UseKnifeOnFish_Asset.time;
		source2.volume = audioE2_5_UseKnifeOnFish_Asset.volume;
		source2.pitch = audioE2_5_UseKnifeOnFish_Asset.pitch;

		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while (source2.volume > 0)
		{
			// Real time keeps the fade independent of Time.timeScale. Because Lerp clamps t to 1,
			// the volume hits 0 once fadeTime has passed, and the temporary source is destroyed.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
			yield return null;
		}
		Destroy(source2);
	}

	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = E2_5_UseKnifeOnFish_Asset.ReturnClip();
		if (info.clipName != "NULL")
		{
			volume = info.volume;
			float fadeTime = E2_5_UseKnifeOnFish_Asset.ReturnFadeInTime();
			// The target is computed once, e.g. a base of 0.6 with a bus of 0.5 gives 0.3. Only
			// the volume is updated, not pitch or loop.
			float targetVolume = volume * busVolume;
			audioE2_5_UseKnifeOnFish_Asset.volume = 0.0f;
			audioE2_5_UseKnifeOnFish_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioE2_5_UseKnifeOnFish_Asset.Play();

			float startTime = Time.realtimeSinceStartup;
			// A target of 0 skips the loop entirely. During the fade, any bus volume change is
			// overwritten by the next frame's Lerp.
			while (audioE2_5_UseKnifeOnFish_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_5_UseKnifeOnFish_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
				yield return null;
			}
			// Pins the exact target once the loop finishes.
			audioE2_5_UseKnifeOnFish_Asset.volume = targetVolume;
		}
		else
		{
			// Without a clip the source keeps running but silent. The zero base volume makes later
			// bus changes produce 0 too.
			audioE2_5_UseKnifeOnFish_Asset.volume = 0.0f;
			volume = 0.0f;
		}
	}
}
