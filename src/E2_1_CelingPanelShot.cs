/*
 * Plays a single shot sound through an AudioSource that Awake attaches to this game object, using
 * attenuation, bus and clip data from E2_1_CelingPanelShot_Asset. Base volume and pitch from the
 * clip info are stored apart from the bus factors, and each bus event recomputes the source value
 * as their product. Awake calls PlayEvent once setup is done. If the asset gives a state group,
 * state notifications for the fixed group name crossfade the old clip out on a temporary source
 * while the main source fades the asset's clip in.
 */
using UnityEngine;
using System.Collections;

public class E2_1_CelingPanelShot : AudioEvent
{
	
	/// <summary>
	/// Overwritten by each Awake, so it tracks the latest instance only.
	/// </summary>
	public static E2_1_CelingPanelShot instance;
	/// <summary>
	/// PlayEvent returns without doing anything until this is set, which Awake does just before
	/// calling it.
	/// </summary>
	public bool init = false;
	
	AudioSource audioE2_1_CelingPanelShot_Asset;
	
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	/// <summary>
	/// Clip-info bases and bus factors start at 1, so the product is correct before either is
	/// updated.
	/// </summary>
	float volume = 1;
	float busVolume = 1;
	float pitch = 1;
	float busPitch = 1;
	
	public void Awake()
	{
		instance = this;
		audioE2_1_CelingPanelShot_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_1_CelingPanelShot_Asset.maxDistance = E2_1_CelingPanelShot_Asset.ReturnAttenuation();
		audioE2_1_CelingPanelShot_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_1_CelingPanelShot_Asset.spread = 20;
		audioE2_1_CelingPanelShot_Asset.playOnAwake = false;
		AudioBus ourBus = E2_1_CelingPanelShot_Asset.ReturnBusInstance();
		ourBus.OnVolumeAdjustment += AdjustVolumeFromBus;
		ourBus.OnPitchAdjustment += AdjustPitchFromBus;
		stateGroupName = E2_1_CelingPanelShot_Asset.ReturnStateGroupName();
		// A non-empty group turns on crossfading under the fixed name assigned below. The loop
		// flag set here can be replaced by the clip info in PlayEvent.
		if (stateGroupName != string.Empty)
		{
			stateGroupName = "E2_1_CelingPanelShot";
			audioE2_1_CelingPanelShot_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		// Removes the bus and state handlers added in Awake; removing StateUpdated is harmless if
		// it was never added.
		AudioBus ourBus = E2_1_CelingPanelShot_Asset.ReturnBusInstance();
		ourBus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		ourBus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent()
	{
		if (init)
		{
			WwiseClipInfo t1 = E2_1_CelingPanelShot_Asset.ReturnClip();
			// Skips loading when the clip name is "NULL", leaving the source silent.
			if (t1.clipName != "NULL")
			{
				lastSavedState = t1.initialStateName;
				audioE2_1_CelingPanelShot_Asset.clip = Resources.Load("SFX/" + t1.clipName) as AudioClip;
				// Source volume is the clip volume times the current bus volume, for example 1.0 ×
				// 0.6 = 0.6.
				audioE2_1_CelingPanelShot_Asset.volume = t1.volume * busVolume;
				volume = t1.volume;
				audioE2_1_CelingPanelShot_Asset.pitch = t1.pitch * busPitch;
				pitch = t1.pitch;
				audioE2_1_CelingPanelShot_Asset.loop = t1.loop;
				audioE2_1_CelingPanelShot_Asset.Play();
			}
		}
	}
	
	public void audioE2_1_CelingPanelShot_Asset_Stop()
	{
		if (audioE2_1_CelingPanelShot_Asset != null)
		{
			audioE2_1_CelingPanelShot_Asset.Stop();
		}
	}
	
	/// <summary>
	/// Each frame removes deltaTime / speed from the volume, so from 0.6 with speed 1 silence comes
	/// after about 0.6 seconds. It depends on scaled time and does not advance while Time.timeScale
	/// is zero.
	/// </summary>
	public IEnumerator _audioE2_1_CelingPanelShot_Asset_Stop(float speed)
	{
		float startVol = audioE2_1_CelingPanelShot_Asset.volume;
		while (audioE2_1_CelingPanelShot_Asset.volume != 0)
		{
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1f / speed));
			audioE2_1_CelingPanelShot_Asset.volume = startVol;
			yield return null;
		}
		audioE2_1_CelingPanelShot_Asset.Stop();
	}
	
	/// <summary>
	/// Plays s after a delay in scaled seconds, and only when run as a coroutine.
	/// </summary>
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch)
	{
		if (audioE2_1_CelingPanelShot_Asset != null)
		{
			// Base pitch times bus pitch, for example 0.9 × 1.1 = 0.99. busPitch is stored for the
			// next PlayEvent.
			audioE2_1_CelingPanelShot_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	// Setting the volume of Audio Source from the volume set from the bus instance
	public void AdjustVolumeFromBus(float newVolume)
	{
		if (audioE2_1_CelingPanelShot_Asset != null)
		{
			audioE2_1_CelingPanelShot_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state)
	{
		// Requires the fixed group name and a state different from the last one seen, so duplicate
		// notifications do not restart the crossfade.
		if (stateGroupName == group && lastSavedState != state)
		{
			// Order matters: the fade-out coroutine reads the current clip and position
			// synchronously before the fade-in coroutine loads the replacement clip.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = E2_1_CelingPanelShot_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_1_CelingPanelShot_Asset.clip;
		source2.Play();
		// Copying the time after Play keeps the outgoing sound at the same point instead of
		// restarting it.
		source2.time = audioE2_1_CelingPanelShot_Asset.time;
		source2.volume = audioE2_1_CelingPanelShot_Asset.volume;
		source2.pitch = audioE2_1_CelingPanelShot_Asset.pitch;        
		
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while (source2.volume > 0)
		{
			// Elapsed real seconds over fadeTime, clamped by Lerp; fadeTime 0.5 halves the volume
			// after 0.25 seconds and reaches 0 at 0.5 seconds.
			float t = (Time.realtimeSinceStartup-startTime)/fadeTime;        
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		// Once the copy is silent it is removed, so repeated crossfades do not keep adding
		// sources.
		Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = E2_1_CelingPanelShot_Asset.ReturnClip();
		if (info.clipName != "NULL")
		{
			volume = info.volume;
			float fadeTime = E2_1_CelingPanelShot_Asset.ReturnFadeInTime();
			// The target is the new base times the current bus volume, taken once at the start of
			// the fade.
			float targetVolume = volume * busVolume;
			audioE2_1_CelingPanelShot_Asset.volume = 0;
			audioE2_1_CelingPanelShot_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioE2_1_CelingPanelShot_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			while (audioE2_1_CelingPanelShot_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup-startTime)/fadeTime;        
				audioE2_1_CelingPanelShot_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			// Pins the volume to the exact target after the rising loop ends.
			audioE2_1_CelingPanelShot_Asset.volume = targetVolume;
		}
		else 
		{
			// Without a clip, the main source is muted, and volume 0 keeps later bus changes at
			// zero.
			audioE2_1_CelingPanelShot_Asset.volume = 0;
			volume = 0;
		}
	}
}
