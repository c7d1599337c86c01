/*
 * Plays this object's ambience through one AudioSource that Awake adds and configures from
 * Area2_Ambience_Asset. It uses linear falloff, a bus subscription for volume and pitch, and a
 * state subscription when the asset gives a state group. Awake ends by calling PlayEvent, which
 * loads the clip named by the clip info from Resources under SFX/ and plays it. The base volume
 * and pitch are stored separately from the bus factors, and every update sets the source to their
 * product. A state change for this group crossfades: the old clip moves to a temporary source that
 * fades out while the new clip fades in on the main one.
 */
using System.Collections;
using UnityEngine;

public class E2_Ambience : AudioEvent
{
    /// <summary>
    /// Awake assigns this, so later instances replace earlier ones.
    /// </summary>
    public static E2_Ambience instance;
    public bool init = false;
    private AudioSource audioArea2_Ambience_Asset;
    public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;
    private float volume = 1.0f;
    /// <summary>
    /// These start at 1 so that a clip played before any bus event uses its own volume and pitch.
    /// </summary>
    private float busVolume = 1.0f;
    private float pitch = 1.0f;
    private float busPitch = 1.0f;

	public void Awake()
	{
		instance = this;
		audioArea2_Ambience_Asset = gameObject.AddComponent<AudioSource>();
		audioArea2_Ambience_Asset.maxDistance = Area2_Ambience_Asset.ReturnAttenuation();
		audioArea2_Ambience_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioArea2_Ambience_Asset.spread = 20;
		audioArea2_Ambience_Asset.playOnAwake = false;
		AudioBus _BUS = Area2_Ambience_Asset.ReturnBusInstance();
		_BUS.OnVolumeAdjustment += AdjustVolumeFromBus;
		_BUS.OnPitchAdjustment += AdjustPitchFromBus;
		stateGroupName = Area2_Ambience_Asset.ReturnStateGroupName();
		// Switching is enabled only for a non-empty group from the asset, and the group name
		// becomes the class name. PlayEvent resets loop from the clip info whenever it plays a
		// clip.
		if (stateGroupName != string.Empty)
		{
			stateGroupName = "E2_Ambience";
			audioArea2_Ambience_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		// PlayEvent's body runs only after this flag is set.
		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		// Removing the state handler is harmless even when Awake never added it.
		AudioBus _BUS = Area2_Ambience_Asset.ReturnBusInstance();
		_BUS.OnVolumeAdjustment -= AdjustVolumeFromBus;
		_BUS.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	public override void PlayEvent()
	{
		if (init)
		{
			#region Asset Code (Do not remove this comment)

			WwiseClipInfo info = Area2_Ambience_Asset.ReturnClip();
			// The string "NULL" marks a missing clip, and nothing changes then.
			if (info.clipName != "NULL")
			{
				lastSavedState = info.initialStateName;
				audioArea2_Ambience_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
				// For example, a clip volume of 0.7 with a bus volume of 1 plays at 0.7. If the
				// bus later drops to 0.5, AdjustVolumeFromBus gives 0.35.
				audioArea2_Ambience_Asset.volume = info.volume * busVolume;
				volume = info.volume;
				audioArea2_Ambience_Asset.pitch = info.pitch * busPitch;
				pitch = info.pitch;
				audioArea2_Ambience_Asset.loop = info.loop;
				audioArea2_Ambience_Asset.Play();
			}

			#endregion
		}
	}

	public void audioArea2_Ambience_Asset_Stop()
	{
		if (audioArea2_Ambience_Asset != null)
		{
			audioArea2_Ambience_Asset.Stop();
		}
	}

	public IEnumerator _audioArea2_Ambience_Asset_Stop(float speed)
    {
        float startVol = audioArea2_Ambience_Asset.volume;
        while (audioArea2_Ambience_Asset.volume != 0)
        {
            // The volume drops by 1/speed per second, so from 0.5 with a speed of 2 it reaches 0
            // after 1 second. The source is stopped only once MoveTowards reaches exactly 0.
            startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
            audioArea2_Ambience_Asset.volume = startVol;
            yield return null;
        }
        audioArea2_Ambience_Asset.Stop();
    }

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		// Delay is counted in scaled time.
		yield return new WaitForSeconds(delay);
		s.Play();
	}

	public void AdjustPitchFromBus(float newPitch)
	{
		#region Asset Code (Do not remove this comment)

		if (audioArea2_Ambience_Asset != null)
		{
			audioArea2_Ambience_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;

		#endregion
	}

	public void AdjustVolumeFromBus(float newVolume)
	{
		#region Asset Code (Do not remove this comment)

		if (audioArea2_Ambience_Asset != null)
		{
			// The bus factor multiplies the stored base, never the current source volume, so
			// repeated bus events do not compound.
			audioArea2_Ambience_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;

		#endregion
	}

	public void StateUpdated(string group, string state)
	{
		#region State/switch Function Code (Do not remove this comment)
		// A crossfade runs only for this class's group name and a state differing from
		// lastSavedState.
		if (stateGroupName == group && lastSavedState != state)
		{
			// Started first because each coroutine runs at once up to its first yield. The copy
			// must take the old clip before the fade-in swaps it and zeroes the volume.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
		#endregion
	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = Area2_Ambience_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioArea2_Ambience_Asset.clip;
		source2.Play();
		// Seeking after Play keeps the outgoing copy at the main source's playback point.
		source2.time = audioArea2_Ambience_Asset.time;
		source2.volume = audioArea2_Ambience_Asset.volume;
		source2.pitch = audioArea2_Ambience_Asset.pitch;

		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while (source2.volume > 0)
		{
			// Real time ignores timeScale, and the fade-in time also sets this fade-out. Lerp
			// clamps t to 1, so the volume reaches 0 and the temporary component is destroyed.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
			yield return null;
		}
		Destroy(source2);
	}

	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = Area2_Ambience_Asset.ReturnClip();
		if (info.clipName != "NULL")
		{
			volume = info.volume;
			float fadeTime = Area2_Ambience_Asset.ReturnFadeInTime();
			// Fixed for the whole fade; pitch and loop are left unchanged.
			float targetVolume = volume * busVolume;
			audioArea2_Ambience_Asset.volume = 0.0f;
			audioArea2_Ambience_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioArea2_Ambience_Asset.Play();

			float startTime = Time.realtimeSinceStartup;
			// Skipped when the target is 0. Frames overwrite the volume, so bus changes during the
			// fade do not take effect until it ends.
			while (audioArea2_Ambience_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioArea2_Ambience_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
				yield return null;
			}
			audioArea2_Ambience_Asset.volume = targetVolume;
		}
		else
		{
			// The source is silenced but not stopped, and the zero base volume keeps later bus
			// changes at 0.
			audioArea2_Ambience_Asset.volume = 0.0f;
			volume = 0.0f;
		}
	}
}
