/*
 * Creates its own AudioSource and plays a configured clip at clip volume and pitch times the
 * current bus values. Bus events rescale the playing source. A state change for this component's
 * group crossfades from a copied source to a freshly loaded clip on the main one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Area1_Music : AudioEvent
{
	public static Area1_Music instance;
	public bool init = false;
	
	AudioSource audioArea1_Music_Asset;public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	
	private float volume = 1;
	private float busVolume = 1;
	private float pitch = 1;
	private float busPitch = 1;
	
	public void Awake()
	{
		instance = this;
		
		audioArea1_Music_Asset = gameObject.AddComponent<AudioSource>();
		// The asset supplies the distance beyond which logarithmic rolloff stops attenuating this
		// source.
		audioArea1_Music_Asset.maxDistance = Area1_Music_Asset.ReturnAttenuation ();
		audioArea1_Music_Asset.rolloffMode = AudioRolloffMode.Logarithmic;
		audioArea1_Music_Asset.spread = 20;
		audioArea1_Music_Asset.playOnAwake = false;
		
		AudioBus busInstance = Area1_Music_Asset.ReturnBusInstance ();
		
		busInstance.OnVolumeAdjustment += AdjustVolumeFromBus;
		busInstance.OnPitchAdjustment += AdjustPitchFromBus;
		
		stateGroupName = Area1_Music_Asset.ReturnStateGroupName ();
		
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "Area1_Music";
			audioArea1_Music_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		init = true;

		// PlayEvent is public, so it can be called again later to reload and restart the clip with
		// fresh clip values.
		PlayEvent ();

	}

	public void OnDestroy()
	{
		AudioBus busInstance = Area1_Music_Asset.ReturnBusInstance ();
		busInstance.OnVolumeAdjustment -= AdjustVolumeFromBus;
		busInstance.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent()
	{
		if(init)
		{
			WwiseClipInfo clipInfo = Area1_Music_Asset.ReturnClip();
			
			if(clipInfo.clipName != "NULL")
			{
				// This is recorded so StateUpdated can ignore a change to the state the clip
				// already started in.
				lastSavedState = clipInfo.initialStateName;
				audioArea1_Music_Asset.clip = Resources.Load ("SFX/" + (string)clipInfo.clipName) as AudioClip;
				audioArea1_Music_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioArea1_Music_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioArea1_Music_Asset.loop = clipInfo.loop;
				audioArea1_Music_Asset.Play ();
			}
		}
	}
	
	/// <summary>
	/// A destroyed Unity source compares equal to null, so calling this after teardown does
	/// nothing.
	/// </summary>
	public void audioArea1_Music_Asset_Stop()
	{
		if(audioArea1_Music_Asset != null)
			audioArea1_Music_Asset.Stop ();
	}
	public IEnumerator _audioArea1_Music_Asset_Stop(float speed)
	{
		float startVol = audioArea1_Music_Asset.volume;
		
		while(audioArea1_Music_Asset.volume != 0)
		{
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
			audioArea1_Music_Asset.volume = startVol;
			yield return null;
		}
		
		audioArea1_Music_Asset.Stop ();
	}

	/// <summary>
	/// Waits delay seconds of scaled game time, then plays whatever source was passed in.
	/// </summary>
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play ();
	}
	   
	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioArea1_Music_Asset != null)
		{
			audioArea1_Music_Asset.pitch = (newPitch * pitch);
		}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioArea1_Music_Asset != null)
		{
			audioArea1_Music_Asset.volume = (newVolume * volume);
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
		float fadeTime = Area1_Music_Asset.ReturnFadeInTime(); //Our current transitions.
		AudioSource source2 = gameObject.AddComponent<AudioSource>();

		source2.clip = audioArea1_Music_Asset.clip;
		source2.Play ();
				
		// Copying the playback time lets the fading copy continue from the old clip's current
		// position instead of its start.
		source2.time = audioArea1_Music_Asset.time;
		source2.volume = audioArea1_Music_Asset.volume;
		source2.pitch = audioArea1_Music_Asset.pitch;

		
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
		// Reads the clip again from the asset, then fades it in on the main source from 0 to clip
		// volume times bus volume over the asset's fade time.
		WwiseClipInfo newClipInfo = Area1_Music_Asset.ReturnClip();

		//HANDLES A TRIGGER IN WHICH ONLY 1 SOURCE EXISTS WITH ALL OTHERS FADING OUT AND STOPPING
		if(newClipInfo.clipName != "NULL") 
		{			
			volume = newClipInfo.volume ;

			float fadeTime = Area1_Music_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			
			audioArea1_Music_Asset.volume = 0;
			audioArea1_Music_Asset.clip = Resources.Load ("SFX/" + newClipInfo.clipName) as AudioClip;
			audioArea1_Music_Asset.Play ();
			
			float startTime = Time.realtimeSinceStartup;
			
			// When the target is 0 the loop is skipped. The assignment after the loop snaps the
			// volume exactly onto the target.
			while(audioArea1_Music_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioArea1_Music_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}


			audioArea1_Music_Asset.volume = targetVolume;
		}
		else
		{
			audioArea1_Music_Asset.volume = 0;
			volume = 0;
		}

		
	}
	
	
}
