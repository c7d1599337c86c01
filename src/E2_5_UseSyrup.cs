/*
 * Plays this event's sound through one AudioSource held in the audioArea2_FliesHigh_Asset field,
 * configured from Area2_FliesHigh_Asset. Awake creates the source, sets a linear falloff and
 * subscribes to bus volume and pitch changes, plus state changes when the asset names a state
 * group. It then calls PlayEvent, which plays the clip from the clip info. PlayEvent also sends a
 * stop message for a differently named source on the same GameObject. On a state change, two
 * coroutines crossfade from the old clip on a temporary source to the new clip on the main source.
 */
using System.Collections;
using UnityEngine;

public class E2_5_UseSyrup : AudioEvent
{
    /// <summary>
    /// Holds whichever instance ran Awake last.
    /// </summary>
    public static E2_5_UseSyrup instance;
    public bool init = false;
    private AudioSource audioArea2_FliesHigh_Asset;
    public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;
    /// <summary>
    /// Base values from the clip info are kept apart from the bus factors; the source always
    /// receives base × bus.
    /// </summary>
    private float volume = 1.0f;
    private float busVolume = 1.0f;
    private float pitch = 1.0f;
    private float busPitch = 1.0f;

	public void Awake()
	{
		instance = this;
		audioArea2_FliesHigh_Asset = gameObject.AddComponent<AudioSource>();
		audioArea2_FliesHigh_Asset.maxDistance = Area2_FliesHigh_Asset.ReturnAttenuation();
		audioArea2_FliesHigh_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioArea2_FliesHigh_Asset.spread = 20;
		audioArea2_FliesHigh_Asset.playOnAwake = false;
		AudioBus _BUS = Area2_FliesHigh_Asset.ReturnBusInstance();
		_BUS.OnVolumeAdjustment += AdjustVolumeFromBus;
		_BUS.OnPitchAdjustment += AdjustPitchFromBus;
		stateGroupName = Area2_FliesHigh_Asset.ReturnStateGroupName();
		// A non-empty group from the asset enables switching, and the name is replaced with the
		// class name for matching in StateUpdated. PlayEvent then sets loop from the clip info
		// when it plays a clip.
		if (stateGroupName != string.Empty)
		{
			stateGroupName = "E2_5_UseSyrup";
			audioArea2_FliesHigh_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		// Set before PlayEvent so its init check passes.
		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		// The bus handlers and the state handler are all removed; removing the state handler is
		// harmless if Awake never added it.
		AudioBus _BUS = Area2_FliesHigh_Asset.ReturnBusInstance();
		_BUS.OnVolumeAdjustment -= AdjustVolumeFromBus;
		_BUS.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	public override void PlayEvent()
	{
		if (init)
		{
			#region Asset Code (Do not remove this comment)

			WwiseClipInfo info = Area2_FliesHigh_Asset.ReturnClip();
			// A "NULL" clip name leaves the source untouched.
			if (info.clipName != "NULL")
			{
				lastSavedState = info.initialStateName;
				audioArea2_FliesHigh_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
				// For example, a clip volume of 0.9 with a bus volume of 0.5 plays at 0.45. The
				// 0.9 is stored as the base for later bus changes.
				audioArea2_FliesHigh_Asset.volume = info.volume * busVolume;
				volume = info.volume;
				audioArea2_FliesHigh_Asset.pitch = info.pitch * busPitch;
				pitch = info.pitch;
				audioArea2_FliesHigh_Asset.loop = info.loop;
				audioArea2_FliesHigh_Asset.Play();
			}

			#endregion
			#region Switch/State Content Stop Code (Do not remove this comment)
			// Calls a method of that name on any component of this GameObject, passing 1f as its
			// argument. DontRequireReceiver avoids an error when no component has such a method.
			// This runs whenever init is true, even if no clip was played.
			SendMessage("_audioArea2_FliesLow_Asset_Stop", 1f, SendMessageOptions.DontRequireReceiver);
			#endregion
		}
	}

	public void audioArea2_FliesHigh_Asset_Stop()
	{
		if (audioArea2_FliesHigh_Asset != null)
		{
			audioArea2_FliesHigh_Asset.Stop();
		}
	}

	public IEnumerator _audioArea2_FliesHigh_Asset_Stop(float speed)
    {
        float startVol = audioArea2_FliesHigh_Asset.volume;
        while (audioArea2_FliesHigh_Asset.volume != 0)
        {
            // The step is deltaTime/speed per frame, so a speed of 1 takes volume 1 to 0 in one
            // second. MoveTowards stops exactly at 0, ending the loop before Stop.
            startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
            audioArea2_FliesHigh_Asset.volume = startVol;
            yield return null;
        }
        audioArea2_FliesHigh_Asset.Stop();
    }

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		// The wait is in scaled seconds.
		yield return new WaitForSeconds(delay);
		s.Play();
	}

	public void AdjustPitchFromBus(float newPitch)
	{
		#region Asset Code (Do not remove this comment)

		if (audioArea2_FliesHigh_Asset != null)
		{
			// The pitch is the base pitch times the bus factor, and the factor is saved for the
			// next PlayEvent.
			audioArea2_FliesHigh_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;

		#endregion
	}

	public void AdjustVolumeFromBus(float newVolume)
	{
		#region Asset Code (Do not remove this comment)

		if (audioArea2_FliesHigh_Asset != null)
		{
			audioArea2_FliesHigh_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;

		#endregion
	}

	public void StateUpdated(string group, string state)
	{
		#region State/switch Function Code (Do not remove this comment)
		// Only this class's group name and a state different from lastSavedState start a
		// crossfade.
		if (stateGroupName == group && lastSavedState != state)
		{
			// The order matters: the fade-out runs synchronously to its first yield and copies the
			// old clip, time and volume before the fade-in replaces the clip and sets the volume
			// to 0.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
		#endregion
	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = Area2_FliesHigh_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioArea2_FliesHigh_Asset.clip;
		source2.Play();
		// Seeking after Play continues the old clip from the main source's position.
		source2.time = audioArea2_FliesHigh_Asset.time;
		source2.volume = audioArea2_FliesHigh_Asset.volume;
		source2.pitch = audioArea2_FliesHigh_Asset.pitch;

		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while (source2.volume > 0)
		{
			// realtimeSinceStartup makes the fade ignore timeScale, and the fade-in time also sets
			// the fade-out length. Lerp clamps t to 1, so the volume reaches 0 and the temporary
			// source is destroyed; from 0.4 over 2 seconds it is 0.2 at 1 second.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
			yield return null;
		}
		Destroy(source2);
	}

	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = Area2_FliesHigh_Asset.ReturnClip();
		if (info.clipName != "NULL")
		{
			volume = info.volume;
			float fadeTime = Area2_FliesHigh_Asset.ReturnFadeInTime();
			// This target is fixed for the whole fade; pitch and loop are not updated here.
			float targetVolume = volume * busVolume;
			audioArea2_FliesHigh_Asset.volume = 0.0f;
			audioArea2_FliesHigh_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioArea2_FliesHigh_Asset.Play();

			float startTime = Time.realtimeSinceStartup;
			// The loop is skipped when the target is 0, and a bus change mid-fade is overwritten
			// by the next Lerp.
			while (audioArea2_FliesHigh_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioArea2_FliesHigh_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
				yield return null;
			}
			audioArea2_FliesHigh_Asset.volume = targetVolume;
		}
		else
		{
			// The source is silenced rather than stopped, and the zero base volume keeps bus
			// adjustments from raising it.
			audioArea2_FliesHigh_Asset.volume = 0.0f;
			volume = 0.0f;
		}
	}
}
