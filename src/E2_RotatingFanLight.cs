/*
 * Plays one ambience clip through an AudioSource that Awake adds to this GameObject, and keeps
 * that source in step with an audio bus and with state changes. Awake sets up the source,
 * subscribes to the asset's bus volume and pitch events and, if the asset reports a state group,
 * to AudioWrapper.OnStateChange, then calls PlayEvent. The bus handlers and the state crossfade
 * share the stored clip and bus values, so the source plays at clip value times bus value.
 * OnDestroy removes the same handlers.
 */
using UnityEngine;
using System.Collections;

public class E2_RotatingFanLight : AudioEvent {
	
	/// <summary>
	/// Each Awake overwrites this, so it refers to the instance that woke most recently.
	/// </summary>
	public static E2_RotatingFanLight instance;
	/// <summary>
	/// PlayEvent plays nothing while this is false; Awake sets it just before its own PlayEvent
	/// call.
	/// </summary>
	public bool init = false;
	
	AudioSource audioE2_Amb_Vent_Fan_Loop_Asset;


		[HideInInspector]public string stateGroupName = string.Empty;
		[HideInInspector]public string lastSavedState = string.Empty;
		/// <summary>
		/// These hold the values from the last loaded clip info, and the bus values they are
		/// multiplied by. For example, a clip volume of 0.5 under a bus volume of 0.6 gives a
		/// source volume of 0.3.
		/// </summary>
		private float volume = 1f;
		private float busVolume = 1f;
		private float pitch = 1f;
		private float busPitch = 1f;
		
	public void Awake()
	{
		instance = this;
		
		audioE2_Amb_Vent_Fan_Loop_Asset = gameObject.AddComponent<AudioSource>();
		
			audioE2_Amb_Vent_Fan_Loop_Asset.maxDistance = E2_Amb_Vent_Fan_Loop_Asset.ReturnAttenuation ();
			audioE2_Amb_Vent_Fan_Loop_Asset.rolloffMode = AudioRolloffMode.Custom;
			audioE2_Amb_Vent_Fan_Loop_Asset.spread = 20f;
			
			
		
		audioE2_Amb_Vent_Fan_Loop_Asset.playOnAwake = false;
		
		AudioBus bus;
		
		bus = E2_Amb_Vent_Fan_Loop_Asset.ReturnBusInstance ();
			bus.OnVolumeAdjustment += AdjustVolumeFromBus;	
			bus.OnPitchAdjustment += AdjustPitchFromBus;
			
		
		stateGroupName = E2_Amb_Vent_Fan_Loop_Asset.ReturnStateGroupName ();
		// If the asset reports a non-empty group name, that name is replaced by the class name,
		// and only the class name is matched in StateUpdated. PlayEvent later overwrites loop with
		// the clip info's value when it finds a clip.
		if (stateGroupName != string.Empty) 
		{
			stateGroupName = "E2_RotatingFanLight";
			
			audioE2_Amb_Vent_Fan_Loop_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}

		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = E2_Amb_Vent_Fan_Loop_Asset.ReturnBusInstance ();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}

		public override void PlayEvent()
		{
			if(init)
			{
				WwiseClipInfo info;
	
				info = E2_Amb_Vent_Fan_Loop_Asset.ReturnClip();
				// The clip name "NULL" marks that there is no clip, so the source is left without
				// a clip and is not played.
				if (info.clipName != "NULL") 
				{
					lastSavedState = info.initialStateName;
					// The clip is loaded from the Resources folder under "SFX/". If the asset
					// there is not an AudioClip, the cast gives null.
					audioE2_Amb_Vent_Fan_Loop_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
					audioE2_Amb_Vent_Fan_Loop_Asset.volume = info.volume * busVolume;
					volume = info.volume;
					audioE2_Amb_Vent_Fan_Loop_Asset.pitch = info.pitch * busPitch;
					pitch = info.pitch;
					audioE2_Amb_Vent_Fan_Loop_Asset.loop = info.loop;
					
									audioE2_Amb_Vent_Fan_Loop_Asset.Play();
								
					
				}
			}

		}
		
		public void audioE2_Amb_Vent_Fan_Loop_Asset_Stop() 
		{
			if(audioE2_Amb_Vent_Fan_Loop_Asset != null)
			{
				audioE2_Amb_Vent_Fan_Loop_Asset.Stop();
			}
		}

