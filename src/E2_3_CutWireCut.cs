/*
 * Plays one sound effect on its own game object, taking clip, level, pitch, loop flag, range and
 * fade time from the static methods of E2_3_CutWireCut_Asset. Awake builds the AudioSource, hooks
 * the bus volume and pitch events and, when a state group is set, the global state-change event,
 * then starts playback. Heard volume and pitch are the clip's own value times the latest bus
 * value, kept in separate fields. On a state change, a temporary copy of the old clip fades out
 * while the main source fades the new clip in.
 */
using UnityEngine;
using System.Collections;

public class E2_3_CutWireCut : AudioEvent
{
public static E2_3_CutWireCut instance = null;
public bool init = false;
private AudioSource audioE2_3_CutWireCut_Asset = null;
public string stateGroupName = string.Empty;
public string lastSavedState = string.Empty;
/// <summary>
/// These hold the clip's own volume and pitch as given by the asset. The two bus fields hold the
/// latest bus factors, and each audible setting is one multiplied by the other.
/// </summary>
private float volume = 1;
private float busVolume = 1;
private float pitch = 1;
private float busPitch = 1;

	public  void Awake()
	{
		instance = this;
		audioE2_3_CutWireCut_Asset = gameObject.AddComponent<AudioSource>();
		
		audioE2_3_CutWireCut_Asset.maxDistance = E2_3_CutWireCut_Asset.ReturnAttenuation();
		audioE2_3_CutWireCut_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_3_CutWireCut_Asset.spread = 20;
		audioE2_3_CutWireCut_Asset.playOnAwake = false;
		
		AudioBus assetBus = E2_3_CutWireCut_Asset.ReturnBusInstance();
		
		assetBus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		assetBus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		
		stateGroupName = E2_3_CutWireCut_Asset.ReturnStateGroupName();
		
		// Any non-empty group name from the asset is replaced by this class's own name, so
		// StateUpdated only reacts to state changes raised under that name.
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "E2_3_CutWireCut";
			audioE2_3_CutWireCut_Asset.loop = true;
			AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);
		}

		// This must be set before PlayEvent runs, because PlayEvent does nothing while init is
		// false.
		init = true;
		
		PlayEvent();
		
    }

    public  void OnDestroy()
    {
		AudioBus assetBus = E2_3_CutWireCut_Asset.ReturnBusInstance();
		assetBus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		assetBus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
    }

    public override void PlayEvent()
    {
        if(init)
        {
		WwiseClipInfo info = E2_3_CutWireCut_Asset.ReturnClip();
		if(info.clipName != "NULL")
		{
			lastSavedState = info.initialStateName;
			audioE2_3_CutWireCut_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			// For example, a clip volume of 0.8 on a bus at 0.5 plays at 0.4. The raw 0.8 is kept
			// so that later bus changes can rescale it.
			audioE2_3_CutWireCut_Asset.volume = info.volume * busVolume;
			volume = info.volume;
			audioE2_3_CutWireCut_Asset.pitch = info.pitch * busPitch;
			pitch = info.pitch;
			audioE2_3_CutWireCut_Asset.loop = info.loop;
			audioE2_3_CutWireCut_Asset.Play();
			}	
        }
    }
    
    public void audioE2_3_CutWireCut_Asset_Stop()
    {
        if(audioE2_3_CutWireCut_Asset != null)
		{
			audioE2_3_CutWireCut_Asset.Stop();
		
		}
    }
    
    
	public IEnumerator _audioE2_3_CutWireCut_Asset_Stop(float speed)
	{
		float startVol = audioE2_3_CutWireCut_Asset.volume;
		while (audioE2_3_CutWireCut_Asset.volume != 0)
		{
			// Each frame lowers the volume by deltaTime / speed, so speed is the seconds a
			// full-scale fade takes; from 0.6 with speed 2 the fade lasts 1.2 seconds. MoveTowards
			// lands exactly on 0, which ends the loop.
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
			audioE2_3_CutWireCut_Asset.volume = startVol;
			yield return null;
		}	
		
		audioE2_3_CutWireCut_Asset.Stop();
	
	}    
    
    public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
    {
    yield return new WaitForSeconds(delay);

    s.Play();
    }
    
    
    /************Audio setting adjustments***************/
    
    public void AdjustPitchFromBus(float newPitch)
    {
	if(audioE2_3_CutWireCut_Asset != null)
	{
	
    		audioE2_3_CutWireCut_Asset.pitch = newPitch * pitch;
	}
	
    	busPitch = newPitch;
    }
    
    
    public void AdjustVolumeFromBus(float newVolume)
    {
	if(audioE2_3_CutWireCut_Asset != null)
	{
	
		audioE2_3_CutWireCut_Asset.volume = newVolume * volume;

	}
	
		busVolume = newVolume;
    }
    
    
	public void StateUpdated(string group, string state)
	{
		// Copy this code to any other game object to have multiple sounds swap via state updates.
		if(stateGroupName == group && lastSavedState != state)
		{
			// The fade-out coroutine runs up to its first yield before the next line starts. It
			// therefore copies the old clip, position, volume and pitch before the fade-in
			// replaces them.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;			
		}
	}
  
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = E2_3_CutWireCut_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>() as AudioSource;
		source2.clip = audioE2_3_CutWireCut_Asset.clip;
		source2.Play();
		source2.time = audioE2_3_CutWireCut_Asset.time;
		source2.volume = audioE2_3_CutWireCut_Asset.volume;
		source2.pitch = audioE2_3_CutWireCut_Asset.pitch;
		
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		while(source2.volume > 0)
		{
			// This uses real time, so the fade ignores Time.timeScale. Lerp clamps t to 1, so with
			// a start of 0.4 and fadeTime 2 the volume is 0.2 after one second and 0 after two,
			// which ends the loop and frees the copy.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			
			yield return null;
		}	
		
		Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = E2_3_CutWireCut_Asset.ReturnClip();
		if(info.clipName != "NULL")
		{
			volume = info.volume;
			float fadeTime = E2_3_CutWireCut_Asset.ReturnFadeInTime();	
			float targetVolume = volume * busVolume;
			audioE2_3_CutWireCut_Asset.volume = 0;
			audioE2_3_CutWireCut_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			
			audioE2_3_CutWireCut_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			
			while(audioE2_3_CutWireCut_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_3_CutWireCut_Asset.volume = Mathf.Lerp(0, targetVolume, t);	
				yield return null;
			
			}
		 	audioE2_3_CutWireCut_Asset.volume = targetVolume;
		}
		else
		{
			// With no clip for the new state the main source is silenced, not stopped. Setting
			// volume to 0 keeps later bus changes at zero too.
			audioE2_3_CutWireCut_Asset.volume = 0;
			volume = 0;
		}
	
	}
}
