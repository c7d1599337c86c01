/*
 * Gives one sound event its own AudioSource, configured from the clip data that
 * UI_StatusScreenActivateSubroutine_Asset returns, and starts it as soon as Awake finishes. Volume
 * and pitch are each a product of a stored clip value and a bus value that arrives through the
 * bus's adjustment events. When the asset reports a state group, global state changes in the group
 * named after this class trigger a crossfade. In that crossfade a temporary source copies the old
 * sound and fades out while the main source loads the new clip and fades in over the same time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_StatusScreenActivateSubroutine : AudioEvent
{
	/// <summary>
	/// Static handle to the latest instance to wake; it is not cleared in OnDestroy.
	/// </summary>
	public static UI_StatusScreenActivateSubroutine instance;
	public bool init;
	AudioSource audioUI_StatusScreenActivateSubroutine_Asset;
	
	/// <summary>
	/// Holds the literal "UI_StatusScreenActivateSubroutine" once Awake finds a group, and stays
	/// empty otherwise, so StateUpdated never matches a real group.
	/// </summary>
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;

	/// <summary>
	/// These clip values are kept separately so that a bus event can rescale the source without
	/// knowing the clip settings.
	/// </summary>
	private float volume = 1.0f;
	private float busVolume = 1.0f;

	private float pitch = 1.0f;
	private float busPitch = 1.0f;
	
	public void Awake()
	{
		instance = this;
		
		// Each Awake adds a new main source to this game object; crossfades add and remove further
		// temporary ones.
		audioUI_StatusScreenActivateSubroutine_Asset = gameObject.AddComponent<AudioSource>();
		audioUI_StatusScreenActivateSubroutine_Asset.maxDistance = UI_StatusScreenActivateSubroutine_Asset.ReturnAttenuation();
		audioUI_StatusScreenActivateSubroutine_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioUI_StatusScreenActivateSubroutine_Asset.spread = 20;
		
		
		audioUI_StatusScreenActivateSubroutine_Asset.playOnAwake = false;
		// OnDestroy fetches the bus again to unsubscribe, which only removes these handlers if
		// ReturnBusInstance gives back this same bus.
		AudioBus bus = UI_StatusScreenActivateSubroutine_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;

		stateGroupName = UI_StatusScreenActivateSubroutine_Asset.ReturnStateGroupName();
		
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "UI_StatusScreenActivateSubroutine";
			// Overridden by clip.loop as soon as PlayEvent plays a clip.
			audioUI_StatusScreenActivateSubroutine_Asset.loop = true;
			
			AudioWrapper.OnStateChange += StateUpdated;
		}

		// Set before PlayEvent because that method does nothing until init is true.
		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = UI_StatusScreenActivateSubroutine_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent()
	{
		if(init)
		{
			WwiseClipInfo clip = UI_StatusScreenActivateSubroutine_Asset.ReturnClip();

			// A "NULL" clip name leaves lastSavedState empty, so any later state in the group
			// differs and triggers a crossfade.
			if(clip.clipName != "NULL")
			{
				lastSavedState = clip.initialStateName;
				audioUI_StatusScreenActivateSubroutine_Asset.clip = Resources.Load("SFX/"+clip.clipName) as AudioClip;
				
				// The bus multiplier received before this call is applied here, so a bus event
				// that arrived first is not lost.
				audioUI_StatusScreenActivateSubroutine_Asset.volume = clip.volume * busVolume;
				volume = clip.volume;
				
				audioUI_StatusScreenActivateSubroutine_Asset.pitch = clip.pitch * busPitch;
				pitch = clip.pitch;
				
				audioUI_StatusScreenActivateSubroutine_Asset.loop = clip.loop;
				audioUI_StatusScreenActivateSubroutine_Asset.Play();
			}
		}
	}
	
	public void audioUI_StatusScreenActivateSubroutine_Asset_Stop()
	{
		if(audioUI_StatusScreenActivateSubroutine_Asset != null)
			audioUI_StatusScreenActivateSubroutine_Asset.Stop();
	}
	
	/// <summary>
	/// Each frame moves the volume toward 0 by deltaTime / speed: from 0.5 with speed 1 the fade
	/// takes 0.5 s, and Stop follows once the volume is exactly 0.
	/// </summary>
	public IEnumerator _audioUI_StatusScreenActivateSubroutine_Asset_Stop(float speed)
	{
		float startVol = audioUI_StatusScreenActivateSubroutine_Asset.volume;
		while(audioUI_StatusScreenActivateSubroutine_Asset.volume != 0)
		{
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1.0f / speed));
			audioUI_StatusScreenActivateSubroutine_Asset.volume = startVol;
			yield return null;
		}
		audioUI_StatusScreenActivateSubroutine_Asset.Stop();
	}

	/// <summary>
	/// WaitForSeconds counts scaled time, so a timeScale of 0 holds the delayed source back.
	/// </summary>
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
		yield break;
	}

	public void AdjustPitchFromBus(float newPitch)
	{
		// Unity's null check also skips a destroyed source; busPitch is stored either way for the
		// next PlayEvent.
		if(audioUI_StatusScreenActivateSubroutine_Asset != null)
			audioUI_StatusScreenActivateSubroutine_Asset.pitch = newPitch * pitch;

		busPitch = newPitch;
	}

	/// <summary>
	/// Example: stored clip volume 0.6 and a new bus volume of 0.5 set the source to 0.3.
	/// </summary>
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioUI_StatusScreenActivateSubroutine_Asset != null)
			audioUI_StatusScreenActivateSubroutine_Asset.volume = newVolume * volume;

		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state)
	{
		// A repeated state or a foreign group does nothing; lastSavedState updates only when a
		// crossfade actually starts.
		if(stateGroupName == group && lastSavedState != state)
		{
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			
			lastSavedState = state;
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		// The fade-in time also sets how long the old copy takes to fade out.
		float fadeTime = UI_StatusScreenActivateSubroutine_Asset.ReturnFadeInTime();
		
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		
		source2.clip = audioUI_StatusScreenActivateSubroutine_Asset.clip;
		source2.Play();
		source2.time = audioUI_StatusScreenActivateSubroutine_Asset.time;
		source2.volume = audioUI_StatusScreenActivateSubroutine_Asset.volume;
		source2.pitch = audioUI_StatusScreenActivateSubroutine_Asset.pitch;
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		while (source2.volume > 0.0f)
		{
			// Real time keeps the fade running when the game is paused by timeScale; after
			// fadeTime t reaches 1 and the copy is silent.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
			yield return null;
		}
		
		// A copy that starts at volume 0 skips the loop and is removed on the first pass.
		Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = UI_StatusScreenActivateSubroutine_Asset.ReturnClip();
		
		if(info.clipName != "NULL")
		{
			volume = info.volume;
		
			float fadeTime = UI_StatusScreenActivateSubroutine_Asset.ReturnFadeInTime();
			// Fixed at the start, so bus changes during the fade are overwritten by the next Lerp
			// step.
			float targetVolume = volume * busVolume;
			
			audioUI_StatusScreenActivateSubroutine_Asset.volume = 0;
		
			audioUI_StatusScreenActivateSubroutine_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
			audioUI_StatusScreenActivateSubroutine_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;

			// With target 0.6 and fade time 3, volume is 0.3 after 1.5 s; a target of 0 skips the
			// loop entirely.
			while (audioUI_StatusScreenActivateSubroutine_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioUI_StatusScreenActivateSubroutine_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
				yield return null;
			}

			audioUI_StatusScreenActivateSubroutine_Asset.volume = targetVolume;
		}
		else
		{
			// The source keeps playing silently, and the zeroed stored volume makes later bus
			// adjustments keep it at 0.
			audioUI_StatusScreenActivateSubroutine_Asset.volume = 0;
			volume = 0;
		}
	}
}
