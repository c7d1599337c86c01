/*
 * Plays one sound asset on an AudioSource added to the component's own GameObject, beginning as
 * soon as Awake has configured it. Each PlayEvent call made while init is set also sends a stop
 * message to any component on the same GameObject that has a matching scan-stop method. Clip and
 * bus values for volume and pitch are kept apart and multiplied onto the source. A state change
 * for this component's group cross-fades: a temporary copy plays the old sound out while the main
 * source fades in the new clip.
 */
using System.Collections;
using UnityEngine;
public class Area1_MotionSensorPlayerCrossedBeam : AudioEvent
{
	public static Area1_MotionSensorPlayerCrossedBeam instance;
	public bool init;
	/// <summary>
	/// The main source; the cross-fade adds and then destroys extra sources, but this one stays for
	/// the component's lifetime.
	/// </summary>
	private AudioSource audioArea1_MotionSensorPlayerCrossedBeam_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	/// <summary>
	/// Clip volume and pitch from the last clip info; busVolume and busPitch from the latest bus
	/// events. The source uses their product, so 0.7 with a bus at 0.5 gives 0.35.
	/// </summary>
	private float volume = 1f;
	private float busVolume = 1f;
	private float pitch = 1f;
	private float busPitch = 1f;
	public void Awake()
	{
		instance = this;
		audioArea1_MotionSensorPlayerCrossedBeam_Asset = base.gameObject.AddComponent<AudioSource>();
		audioArea1_MotionSensorPlayerCrossedBeam_Asset.maxDistance = Area1_MotionSensorPlayerCrossedBeam_Asset.ReturnAttenuation();
		audioArea1_MotionSensorPlayerCrossedBeam_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioArea1_MotionSensorPlayerCrossedBeam_Asset.spread = 20f;
		audioArea1_MotionSensorPlayerCrossedBeam_Asset.playOnAwake = false;
		AudioBus audioBus = Area1_MotionSensorPlayerCrossedBeam_Asset.ReturnBusInstance();
		audioBus.OnVolumeAdjustment += AdjustVolumeFromBus;
		audioBus.OnPitchAdjustment += AdjustPitchFromBus;
		stateGroupName = Area1_MotionSensorPlayerCrossedBeam_Asset.ReturnStateGroupName();
		// Only a non-empty group from the asset turns on state handling; the name then used for
		// matching is this class's name.
		if (stateGroupName != string.Empty)
		{
			stateGroupName = "Area1_MotionSensorPlayerCrossedBeam";
			audioArea1_MotionSensorPlayerCrossedBeam_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		// init must be true before PlayEvent, which otherwise returns without playing.
		init = true;
		PlayEvent();
	}
	public void OnDestroy()
	{
		// Unsubscribes from the same bus instance and state event that Awake subscribed to.
		AudioBus audioBus = Area1_MotionSensorPlayerCrossedBeam_Asset.ReturnBusInstance();
		audioBus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		audioBus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	public override void PlayEvent()
	{
		if (init)
		{
			WwiseClipInfo wwiseClipInfo = Area1_MotionSensorPlayerCrossedBeam_Asset.ReturnClip();
			if (wwiseClipInfo.clipName != "NULL")
			{
				// Starting state saved so StateUpdated treats only a different state as a change.
				lastSavedState = wwiseClipInfo.initialStateName;
				audioArea1_MotionSensorPlayerCrossedBeam_Asset.clip = Resources.Load("SFX/" + wwiseClipInfo.clipName) as AudioClip;
				audioArea1_MotionSensorPlayerCrossedBeam_Asset.volume = wwiseClipInfo.volume * busVolume;
				volume = wwiseClipInfo.volume;
				audioArea1_MotionSensorPlayerCrossedBeam_Asset.pitch = wwiseClipInfo.pitch * busPitch;
				pitch = wwiseClipInfo.pitch;
				audioArea1_MotionSensorPlayerCrossedBeam_Asset.loop = wwiseClipInfo.loop;
				audioArea1_MotionSensorPlayerCrossedBeam_Asset.Play();
			}
			// Sent on every PlayEvent call while init is set, even without a clip. SendMessage
			// calls a method of that name on each component of this GameObject, and
			// DontRequireReceiver means no error when none has one.
			base.gameObject.SendMessage("audioArea1_MotionSensorScan_Asset_Stop", SendMessageOptions.DontRequireReceiver);
		}
	}
	public void audioArea1_MotionSensorPlayerCrossedBeam_Asset_Stop()
	{
		if (audioArea1_MotionSensorPlayerCrossedBeam_Asset != null)
		{
			audioArea1_MotionSensorPlayerCrossedBeam_Asset.Stop();
		}
	}
	/// <summary>
	/// Stops gradually: the volume falls by deltaTime / speed per frame toward 0. With speed 3,
	/// volume 0.6 fades out in 1.8 seconds, then Stop is called.
	/// </summary>
	public IEnumerator _audioArea1_MotionSensorPlayerCrossedBeam_Asset_Stop(float speed)
	{
		float startVol = audioArea1_MotionSensorPlayerCrossedBeam_Asset.volume;
		while (audioArea1_MotionSensorPlayerCrossedBeam_Asset.volume != 0f)
		{
			startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1f / speed));
			audioArea1_MotionSensorPlayerCrossedBeam_Asset.volume = startVol;
			yield return null;
		}
		audioArea1_MotionSensorPlayerCrossedBeam_Asset.Stop();
	}
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	public void AdjustPitchFromBus(float newPitch)
	{
		if (audioArea1_MotionSensorPlayerCrossedBeam_Asset != null)
		{
			audioArea1_MotionSensorPlayerCrossedBeam_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	/// <summary>
	/// Bus volume events rescale the source against the stored clip volume, and the new bus value
	/// is kept for later loads.
	/// </summary>
	public void AdjustVolumeFromBus(float newVolume)
	{
		if (audioArea1_MotionSensorPlayerCrossedBeam_Asset != null)
		{
			audioArea1_MotionSensorPlayerCrossedBeam_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	public void StateUpdated(string group, string state)
	{
		// Only this group and only a new state. Starting the fade-out first matters: it copies the
		// old clip, time and volume before its first yield, before the fade-in zeroes the volume
		// and replaces the clip.
		if (stateGroupName == group && lastSavedState != state)
		{
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = Area1_MotionSensorPlayerCrossedBeam_Asset.ReturnFadeInTime();
		AudioSource source2 = base.gameObject.AddComponent<AudioSource>();
		source2.clip = audioArea1_MotionSensorPlayerCrossedBeam_Asset.clip;
		source2.Play();
		// Copying the position lets the old sound continue seamlessly on the temporary source.
		source2.time = audioArea1_MotionSensorPlayerCrossedBeam_Asset.time;
		source2.volume = audioArea1_MotionSensorPlayerCrossedBeam_Asset.volume;
		source2.pitch = audioArea1_MotionSensorPlayerCrossedBeam_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while (source2.volume > 0f)
		{
			// Real time divided by fadeTime gives t, which Lerp clamps at 1. With fadeTime 2, 0.5
			// seconds in, the volume is three quarters of startVolume. At t = 1 it is 0, the loop
			// ends and the temporary source is destroyed.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0f, t);
			yield return null;
		}
		Object.Destroy(source2);
	}
	private IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = Area1_MotionSensorPlayerCrossedBeam_Asset.ReturnClip();
		if (info.clipName != "NULL")
		{
			volume = info.volume;
			float fadeTime = Area1_MotionSensorPlayerCrossedBeam_Asset.ReturnFadeInTime();
			// Target includes the current bus volume; the ramp runs until Lerp reaches it, and
			// skips entirely when the target is 0.
			float targetVolume = volume * busVolume;
			audioArea1_MotionSensorPlayerCrossedBeam_Asset.volume = 0f;
			audioArea1_MotionSensorPlayerCrossedBeam_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioArea1_MotionSensorPlayerCrossedBeam_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			while (audioArea1_MotionSensorPlayerCrossedBeam_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioArea1_MotionSensorPlayerCrossedBeam_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
				yield return null;
			}
			audioArea1_MotionSensorPlayerCrossedBeam_Asset.volume = targetVolume;
		}
		else
		{
			// No clip for this state: the main source goes silent, and the zeroed clip volume
			// keeps it silent through bus changes.
			audioArea1_MotionSensorPlayerCrossedBeam_Asset.volume = 0f;
			volume = 0f;
		}
	}
}
