/*
 * Plays one sound event on an AudioSource it adds to its GameObject in Awake, taking range, clip,
 * volume, pitch and loop from E2_3_Security_DroidAppear_Asset. Awake connects the source to the
 * asset's AudioBus, and the bus volume and pitch callbacks multiply with the clip's own values. If
 * the asset reports a state group, Awake also connects it to AudioWrapper.OnStateChange. A state
 * change crossfades: a temporary second source carries on the old clip and fades out, while the
 * main source loads the new clip and fades in. OnDestroy removes the same handlers.
 */
using UnityEngine;
using System.Collections;
public class E2_3_Security_DroidAppear : AudioEvent
{
	/// <summary>
	/// Holds the most recently awakened component; each Awake overwrites it.
	/// </summary>
	public static E2_3_Security_DroidAppear instance;
	public bool init;
	AudioSource audioE2_3_Security_DroidAppear_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	float volume = 1;
	float busVolume = 1;
	float pitch = 1;
	float busPitch = 1;
	public void Awake()
	{
		instance = this;
		audioE2_3_Security_DroidAppear_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_3_Security_DroidAppear_Asset.maxDistance = E2_3_Security_DroidAppear_Asset.ReturnAttenuation();
		audioE2_3_Security_DroidAppear_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_3_Security_DroidAppear_Asset.spread = 20.0f;
		audioE2_3_Security_DroidAppear_Asset.playOnAwake = false;
		AudioBus bus = E2_3_Security_DroidAppear_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;
		stateGroupName = E2_3_Security_DroidAppear_Asset.ReturnStateGroupName();
		// The group name from the asset only decides whether this branch runs. The stored name is
		// then replaced with the class name, which is what StateUpdated compares against.
		// PlayEvent runs next and sets loop from clipInfo.loop whenever it finds a clip, so this
		// true value only lasts when the clip name is "NULL".
		if (stateGroupName != string.Empty)
		{
			stateGroupName = "E2_3_Security_DroidAppear";
			audioE2_3_Security_DroidAppear_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		// init is set only after the source and subscriptions exist, because PlayEvent does
		// nothing while it is false.
		init = true;
		PlayEvent();
	}
	void OnDestroy()
	{
		AudioBus bus = E2_3_Security_DroidAppear_Asset.ReturnBusInstance();
		// The bus is fetched again and checked before unsubscribing. The state handler is removed
		// either way, and removing a delegate that was never added does nothing.
		if (bus != null)
		{
			bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
			bus.OnPitchAdjustment -= AdjustPitchFromBus;
		}
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	public override void PlayEvent()
	{
		if (init)
		{
			WwiseClipInfo clipInfo = E2_3_Security_DroidAppear_Asset.ReturnClip();
			// "NULL" marks no clip: the source is left as it is and does not play.
			if(clipInfo.clipName != "NULL")
			{
				lastSavedState = clipInfo.initialStateName;
				audioE2_3_Security_DroidAppear_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				// Output volume is clip volume times the last bus volume, e.g. 0.5 × 0.8 = 0.4.
				// The raw clip values are kept in the fields so the bus callbacks can recompute
				// the product.
				audioE2_3_Security_DroidAppear_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioE2_3_Security_DroidAppear_Asset.pitch = clipInfo.pitch * busPitch;	
				pitch = clipInfo.pitch;	
				audioE2_3_Security_DroidAppear_Asset.loop = clipInfo.loop;						
				audioE2_3_Security_DroidAppear_Asset.Play();     			
			}		   		 		   		
		}		
	}
	public void audioE2_3_Security_DroidAppear_Asset_Stop()
	{
		if (audioE2_3_Security_DroidAppear_Asset != null)
		{
			audioE2_3_Security_DroidAppear_Asset.Stop();
		}
	}	
	public IEnumerator _audioE2_3_Security_DroidAppear_Asset_Stop(float speed)
	{
		float startVol = audioE2_3_Security_DroidAppear_Asset.volume;			
		while (audioE2_3_Security_DroidAppear_Asset.volume !=0)
		{
			startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1/speed));
			audioE2_3_Security_DroidAppear_Asset.volume = startVol;						
			yield return null;
		}
		audioE2_3_Security_DroidAppear_Asset.Stop();
	}
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
	    yield return new WaitForSeconds(delay);
	    s.Play();
	}
	public void AdjustPitchFromBus(float newPitch)
	{		
		if(audioE2_3_Security_DroidAppear_Asset != null)
		{
			audioE2_3_Security_DroidAppear_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioE2_3_Security_DroidAppear_Asset != null)
		{
			audioE2_3_Security_DroidAppear_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	public void StateUpdated(string group, string state)
	{
		if(stateGroupName == group && lastSavedState != state)
		{
			// The order matters. StartCoroutine runs each coroutine up to its first yield, so the
			// fade-out copies the old clip, time, volume and pitch before the fade-in swaps the
			// clip and zeroes the volume.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			// Recording the state stops a repeated notice of the same state from starting another
			// crossfade.
			lastSavedState = state;
		}
	}
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{		
		float fadeTime = E2_3_Security_DroidAppear_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_3_Security_DroidAppear_Asset.clip;
		source2.Play();
		source2.time = audioE2_3_Security_DroidAppear_Asset.time;
		source2.volume = audioE2_3_Security_DroidAppear_Asset.volume;
		source2.pitch = audioE2_3_Security_DroidAppear_Asset.pitch;		
		var startTime = Time.realtimeSinceStartup;
		var startVolume = source2.volume;
		while(source2.volume > 0.0f)
		{		
			var t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0.0f, t);						
			yield return null;			
		}		
		Destroy(source2);
	}
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{		
		WwiseClipInfo info = E2_3_Security_DroidAppear_Asset.ReturnClip();
		if(info.clipName != "NULL")
		{
			volume = info.volume;
			float fadeTime = E2_3_Security_DroidAppear_Asset.ReturnFadeInTime();			
			float targetVolume = volume * busVolume;		 
			audioE2_3_Security_DroidAppear_Asset.volume = 0.0f;
			audioE2_3_Security_DroidAppear_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioE2_3_Security_DroidAppear_Asset.Play();
			var startTime = Time.realtimeSinceStartup;		 			
			while(audioE2_3_Security_DroidAppear_Asset.volume < targetVolume)
			{		
				var t = (Time.realtimeSinceStartup - startTime) / fadeTime;				
				audioE2_3_Security_DroidAppear_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);					
				yield return null;
			}
			audioE2_3_Security_DroidAppear_Asset.volume = targetVolume;
		}
		else
		{
			audioE2_3_Security_DroidAppear_Asset.volume = 0.0f;		
			volume = 0.0f;
		}		
	}	
}
