/*
 * Plays the scanner stop clip through an AudioSource that Awake adds to this GameObject. The same
 * call also asks any component on the GameObject to stop its scan source. Awake sets up the
 * source, subscribes to the asset's bus and, if the asset reports a state group, to state changes,
 * then calls PlayEvent. The bus handlers and the state crossfade both write the source volume from
 * the stored clip and bus values.
 */
using UnityEngine;
using System.Collections;

public class E2_ScannerStop : AudioEvent {
	
	/// <summary>
	/// Each Awake overwrites this, so it refers to the instance that woke most recently.
	/// </summary>
	public static E2_ScannerStop instance;
	/// <summary>
	/// Guards PlayEvent; Awake sets it just before calling PlayEvent.
	/// </summary>
	public bool init = false;
	
	AudioSource audioE2_ScannerStop_Asset;


		[HideInInspector]public string stateGroupName = string.Empty;
		[HideInInspector]public string lastSavedState = string.Empty;
		private float volume = 1f;
		private float busVolume = 1f;
		private float pitch = 1f;
		private float busPitch = 1f;
		
	public void Awake()
	{
		instance = this;
		
		audioE2_ScannerStop_Asset = gameObject.AddComponent<AudioSource>();
		
			audioE2_ScannerStop_Asset.maxDistance = E2_ScannerStop_Asset.ReturnAttenuation ();
			audioE2_ScannerStop_Asset.rolloffMode = AudioRolloffMode.Custom;
			audioE2_ScannerStop_Asset.spread = 20f;
			
			
		
		audioE2_ScannerStop_Asset.playOnAwake = false;
		
		AudioBus bus;
		
		bus = E2_ScannerStop_Asset.ReturnBusInstance ();
			bus.OnVolumeAdjustment += AdjustVolumeFromBus;	
			bus.OnPitchAdjustment += AdjustPitchFromBus;
			
		
		stateGroupName = E2_ScannerStop_Asset.ReturnStateGroupName ();
		if (stateGroupName != string.Empty) 
		{
			// The reported group name is replaced by the class name, so StateUpdated reacts only
			// to that group. The loop flag set here is later replaced by the clip's own flag in
			// PlayEvent.
			stateGroupName = "E2_ScannerStop";
			
			audioE2_ScannerStop_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}

		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = E2_ScannerStop_Asset.ReturnBusInstance ();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}

		public override void PlayEvent()
		{
			if(init)
			{
				WwiseClipInfo info;
	
				info = E2_ScannerStop_Asset.ReturnClip();
				// The clip name "NULL" means there is no clip. The source is left silent, but the
				// scan stop message below is still sent.
				if (info.clipName != "NULL") 
				{
					lastSavedState = info.initialStateName;
					audioE2_ScannerStop_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
					audioE2_ScannerStop_Asset.volume = info.volume * busVolume;
					volume = info.volume;
					audioE2_ScannerStop_Asset.pitch = info.pitch * busPitch;
					pitch = info.pitch;
					audioE2_ScannerStop_Asset.loop = info.loop;
					
									audioE2_ScannerStop_Asset.Play();
								
					
				}
					
						// SendMessage calls the named method on every MonoBehaviour on this
						// GameObject, so an E2_ScannerActivate attached here stops its scan
						// source. DontRequireReceiver means nothing is raised when no component
						// has that method.
						SendMessage("audioE2_ScannerActivate_Scan_Asset_Stop",SendMessageOptions.DontRequireReceiver);
				
			}

		}
		
		public void audioE2_ScannerStop_Asset_Stop() 
		{
			if(audioE2_ScannerStop_Asset != null)
			{
				audioE2_ScannerStop_Asset.Stop();
			}
		}

		public IEnumerator _audioE2_ScannerStop_Asset_Stop(float speed) 
		{	
			float startVol = audioE2_ScannerStop_Asset.volume;
			// MoveTowards lowers the volume by deltaTime / speed each frame. From 1.0 with speed
			// 0.5, the volume reaches zero in about half a second of scaled time.
			while (audioE2_ScannerStop_Asset.volume != 0) 
			{
					startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1f/speed));
					audioE2_ScannerStop_Asset.volume = startVol;
				yield return null;
			}
			audioE2_ScannerStop_Asset.Stop();
		}	
	
		public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) 
		{
			yield return new WaitForSeconds(delay);
				s.Play();
		}
		
	
		
		
		public void AdjustPitchFromBus(float newPitch) 
		{	
			
			if(audioE2_ScannerStop_Asset != null)
			{		
				audioE2_ScannerStop_Asset.pitch = newPitch * pitch;;
			}
			busPitch = newPitch;
		}
		
		public void AdjustVolumeFromBus(float newVolume) 
		{
		
			if(audioE2_ScannerStop_Asset != null)
			{			
				// The source volume is the stored clip volume times the new bus volume. busVolume
				// is kept so the next PlayEvent or fade-in uses it.
				audioE2_ScannerStop_Asset.volume = newVolume * volume;
			}
			
			busVolume = newVolume;
		}
		
		
		
		public void StateUpdated(string group, string state) 
		{
			if (stateGroupName == group && lastSavedState != state) 
			{
				// The first coroutine copies the playing clip before the second one replaces it.
				// lastSavedState is updated at once, so the same state sent again starts no second
				// crossfade.
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());
				lastSavedState = state;
  			}
		}		
		
		
		IEnumerator ShiftAudioSource1ToSource2AndFadeOut() 
		{
			float fadeTime = E2_ScannerStop_Asset.ReturnFadeInTime();	
			
			AudioSource source2 = gameObject.AddComponent<AudioSource>();
			
			source2.clip = audioE2_ScannerStop_Asset.clip;
			source2.Play();
			source2.time = audioE2_ScannerStop_Asset.time;
			source2.volume = audioE2_ScannerStop_Asset.volume;
			source2.pitch = audioE2_ScannerStop_Asset.pitch;

			float startTime = Time.realtimeSinceStartup;
			float startVolume = source2.volume;

			while (source2.volume > 0) 
			{
				// The fade is timed by real time. With fadeTime 1 and a start volume of 0.4, the
				// volume is 0.2 at 0.5 s and 0 at 1 s, and then the copy is destroyed.
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				source2.volume = Mathf.Lerp(startVolume, 0, t);
				yield return null;
			}
			Destroy(source2);
			
		}
		
		IEnumerator CreateNewStateAtSource1AndFadeIn() 
		{ 
			WwiseClipInfo info;

			info = E2_ScannerStop_Asset.ReturnClip();

			if (info.clipName != "NULL") 
			{	
				
				volume = info.volume;
				float fadeTime = E2_ScannerStop_Asset.ReturnFadeInTime();
				// The target volume is the new clip volume times the current bus volume. If this
				// is 0, the loop never runs and the source is set straight to 0.
				float targetVolume = volume * busVolume;
				
				
				audioE2_ScannerStop_Asset.volume = 0;
				audioE2_ScannerStop_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
				audioE2_ScannerStop_Asset.Play();

				float startTime = Time.realtimeSinceStartup;

				while (audioE2_ScannerStop_Asset.volume < targetVolume) 
				{
					float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
					audioE2_ScannerStop_Asset.volume = Mathf.Lerp(0, targetVolume, t);
					yield return null;
				}
			
				audioE2_ScannerStop_Asset.volume = targetVolume;
			} 
			else 
			{
				// Without a clip for the new state, the source and its stored volume both drop to
				// zero.
				audioE2_ScannerStop_Asset.volume = 0;
				volume = 0;
			}
		}
		
		
}
