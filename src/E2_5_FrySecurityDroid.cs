/*
 * Drives one sound effect described by E2_5_FrySecurityDroid_Asset, using an AudioSource added at
 * Awake. Awake copies range and rolloff into the source and subscribes to the asset's bus for
 * volume and pitch. If the asset has a state group, Awake also listens for state changes, then
 * plays immediately. Bus values and clip values are stored separately and multiplied wherever a
 * volume or pitch is applied. A state change runs two coroutines side by side: one fades a copy of
 * the old sound out and the other fades the new clip in.
 */
using UnityEngine;
using System.Collections;

public class E2_5_FrySecurityDroid : AudioEvent
{
	public static E2_5_FrySecurityDroid instance;
	public bool init;
	
	private AudioSource audioE2_5_FrySecurityDroid_Asset;
	public string stateGroupName = string.Empty,
				  lastSavedState = string.Empty;
	
	private float volume = 1,
				  busVolume = 1,
				  pitch = 1,
				  busPitch = 1;
				  
	public void Awake()
	{
		instance = this;
		audioE2_5_FrySecurityDroid_Asset = gameObject.AddComponent<AudioSource>();
		
		audioE2_5_FrySecurityDroid_Asset.maxDistance = E2_5_FrySecurityDroid_Asset.ReturnAttenuation();
		audioE2_5_FrySecurityDroid_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_5_FrySecurityDroid_Asset.spread = 20;
		audioE2_5_FrySecurityDroid_Asset.playOnAwake = false;
		
		AudioBus bus = E2_5_FrySecurityDroid_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;
		
		stateGroupName = E2_5_FrySecurityDroid_Asset.ReturnStateGroupName();
		
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "E2_5_FrySecurityDroid";
			audioE2_5_FrySecurityDroid_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		// PlayEvent returns without playing while init is false, so this flag has to be set before
		// the call below.
		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		// StateUpdated is removed even when Awake never added it; removing a handler that is not
		// present leaves a C# delegate unchanged.
		AudioBus bus = E2_5_FrySecurityDroid_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent()
	{
		if(init)
		{
			WwiseClipInfo val = E2_5_FrySecurityDroid_Asset.ReturnClip();
			if(val.clipName != "NULL")
			{
				lastSavedState = val.initialStateName;
				audioE2_5_FrySecurityDroid_Asset.clip = Resources.Load("SFX/" + val.clipName) as AudioClip;
				// Bus factors saved earlier are applied here, so a bus change that arrived before
				// playback still counts.
				audioE2_5_FrySecurityDroid_Asset.volume = val.volume * busVolume;
				volume = val.volume;
				audioE2_5_FrySecurityDroid_Asset.pitch = val.pitch * busPitch;
				pitch = val.pitch;
				audioE2_5_FrySecurityDroid_Asset.loop = val.loop;
				audioE2_5_FrySecurityDroid_Asset.Play();
			}
		}
	}
	
	public void audioE2_5_FrySecurityDroid_Asset_Stop()
	{
		if(audioE2_5_FrySecurityDroid_Asset != null)
		{
			audioE2_5_FrySecurityDroid_Asset.Stop();
		}
	}
	
	/// <summary>
	/// Lowers the volume by 1/speed per second, so speed is the seconds a full-volume fade would
	/// take; from 0.5 with speed 2 it takes one second. MoveTowards lands exactly on 0, which ends
	/// the loop. A speed of 0 gives an infinite step and stops on the first frame.
	/// </summary>
	public IEnumerator _audioE2_5_FrySecurityDroid_Asset_Stop(float speed)
	{
		float startVol = audioE2_5_FrySecurityDroid_Asset.volume;
		while(audioE2_5_FrySecurityDroid_Asset.volume != 0)
		{
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
			audioE2_5_FrySecurityDroid_Asset.volume = startVol;
			yield return null;
		}
		audioE2_5_FrySecurityDroid_Asset.Stop();
	}
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}
  
	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioE2_5_FrySecurityDroid_Asset != null)
		{
			audioE2_5_FrySecurityDroid_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioE2_5_FrySecurityDroid_Asset != null)
		{
			audioE2_5_FrySecurityDroid_Asset.volume = newVolume * volume;
		}
		// The bus value is stored even when the source is missing, so the next PlayEvent or
		// fade-in still uses it.
		busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state)
	{
		if(stateGroupName == group && lastSavedState != state)
		{
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = E2_5_FrySecurityDroid_Asset.ReturnFadeInTime();
		
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		
		source2.clip = audioE2_5_FrySecurityDroid_Asset.clip;
		source2.Play();
		source2.time = audioE2_5_FrySecurityDroid_Asset.time;
		source2.volume = audioE2_5_FrySecurityDroid_Asset.volume;
		source2.pitch = audioE2_5_FrySecurityDroid_Asset.pitch;
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		while(source2.volume > 0)
		{
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			
			yield return null;
		}
		
		Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = E2_5_FrySecurityDroid_Asset.ReturnClip();
		
		if(info.clipName != "NULL")
		{
			volume = info.volume;
			float fadeTime = E2_5_FrySecurityDroid_Asset.ReturnFadeInTime();
			// The fade targets the clip volume times the current bus volume, e.g. 0.8 × 0.5 = 0.4.
			// Bus changes made after this point do not move the target.
			float targetVolume = volume * busVolume;
			
			audioE2_5_FrySecurityDroid_Asset.volume = 0;
			audioE2_5_FrySecurityDroid_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioE2_5_FrySecurityDroid_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			
			while(audioE2_5_FrySecurityDroid_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_5_FrySecurityDroid_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			audioE2_5_FrySecurityDroid_Asset.volume = targetVolume;
		}
		else
		{
			audioE2_5_FrySecurityDroid_Asset.volume = 0;
			volume = 0;
		}
	}
}
