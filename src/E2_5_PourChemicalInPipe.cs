/*
 * Plays one event sound on an AudioSource added in Awake, with distance, bus, state group, clip
 * and fade time all read from E2_5_PourChemicalInPipe_Asset. Awake wires the bus volume and pitch
 * handlers and, when a group name is returned, the global state-change handler, then starts
 * playback through PlayEvent. The source's volume and pitch are the clip's value times the bus
 * value, held in paired fields so either can change alone. A change to a new state in this
 * component's group cross-fades from the old clip to the newly returned one.
 */
using UnityEngine;
using System.Collections;

public class E2_5_PourChemicalInPipe : AudioEvent
{
	public static E2_5_PourChemicalInPipe instance;
	public bool init = false;	
	private AudioSource audioE2_5_PourChemicalInPipe_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	/// <summary>
	/// The source receives clip value times bus value: clip volume 0.5 on a bus at 0.8 plays at
	/// 0.4.
	/// </summary>
	private float volume = 1f;
	private float busVolume = 1f;
	private float pitch = 1f;
	private float busPitch = 1f;
	public void Awake()
	{	
		instance = this;
		audioE2_5_PourChemicalInPipe_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_5_PourChemicalInPipe_Asset.maxDistance = E2_5_PourChemicalInPipe_Asset.ReturnAttenuation();
		audioE2_5_PourChemicalInPipe_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_5_PourChemicalInPipe_Asset.spread = 20f;
		audioE2_5_PourChemicalInPipe_Asset.playOnAwake = false;
		AudioBus currentAudioBus = E2_5_PourChemicalInPipe_Asset.ReturnBusInstance();
		// The handlers stay registered from Awake until OnDestroy removes them.
		currentAudioBus.OnVolumeAdjustment += AdjustVolumeFromBus;
		currentAudioBus.OnPitchAdjustment += AdjustPitchFromBus;
		stateGroupName = E2_5_PourChemicalInPipe_Asset.ReturnStateGroupName();
		// A non-empty name enables state tracking and is swapped for this fixed string, which
		// StateUpdated compares with incoming groups.
		if(stateGroupName!=string.Empty)
		{
			stateGroupName = "E2_5_PourChemicalInPipe";
			audioE2_5_PourChemicalInPipe_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		init = true;
		// Called only after init is set, so the guard in PlayEvent passes.
		PlayEvent();
	}
	
	private void OnDestroy()
	{
		AudioBus currentAudioBus = E2_5_PourChemicalInPipe_Asset.ReturnBusInstance();
		currentAudioBus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		currentAudioBus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent()
	{
		if(init)
		{
			WwiseClipInfo clipInfo = E2_5_PourChemicalInPipe_Asset.ReturnClip();
			if(clipInfo.clipName!="NULL")
			{
				// Recording the initial state keeps a later event for that same state from
				// cross-fading.
				lastSavedState = clipInfo.initialStateName;
				audioE2_5_PourChemicalInPipe_Asset.clip = Resources.Load("SFX/"+clipInfo.clipName) as AudioClip;
				audioE2_5_PourChemicalInPipe_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioE2_5_PourChemicalInPipe_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioE2_5_PourChemicalInPipe_Asset.loop = clipInfo.loop;
				audioE2_5_PourChemicalInPipe_Asset.Play();
			}
		}
	}
	
	public void audioE2_5_PourChemicalInPipe_Asset_Stop()
	{
		if(audioE2_5_PourChemicalInPipe_Asset!=null)
		{
			audioE2_5_PourChemicalInPipe_Asset.Stop();	
		}
	}
	
	/// <summary>
	/// Each frame lowers volume by deltaTime/speed, so the fade lasts about volume times speed
	/// seconds: from 1.0 with speed 0.5 it takes 0.5 s.
	/// </summary>
	public IEnumerator _audioE2_5_PourChemicalInPipe_Asset_Stop(float speed)
	{
		float startVol = audioE2_5_PourChemicalInPipe_Asset.volume;
		while(audioE2_5_PourChemicalInPipe_Asset.volume!=0f)
		{
			startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1 / speed));
			audioE2_5_PourChemicalInPipe_Asset.volume = startVol;
			yield return null;
		}
		audioE2_5_PourChemicalInPipe_Asset.Stop();
		yield break;
	}
		
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
		yield break;
	}
	
	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioE2_5_PourChemicalInPipe_Asset!=null)
		{
			audioE2_5_PourChemicalInPipe_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioE2_5_PourChemicalInPipe_Asset!=null)
		{
			audioE2_5_PourChemicalInPipe_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state)
	{
		// Both checks must pass: another group, or the same state as last time, starts nothing.
		if(stateGroupName == group && lastSavedState!=state)
		{		
			// StartCoroutine runs this to its first yield immediately, so the copy grabs the old
			// clip, time and volume before the fade-in below replaces them.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = E2_5_PourChemicalInPipe_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_5_PourChemicalInPipe_Asset.clip;
		source2.Play();
		source2.time = audioE2_5_PourChemicalInPipe_Asset.time;
		source2.volume = audioE2_5_PourChemicalInPipe_Asset.volume;
		source2.pitch = audioE2_5_PourChemicalInPipe_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while(source2.volume>0f)
		{
			// t grows with unscaled real time and Lerp clamps it: with fadeTime 4, after 1 s the
			// copy plays at three quarters of its start volume.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0f, t);
			yield return null;
		}
		Destroy(source2);
		yield break;
	}
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = E2_5_PourChemicalInPipe_Asset.ReturnClip();
		if(info.clipName!="NULL")
		{
			// Only volume is refreshed from the new clip info; pitch keeps its earlier value.
			volume = info.volume;		
			float fadeTime = E2_5_PourChemicalInPipe_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			audioE2_5_PourChemicalInPipe_Asset.volume = 0f;
			audioE2_5_PourChemicalInPipe_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
			audioE2_5_PourChemicalInPipe_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			while(audioE2_5_PourChemicalInPipe_Asset.volume<targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_5_PourChemicalInPipe_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
				yield return null;
			}
			audioE2_5_PourChemicalInPipe_Asset.volume = targetVolume;
		}
		else
		{
			// With a "NULL" clip the source goes silent and the zeroed stored volume keeps bus
			// changes from raising it.
			audioE2_5_PourChemicalInPipe_Asset.volume = 0f;
			volume = 0f;
		}
		yield break;
	}
}
