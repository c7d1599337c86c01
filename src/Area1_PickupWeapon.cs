/*
 * Plays a single configured clip through an AudioSource it adds to its GameObject, multiplying
 * clip volume and pitch by bus values. Awake wires it up and plays, OnDestroy unwires it. A state
 * change for its group crossfades: a copy of the current source fades out while the main source
 * fades in the new clip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Area1_PickupWeapon : AudioEvent
{
	public static Area1_PickupWeapon instance;
	public bool init = false;
	
	AudioSource audioPickup_Weapon_Asset;public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	
	private float volume = 1;
	private float busVolume = 1;
	private float pitch = 1;
	private float busPitch = 1;
	
	public void Awake()
	{
		instance = this;
		
		audioPickup_Weapon_Asset = gameObject.AddComponent<AudioSource>();
		audioPickup_Weapon_Asset.maxDistance = Pickup_Weapon_Asset.ReturnAttenuation ();
		audioPickup_Weapon_Asset.rolloffMode = AudioRolloffMode.Logarithmic;
		audioPickup_Weapon_Asset.spread = 20;
		audioPickup_Weapon_Asset.playOnAwake = false;
		
		AudioBus busInstance = Pickup_Weapon_Asset.ReturnBusInstance ();
		
		busInstance.OnVolumeAdjustment += AdjustVolumeFromBus;
		busInstance.OnPitchAdjustment += AdjustPitchFromBus;
		
		stateGroupName = Pickup_Weapon_Asset.ReturnStateGroupName ();
		
		if(stateGroupName != string.Empty)
		{
			// The group name matched in StateUpdated is this fixed string, not whatever the asset
			// reported. State changes therefore reach this component only when raised with this
			// name.
			stateGroupName = "Area1_PickupWeapon";
			audioPickup_Weapon_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		init = true;

		PlayEvent ();

	}

	public void OnDestroy()
	{
		AudioBus busInstance = Pickup_Weapon_Asset.ReturnBusInstance ();
		busInstance.OnVolumeAdjustment -= AdjustVolumeFromBus;
		busInstance.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent()
	{
		if(init)
		{
			WwiseClipInfo clipInfo = Pickup_Weapon_Asset.ReturnClip();
			
			if(clipInfo.clipName != "NULL")
			{
				lastSavedState = clipInfo.initialStateName;
				audioPickup_Weapon_Asset.clip = Resources.Load ("SFX/" + (string)clipInfo.clipName) as AudioClip;
				audioPickup_Weapon_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioPickup_Weapon_Asset.pitch = clipInfo.pitch * busPitch;
				// Stored without the bus factor so AdjustPitchFromBus can recompute the product:
				// clip pitch 1.2 with bus pitch 0.5 plays at 0.6.
				pitch = clipInfo.pitch;
				audioPickup_Weapon_Asset.loop = clipInfo.loop;
				audioPickup_Weapon_Asset.Play ();
			}
		}
	}
	
	public void audioPickup_Weapon_Asset_Stop()
	{
		if(audioPickup_Weapon_Asset != null)
			audioPickup_Weapon_Asset.Stop ();
	}
	public IEnumerator _audioPickup_Weapon_Asset_Stop(float speed)
	{
		float startVol = audioPickup_Weapon_Asset.volume;
		
		while(audioPickup_Weapon_Asset.volume != 0)
		{
			// MoveTowards lands exactly on 0 and never passes it, so the inequality test ends the
			// loop.
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
			audioPickup_Weapon_Asset.volume = startVol;
			yield return null;
		}
		
		audioPickup_Weapon_Asset.Stop ();
	}

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play ();
	}
	   
	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioPickup_Weapon_Asset != null)
		{
			audioPickup_Weapon_Asset.pitch = (newPitch * pitch);
		}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioPickup_Weapon_Asset != null)
		{
			audioPickup_Weapon_Asset.volume = (newVolume * volume);
		}
		busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state)
	{
		if(stateGroupName == group)
		{
			// A repeated state is ignored, so only a real change of state starts the two crossfade
			// coroutines.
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
		// Runs up to its first yield inside StartCoroutine before the fade-in begins. That
		// ordering lets the copy capture the old clip, position, volume and pitch before the main
		// source is changed.
		float fadeTime = Pickup_Weapon_Asset.ReturnFadeInTime(); //Our current transitions.
		AudioSource source2 = gameObject.AddComponent<AudioSource>();

		source2.clip = audioPickup_Weapon_Asset.clip;
		source2.Play ();
				
		source2.time = audioPickup_Weapon_Asset.time;
		source2.volume = audioPickup_Weapon_Asset.volume;
		source2.pitch = audioPickup_Weapon_Asset.pitch;

		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		while(source2.volume > 0)
		{
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;		
		}
		// The temporary source is removed once silent, leaving only the main source on the object.
		Destroy (source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo newClipInfo = Pickup_Weapon_Asset.ReturnClip();

		//HANDLES A TRIGGER IN WHICH ONLY 1 SOURCE EXISTS WITH ALL OTHERS FADING OUT AND STOPPING
		if(newClipInfo.clipName != "NULL") 
		{			
			volume = newClipInfo.volume ;

			float fadeTime = Pickup_Weapon_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			
			// Starting at 0 before Play keeps the new clip from sounding at full volume on its
			// first frame.
			audioPickup_Weapon_Asset.volume = 0;
			audioPickup_Weapon_Asset.clip = Resources.Load ("SFX/" + newClipInfo.clipName) as AudioClip;
			audioPickup_Weapon_Asset.Play ();
			
			float startTime = Time.realtimeSinceStartup;
			
			while(audioPickup_Weapon_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioPickup_Weapon_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}


			audioPickup_Weapon_Asset.volume = targetVolume;
		}
		else
		{
			// A "NULL" clip leaves the main source silent, and zeroing volume keeps later bus
			// adjustments from raising it.
			audioPickup_Weapon_Asset.volume = 0;
			volume = 0;
		}

		
	}
	
	
}