		public IEnumerator _audioE2_Amb_Vent_Fan_Loop_Asset_Stop(float speed) 
		{	
			float startVol = audioE2_Amb_Vent_Fan_Loop_Asset.volume;
			// MoveTowards lowers the volume by deltaTime / speed each frame, so speed is the
			// number of seconds a fade from full volume takes. Starting at 0.5 with speed 2, the
			// source reaches 0 after about one second of scaled time and is then stopped.
			while (audioE2_Amb_Vent_Fan_Loop_Asset.volume != 0) 
			{
					startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1f/speed));
					audioE2_Amb_Vent_Fan_Loop_Asset.volume = startVol;
				yield return null;
			}
			audioE2_Amb_Vent_Fan_Loop_Asset.Stop();
		}	
	
		public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) 
		{
			yield return new WaitForSeconds(delay);
				s.Play();
		}
		
	
		
		
		public void AdjustPitchFromBus(float newPitch) 
		{	
			
			if(audioE2_Amb_Vent_Fan_Loop_Asset != null)
			{		
				audioE2_Amb_Vent_Fan_Loop_Asset.pitch = newPitch * pitch;;
			}

			busPitch = newPitch;
		}
		
		public void AdjustVolumeFromBus(float newVolume) 
		{
		
			if(audioE2_Amb_Vent_Fan_Loop_Asset != null)
			{			
				audioE2_Amb_Vent_Fan_Loop_Asset.volume = newVolume * volume;
			}
			
			busVolume = newVolume;
		}
		
		
		
		public void StateUpdated(string group, string state) 
		{
			if (stateGroupName == group && lastSavedState != state) 
			{
				// StartCoroutine runs each coroutine up to its first yield at once. Because of
				// this order, the fade-out copy takes the old clip, time and volume before the
				// fade-in loads the new clip.
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());
				lastSavedState = state;
  			}
		}		
		
		
		IEnumerator ShiftAudioSource1ToSource2AndFadeOut() 
		{
			float fadeTime = E2_Amb_Vent_Fan_Loop_Asset.ReturnFadeInTime();	
			
			AudioSource source2 = gameObject.AddComponent<AudioSource>();
			
			source2.clip = audioE2_Amb_Vent_Fan_Loop_Asset.clip;
			source2.Play();
			source2.time = audioE2_Amb_Vent_Fan_Loop_Asset.time;
			source2.volume = audioE2_Amb_Vent_Fan_Loop_Asset.volume;
			source2.pitch = audioE2_Amb_Vent_Fan_Loop_Asset.pitch;

			float startTime = Time.realtimeSinceStartup;
			float startVolume = source2.volume;

			while (source2.volume > 0) 
			{
				// Real time is used, so the fade still runs when Time.timeScale is 0. With
				// fadeTime 2 and a start volume of 0.8, t is 0.25 after 0.5 s and the volume is
				// 0.6. Lerp clamps t, so the volume reaches 0 at 2 s, the loop ends and the copy
				// is destroyed.
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				source2.volume = Mathf.Lerp(startVolume, 0, t);
				yield return null;
			}
			Destroy(source2);
			
		}
		
		IEnumerator CreateNewStateAtSource1AndFadeIn() 
		{ 
			WwiseClipInfo info;

			info = E2_Amb_Vent_Fan_Loop_Asset.ReturnClip();

			if (info.clipName != "NULL") 
			{	
				
				volume = info.volume;
				float fadeTime = E2_Amb_Vent_Fan_Loop_Asset.ReturnFadeInTime();
				// The target includes the current bus volume: a clip volume of 0.5 under a bus
				// volume of 0.8 fades in to 0.4.
				float targetVolume = volume * busVolume;
				
				
				audioE2_Amb_Vent_Fan_Loop_Asset.volume = 0;
				audioE2_Amb_Vent_Fan_Loop_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
				audioE2_Amb_Vent_Fan_Loop_Asset.Play();

				float startTime = Time.realtimeSinceStartup;

				while (audioE2_Amb_Vent_Fan_Loop_Asset.volume < targetVolume) 
				{
					float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
					audioE2_Amb_Vent_Fan_Loop_Asset.volume = Mathf.Lerp(0, targetVolume, t);
					yield return null;
				}
			
				// This sets the exact target after the last Lerp step.
				audioE2_Amb_Vent_Fan_Loop_Asset.volume = targetVolume;
			} 
			else 
			{
				// The old clip keeps playing at zero volume. Because volume is set to 0, later bus
				// changes also leave the source at zero.
				audioE2_Amb_Vent_Fan_Loop_Asset.volume = 0;
				volume = 0;
			}
		}
		
		
}
