/*
 * Plays the sound event described by ReturnTimeToNormal_Asset on an AudioSource that this
 * component adds in Awake. Each time it plays, it also calls SetPitch(0f, 3f, 1.0f) on
 * Environmental_Bus and Music_Bus. The source's volume and pitch are the product of the clip
 * values and the values last pushed by the asset's AudioBus. When AudioWrapper reports a new state
 * for this class's group, the old clip fades out on a temporary source while the new one fades in
 * on the main source.
 */
using UnityEngine;
using System.Collections;
public class E2_3_Security_ResumeTime : AudioEvent
{
	public static E2_3_Security_ResumeTime instance;
	public bool init;
	AudioSource audioReturnTimeToNormal_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	float volume = 1;
	float busVolume = 1;
	float pitch = 1;
	float busPitch = 1;
	public void Awake()
	{
		instance = this;
		audioReturnTimeToNormal_Asset = gameObject.AddComponent<AudioSource>();
		audioReturnTimeToNormal_Asset.maxDistance = ReturnTimeToNormal_Asset.ReturnAttenuation();
		audioReturnTimeToNormal_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioReturnTimeToNormal_Asset.spread = 20.0f;
		audioReturnTimeToNormal_Asset.playOnAwake = false;
		AudioBus bus = ReturnTimeToNormal_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;
		stateGroupName = ReturnTimeToNormal_Asset.ReturnStateGroupName();
		if (stateGroupName != string.Empty)
		{
			stateGroupName = "E2_3_Security_ResumeTime";
			audioReturnTimeToNormal_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		init = true;
		// Plays immediately, so the two bus SetPitch calls also happen as soon as the component
		// wakes.
		PlayEvent();
	}
	public void OnDestroy()
	{
		// The bus is fetched again with no null check, so ReturnBusInstance must still return a
		// bus during teardown.
		AudioBus bus = ReturnTimeToNormal_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	public override void PlayEvent()
	{
		if (init)
		{
			WwiseClipInfo clipInfo = ReturnTimeToNormal_Asset.ReturnClip();
			if(clipInfo.clipName != "NULL")
			{
				lastSavedState = clipInfo.initialStateName;
				audioReturnTimeToNormal_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				audioReturnTimeToNormal_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioReturnTimeToNormal_Asset.pitch = clipInfo.pitch * busPitch;	
				pitch = clipInfo.pitch;	
				audioReturnTimeToNormal_Asset.loop = clipInfo.loop;						
				audioReturnTimeToNormal_Asset.Play();     			
			}		   		 		   		
			// These run whenever init is true, even when the clip name is "NULL" and nothing
			// plays.
			Environmental_Bus.instance.SetPitch(0f, 3f, 1.0f);
			Music_Bus.instance.SetPitch(0f, 3f, 1.0f);
		}		
	}
	public void audioReturnTimeToNormal_Asset_Stop()
	{
		if (audioReturnTimeToNormal_Asset != null)
		{
			audioReturnTimeToNormal_Asset.Stop();
		}
	}	
	/// <summary>
	/// Uses Time.deltaTime, so this fade follows Time.timeScale, unlike the crossfades, which use
	/// realtimeSinceStartup.
	/// </summary>
	public IEnumerator _audioReturnTimeToNormal_Asset_Stop(float speed)
	{
		float startVol = audioReturnTimeToNormal_Asset.volume;			
		while (audioReturnTimeToNormal_Asset.volume !=0)
		{
			startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1/speed));
			audioReturnTimeToNormal_Asset.volume = startVol;						
			yield return null;
		}
		audioReturnTimeToNormal_Asset.Stop();
	}
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
	    yield return new WaitForSeconds(delay);
	    s.Play();
	}
	public void AdjustPitchFromBus(float newPitch)
	{		
		if(audioReturnTimeToNormal_Asset != null)
		{
			// Pitch is recomputed from the stored clip pitch: clip 1.2 with bus 0.5 gives 0.6.
			audioReturnTimeToNormal_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioReturnTimeToNormal_Asset != null)
		{
			audioReturnTimeToNormal_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	public void StateUpdated(string group, string state)
	{
		// The handler is only subscribed when Awake found a group, and it compares against the
		// class name that Awake stored.
		if(stateGroupName == group && lastSavedState != state)
		{
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{		
		float fadeTime = ReturnTimeToNormal_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioReturnTimeToNormal_Asset.clip;
		source2.Play();
		// Setting time after Play makes the copy continue from where the main source was.
		source2.time = audioReturnTimeToNormal_Asset.time;
		source2.volume = audioReturnTimeToNormal_Asset.volume;
		source2.pitch = audioReturnTimeToNormal_Asset.pitch;		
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
		WwiseClipInfo info = ReturnTimeToNormal_Asset.ReturnClip();
		if(info.clipName != "NULL")
		{
			// The clip volume is refreshed for the new state; pitch and loop stay as PlayEvent
			// last set them.
			volume = info.volume;
			float fadeTime = ReturnTimeToNormal_Asset.ReturnFadeInTime();			
			float targetVolume = volume * busVolume;		 
			audioReturnTimeToNormal_Asset.volume = 0.0f;
			audioReturnTimeToNormal_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioReturnTimeToNormal_Asset.Play();
			var startTime = Time.realtimeSinceStartup;		 			
			while(audioReturnTimeToNormal_Asset.volume < targetVolume)
			{		
				var t = (Time.realtimeSinceStartup - startTime) / fadeTime;				
				audioReturnTimeToNormal_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);					
				yield return null;
			}
			// Set explicitly after the loop, so the final volume equals the target.
			audioReturnTimeToNormal_Asset.volume = targetVolume;
		}
		else
		{
			audioReturnTimeToNormal_Asset.volume = 0.0f;		
			volume = 0.0f;
		}		
	}	
}
