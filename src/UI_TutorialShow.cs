/*
 * Plays a single clip, described by the WwiseClipInfo from sfx_ui_tutorial_show_Asset, through an
 * AudioSource that Awake adds and starts immediately. Clip volume and pitch are stored and
 * multiplied by the bus values that arrive through the bus adjustment events. If the asset gives a
 * state group, this component listens for state changes in the group it names "UI_TutorialShow". A
 * change of state crossfades: a temporary source copying the old sound fades out while the main
 * source fades in the new clip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_TutorialShow : AudioEvent
{
	/// <summary>
	/// Set in every Awake, so it refers to the most recently woken instance.
	/// </summary>
	public static UI_TutorialShow instance;
	public bool init;
	AudioSource audiosfx_ui_tutorial_show_Asset;
	
	/// <summary>
	/// Becomes "UI_TutorialShow" when the asset returns any non-empty group name; this literal, not
	/// the asset's name, is what StateUpdated matches.
	/// </summary>
	public string stateGroupName = string.Empty;
	/// <summary>
	/// Starts as the clip's initial state, so that state does not trigger a crossfade when it is
	/// announced.
	/// </summary>
	public string lastSavedState = string.Empty;

	/// <summary>
	/// Stored clip values; bus events multiply these rather than the source's current settings.
	/// </summary>
	private float volume = 1.0f;
	private float busVolume = 1.0f;

	private float pitch = 1.0f;
	private float busPitch = 1.0f;
	
	public void Awake()
	{
		instance = this;
		
		audiosfx_ui_tutorial_show_Asset = gameObject.AddComponent<AudioSource>();
		audiosfx_ui_tutorial_show_Asset.maxDistance = sfx_ui_tutorial_show_Asset.ReturnAttenuation();
		audiosfx_ui_tutorial_show_Asset.rolloffMode = AudioRolloffMode.Linear;
		audiosfx_ui_tutorial_show_Asset.spread = 20;
		
		
		audiosfx_ui_tutorial_show_Asset.playOnAwake = false;
		AudioBus bus = sfx_ui_tutorial_show_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;

		stateGroupName = sfx_ui_tutorial_show_Asset.ReturnStateGroupName();
		
		// A non-empty group name from the asset turns on looping and state handling.
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "UI_TutorialShow";
			// PlayEvent overwrites this with clip.loop whenever it plays a clip.
			audiosfx_ui_tutorial_show_Asset.loop = true;
			
			AudioWrapper.OnStateChange += StateUpdated;
		}

		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = sfx_ui_tutorial_show_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		// Safe to remove the state handler even when it was never added.
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent()
	{
		if(init)
		{
			WwiseClipInfo clip = sfx_ui_tutorial_show_Asset.ReturnClip();

			// The literal "NULL" leaves the source unloaded and lastSavedState empty.
			if(clip.clipName != "NULL")
			{
				lastSavedState = clip.initialStateName;
				audiosfx_ui_tutorial_show_Asset.clip = Resources.Load("SFX/"+clip.clipName) as AudioClip;
				
				// Example: clip volume 0.5 and bus volume 0.8 give 0.4.
				audiosfx_ui_tutorial_show_Asset.volume = clip.volume * busVolume;
				volume = clip.volume;
				
				audiosfx_ui_tutorial_show_Asset.pitch = clip.pitch * busPitch;
				pitch = clip.pitch;
				
				audiosfx_ui_tutorial_show_Asset.loop = clip.loop;
				audiosfx_ui_tutorial_show_Asset.Play();
			}
		}
	}
	
	public void audiosfx_ui_tutorial_show_Asset_Stop()
	{
		if(audiosfx_ui_tutorial_show_Asset != null)
			audiosfx_ui_tutorial_show_Asset.Stop();
	}
	
	/// <summary>
	/// Moves volume toward 0 by deltaTime / speed each frame, so from 1.0 with speed 2 the sound
	/// stops after 2 s.
	/// </summary>
	public IEnumerator _audiosfx_ui_tutorial_show_Asset_Stop(float speed)
	{
		float startVol = audiosfx_ui_tutorial_show_Asset.volume;
		while(audiosfx_ui_tutorial_show_Asset.volume != 0)
		{
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1.0f / speed));
			audiosfx_ui_tutorial_show_Asset.volume = startVol;
			yield return null;
		}
		audiosfx_ui_tutorial_show_Asset.Stop();
	}

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
		yield break;
	}

	public void AdjustPitchFromBus(float newPitch)
	{
		if(audiosfx_ui_tutorial_show_Asset != null)
			audiosfx_ui_tutorial_show_Asset.pitch = newPitch * pitch;

		busPitch = newPitch;
	}

	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audiosfx_ui_tutorial_show_Asset != null)
			audiosfx_ui_tutorial_show_Asset.volume = newVolume * volume;

		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state)
	{
		// Calls for another group or the current state are ignored; otherwise the two coroutines
		// run in this order so the copy takes the old clip first.
		if(stateGroupName == group && lastSavedState != state)
		{
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			
			lastSavedState = state;
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		// One fade time, the asset's fade-in time, governs both fading out and fading in.
		float fadeTime = sfx_ui_tutorial_show_Asset.ReturnFadeInTime();
		
		AudioSource source2 = gameObject.AddComponent<AudioSource>();

		source2.clip = audiosfx_ui_tutorial_show_Asset.clip;
		source2.Play();
		source2.time = audiosfx_ui_tutorial_show_Asset.time;
		source2.volume = audiosfx_ui_tutorial_show_Asset.volume;
		source2.pitch = audiosfx_ui_tutorial_show_Asset.pitch;
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		while (source2.volume > 0.0f)
		{
			// Real-time fade: starting at 0.6 with fade time 3, volume is 0.4 after 1 s and 0
			// after 3 s.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
			yield return null;
		}
		
		Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = sfx_ui_tutorial_show_Asset.ReturnClip();
		
		if(info.clipName != "NULL")
		{
			volume = info.volume;
		
			float fadeTime = sfx_ui_tutorial_show_Asset.ReturnFadeInTime();
			// Fixed for the whole fade, so bus changes during it are overwritten each frame until
			// the target is set.
			float targetVolume = volume * busVolume;
			
			audiosfx_ui_tutorial_show_Asset.volume = 0;
		
			audiosfx_ui_tutorial_show_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
			audiosfx_ui_tutorial_show_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;

			// Ends when the Lerp result reaches the target after fadeTime; a target of 0 skips the
			// loop.
			while (audiosfx_ui_tutorial_show_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audiosfx_ui_tutorial_show_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
				yield return null;
			}

			audiosfx_ui_tutorial_show_Asset.volume = targetVolume;
		}
		else
		{
			// Only mutes the main source, and the zeroed stored volume keeps bus changes at 0.
			audiosfx_ui_tutorial_show_Asset.volume = 0;
			volume = 0;
		}
	}
}
