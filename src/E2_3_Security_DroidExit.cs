/*
 * Drives a single sound event through an AudioSource added to this GameObject and configured from
 * E2_3_Security_DroidExit_Asset. The AudioBus is kept in a field, so OnDestroy unsubscribes from
 * the same instance that Awake subscribed to. Bus volume and pitch callbacks rescale the source
 * against the stored clip values. AudioWrapper state changes start a crossfade between the playing
 * clip and the asset's current clip.
 */
using UnityEngine;
using System.Collections;
public class E2_3_Security_DroidExit : AudioEvent
{
	public static E2_3_Security_DroidExit instance;
	public bool init;
	AudioSource audioE2_3_Security_DroidExit_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	float volume = 1;
	float busVolume = 1;
	float pitch = 1;
	float busPitch = 1;
	/// <summary>
	/// Set in Awake. OnDestroy uses it without a check, so it must be non-null by then.
	/// </summary>
	AudioBus bus;
	public void Awake()
	{
		instance = this;
		audioE2_3_Security_DroidExit_Asset = gameObject.AddComponent<AudioSource>();
		// maxDistance comes from the asset. With Custom rolloff, Unity applies the source's custom
		// curve out to this distance.
		audioE2_3_Security_DroidExit_Asset.maxDistance = E2_3_Security_DroidExit_Asset.ReturnAttenuation();
		audioE2_3_Security_DroidExit_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_3_Security_DroidExit_Asset.spread = 20.0f;
		audioE2_3_Security_DroidExit_Asset.playOnAwake = false;
		bus = E2_3_Security_DroidExit_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;
		stateGroupName = E2_3_Security_DroidExit_Asset.ReturnStateGroupName();
		if (stateGroupName != string.Empty)
		{
			stateGroupName = "E2_3_Security_DroidExit";
			audioE2_3_Security_DroidExit_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		init = true;
		PlayEvent();
	}
	void OnDestroy()
	{
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	public override void PlayEvent()
	{
		if (init)
		{
			WwiseClipInfo clipInfo = E2_3_Security_DroidExit_Asset.ReturnClip();
			if(clipInfo.clipName != "NULL")
			{
				lastSavedState = clipInfo.initialStateName;
				audioE2_3_Security_DroidExit_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				audioE2_3_Security_DroidExit_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioE2_3_Security_DroidExit_Asset.pitch = clipInfo.pitch * busPitch;	
				pitch = clipInfo.pitch;	
				audioE2_3_Security_DroidExit_Asset.loop = clipInfo.loop;						
				audioE2_3_Security_DroidExit_Asset.Play();     			
			}		   		 		   		
		}		
	}
	public void audioE2_3_Security_DroidExit_Asset_Stop()
	{
		if (audioE2_3_Security_DroidExit_Asset != null)
		{
			audioE2_3_Security_DroidExit_Asset.Stop();
		}
	}	
	/// <summary>
	/// Fades linearly: each frame lowers the volume by deltaTime / speed. From 1.0 with speed 2, it
	/// reaches 0 after about two seconds and then stops the source. MoveTowards lands exactly on 0,
	/// which ends the != 0 loop.
	/// </summary>
	public IEnumerator _audioE2_3_Security_DroidExit_Asset_Stop(float speed)
	{
		float startVol = audioE2_3_Security_DroidExit_Asset.volume;			
		while (audioE2_3_Security_DroidExit_Asset.volume !=0)
		{
			startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1/speed));
			audioE2_3_Security_DroidExit_Asset.volume = startVol;						
			yield return null;
		}
		audioE2_3_Security_DroidExit_Asset.Stop();
	}
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
	    yield return new WaitForSeconds(delay);
	    s.Play();
	}
	/// <summary>
	/// The bus pitch is stored even when there is no source, so PlayEvent can apply it later. The
	/// resulting pitch is bus pitch × clip pitch.
	/// </summary>
	public void AdjustPitchFromBus(float newPitch)
	{		
		if(audioE2_3_Security_DroidExit_Asset != null)
		{
			audioE2_3_Security_DroidExit_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioE2_3_Security_DroidExit_Asset != null)
		{
			audioE2_3_Security_DroidExit_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	/// <summary>
	/// Only a notice for this class's group name, with a state different from the last one, starts
	/// a crossfade.
	/// </summary>
	public void StateUpdated(string group, string state)
	{
		if(stateGroupName == group && lastSavedState != state)
		{
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{		
		float fadeTime = E2_3_Security_DroidExit_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_3_Security_DroidExit_Asset.clip;
		source2.Play();
		source2.time = audioE2_3_Security_DroidExit_Asset.time;
		source2.volume = audioE2_3_Security_DroidExit_Asset.volume;
		source2.pitch = audioE2_3_Security_DroidExit_Asset.pitch;		
		var startTime = Time.realtimeSinceStartup;
		var startVolume = source2.volume;
		// Lerp clamps t to 1, so once fadeTime real seconds have passed the volume reaches 0 and
		// the temporary source is destroyed. realtimeSinceStartup keeps this fade independent of
		// Time.timeScale.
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
		WwiseClipInfo info = E2_3_Security_DroidExit_Asset.ReturnClip();
		if(info.clipName != "NULL")
		{
			volume = info.volume;
			float fadeTime = E2_3_Security_DroidExit_Asset.ReturnFadeInTime();			
			float targetVolume = volume * busVolume;		 
			audioE2_3_Security_DroidExit_Asset.volume = 0.0f;
			audioE2_3_Security_DroidExit_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioE2_3_Security_DroidExit_Asset.Play();
			var startTime = Time.realtimeSinceStartup;		 			
			while(audioE2_3_Security_DroidExit_Asset.volume < targetVolume)
			{		
				var t = (Time.realtimeSinceStartup - startTime) / fadeTime;				
				audioE2_3_Security_DroidExit_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);					
				yield return null;
			}
			audioE2_3_Security_DroidExit_Asset.volume = targetVolume;
		}
		else
		{
			// A "NULL" clip for the new state silences the source. Zeroing the volume field also
			// keeps later bus callbacks at 0, since they multiply by it.
			audioE2_3_Security_DroidExit_Asset.volume = 0.0f;		
			volume = 0.0f;
		}		
	}	
}
