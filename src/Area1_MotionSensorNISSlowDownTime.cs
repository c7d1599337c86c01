/*
 * Plays one sound asset on an AudioSource added to the component's GameObject, starting right
 * after Awake. Every PlayEvent call made while init is set also passes the same fixed pitch
 * arguments to the environmental and music buses. The source's volume and pitch are the product of
 * the clip value, stored when a clip loads, and the bus value, stored by the bus event handlers.
 * When this component's state group changes state, a temporary source fades out the old sound
 * while the main source fades in the new clip.
 */
using System.Collections;
using UnityEngine;
public class Area1_MotionSensorNISSlowDownTime : AudioEvent
{
	public static Area1_MotionSensorNISSlowDownTime instance;
	public bool init;
	private AudioSource audioSlowDownTime_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	/// <summary>
	/// Kept as separate factors so a bus update can be reapplied on top of the clip's own setting:
	/// 0.9 clip volume with a 0.5 bus gives 0.45.
	/// </summary>
	private float volume = 1f;
	private float busVolume = 1f;
	private float pitch = 1f;
	private float busPitch = 1f;
	public void Awake()
	{
		instance = this;
		audioSlowDownTime_Asset = base.gameObject.AddComponent<AudioSource>();
		audioSlowDownTime_Asset.maxDistance = SlowDownTime_Asset.ReturnAttenuation();
		audioSlowDownTime_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioSlowDownTime_Asset.spread = 20f;
		audioSlowDownTime_Asset.playOnAwake = false;
		AudioBus audioBus = SlowDownTime_Asset.ReturnBusInstance();
		audioBus.OnVolumeAdjustment += AdjustVolumeFromBus;
		audioBus.OnPitchAdjustment += AdjustPitchFromBus;
		stateGroupName = SlowDownTime_Asset.ReturnStateGroupName();
		// State handling is turned on only when the asset returns a group name, and matching then
		// uses this class's name instead.
		if (stateGroupName != string.Empty)
		{
			stateGroupName = "Area1_MotionSensorNISSlowDownTime";
			audioSlowDownTime_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		init = true;
		// PlayEvent requires init to be true, so the flag is set first.
		PlayEvent();
	}
	public void OnDestroy()
	{
		AudioBus audioBus = SlowDownTime_Asset.ReturnBusInstance();
		audioBus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		audioBus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	public override void PlayEvent()
	{
		if (init)
		{
			WwiseClipInfo wwiseClipInfo = SlowDownTime_Asset.ReturnClip();
			if (wwiseClipInfo.clipName != "NULL")
			{
				// The initial state from the clip info is what StateUpdated compares against to
				// skip a change to the same state.
				lastSavedState = wwiseClipInfo.initialStateName;
				audioSlowDownTime_Asset.clip = Resources.Load("SFX/" + wwiseClipInfo.clipName) as AudioClip;
				audioSlowDownTime_Asset.volume = wwiseClipInfo.volume * busVolume;
				volume = wwiseClipInfo.volume;
				audioSlowDownTime_Asset.pitch = wwiseClipInfo.pitch * busPitch;
				pitch = wwiseClipInfo.pitch;
				audioSlowDownTime_Asset.loop = wwiseClipInfo.loop;
				audioSlowDownTime_Asset.Play();
			}
			// Placed outside the clip check, so these calls happen on every PlayEvent while init
			// is set, even when no clip was found. Area1_MotionSensorNISReturnTimeToNormal makes
			// the same calls with 1 as the last argument.
			Environmental_Bus.instance.SetPitch(0f, 3f, 0.5f);
			Music_Bus.instance.SetPitch(0f, 3f, 0.5f);
		}
	}
	public void audioSlowDownTime_Asset_Stop()
	{
		if (audioSlowDownTime_Asset != null)
		{
			audioSlowDownTime_Asset.Stop();
		}
	}
	/// <summary>
	/// Fades out at 1/speed volume units per second, then stops: speed 2 takes 1 second from volume
	/// 0.5.
	/// </summary>
	public IEnumerator _audioSlowDownTime_Asset_Stop(float speed)
	{
		float startVol = audioSlowDownTime_Asset.volume;
		while (audioSlowDownTime_Asset.volume != 0f)
		{
			startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1f / speed));
			audioSlowDownTime_Asset.volume = startVol;
			yield return null;
		}
		audioSlowDownTime_Asset.Stop();
	}
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	public void AdjustPitchFromBus(float newPitch)
	{
		if (audioSlowDownTime_Asset != null)
		{
			audioSlowDownTime_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	/// <summary>
	/// New volume is the bus value times the stored clip volume; busVolume is kept for the next
	/// PlayEvent or fade-in.
	/// </summary>
	public void AdjustVolumeFromBus(float newVolume)
	{
		if (audioSlowDownTime_Asset != null)
		{
			audioSlowDownTime_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	public void StateUpdated(string group, string state)
	{
		// Matches only this group and a different state. The fade-out starts first: StartCoroutine
		// runs it up to its first yield, so it captures the old clip before the fade-in swaps it.
		if (stateGroupName == group && lastSavedState != state)
		{
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = SlowDownTime_Asset.ReturnFadeInTime();
		AudioSource source2 = base.gameObject.AddComponent<AudioSource>();
		source2.clip = audioSlowDownTime_Asset.clip;
		source2.Play();
		source2.time = audioSlowDownTime_Asset.time;
		source2.volume = audioSlowDownTime_Asset.volume;
		source2.pitch = audioSlowDownTime_Asset.pitch;
		// Real time is used so the fade length does not depend on Time.timeScale. With fadeTime 3,
		// 1.5 seconds gives t 0.5 and half the starting volume.
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while (source2.volume > 0f)
		{
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0f, t);
			yield return null;
		}
		Object.Destroy(source2);
	}
	private IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = SlowDownTime_Asset.ReturnClip();
		if (info.clipName != "NULL")
		{
			volume = info.volume;
			float fadeTime = SlowDownTime_Asset.ReturnFadeInTime();
			// Target volume uses the bus volume at the moment the fade-in starts; the loop stops
			// once Lerp reaches it.
			float targetVolume = volume * busVolume;
			audioSlowDownTime_Asset.volume = 0f;
			audioSlowDownTime_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioSlowDownTime_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			while (audioSlowDownTime_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioSlowDownTime_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
				yield return null;
			}
			audioSlowDownTime_Asset.volume = targetVolume;
		}
		else
		{
			// When the new state has no clip, the stored clip volume becomes 0, so later bus
			// updates cannot raise the source again.
			audioSlowDownTime_Asset.volume = 0f;
			volume = 0f;
		}
	}
}
