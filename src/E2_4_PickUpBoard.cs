/*
 * Plays the board pickup sound asset on an AudioSource that Awake adds to this GameObject. Its
 * volume and pitch are the clip's values multiplied by the bus values received through AudioBus
 * events. If the asset reports a state group, the group is renamed "E2_4_PickUpBoard" and
 * AudioWrapper state changes for that name crossfade to the asset's current clip. The crossfade
 * runs two coroutines at once: one fades out a temporary copy of the old sound, and the other
 * fades the main source in from silence.
 */
using UnityEngine;
using System.Collections;

public class E2_4_PickUpBoard : AudioEvent
{
	public static E2_4_PickUpBoard instance;
	/// <summary>
	/// Must be true for PlayEvent to do anything; Awake sets it right before calling PlayEvent.
	/// </summary>
	public bool init;

	AudioSource audioE2_4_PickUpBoard_Asset;
	public string stateGroupName = string.Empty;
	/// <summary>
	/// Holds the state the sound is in, so repeated events for the same state are ignored.
	/// </summary>
	public string lastSavedState = string.Empty;

	/// <summary>
	/// Clip volume and pitch before bus scaling; both bus factors start at 1.
	/// </summary>
	float volume = 1.0f;
	float busVolume = 1.0f;
	
	float pitch = 1.0f;
	float busPitch = 1.0f;

	public void Awake()
	{
		instance = this;

		audioE2_4_PickUpBoard_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_4_PickUpBoard_Asset.maxDistance = E2_4_PickUpBoard_Asset.ReturnAttenuation();
		audioE2_4_PickUpBoard_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_4_PickUpBoard_Asset.spread = 20;
		audioE2_4_PickUpBoard_Asset.playOnAwake = false;
		
		AudioBus E2_4_PickUpBoard_Asset_bus = E2_4_PickUpBoard_Asset.ReturnBusInstance();
		E2_4_PickUpBoard_Asset_bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		E2_4_PickUpBoard_Asset_bus.OnPitchAdjustment += AdjustPitchFromBus;

		stateGroupName = E2_4_PickUpBoard_Asset.ReturnStateGroupName();
		if (stateGroupName != string.Empty)
		{
			// This literal, not the asset's group name, is what StateUpdated compares incoming
			// group names against.
			stateGroupName = "E2_4_PickUpBoard";
			audioE2_4_PickUpBoard_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus E2_4_PickUpBoard_Asset_bus = E2_4_PickUpBoard_Asset.ReturnBusInstance();
		E2_4_PickUpBoard_Asset_bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		E2_4_PickUpBoard_Asset_bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	public override void PlayEvent()
	{
		if (init)
		{
			WwiseClipInfo clip = E2_4_PickUpBoard_Asset.ReturnClip();
			// "NULL" marks no clip; the source stays silent and lastSavedState keeps its earlier
			// value.
			if (clip.clipName != "NULL")
			{
				lastSavedState = clip.initialStateName;
				audioE2_4_PickUpBoard_Asset.clip = Resources.Load("SFX/" + clip.clipName) as AudioClip;
				// Example: clip.volume 0.8 with busVolume 0.5 plays at 0.4.
				audioE2_4_PickUpBoard_Asset.volume = clip.volume * busVolume;
				volume = clip.volume;
				
				audioE2_4_PickUpBoard_Asset.pitch = clip.pitch * busPitch;
				pitch = clip.pitch;
				
				audioE2_4_PickUpBoard_Asset.loop = clip.loop;
				audioE2_4_PickUpBoard_Asset.Play();
			}
		}
	}

	public void audioE2_4_PickUpBoard_Asset_Stop()
	{
		if(audioE2_4_PickUpBoard_Asset != null)
		{
			audioE2_4_PickUpBoard_Asset.Stop();
		}
	}

	public IEnumerator _audioE2_4_PickUpBoard_Asset_Stop(float speed)
	{
		// speed is the seconds a fade from volume 1 takes. MoveTowards reaches exactly 0, ending
		// the loop, and the stored clip volume is left unchanged.
		float startVol = audioE2_4_PickUpBoard_Asset.volume;
		while(audioE2_4_PickUpBoard_Asset.volume != 0)
		{
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * 1/speed);
			audioE2_4_PickUpBoard_Asset.volume = startVol;
			yield return null;
		}
		audioE2_4_PickUpBoard_Asset.Stop();
	}

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		// WaitForSeconds uses scaled time.
		yield return new WaitForSeconds(delay);
		s.Play();
	}

	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioE2_4_PickUpBoard_Asset != null)
		{
			// Example: a clip pitch of 1.2 with a bus pitch of 0.5 gives 0.6.
			audioE2_4_PickUpBoard_Asset.pitch = newPitch * pitch;
		}
		
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioE2_4_PickUpBoard_Asset != null)
		{
			audioE2_4_PickUpBoard_Asset.volume = newVolume * volume;
		}
		
		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state)
	{
		if(stateGroupName == group)
		{
			if(lastSavedState != state) //if state has changed
			{
				// StartCoroutine runs each coroutine until its first yield, so this copy takes the
				// old clip and position before the next call loads the new clip.
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());
				
				lastSavedState = state;
			}
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		// The fade-in time sets the length of both the fade-out and the fade-in.
		float fadeTime = E2_4_PickUpBoard_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_4_PickUpBoard_Asset.clip;
		source2.Play();
		source2.time = audioE2_4_PickUpBoard_Asset.time;
		source2.volume = audioE2_4_PickUpBoard_Asset.volume;
		source2.pitch = audioE2_4_PickUpBoard_Asset.pitch;
			
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while(source2.volume > 0)
		{
			// Lerp clamps t at 1, so the volume reaches 0 at fadeTime and the loop ends; a start
			// volume of 0 skips the loop and removes the copy at once.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		
		Destroy(source2);
	}

	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = E2_4_PickUpBoard_Asset.ReturnClip();
		if(info.clipName != "NULL")
		{
			// Only the volume is refreshed; the pitch and loop stay as they were.
			volume = info.volume;
			float fadeTime = E2_4_PickUpBoard_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
	
			audioE2_4_PickUpBoard_Asset.volume = 0;

			audioE2_4_PickUpBoard_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioE2_4_PickUpBoard_Asset.Play();

			float startTime = Time.realtimeSinceStartup;
			while(audioE2_4_PickUpBoard_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_4_PickUpBoard_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			
			audioE2_4_PickUpBoard_Asset.volume = targetVolume;
		}
		else
		{
			// The source keeps whatever it had at zero volume, and the stored volume of 0 keeps
			// later bus adjustments at 0.
			audioE2_4_PickUpBoard_Asset.volume = 0;
			volume = 0;
		}
	}
}
