/*
 * Plays one sound asset through an AudioSource that the component adds to its GameObject, and
 * starts it as soon as Awake finishes. Each time PlayEvent runs while init is set, it also passes
 * the same fixed pitch arguments to the environmental and music buses. Clip-level and bus-level
 * volume and pitch are stored separately, and the source gets their product. A state change for
 * this component's group cross-fades from a temporary copy of the old sound to the newly returned
 * clip on the main source.
 */
using System.Collections;
using UnityEngine;
public class Area1_MotionSensorNISReturnTimeToNormal : AudioEvent
{
	public static Area1_MotionSensorNISReturnTimeToNormal instance;
	public bool init;
	private AudioSource audioReturnTimeToNormal_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	/// <summary>
	/// Clip factors from the last clip info; bus factors from the latest bus events. A clip pitch
	/// of 1.2 on a bus at 0.5 plays at 0.6.
	/// </summary>
	private float volume = 1f;
	private float busVolume = 1f;
	private float pitch = 1f;
	private float busPitch = 1f;
	public void Awake()
	{
		instance = this;
		audioReturnTimeToNormal_Asset = base.gameObject.AddComponent<AudioSource>();
		audioReturnTimeToNormal_Asset.maxDistance = ReturnTimeToNormal_Asset.ReturnAttenuation();
		audioReturnTimeToNormal_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioReturnTimeToNormal_Asset.spread = 20f;
		audioReturnTimeToNormal_Asset.playOnAwake = false;
		AudioBus audioBus = ReturnTimeToNormal_Asset.ReturnBusInstance();
		audioBus.OnVolumeAdjustment += AdjustVolumeFromBus;
		audioBus.OnPitchAdjustment += AdjustPitchFromBus;
		stateGroupName = ReturnTimeToNormal_Asset.ReturnStateGroupName();
		// Only a non-empty group from the asset enables state handling, and the group name used
		// for matching becomes this class's name rather than the returned one.
		if (stateGroupName != string.Empty)
		{
			stateGroupName = "Area1_MotionSensorNISReturnTimeToNormal";
			audioReturnTimeToNormal_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		init = true;
		// Runs after init is set; PlayEvent skips all its work while init is false.
		PlayEvent();
	}
	public void OnDestroy()
	{
		AudioBus audioBus = ReturnTimeToNormal_Asset.ReturnBusInstance();
		audioBus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		audioBus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	public override void PlayEvent()
	{
		if (init)
		{
			WwiseClipInfo wwiseClipInfo = ReturnTimeToNormal_Asset.ReturnClip();
			// "NULL" means the asset has no clip; playback is skipped, but the bus pitch calls
			// below still run.
			if (wwiseClipInfo.clipName != "NULL")
			{
				lastSavedState = wwiseClipInfo.initialStateName;
				audioReturnTimeToNormal_Asset.clip = Resources.Load("SFX/" + wwiseClipInfo.clipName) as AudioClip;
				audioReturnTimeToNormal_Asset.volume = wwiseClipInfo.volume * busVolume;
				volume = wwiseClipInfo.volume;
				audioReturnTimeToNormal_Asset.pitch = wwiseClipInfo.pitch * busPitch;
				pitch = wwiseClipInfo.pitch;
				audioReturnTimeToNormal_Asset.loop = wwiseClipInfo.loop;
				audioReturnTimeToNormal_Asset.Play();
			}
			// These calls sit outside the clip check, so they run on every PlayEvent call while
			// init is set. The matching calls in Area1_MotionSensorNISSlowDownTime pass 0.5 as the
			// last argument where these pass 1.
			Environmental_Bus.instance.SetPitch(0f, 3f, 1f);
			Music_Bus.instance.SetPitch(0f, 3f, 1f);
		}
	}
	public void audioReturnTimeToNormal_Asset_Stop()
	{
		if (audioReturnTimeToNormal_Asset != null)
		{
			audioReturnTimeToNormal_Asset.Stop();
		}
	}
	/// <summary>
	/// Gradual stop: each frame the volume moves toward 0 by deltaTime / speed, so speed 4 takes 2
	/// seconds to fade from 0.5, then Stop is called.
	/// </summary>
	public IEnumerator _audioReturnTimeToNormal_Asset_Stop(float speed)
	{
		float startVol = audioReturnTimeToNormal_Asset.volume;
		while (audioReturnTimeToNormal_Asset.volume != 0f)
		{
			startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1f / speed));
			audioReturnTimeToNormal_Asset.volume = startVol;
			yield return null;
		}
		audioReturnTimeToNormal_Asset.Stop();
	}
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	/// <summary>
	/// Called from the bus pitch event; busPitch is stored even without a source, so the next
	/// PlayEvent multiplies it in.
	/// </summary>
	public void AdjustPitchFromBus(float newPitch)
	{
		if (audioReturnTimeToNormal_Asset != null)
		{
			audioReturnTimeToNormal_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	public void AdjustVolumeFromBus(float newVolume)
	{
		if (audioReturnTimeToNormal_Asset != null)
		{
			audioReturnTimeToNormal_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	public void StateUpdated(string group, string state)
	{
		// Ignores other groups and repeated states. The fade-out coroutine is started first
		// because it copies the old clip, time and volume before its first yield, which comes
		// before the fade-in clears them.
		if (stateGroupName == group && lastSavedState != state)
		{
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = ReturnTimeToNormal_Asset.ReturnFadeInTime();
		AudioSource source2 = base.gameObject.AddComponent<AudioSource>();
		source2.clip = audioReturnTimeToNormal_Asset.clip;
		source2.Play();
		// Copying the playback position makes the temporary source continue the old sound rather
		// than restart it.
		source2.time = audioReturnTimeToNormal_Asset.time;
		source2.volume = audioReturnTimeToNormal_Asset.volume;
		source2.pitch = audioReturnTimeToNormal_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while (source2.volume > 0f)
		{
			// The elapsed real time over fadeTime gives t. Once t reaches 1, Lerp returns exactly
			// 0, the loop ends and only the temporary component is destroyed.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0f, t);
			yield return null;
		}
		Object.Destroy(source2);
	}
	private IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = ReturnTimeToNormal_Asset.ReturnClip();
		if (info.clipName != "NULL")
		{
			volume = info.volume;
			float fadeTime = ReturnTimeToNormal_Asset.ReturnFadeInTime();
			// The fade-in target includes the bus volume current at the start; the loop exits once
			// Lerp reaches it at t = 1, or at once if the target is 0.
			float targetVolume = volume * busVolume;
			audioReturnTimeToNormal_Asset.volume = 0f;
			audioReturnTimeToNormal_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioReturnTimeToNormal_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			while (audioReturnTimeToNormal_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioReturnTimeToNormal_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
				yield return null;
			}
			audioReturnTimeToNormal_Asset.volume = targetVolume;
		}
		else
		{
			// No clip for this state: silence the main source and zero the stored volume so bus
			// changes keep it at 0.
			audioReturnTimeToNormal_Asset.volume = 0f;
			volume = 0f;
		}
	}
}
