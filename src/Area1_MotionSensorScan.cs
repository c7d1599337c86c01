/*
 * Drives a single clip on an AudioSource it creates itself, with clip volume and pitch multiplied
 * by bus values. It starts playing from Awake, and when its state group changes it crossfades to a
 * new clip using a temporary second source.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Area1_MotionSensorScan : AudioEvent
{
	/// <summary>
	/// Each Awake overwrites this, so with several instances it points at the last one woken.
	/// </summary>
	public static Area1_MotionSensorScan instance;
	public bool init = false;
	
	AudioSource audioArea1_MotionSensorScan_Asset;public string stateGroupName = string.Empty;
	/// <summary>
	/// Starts as the clip's initial state from PlayEvent, then holds each new state accepted by
	/// StateUpdated.
	/// </summary>
	public string lastSavedState = string.Empty;
	
	/// <summary>
	/// The clip values and bus multipliers are kept apart so either can change and the product can
	/// be recomputed: clip volume 0.8 with bus volume 0.5 plays at 0.4.
	/// </summary>
	private float volume = 1;
	private float busVolume = 1;
	private float pitch = 1;
	private float busPitch = 1;
	
	public void Awake()
	{
		instance = this;
		
		// The source only exists after Awake runs. playOnAwake is off because playback starts
		// through PlayEvent.
		audioArea1_MotionSensorScan_Asset = gameObject.AddComponent<AudioSource>();
		audioArea1_MotionSensorScan_Asset.maxDistance = Area1_MotionSensorScan_Asset.ReturnAttenuation ();
		audioArea1_MotionSensorScan_Asset.rolloffMode = AudioRolloffMode.Logarithmic;
		audioArea1_MotionSensorScan_Asset.spread = 20;
		audioArea1_MotionSensorScan_Asset.playOnAwake = false;
		
		AudioBus busInstance = Area1_MotionSensorScan_Asset.ReturnBusInstance ();
		
		busInstance.OnVolumeAdjustment += AdjustVolumeFromBus;
		busInstance.OnPitchAdjustment += AdjustPitchFromBus;
		
		stateGroupName = Area1_MotionSensorScan_Asset.ReturnStateGroupName ();
		
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "Area1_MotionSensorScan";
			audioArea1_MotionSensorScan_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		init = true;

		PlayEvent ();

	}

	public void OnDestroy()
	{
		// Removing a handler that was never added is a no-op in C#, so unsubscribing StateUpdated
		// is harmless when no state group was set.
		AudioBus busInstance = Area1_MotionSensorScan_Asset.ReturnBusInstance ();
		busInstance.OnVolumeAdjustment -= AdjustVolumeFromBus;
		busInstance.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent()
	{
		if(init)
		{
			WwiseClipInfo clipInfo = Area1_MotionSensorScan_Asset.ReturnClip();
			
			if(clipInfo.clipName != "NULL")
			{
				lastSavedState = clipInfo.initialStateName;
				// Clips load by name from the SFX folder under Resources. If no asset matches, the
				// cast gives null and the source has no clip to play.
				audioArea1_MotionSensorScan_Asset.clip = Resources.Load ("SFX/" + (string)clipInfo.clipName) as AudioClip;
				audioArea1_MotionSensorScan_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioArea1_MotionSensorScan_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioArea1_MotionSensorScan_Asset.loop = clipInfo.loop;
				audioArea1_MotionSensorScan_Asset.Play ();
			}
		}
	}
	
	public void audioArea1_MotionSensorScan_Asset_Stop()
	{
		if(audioArea1_MotionSensorScan_Asset != null)
			audioArea1_MotionSensorScan_Asset.Stop ();
	}
	/// <summary>
	/// Fades the main source to silence, then stops it. Each frame lowers volume by deltaTime /
	/// speed, so speed is seconds per full unit of volume: starting at 0.5 with speed 2 takes about
	/// one second. It uses scaled frame time.
	/// </summary>
	public IEnumerator _audioArea1_MotionSensorScan_Asset_Stop(float speed)
	{
		float startVol = audioArea1_MotionSensorScan_Asset.volume;
		
		while(audioArea1_MotionSensorScan_Asset.volume != 0)
		{
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
			audioArea1_MotionSensorScan_Asset.volume = startVol;
			yield return null;
		}
		
		audioArea1_MotionSensorScan_Asset.Stop ();
	}

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play ();
	}
	   
	/// <summary>
	/// The bus value is stored even when the source is gone, so the next PlayEvent or fade-in still
	/// applies it.
	/// </summary>
	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioArea1_MotionSensorScan_Asset != null)
		{
			audioArea1_MotionSensorScan_Asset.pitch = (newPitch * pitch);
		}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioArea1_MotionSensorScan_Asset != null)
		{
			audioArea1_MotionSensorScan_Asset.volume = (newVolume * volume);
		}
		busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state)
	{
		if(stateGroupName == group)
		{
			if(lastSavedState != state)
			{		
				//Smoothly Fade Out THE CURRENT SOURCE, SHIFT CURRENT SOURCE's TIMER AND VALUES TO A NEW COPIED SOURCE
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());					
				//Start variables for a parallel source will be created here with the assigned volume value, playing the soft clip on our current source
				StartCoroutine (CreateNewStateAtSource1AndFadeIn());
				lastSavedState = state;
			}
		}
	}

	//CROSSFADING FUNCTIONS
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = Area1_MotionSensorScan_Asset.ReturnFadeInTime(); //Our current transitions.
		AudioSource source2 = gameObject.AddComponent<AudioSource>();

		source2.clip = audioArea1_MotionSensorScan_Asset.clip;
		source2.Play ();
				
		source2.time = audioArea1_MotionSensorScan_Asset.time;
		source2.volume = audioArea1_MotionSensorScan_Asset.volume;
		source2.pitch = audioArea1_MotionSensorScan_Asset.pitch;

		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		while(source2.volume > 0)
		{
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;		
		}
		Destroy (source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo newClipInfo = Area1_MotionSensorScan_Asset.ReturnClip();

		//HANDLES A TRIGGER IN WHICH ONLY 1 SOURCE EXISTS WITH ALL OTHERS FADING OUT AND STOPPING
		if(newClipInfo.clipName != "NULL") 
		{			
			volume = newClipInfo.volume ;

			float fadeTime = Area1_MotionSensorScan_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			
			audioArea1_MotionSensorScan_Asset.volume = 0;
			audioArea1_MotionSensorScan_Asset.clip = Resources.Load ("SFX/" + newClipInfo.clipName) as AudioClip;
			audioArea1_MotionSensorScan_Asset.Play ();
			
			float startTime = Time.realtimeSinceStartup;
			
			while(audioArea1_MotionSensorScan_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioArea1_MotionSensorScan_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}


			audioArea1_MotionSensorScan_Asset.volume = targetVolume;
		}
		else
		{
			audioArea1_MotionSensorScan_Asset.volume = 0;
			volume = 0;
		}

		
	}
	
	
}
