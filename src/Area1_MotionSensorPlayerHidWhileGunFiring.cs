/*
 * Plays one named sound clip on an AudioSource that the component adds to its own GameObject, and
 * scales the clip's volume and pitch by values pushed from an audio bus. Awake configures the
 * source, subscribes to bus and state events, then starts the first clip; OnDestroy removes those
 * subscriptions. On a matching state change, two coroutines crossfade: a temporary copy of the
 * current source fades out while the main source loads the new clip and fades it in. The
 * clip-level and bus-level fields are shared by playback, the bus callbacks and the fade-in, and
 * each of those sets the output as clip value times bus value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Area1_MotionSensorPlayerHidWhileGunFiring : AudioEvent
{
	public static Area1_MotionSensorPlayerHidWhileGunFiring instance;
	/// <summary>
	/// Gates PlayEvent and becomes true only at the end of Awake, just before the first PlayEvent
	/// call.
	/// </summary>
	public bool init = false;
	
	AudioSource audioArea1_MotionSensorPlayerHidWhileGunFiring_Asset;public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	
	private float volume = 1;
	private float busVolume = 1;
	private float pitch = 1;
	private float busPitch = 1;
	
	public void Awake()
	{
		instance = this;
		
		audioArea1_MotionSensorPlayerHidWhileGunFiring_Asset = gameObject.AddComponent<AudioSource>();
		audioArea1_MotionSensorPlayerHidWhileGunFiring_Asset.maxDistance = Area1_MotionSensorPlayerHidWhileGunFiring_Asset.ReturnAttenuation ();
		audioArea1_MotionSensorPlayerHidWhileGunFiring_Asset.rolloffMode = AudioRolloffMode.Logarithmic;
		audioArea1_MotionSensorPlayerHidWhileGunFiring_Asset.spread = 20;
		audioArea1_MotionSensorPlayerHidWhileGunFiring_Asset.playOnAwake = false;
		
		AudioBus busInstance = Area1_MotionSensorPlayerHidWhileGunFiring_Asset.ReturnBusInstance ();
		
		busInstance.OnVolumeAdjustment += AdjustVolumeFromBus;
		busInstance.OnPitchAdjustment += AdjustPitchFromBus;
		
		stateGroupName = Area1_MotionSensorPlayerHidWhileGunFiring_Asset.ReturnStateGroupName ();
		
		// A non-empty group name from the asset is replaced by this fixed name, and only then does
		// the source loop and listen for state changes. A later PlayEvent that finds a clip
		// overwrites this loop flag with the clip's own.
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "Area1_MotionSensorPlayerHidWhileGunFiring";
			audioArea1_MotionSensorPlayerHidWhileGunFiring_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		// This has to come before PlayEvent, which otherwise returns without playing anything.
		init = true;

		PlayEvent ();

	}

	public void OnDestroy()
	{
		AudioBus busInstance = Area1_MotionSensorPlayerHidWhileGunFiring_Asset.ReturnBusInstance ();
		busInstance.OnVolumeAdjustment -= AdjustVolumeFromBus;
		busInstance.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent()
	{
		if(init)
		{
			WwiseClipInfo clipInfo = Area1_MotionSensorPlayerHidWhileGunFiring_Asset.ReturnClip();
			
			if(clipInfo.clipName != "NULL")
			{
				lastSavedState = clipInfo.initialStateName;
				audioArea1_MotionSensorPlayerHidWhileGunFiring_Asset.clip = Resources.Load ("SFX/" + (string)clipInfo.clipName) as AudioClip;
				audioArea1_MotionSensorPlayerHidWhileGunFiring_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioArea1_MotionSensorPlayerHidWhileGunFiring_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioArea1_MotionSensorPlayerHidWhileGunFiring_Asset.loop = clipInfo.loop;
				audioArea1_MotionSensorPlayerHidWhileGunFiring_Asset.Play ();
			}
		}
	}
	
	public void audioArea1_MotionSensorPlayerHidWhileGunFiring_Asset_Stop()
	{
		if(audioArea1_MotionSensorPlayerHidWhileGunFiring_Asset != null)
			audioArea1_MotionSensorPlayerHidWhileGunFiring_Asset.Stop ();
	}
	public IEnumerator _audioArea1_MotionSensorPlayerHidWhileGunFiring_Asset_Stop(float speed)
	{
		float startVol = audioArea1_MotionSensorPlayerHidWhileGunFiring_Asset.volume;
		
		while(audioArea1_MotionSensorPlayerHidWhileGunFiring_Asset.volume != 0)
		{
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
			audioArea1_MotionSensorPlayerHidWhileGunFiring_Asset.volume = startVol;
			yield return null;
		}
		
		audioArea1_MotionSensorPlayerHidWhileGunFiring_Asset.Stop ();
	}

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play ();
	}
	   
	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioArea1_MotionSensorPlayerHidWhileGunFiring_Asset != null)
		{
			audioArea1_MotionSensorPlayerHidWhileGunFiring_Asset.pitch = (newPitch * pitch);
		}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioArea1_MotionSensorPlayerHidWhileGunFiring_Asset != null)
		{
			audioArea1_MotionSensorPlayerHidWhileGunFiring_Asset.volume = (newVolume * volume);
		}
		busVolume = newVolume;
	}
	
	/// <summary>
	/// A crossfade starts only for this component's group and a state different from the last one.
	/// lastSavedState is updated at once, so repeating the same state while a fade runs does
	/// nothing.
	/// </summary>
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
		// StartCoroutine runs this method up to its first yield before the fade-in coroutine
		// starts. So the copy takes the old clip, playback position, volume and pitch before the
		// main source switches clips. Swapping the two StartCoroutine calls would copy the new
		// clip instead.
		float fadeTime = Area1_MotionSensorPlayerHidWhileGunFiring_Asset.ReturnFadeInTime(); //Our current transitions.
		AudioSource source2 = gameObject.AddComponent<AudioSource>();

		source2.clip = audioArea1_MotionSensorPlayerHidWhileGunFiring_Asset.clip;
		source2.Play ();
				
		source2.time = audioArea1_MotionSensorPlayerHidWhileGunFiring_Asset.time;
		source2.volume = audioArea1_MotionSensorPlayerHidWhileGunFiring_Asset.volume;
		source2.pitch = audioArea1_MotionSensorPlayerHidWhileGunFiring_Asset.pitch;

		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		while(source2.volume > 0)
		{
			// Real time is not affected by Time.timeScale. Lerp clamps t at 1: with fadeTime 2 and
			// start volume 0.6, volume is 0.45 after 0.5 s and 0 after 2 s, which ends the loop
			// and destroys the copy.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;		
		}
		Destroy (source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo newClipInfo = Area1_MotionSensorPlayerHidWhileGunFiring_Asset.ReturnClip();

		//HANDLES A TRIGGER IN WHICH ONLY 1 SOURCE EXISTS WITH ALL OTHERS FADING OUT AND STOPPING
		if(newClipInfo.clipName != "NULL") 
		{			
			volume = newClipInfo.volume ;

			float fadeTime = Area1_MotionSensorPlayerHidWhileGunFiring_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			
			audioArea1_MotionSensorPlayerHidWhileGunFiring_Asset.volume = 0;
			audioArea1_MotionSensorPlayerHidWhileGunFiring_Asset.clip = Resources.Load ("SFX/" + newClipInfo.clipName) as AudioClip;
			audioArea1_MotionSensorPlayerHidWhileGunFiring_Asset.Play ();
			
			float startTime = Time.realtimeSinceStartup;
			
			while(audioArea1_MotionSensorPlayerHidWhileGunFiring_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioArea1_MotionSensorPlayerHidWhileGunFiring_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}


			audioArea1_MotionSensorPlayerHidWhileGunFiring_Asset.volume = targetVolume;
		}
		else
		{
			// With no clip, the old clip keeps running on the main source at zero volume. Because
			// volume is now 0, later bus changes also multiply to 0 and keep it silent.
			audioArea1_MotionSensorPlayerHidWhileGunFiring_Asset.volume = 0;
			volume = 0;
		}

		
	}
	
	
}
