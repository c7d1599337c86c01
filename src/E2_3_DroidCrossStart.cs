/*
 * Plays one sound effect, taking its clip, level, pitch, loop flag, range and fade time from the
 * static methods of E2_3_DroidCrossStart_Asset. Awake adds the AudioSource, subscribes to bus
 * volume and pitch changes and, if a state group is set, to global state changes, then starts
 * playback. Clip values and bus factors live in separate fields, and the source gets their
 * product. A state change runs two coroutines together: one fades a temporary copy of the old clip
 * out, and the other fades the new clip in on the main source.
 */
using UnityEngine;
using System.Collections;

public class E2_3_DroidCrossStart : AudioEvent
{
public static E2_3_DroidCrossStart instance = null;
public bool init = false;
private AudioSource audioE2_3_DroidCrossStart_Asset = null;
public string stateGroupName = string.Empty;
public string lastSavedState = string.Empty;
/// <summary>
/// These hold the clip's own level and pitch, while the two bus fields hold the latest bus factors.
/// Keeping them apart lets either side change without losing the other.
/// </summary>
private float volume = 1;
private float busVolume = 1;
private float pitch = 1;
private float busPitch = 1;

	public  void Awake()
	{
		instance = this;
		audioE2_3_DroidCrossStart_Asset = gameObject.AddComponent<AudioSource>();
		
		audioE2_3_DroidCrossStart_Asset.maxDistance = E2_3_DroidCrossStart_Asset.ReturnAttenuation();
		audioE2_3_DroidCrossStart_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_3_DroidCrossStart_Asset.spread = 20;
		audioE2_3_DroidCrossStart_Asset.playOnAwake = false;
		
		AudioBus assetBus = E2_3_DroidCrossStart_Asset.ReturnBusInstance();
		
		assetBus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		assetBus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		
		stateGroupName = E2_3_DroidCrossStart_Asset.ReturnStateGroupName();
		
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "E2_3_DroidCrossStart";
			audioE2_3_DroidCrossStart_Asset.loop = true;
			AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);
		}

		// PlayEvent checks this flag, so it stays inert until setup here is finished.
		init = true;
		
		PlayEvent();
		
    }

    public  void OnDestroy()
    {
		AudioBus assetBus = E2_3_DroidCrossStart_Asset.ReturnBusInstance();
		assetBus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		assetBus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
    }

    public override void PlayEvent()
    {
        if(init)
        {
		WwiseClipInfo info = E2_3_DroidCrossStart_Asset.ReturnClip();
		if(info.clipName != "NULL")
		{
			lastSavedState = info.initialStateName;
			audioE2_3_DroidCrossStart_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioE2_3_DroidCrossStart_Asset.volume = info.volume * busVolume;
			volume = info.volume;
			audioE2_3_DroidCrossStart_Asset.pitch = info.pitch * busPitch;
			pitch = info.pitch;
			audioE2_3_DroidCrossStart_Asset.loop = info.loop;
			audioE2_3_DroidCrossStart_Asset.Play();
			}	
        }
    }
    
    public void audioE2_3_DroidCrossStart_Asset_Stop()
    {
        if(audioE2_3_DroidCrossStart_Asset != null)
		{
			audioE2_3_DroidCrossStart_Asset.Stop();
		
		}
    }
    
    
	public IEnumerator _audioE2_3_DroidCrossStart_Asset_Stop(float speed)
	{
		float startVol = audioE2_3_DroidCrossStart_Asset.volume;
		while (audioE2_3_DroidCrossStart_Asset.volume != 0)
		{
			// Each frame moves the volume down by deltaTime / speed. From 0.8 with speed 0.5 the
			// step is 2 per second, so the fade ends after 0.4 seconds, when MoveTowards reaches
			// exactly 0 and the source is stopped.
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
			audioE2_3_DroidCrossStart_Asset.volume = startVol;
			yield return null;
		}	
		
		audioE2_3_DroidCrossStart_Asset.Stop();
	
	}    
    
    public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
    {
    yield return new WaitForSeconds(delay);

    s.Play();
    }
    
    
    /************Audio setting adjustments***************/
    
    public void AdjustPitchFromBus(float newPitch)
    {
	if(audioE2_3_DroidCrossStart_Asset != null)
	{
	
    		audioE2_3_DroidCrossStart_Asset.pitch = newPitch * pitch;
	}
	
    	busPitch = newPitch;
    }
    
    
    public void AdjustVolumeFromBus(float newVolume)
    {
	if(audioE2_3_DroidCrossStart_Asset != null)
	{
	
		audioE2_3_DroidCrossStart_Asset.volume = newVolume * volume;

	}
	
		busVolume = newVolume;
    }
    
    
	public void StateUpdated(string group, string state)
	{
		// Copy this code to any other game object to have multiple sounds swap via state updates.
		if(stateGroupName == group && lastSavedState != state)
		{
			// Because of this order, the copy of the old clip, its position, volume and pitch is
			// made before the fade-in coroutine replaces the clip.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;			
		}
	}
  
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = E2_3_DroidCrossStart_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>() as AudioSource;
		source2.clip = audioE2_3_DroidCrossStart_Asset.clip;
		source2.Play();
		source2.time = audioE2_3_DroidCrossStart_Asset.time;
		source2.volume = audioE2_3_DroidCrossStart_Asset.volume;
		source2.pitch = audioE2_3_DroidCrossStart_Asset.pitch;
		
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		while(source2.volume > 0)
		{
			// Real time drives the fade, so Time.timeScale has no effect on it. Lerp clamps t at
			// 1, so the volume reaches 0 at fadeTime, which ends the loop.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			
			yield return null;
		}	
		
		Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = E2_3_DroidCrossStart_Asset.ReturnClip();
		if(info.clipName != "NULL")
		{
			volume = info.volume;
			float fadeTime = E2_3_DroidCrossStart_Asset.ReturnFadeInTime();	
			float targetVolume = volume * busVolume;
			// The new clip starts from zero. Its target is the clip volume times the current bus
			// volume; for example, 0.9 × 0.5 gives 0.45.
			audioE2_3_DroidCrossStart_Asset.volume = 0;
			audioE2_3_DroidCrossStart_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			
			audioE2_3_DroidCrossStart_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			
			while(audioE2_3_DroidCrossStart_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_3_DroidCrossStart_Asset.volume = Mathf.Lerp(0, targetVolume, t);	
				yield return null;
			
			}
		 	audioE2_3_DroidCrossStart_Asset.volume = targetVolume;
		}
		else
		{
			// When there is no clip for the state, the source is muted rather than stopped. A
			// volume of 0 also keeps bus changes from raising it.
			audioE2_3_DroidCrossStart_Asset.volume = 0;
			volume = 0;
		}
	
	}
}
