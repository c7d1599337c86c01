/*
 * Plays one event sound on an AudioSource created in Awake and configured from
 * E2_5_PourChemicalOnMushrooms_Asset, which also hands back the bus, the state group name, the
 * clip info and the fade time. Awake attaches bus volume and pitch handlers, and the global
 * state-change handler when a group name exists, then calls PlayEvent. Volume and pitch on the
 * source are products of a stored clip value and a stored bus value. When the group's state
 * changes, a temporary source carries the old clip out while the main source fades the new clip
 * in.
 */
using UnityEngine;
using System.Collections;

public class E2_5_PourChemicalOnMushrooms : AudioEvent
{
	/// <summary>
	/// Refers to the most recently awoken instance.
	/// </summary>
	public static E2_5_PourChemicalOnMushrooms instance;
	public bool init = false;	
	private AudioSource audioE2_5_PourChemicalOnMushrooms_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	/// <summary>
	/// Clip values live here and bus factors beside them; the source always gets the product, e.g.
	/// 0.8 times a bus of 0.5 is 0.4.
	/// </summary>
	private float volume = 1f;
	private float busVolume = 1f;
	private float pitch = 1f;
	private float busPitch = 1f;
	public void Awake()
	{	
		instance = this;
		audioE2_5_PourChemicalOnMushrooms_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_5_PourChemicalOnMushrooms_Asset.maxDistance = E2_5_PourChemicalOnMushrooms_Asset.ReturnAttenuation();
		audioE2_5_PourChemicalOnMushrooms_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_5_PourChemicalOnMushrooms_Asset.spread = 20f;
		audioE2_5_PourChemicalOnMushrooms_Asset.playOnAwake = false;
		AudioBus currentAudioBus = E2_5_PourChemicalOnMushrooms_Asset.ReturnBusInstance();
		// Registered once in Awake and removed in OnDestroy.
		currentAudioBus.OnVolumeAdjustment += AdjustVolumeFromBus;
		currentAudioBus.OnPitchAdjustment += AdjustPitchFromBus;
		stateGroupName = E2_5_PourChemicalOnMushrooms_Asset.ReturnStateGroupName();
		// State tracking starts only for a non-empty group name, which is then replaced by this
		// fixed string for matching in StateUpdated.
		if(stateGroupName!=string.Empty)
		{
			stateGroupName = "E2_5_PourChemicalOnMushrooms";
			// PlayEvent below replaces this with the clip's own loop flag whenever a clip is
			// found.
			audioE2_5_PourChemicalOnMushrooms_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus currentAudioBus = E2_5_PourChemicalOnMushrooms_Asset.ReturnBusInstance();
		currentAudioBus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		currentAudioBus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent()
	{
		if(init)
		{
			WwiseClipInfo clipInfo = E2_5_PourChemicalOnMushrooms_Asset.ReturnClip();
			if(clipInfo.clipName!="NULL")
			{
				// Seeds the state so an event naming the initial state starts no cross-fade.
				lastSavedState = clipInfo.initialStateName;
				audioE2_5_PourChemicalOnMushrooms_Asset.clip = Resources.Load("SFX/"+clipInfo.clipName) as AudioClip;
				audioE2_5_PourChemicalOnMushrooms_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioE2_5_PourChemicalOnMushrooms_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioE2_5_PourChemicalOnMushrooms_Asset.loop = clipInfo.loop;
				audioE2_5_PourChemicalOnMushrooms_Asset.Play();
			}
		}
	}
	
	public void audioE2_5_PourChemicalOnMushrooms_Asset_Stop()
	{
		if(audioE2_5_PourChemicalOnMushrooms_Asset!=null)
		{
			audioE2_5_PourChemicalOnMushrooms_Asset.Stop();	
		}
	}
	
	/// <summary>
	/// MoveTowards never overshoots 0, so the loop ends exactly at silence; each frame removes
	/// deltaTime/speed of volume.
	/// </summary>
	public IEnumerator _audioE2_5_PourChemicalOnMushrooms_Asset_Stop(float speed)
	{
		float startVol = audioE2_5_PourChemicalOnMushrooms_Asset.volume;
		while(audioE2_5_PourChemicalOnMushrooms_Asset.volume!=0f)
		{
			startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1 / speed));
			audioE2_5_PourChemicalOnMushrooms_Asset.volume = startVol;
			yield return null;
		}
		audioE2_5_PourChemicalOnMushrooms_Asset.Stop();
		yield break;
	}
		
	/// <summary>
	/// WaitForSeconds counts scaled game time before starting the given source.
	/// </summary>
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
		yield break;
	}
	
	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioE2_5_PourChemicalOnMushrooms_Asset!=null)
		{
			audioE2_5_PourChemicalOnMushrooms_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioE2_5_PourChemicalOnMushrooms_Asset!=null)
		{
			// Multiplies by the stored clip volume, not the current source volume, so bus changes
			// never compound: clip 0.8 at bus 0.5 gives 0.4, then bus 1 gives 0.8.
			audioE2_5_PourChemicalOnMushrooms_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state)
	{
		if(stateGroupName == group && lastSavedState!=state)
		{		
			// StartCoroutine runs each coroutine to its first yield at once, so this copy takes
			// the old clip before the next call swaps it.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = E2_5_PourChemicalOnMushrooms_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_5_PourChemicalOnMushrooms_Asset.clip;
		source2.Play();
		// The copy continues from the main source's playback position, with its volume and pitch.
		source2.time = audioE2_5_PourChemicalOnMushrooms_Asset.time;
		source2.volume = audioE2_5_PourChemicalOnMushrooms_Asset.volume;
		source2.pitch = audioE2_5_PourChemicalOnMushrooms_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while(source2.volume>0f)
		{
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0f, t);
			yield return null;
		}
		Destroy(source2);
		yield break;
	}
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = E2_5_PourChemicalOnMushrooms_Asset.ReturnClip();
		if(info.clipName!="NULL")
		{
			volume = info.volume;		
			float fadeTime = E2_5_PourChemicalOnMushrooms_Asset.ReturnFadeInTime();
			// Uses the bus value current at the state change; the loop below fades from 0 up to it
			// over fadeTime seconds of real time.
			float targetVolume = volume * busVolume;
			audioE2_5_PourChemicalOnMushrooms_Asset.volume = 0f;
			audioE2_5_PourChemicalOnMushrooms_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
			audioE2_5_PourChemicalOnMushrooms_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			while(audioE2_5_PourChemicalOnMushrooms_Asset.volume<targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_5_PourChemicalOnMushrooms_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
				yield return null;
			}
			// Sets the exact target once the fade loop has ended.
			audioE2_5_PourChemicalOnMushrooms_Asset.volume = targetVolume;
		}
		else
		{
			audioE2_5_PourChemicalOnMushrooms_Asset.volume = 0f;
			volume = 0f;
		}
		yield break;
	}
}
