/*
 * Adds two AudioSources to this GameObject and plays them: the activation source, which also
 * follows state changes, and the scan source, which follows only the bus. Awake sets up both
 * sources, subscribes to the activation asset's bus and, if that asset reports a state group, to
 * AudioWrapper.OnStateChange, then calls PlayEvent. The bus handlers rescale both sources from the
 * stored clip values. The state crossfade changes only the activation source. Each source has its
 * own immediate stop method and its own fading stop coroutine.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Drives two sources from one event, the activation sound and the scan sound, sharing one bus and
/// one state.
/// </summary>
public class E2_ScannerActivate : AudioEvent {
	
	/// <summary>
	/// Each Awake overwrites this, so it refers to the instance that woke most recently.
	/// </summary>
	public static E2_ScannerActivate instance;
	/// <summary>
	/// PlayEvent loads and plays nothing until Awake sets this.
	/// </summary>
	public bool init = false;
	
	AudioSource audioE2_ScannerActivate_Asset;


	AudioSource audioE2_ScannerActivate_Scan_Asset;


		[HideInInspector]public string stateGroupName = string.Empty;
		[HideInInspector]public string lastSavedState = string.Empty;
		private float volume = 1f;
		/// <summary>
		/// This holds the scan clip's own volume, so the two sources can stay at different levels
		/// under one bus volume.
		/// </summary>
		private float scanVolume = 1f;
		private float busVolume = 1f;
		/// <summary>
		/// One pitch value is used for both sources. It holds the pitch of the clip PlayEvent
		/// loaded last.
		/// </summary>
		private float pitch = 1f;
		private float busPitch = 1f;
		
	public void Awake()
	{
		instance = this;
		
		audioE2_ScannerActivate_Asset = gameObject.AddComponent<AudioSource>();
		
			audioE2_ScannerActivate_Asset.maxDistance = E2_ScannerActivate_Asset.ReturnAttenuation ();
			audioE2_ScannerActivate_Asset.rolloffMode = AudioRolloffMode.Custom;
			audioE2_ScannerActivate_Asset.spread = 20f;
			
			
				
			audioE2_ScannerActivate_Scan_Asset = gameObject.AddComponent<AudioSource>();
			
				// The scan source takes its maximum distance from its own asset, not from the
				// activation asset.
				audioE2_ScannerActivate_Scan_Asset.maxDistance = E2_ScannerActivate_Scan_Asset.ReturnAttenuation ();
				audioE2_ScannerActivate_Scan_Asset.rolloffMode = AudioRolloffMode.Custom;
				audioE2_ScannerActivate_Scan_Asset.spread = 20f;
				
				
			
		
		audioE2_ScannerActivate_Asset.playOnAwake = false;
		
		audioE2_ScannerActivate_Scan_Asset.playOnAwake = false;
		
		AudioBus bus;
		
		// Only the activation asset's bus is subscribed, and its handlers adjust both sources.
		bus = E2_ScannerActivate_Asset.ReturnBusInstance ();
			bus.OnVolumeAdjustment += AdjustVolumeFromBus;	
			bus.OnPitchAdjustment += AdjustPitchFromBus;
			
		
		stateGroupName = E2_ScannerActivate_Asset.ReturnStateGroupName ();
		if (stateGroupName != string.Empty) 
		{
			// The state group name becomes the class name, and StateUpdated matches only that
			// name. Looping is forced here only on the activation source, and PlayEvent replaces
			// it with the clip's loop flag.
			stateGroupName = "E2_ScannerActivate";
			
			audioE2_ScannerActivate_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}

		init = true;
		// init must already be true here, because PlayEvent checks it.
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = E2_ScannerActivate_Asset.ReturnBusInstance ();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}

		public override void PlayEvent()
		{
			if(init)
			{
				WwiseClipInfo info;
	
				info = E2_ScannerActivate_Asset.ReturnClip();
				// If the activation clip name is "NULL", only that source stays silent; the scan
				// clip below is still loaded.
				if (info.clipName != "NULL") 
				{
					lastSavedState = info.initialStateName;
					audioE2_ScannerActivate_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
					audioE2_ScannerActivate_Asset.volume = info.volume * busVolume;
					volume = info.volume;
					audioE2_ScannerActivate_Asset.pitch = info.pitch * busPitch;
					pitch = info.pitch;
					audioE2_ScannerActivate_Asset.loop = info.loop;
					
									audioE2_ScannerActivate_Asset.Play();
								
					
				}


				WwiseClipInfo info2;
	
				// The scan clip is loaded and started on its own. If its name is "NULL", only the
				// activation source plays.
				info2 = E2_ScannerActivate_Scan_Asset.ReturnClip();
				if (info2.clipName != "NULL") 
				{
					// The second clip overwrites the state from the first.
					lastSavedState = info2.initialStateName;
					audioE2_ScannerActivate_Scan_Asset.clip = Resources.Load("SFX/" + info2.clipName) as AudioClip;
					audioE2_ScannerActivate_Scan_Asset.volume = info2.volume * busVolume;
					scanVolume = info2.volume;
					audioE2_ScannerActivate_Scan_Asset.pitch = info2.pitch * busPitch;
					// If a scan clip is found, its pitch replaces the activation clip's pitch in
					// the shared field.
					pitch = info2.pitch;
					audioE2_ScannerActivate_Scan_Asset.loop = info2.loop;
					
									audioE2_ScannerActivate_Scan_Asset.Play();
								
					
				}
			}

		}
		
		public void audioE2_ScannerActivate_Asset_Stop() 
		{
			if(audioE2_ScannerActivate_Asset != null)
			{
				audioE2_ScannerActivate_Asset.Stop();
			}
		}

		public IEnumerator _audioE2_ScannerActivate_Asset_Stop(float speed) 
		{	
			float startVol = audioE2_ScannerActivate_Asset.volume;
			// The fade step is deltaTime / speed per frame. For example, with a volume of 0.6 and
			// speed 1, the volume reaches zero after about 0.6 s of scaled time, and then the
			// source stops.
			while (audioE2_ScannerActivate_Asset.volume != 0) 
			{
					startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1f/speed));
					audioE2_ScannerActivate_Asset.volume = startVol;
				yield return null;
			}
			audioE2_ScannerActivate_Asset.Stop();
		}	
	
		public void audioE2_ScannerActivate_Scan_Asset_Stop() 
		{
			if(audioE2_ScannerActivate_Scan_Asset != null)
			{
				audioE2_ScannerActivate_Scan_Asset.Stop();
			}
		}

		public IEnumerator _audioE2_ScannerActivate_Scan_Asset_Stop(float speed) 
		{	
			float startVol = audioE2_ScannerActivate_Scan_Asset.volume;
			// This fades the scan source in the same way, without touching the activation source.
			while (audioE2_ScannerActivate_Scan_Asset.volume != 0) 
			{
					startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1f/speed));
					audioE2_ScannerActivate_Scan_Asset.volume = startVol;
				yield return null;
			}
			audioE2_ScannerActivate_Scan_Asset.Stop();
		}	
	
		public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) 
		{
			yield return new WaitForSeconds(delay);
				s.Play();
		}
		
	
		
		
		public void AdjustPitchFromBus(float newPitch) 
		{	
			
			if(audioE2_ScannerActivate_Asset != null)
			{		
				// Both sources get newPitch times the shared pitch. With a bus pitch of 1.2 and a
				// stored pitch of 0.9, each plays at 1.08.
				audioE2_ScannerActivate_Asset.pitch = newPitch * pitch;;
			}

			if(audioE2_ScannerActivate_Scan_Asset != null)
			{		
				audioE2_ScannerActivate_Scan_Asset.pitch = newPitch * pitch;;
			}

			busPitch = newPitch;
		}
		
		public void AdjustVolumeFromBus(float newVolume) 
		{
		
			if(audioE2_ScannerActivate_Asset != null)
			{			
				// Each source keeps its own clip volume under the bus.
				audioE2_ScannerActivate_Asset.volume = newVolume * volume;
			}
				
			if(audioE2_ScannerActivate_Scan_Asset != null)
			{			
				audioE2_ScannerActivate_Scan_Asset.volume = newVolume * scanVolume;
			}
			
			busVolume = newVolume;
		}
		
		
		
		public void StateUpdated(string group, string state) 
		{
			if (stateGroupName == group && lastSavedState != state) 
			{
				// The fade-out copy must start first. Its setup runs before its first yield, so it
				// copies the old activation clip before the fade-in loads the new one.
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());
				lastSavedState = state;
  			}
		}		
		
		
		IEnumerator ShiftAudioSource1ToSource2AndFadeOut() 
		{
			float fadeTime = E2_ScannerActivate_Asset.ReturnFadeInTime();	
			
			AudioSource source2 = gameObject.AddComponent<AudioSource>();
			
			// Only the activation source is copied and crossfaded; the scan source keeps playing
			// unchanged.
			source2.clip = audioE2_ScannerActivate_Asset.clip;
			source2.Play();
			source2.time = audioE2_ScannerActivate_Asset.time;
			source2.volume = audioE2_ScannerActivate_Asset.volume;
			source2.pitch = audioE2_ScannerActivate_Asset.pitch;

			float startTime = Time.realtimeSinceStartup;
			float startVolume = source2.volume;

			while (source2.volume > 0) 
			{
				// Real time drives t. Lerp clamps t at 1, so the copy is silent once fadeTime has
				// passed, and then the loop exits.
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				source2.volume = Mathf.Lerp(startVolume, 0, t);
				yield return null;
			}
			Destroy(source2);
			
		}
		
		IEnumerator CreateNewStateAtSource1AndFadeIn() 
		{ 
			WwiseClipInfo info;

			info = E2_ScannerActivate_Asset.ReturnClip();

			if (info.clipName != "NULL") 
			{	
				
				volume = info.volume;
				float fadeTime = E2_ScannerActivate_Asset.ReturnFadeInTime();
				// The new clip's volume is stored first, so later bus changes scale the new clip
				// and not the old one.
				float targetVolume = volume * busVolume;
				
				
				audioE2_ScannerActivate_Asset.volume = 0;
				audioE2_ScannerActivate_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
				audioE2_ScannerActivate_Asset.Play();

				float startTime = Time.realtimeSinceStartup;

				while (audioE2_ScannerActivate_Asset.volume < targetVolume) 
				{
					float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
					audioE2_ScannerActivate_Asset.volume = Mathf.Lerp(0, targetVolume, t);
					yield return null;
				}
			
				audioE2_ScannerActivate_Asset.volume = targetVolume;
			} 
			else 
			{
				// With no clip for the new state, the activation source goes silent and stays at
				// zero under later bus changes. The scan source is not affected.
				audioE2_ScannerActivate_Asset.volume = 0;
				volume = 0;
			}
		}
		
		
}
