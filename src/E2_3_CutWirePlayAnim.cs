/*
 * Drives a single sound effect whose clip, level, pitch, loop flag, range and fade time come from
 * the static methods of E2_3_CutWirePlayAnim_Asset. Awake creates the AudioSource, subscribes to
 * the bus volume and pitch events and, if a state group is configured, to the global state-change
 * event, then calls PlayEvent. Volume and pitch are stored as the clip's own values apart from the
 * bus factors and are applied as their product. A state change crossfades from a fading temporary
 * copy of the old clip to the new clip rising on the main source.
 */
using UnityEngine;
using System.Collections;

public class E2_3_CutWirePlayAnim : AudioEvent
{
/// <summary>
/// Each Awake sets this field, so when there are several of these components it refers to the one
/// that woke last.
/// </summary>
public static E2_3_CutWirePlayAnim instance = null;
public bool init = false;
private AudioSource audioE2_3_CutWirePlayAnim_Asset = null;
public string stateGroupName = string.Empty;
public string lastSavedState = string.Empty;
private float volume = 1;
private float busVolume = 1;
private float pitch = 1;
private float busPitch = 1;

	public  void Awake()
	{
		instance = this;
		audioE2_3_CutWirePlayAnim_Asset = gameObject.AddComponent<AudioSource>();
		
		audioE2_3_CutWirePlayAnim_Asset.maxDistance = E2_3_CutWirePlayAnim_Asset.ReturnAttenuation();
		audioE2_3_CutWirePlayAnim_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_3_CutWirePlayAnim_Asset.spread = 20;
		// Playback waits for PlayEvent at the end of setup instead of starting on awake.
		audioE2_3_CutWirePlayAnim_Asset.playOnAwake = false;
		
		AudioBus assetBus = E2_3_CutWirePlayAnim_Asset.ReturnBusInstance();
		
		assetBus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		assetBus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		
		stateGroupName = E2_3_CutWirePlayAnim_Asset.ReturnStateGroupName();
		
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "E2_3_CutWirePlayAnim";
			audioE2_3_CutWirePlayAnim_Asset.loop = true;
			AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);
		}

		init = true;
		
		PlayEvent();
		
    }

    public  void OnDestroy()
    {
		// Delegates compare by target and method, so these fresh instances remove the ones added
		// in Awake. Removing the state handler does nothing when it was never added.
		AudioBus assetBus = E2_3_CutWirePlayAnim_Asset.ReturnBusInstance();
		assetBus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		assetBus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
    }

    public override void PlayEvent()
    {
        if(init)
        {
		WwiseClipInfo info = E2_3_CutWirePlayAnim_Asset.ReturnClip();
		// A clip name of "NULL" means there is nothing to play, and the source keeps whatever
		// setup it had.
		if(info.clipName != "NULL")
		{
			lastSavedState = info.initialStateName;
			audioE2_3_CutWirePlayAnim_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioE2_3_CutWirePlayAnim_Asset.volume = info.volume * busVolume;
			volume = info.volume;
			audioE2_3_CutWirePlayAnim_Asset.pitch = info.pitch * busPitch;
			pitch = info.pitch;
			audioE2_3_CutWirePlayAnim_Asset.loop = info.loop;
			audioE2_3_CutWirePlayAnim_Asset.Play();
			}	
        }
    }
    
    public void audioE2_3_CutWirePlayAnim_Asset_Stop()
    {
        if(audioE2_3_CutWirePlayAnim_Asset != null)
		{
			audioE2_3_CutWirePlayAnim_Asset.Stop();
		
		}
    }
    
    
	public IEnumerator _audioE2_3_CutWirePlayAnim_Asset_Stop(float speed)
	{
		float startVol = audioE2_3_CutWirePlayAnim_Asset.volume;
		while (audioE2_3_CutWirePlayAnim_Asset.volume != 0)
		{
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
			audioE2_3_CutWirePlayAnim_Asset.volume = startVol;
			yield return null;
		}	
		
		audioE2_3_CutWirePlayAnim_Asset.Stop();
	
	}    
    
    public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
    {
    yield return new WaitForSeconds(delay);

    s.Play();
    }
    
    
    /************Audio setting adjustments***************/
    
    public void AdjustPitchFromBus(float newPitch)
    {
	if(audioE2_3_CutWirePlayAnim_Asset != null)
	{
	
    		audioE2_3_CutWirePlayAnim_Asset.pitch = newPitch * pitch;
	}
	
    	// The bus pitch is stored even when there is no source, so the next PlayEvent still
    	// applies it.
    	busPitch = newPitch;
    }
    
    
    public void AdjustVolumeFromBus(float newVolume)
    {
	if(audioE2_3_CutWirePlayAnim_Asset != null)
	{
	
		audioE2_3_CutWirePlayAnim_Asset.volume = newVolume * volume;

	}
	
		busVolume = newVolume;
    }
    
    
	public void StateUpdated(string group, string state)
	{
		// Copy this code to any other game object to have multiple sounds swap via state updates.
		if(stateGroupName == group && lastSavedState != state)
		{
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			// Recording the state means a repeated event for the same state starts no second
			// crossfade.
			lastSavedState = state;			
		}
	}
  
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = E2_3_CutWirePlayAnim_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>() as AudioSource;
		source2.clip = audioE2_3_CutWirePlayAnim_Asset.clip;
		source2.Play();
		// Setting time after Play keeps the copy at the same point in the clip as the main source,
		// so the handover has no jump.
		source2.time = audioE2_3_CutWirePlayAnim_Asset.time;
		source2.volume = audioE2_3_CutWirePlayAnim_Asset.volume;
		source2.pitch = audioE2_3_CutWirePlayAnim_Asset.pitch;
		
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		while(source2.volume > 0)
		{
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			
			yield return null;
		}	
		
		Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = E2_3_CutWirePlayAnim_Asset.ReturnClip();
		if(info.clipName != "NULL")
		{
			volume = info.volume;
			float fadeTime = E2_3_CutWirePlayAnim_Asset.ReturnFadeInTime();	
			float targetVolume = volume * busVolume;
			// The main source starts silent so the new clip rises from zero while the copy falls
			// over the same fade time. For example, a target of 0.6 with fadeTime 3 gives 0.2
			// after one real second.
			audioE2_3_CutWirePlayAnim_Asset.volume = 0;
			audioE2_3_CutWirePlayAnim_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			
			audioE2_3_CutWirePlayAnim_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			
			while(audioE2_3_CutWirePlayAnim_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_3_CutWirePlayAnim_Asset.volume = Mathf.Lerp(0, targetVolume, t);	
				yield return null;
			
			}
		 	// This pins the volume to the exact target once the rise ends. A target of 0 skips the
		 	// loop and lands here at once.
		 	audioE2_3_CutWirePlayAnim_Asset.volume = targetVolume;
		}
		else
		{
			audioE2_3_CutWirePlayAnim_Asset.volume = 0;
			volume = 0;
		}
	
	}
}
