/*
 * Plays one sound effect through an AudioSource that Awake adds to this GameObject, configured
 * from the static MBot_StopScan_Asset, and starts it at once. Bus events rescale the source by
 * multiplying the clip's own volume and pitch by the latest bus values, which are cached so later
 * plays start at the right level. When the asset reports a state group, state changes trigger a
 * crossfade: a temporary copy of the source fades out while the main source restarts on the newly
 * returned clip and fades in. Every PlayEvent after Awake also sends a stop message to the
 * GameObject.
 */
using UnityEngine;
using System.Collections;

public class MBot_StopScan : AudioEvent
{
	/// <summary>
	/// Each Awake overwrites this, so with several instances it refers to the one woken last.
	/// </summary>
	public static MBot_StopScan instance;
	public bool init = false;
	private AudioSource audioMBot_StopScan_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	/// <summary>
	/// Clip-level values from the last chosen clip; the source plays at these multiplied by
	/// busVolume and busPitch.
	/// </summary>
	private float volume = 1.0f;
	private float busVolume = 1.0f;
	private float pitch = 1.0f;
	private float busPitch = 1.0f;
	
	public void Awake ()
	{
		instance = this;
		
		audioMBot_StopScan_Asset = gameObject.AddComponent<AudioSource>();
		audioMBot_StopScan_Asset.maxDistance = MBot_StopScan_Asset.ReturnAttenuation();
		audioMBot_StopScan_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioMBot_StopScan_Asset.spread = 20.0f;
		audioMBot_StopScan_Asset.playOnAwake = false;
		
		AudioBus audioBus = MBot_StopScan_Asset.ReturnBusInstance();
		audioBus.OnVolumeAdjustment += AdjustVolumeFromBus;
		audioBus.OnPitchAdjustment += AdjustPitchFromBus;
		
		// Any non-empty group from the asset is replaced by the class name, so StateUpdated only
		// reacts to the group string "MBot_StopScan".
		stateGroupName = MBot_StopScan_Asset.ReturnStateGroupName();
		if (stateGroupName != string.Empty)
		{
			stateGroupName = "MBot_StopScan";
			// PlayEvent then copies loop from the clip info, so this value only remains when the
			// returned clip name is "NULL".
			audioMBot_StopScan_Asset.loop = true;
			
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		// Must come before PlayEvent, which does nothing while init is false.
		init = true;
		
		PlayEvent();
	}

	public void OnDestroy ()
	{
		AudioBus audioBus = MBot_StopScan_Asset.ReturnBusInstance();
		audioBus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		audioBus.OnPitchAdjustment -= AdjustPitchFromBus;
		// Removing a handler that was never added has no effect, so this is fine when no state
		// group was found.
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent()
	{
		
		
		if (init)
		{
			//pick clip to play
			
			WwiseClipInfo info;
			
			info = MBot_StopScan_Asset.ReturnClip();
			
			
			
			// "NULL" means nothing should play; the source keeps its previous clip and settings.
			if (info.clipName != "NULL")
			{
				{
					lastSavedState = info.initialStateName;
				}
				
				
				audioMBot_StopScan_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
				// E.g. a clip volume of 0.8 on a bus at 0.5 plays at 0.4.
				audioMBot_StopScan_Asset.volume = info.volume * busVolume;
				volume = info.volume;
				audioMBot_StopScan_Asset.pitch = info.pitch * busPitch;
				pitch = info.pitch ;
				audioMBot_StopScan_Asset.loop = info.loop;
				
				
				
				
				audioMBot_StopScan_Asset.Play ();

			}
					
					// Sent even when no clip played; any component on this GameObject with that
					// method name receives it, and none is required.
					gameObject.SendMessage("audioMBot_StartScan_loop_Asset_Stop",SendMessageOptions.DontRequireReceiver);
			
		}
	}
	
	public void audioMBot_StopScan_Asset_Stop ()
	{
		if ( audioMBot_StopScan_Asset != null)
			audioMBot_StopScan_Asset.Stop();
	}
		
	public IEnumerator _audioMBot_StopScan_Asset_Stop (float speed)
	{
		float startVol;
		
		 startVol = audioMBot_StopScan_Asset.volume;
		while (audioMBot_StopScan_Asset.volume != 0)
		{
			// Steps by deltaTime / speed per frame in scaled time, so with speed 2 a volume of 1.0
			// reaches 0 after about 2 seconds.
			startVol =  Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
			
			audioMBot_StopScan_Asset.volume = startVol;
			
			yield return null;
		}
		
		audioMBot_StopScan_Asset.Stop();
	}
	
		
	public IEnumerator PlaySourceOnDelay (AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		
		s.Play();
	}
	
	public void AdjustPitchFromBus (float newPitch)
	{
		if (audioMBot_StopScan_Asset != null)
		{
			// E.g. bus pitch 1.2 times clip pitch 0.9 gives 1.08.
			audioMBot_StopScan_Asset.pitch = newPitch * pitch;
		}
		
		busPitch = newPitch;
	}
		
	public void AdjustVolumeFromBus (float newVolume)
	{
		if (audioMBot_StopScan_Asset != null)
		{
			audioMBot_StopScan_Asset.volume = newVolume * volume;
		}
		
		busVolume = newVolume;
	}
	
	public void StateUpdated (string group, string state)
	{
		if (stateGroupName == group && lastSavedState != state)
		{
			// The fade-out copy reads the main source's clip, time, volume and pitch before its
			// first yield, which happens before the fade-in coroutine swaps in the new clip.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			
			lastSavedState = state;
		}
	}
	
			
		
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut ()
	{
		float fadeTime = MBot_StopScan_Asset.ReturnFadeInTime();
		
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioMBot_StopScan_Asset.clip;
		source2.Play();
		source2.time = audioMBot_StopScan_Asset.time;
		source2.volume = audioMBot_StopScan_Asset.volume;
		source2.pitch = audioMBot_StopScan_Asset.pitch;
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		while (source2.volume > 0.0f)
		{
			// Unscaled real time; Mathf.Lerp clamps t, so after fadeTime the volume is exactly 0
			// and the copy is destroyed.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			
			source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
			
			yield return null;
		}
		
		Destroy (source2);
	}
	
	
	IEnumerator CreateNewStateAtSource1AndFadeIn ()
	{
		WwiseClipInfo info = MBot_StopScan_Asset.ReturnClip();
		if (info.clipName != "NULL")
		{
			volume = info.volume;
			
			//prep fade time
			float fadeTime = MBot_StopScan_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			
			//prep target clip
			audioMBot_StopScan_Asset.volume = 0.0f;
			audioMBot_StopScan_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
			audioMBot_StopScan_Asset.Play();
			
			//fade in new state
			float startTime = Time.realtimeSinceStartup;
			
			while (audioMBot_StopScan_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioMBot_StopScan_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
				
				yield return null;
			}
			
			audioMBot_StopScan_Asset.volume = targetVolume;
		}
		
		else
		{
			// With no clip the main source is muted, and volume 0 keeps later bus changes at 0.
			audioMBot_StopScan_Asset.volume = 0.0f;
			volume = 0.0f;
		}
	}
}
