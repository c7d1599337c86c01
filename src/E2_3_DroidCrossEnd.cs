/*
 * Plays one sound effect, with its clip, level, pitch, loop flag, range and fade time read from
 * the static methods of E2_3_DroidCrossEnd_Asset. Awake sets up an AudioSource, listens to the bus
 * for volume and pitch changes, and listens to global state changes when a state group exists,
 * then plays. The clip's values and the bus factors are kept apart and multiplied whenever either
 * side changes. On a new state in its group, a temporary copy of the current clip fades out while
 * the main source loads and fades in the new one.
 */
using UnityEngine;
using System.Collections;

public class E2_3_DroidCrossEnd : AudioEvent
{
public static E2_3_DroidCrossEnd instance = null;
public bool init = false;
private AudioSource audioE2_3_DroidCrossEnd_Asset = null;
public string stateGroupName = string.Empty;
public string lastSavedState = string.Empty;
private float volume = 1;
private float busVolume = 1;
private float pitch = 1;
private float busPitch = 1;

	public  void Awake()
	{
		instance = this;
		audioE2_3_DroidCrossEnd_Asset = gameObject.AddComponent<AudioSource>();
		
		// The range comes from the asset, and a custom rolloff with a spread of 20 is used.
		audioE2_3_DroidCrossEnd_Asset.maxDistance = E2_3_DroidCrossEnd_Asset.ReturnAttenuation();
		audioE2_3_DroidCrossEnd_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_3_DroidCrossEnd_Asset.spread = 20;
		audioE2_3_DroidCrossEnd_Asset.playOnAwake = false;
		
		AudioBus assetBus = E2_3_DroidCrossEnd_Asset.ReturnBusInstance();
		
		assetBus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		assetBus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		
		stateGroupName = E2_3_DroidCrossEnd_Asset.ReturnStateGroupName();
		
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "E2_3_DroidCrossEnd";
			// PlayEvent later assigns loop from the clip info, which overrides this value.
			audioE2_3_DroidCrossEnd_Asset.loop = true;
			AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);
		}

		init = true;
		
		PlayEvent();
		
    }

    public  void OnDestroy()
    {
		AudioBus assetBus = E2_3_DroidCrossEnd_Asset.ReturnBusInstance();
		assetBus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		assetBus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
    }

    public override void PlayEvent()
    {
        if(init)
        {
		WwiseClipInfo info = E2_3_DroidCrossEnd_Asset.ReturnClip();
		if(info.clipName != "NULL")
		{
			lastSavedState = info.initialStateName;
			audioE2_3_DroidCrossEnd_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			// Only the product of clip and bus volume is heard; PlayEvent keeps the clip's own
			// level in volume.
			audioE2_3_DroidCrossEnd_Asset.volume = info.volume * busVolume;
			volume = info.volume;
			audioE2_3_DroidCrossEnd_Asset.pitch = info.pitch * busPitch;
			pitch = info.pitch;
			audioE2_3_DroidCrossEnd_Asset.loop = info.loop;
			audioE2_3_DroidCrossEnd_Asset.Play();
			}	
        }
    }
    
    public void audioE2_3_DroidCrossEnd_Asset_Stop()
    {
        if(audioE2_3_DroidCrossEnd_Asset != null)
		{
			audioE2_3_DroidCrossEnd_Asset.Stop();
		
		}
    }
    
    
	public IEnumerator _audioE2_3_DroidCrossEnd_Asset_Stop(float speed)
	{
		float startVol = audioE2_3_DroidCrossEnd_Asset.volume;
		while (audioE2_3_DroidCrossEnd_Asset.volume != 0)
		{
			// The fade uses deltaTime / speed per frame, so speed is the seconds a fall from 1 to
			// 0 takes. From 0.3 with speed 1 it ends after 0.3 seconds, once MoveTowards reaches
			// exactly 0.
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
			audioE2_3_DroidCrossEnd_Asset.volume = startVol;
			yield return null;
		}	
		
		audioE2_3_DroidCrossEnd_Asset.Stop();
	
	}    
    
    public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
    {
    // This waits in scaled game time, so a time scale of 0 holds the play back.
    yield return new WaitForSeconds(delay);

    s.Play();
    }
    
    
    /************Audio setting adjustments***************/
    
    public void AdjustPitchFromBus(float newPitch)
    {
	if(audioE2_3_DroidCrossEnd_Asset != null)
	{
	
    		audioE2_3_DroidCrossEnd_Asset.pitch = newPitch * pitch;
	}
	
    	busPitch = newPitch;
    }
    
    
    public void AdjustVolumeFromBus(float newVolume)
    {
	if(audioE2_3_DroidCrossEnd_Asset != null)
	{
	
		// For example, a clip volume of 0.5 with a new bus volume of 0.4 plays at 0.2.
		audioE2_3_DroidCrossEnd_Asset.volume = newVolume * volume;

	}
	
		busVolume = newVolume;
    }
    
    
	public void StateUpdated(string group, string state)
	{
		// Copy this code to any other game object to have multiple sounds swap via state updates.
		if(stateGroupName == group && lastSavedState != state)
		{
			// This must run first. Up to its first yield it copies the old clip, position, volume
			// and pitch before the fade-in coroutine swaps the clip.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;			
		}
	}
  
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = E2_3_DroidCrossEnd_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>() as AudioSource;
		source2.clip = audioE2_3_DroidCrossEnd_Asset.clip;
		source2.Play();
		source2.time = audioE2_3_DroidCrossEnd_Asset.time;
		source2.volume = audioE2_3_DroidCrossEnd_Asset.volume;
		source2.pitch = audioE2_3_DroidCrossEnd_Asset.pitch;
		
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		while(source2.volume > 0)
		{
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			
			yield return null;
		}	
		
		// Only the temporary copy is removed; the main source keeps playing the new state.
		Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = E2_3_DroidCrossEnd_Asset.ReturnClip();
		if(info.clipName != "NULL")
		{
			volume = info.volume;
			float fadeTime = E2_3_DroidCrossEnd_Asset.ReturnFadeInTime();	
			float targetVolume = volume * busVolume;
			audioE2_3_DroidCrossEnd_Asset.volume = 0;
			audioE2_3_DroidCrossEnd_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			
			audioE2_3_DroidCrossEnd_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			
			// A target of 0 skips the loop, and the line after it sets the volume directly.
			while(audioE2_3_DroidCrossEnd_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_3_DroidCrossEnd_Asset.volume = Mathf.Lerp(0, targetVolume, t);	
				yield return null;
			
			}
		 	audioE2_3_DroidCrossEnd_Asset.volume = targetVolume;
		}
		else
		{
			// No clip for the new state leaves the main source playing silently. Because volume is
			// 0, later bus changes keep it silent.
			audioE2_3_DroidCrossEnd_Asset.volume = 0;
			volume = 0;
		}
	
	}
}
