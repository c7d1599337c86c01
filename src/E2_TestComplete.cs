/*
 * Plays the test-complete clip through an AudioSource that Awake adds to this GameObject. Awake
 * sets up the source, subscribes to the asset's bus events and, if the asset reports a state
 * group, to AudioWrapper.OnStateChange, then plays the clip through PlayEvent. The stored clip and
 * bus values are shared by the bus handlers and the state crossfade, so every change keeps the
 * source at clip value times bus value.
 */
using UnityEngine;
using System.Collections;

public class E2_TestComplete : AudioEvent {
	
	/// <summary>
	/// Each Awake overwrites this, so it refers to the instance that woke most recently.
	/// </summary>
	public static E2_TestComplete instance;
	/// <summary>
	/// PlayEvent returns without playing while this is false.
	/// </summary>
	public bool init = false;
	
	AudioSource audioE2_TestComplete_Asset;


		[HideInInspector]public string stateGroupName = string.Empty;
		[HideInInspector]public string lastSavedState = string.Empty;
		private float volume = 1f;
		private float busVolume = 1f;
		private float pitch = 1f;
		private float busPitch = 1f;
		
	public void Awake()
	{
		instance = this;
		
		audioE2_TestComplete_Asset = gameObject.AddComponent<AudioSource>();
		
			audioE2_TestComplete_Asset.maxDistance = E2_TestComplete_Asset.ReturnAttenuation ();
			audioE2_TestComplete_Asset.rolloffMode = AudioRolloffMode.Custom;
			audioE2_TestComplete_Asset.spread = 20f;
			
			
		
		audioE2_TestComplete_Asset.playOnAwake = false;
		
		AudioBus bus;
		
		bus = E2_TestComplete_Asset.ReturnBusInstance ();
			bus.OnVolumeAdjustment += AdjustVolumeFromBus;	
			bus.OnPitchAdjustment += AdjustPitchFromBus;
			
		
		stateGroupName = E2_TestComplete_Asset.ReturnStateGroupName ();
		// The group name from the asset is replaced by the class name, and only the class name is
		// matched in StateUpdated. PlayEvent then sets loop from the clip info when a clip is
		// found.
		if (stateGroupName != string.Empty) 
		{
			stateGroupName = "E2_TestComplete";
			
			audioE2_TestComplete_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}

		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		// The bus instance is fetched again here; the handlers are removed from whatever instance
		// the asset now returns.
		AudioBus bus = E2_TestComplete_Asset.ReturnBusInstance ();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}

		public override void PlayEvent()
		{
			if(init)
			{
				WwiseClipInfo info;
	
				info = E2_TestComplete_Asset.ReturnClip();
				// For the clip name "NULL", nothing is loaded or played, and the stored values
				// stay as they were.
				if (info.clipName != "NULL") 
				{
					lastSavedState = info.initialStateName;
					audioE2_TestComplete_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
					audioE2_TestComplete_Asset.volume = info.volume * busVolume;
					volume = info.volume;
					audioE2_TestComplete_Asset.pitch = info.pitch * busPitch;
					pitch = info.pitch;
					audioE2_TestComplete_Asset.loop = info.loop;
					
									audioE2_TestComplete_Asset.Play();
								
					
				}
			}

		}
		
		public void audioE2_TestComplete_Asset_Stop() 
		{
			if(audioE2_TestComplete_Asset != null)
			{
				audioE2_TestComplete_Asset.Stop();
			}
		}

		public IEnumerator _audioE2_TestComplete_Asset_Stop(float speed) 
		{	
			float startVol = audioE2_TestComplete_Asset.volume;
			while (audioE2_TestComplete_Asset.volume != 0) 
			{
					// Each frame the volume moves toward 0 by deltaTime / speed, using scaled
					// time. From 0.3 with speed 1, the source stops after about 0.3 s.
					startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1f/speed));
					audioE2_TestComplete_Asset.volume = startVol;
				yield return null;
			}
			audioE2_TestComplete_Asset.Stop();
		}	
	
		public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) 
		{
			yield return new WaitForSeconds(delay);
				s.Play();
		}
		
	
		
		
		public void AdjustPitchFromBus(float newPitch) 
		{	
			
			if(audioE2_TestComplete_Asset != null)
			{		
				// The new source pitch is the bus pitch times the stored clip pitch. For example,
				// 0.5 times 1.2 gives 0.6.
				audioE2_TestComplete_Asset.pitch = newPitch * pitch;;
			}
			busPitch = newPitch;
		}
		
		public void AdjustVolumeFromBus(float newVolume) 
		{
		
			if(audioE2_TestComplete_Asset != null)
			{			
				// The source volume is the bus volume times the stored clip volume. busVolume is
				// saved so later fade-ins reach the same level.
				audioE2_TestComplete_Asset.volume = newVolume * volume;
			}
			
			busVolume = newVolume;
		}
		
		
		
		public void StateUpdated(string group, string state) 
		{
			if (stateGroupName == group && lastSavedState != state) 
			{
				// The fade-out must be started before the fade-in. Each coroutine's first part
				// runs at once, and the copy has to take the old clip before it is swapped.
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());
				lastSavedState = state;
  			}
		}		
		
		
		IEnumerator ShiftAudioSource1ToSource2AndFadeOut() 
		{
			float fadeTime = E2_TestComplete_Asset.ReturnFadeInTime();	
			
			AudioSource source2 = gameObject.AddComponent<AudioSource>();
			
			source2.clip = audioE2_TestComplete_Asset.clip;
			source2.Play();
			source2.time = audioE2_TestComplete_Asset.time;
			source2.volume = audioE2_TestComplete_Asset.volume;
			source2.pitch = audioE2_TestComplete_Asset.pitch;

			float startTime = Time.realtimeSinceStartup;
			float startVolume = source2.volume;

			while (source2.volume > 0) 
			{
				// With fadeTime 3 and a start volume of 0.9, the volume is 0.6 after 1 s of real
				// time. The clamped Lerp brings it to 0 at 3 s.
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				source2.volume = Mathf.Lerp(startVolume, 0, t);
				yield return null;
			}
			Destroy(source2);
			
		}
		
		IEnumerator CreateNewStateAtSource1AndFadeIn() 
		{ 
			WwiseClipInfo info;

			info = E2_TestComplete_Asset.ReturnClip();

			if (info.clipName != "NULL") 
			{	
				
				volume = info.volume;
				float fadeTime = E2_TestComplete_Asset.ReturnFadeInTime();
				// The target volume is the new clip volume times the current bus volume. The loop
				// raises the volume toward it, and the assignment after the loop sets it exactly.
				float targetVolume = volume * busVolume;
				
				
				audioE2_TestComplete_Asset.volume = 0;
				audioE2_TestComplete_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
				audioE2_TestComplete_Asset.Play();

				float startTime = Time.realtimeSinceStartup;

				while (audioE2_TestComplete_Asset.volume < targetVolume) 
				{
					float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
					audioE2_TestComplete_Asset.volume = Mathf.Lerp(0, targetVolume, t);
					yield return null;
				}
			
				audioE2_TestComplete_Asset.volume = targetVolume;
			} 
			else 
			{
				// With no clip for the new state, the current clip keeps playing at zero volume,
				// and bus changes keep it at zero.
				audioE2_TestComplete_Asset.volume = 0;
				volume = 0;
			}
		}
		
		
}
