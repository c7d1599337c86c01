/*
 * Plays one music clip on an AudioSource added in Awake, using settings from the static
 * Area2_BossMusic_Asset. Awake wires the bus volume and pitch events and, when a state group is
 * configured, the global state-change event, then calls PlayEvent. The source level is the clip's
 * base value times the last bus value, and both halves are stored so either can change. A state
 * change crossfades through a temporary second source, and stopping is either immediate or a
 * speed-driven fade.
 */
using System.Collections;
using UnityEngine;

public class Area2_BossMusic : AudioEvent
{
	/// <summary>
	/// Each Awake overwrites this, so it refers to the last copy that woke.
	/// </summary>
	public static Area2_BossMusic instance;
	public bool init;
	private AudioSource audioArea2_BossMusic_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	
	/// <summary>
	/// Base clip values, kept apart from the bus multipliers so they can be recombined; all start
	/// at 1.
	/// </summary>
	private float volume = 1.0f;
	private float busVolume = 1.0f;
	private float pitch = 1.0f;
	private float busPitch = 1.0f;
	
	public void Awake()
	{
		instance = this;
		
		audioArea2_BossMusic_Asset = gameObject.AddComponent<AudioSource>();
		
		// Apply 3D Support - Multiple settings for 3D support start here
		
		audioArea2_BossMusic_Asset.maxDistance = Area2_BossMusic_Asset.ReturnAttenuation ();
		
		audioArea2_BossMusic_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioArea2_BossMusic_Asset.spread = 20;
		audioArea2_BossMusic_Asset.playOnAwake = false;

		AudioBus bus = Area2_BossMusic_Asset.ReturnBusInstance ();
		// These are removed in OnDestroy, which asks for the bus again and relies on getting the
		// same instance.
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;
		
		
		// States data

		
		stateGroupName = Area2_BossMusic_Asset.ReturnStateGroupName();
		
		if (stateGroupName != string.Empty) 
		{
			
			// A non-empty configured name only enables state handling; the group compared in
			// StateUpdated is always this fixed string.
			stateGroupName = "Area2_BossMusic";
			
			// PlayEvent replaces this with clipInfo.loop unless the clip name is "NULL".
			audioArea2_BossMusic_Asset.loop = true;
			
			AudioWrapper.OnStateChange += this.StateUpdated;
			
			
		}

		
		// INSTANTIATION
		
		init = true;
		
		// init must be true before this call, because PlayEvent checks it.
		PlayEvent();

	}

	public void OnDestroy()
	{
		AudioBus bus = Area2_BossMusic_Asset.ReturnBusInstance ();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= this.StateUpdated;
	}
	
	
	public override void PlayEvent()
	{

		if(init)
		{
			
			WwiseClipInfo clipInfo = Area2_BossMusic_Asset.ReturnClip();

			// A clip name of "NULL" skips playback and leaves the stored state and values
			// unchanged.
			if(clipInfo.clipName != "NULL")
			{
				
				lastSavedState = clipInfo.initialStateName;
				
                audioArea2_BossMusic_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				// For example, a clip volume of 1 with a bus volume of 0.7 puts 0.7 on the source,
				// while 1 is stored as the base.
				audioArea2_BossMusic_Asset.volume = clipInfo.volume*busVolume;
				volume = clipInfo.volume;
			    audioArea2_BossMusic_Asset.pitch = clipInfo.pitch*busPitch;
				pitch = clipInfo.pitch;
				
				audioArea2_BossMusic_Asset.loop = clipInfo.loop;


				
				audioArea2_BossMusic_Asset.Play();

			}
			
		}

	}
		
	
	public void audioArea2_BossMusic_Asset_Stop()
	{
		
		if(audioArea2_BossMusic_Asset != null)
		{
			audioArea2_BossMusic_Asset.Stop();
		}
	}
	
	
	/// <summary>
	/// Each frame the volume moves deltaTime/speed toward 0, then the source stops; with speed 2, a
	/// volume of 1 takes about 2 seconds. The loop ends because MoveTowards reaches exactly 0.
	/// </summary>
	public IEnumerator _audioArea2_BossMusic_Asset_Stop(float speed)
	{
		
		float startVol = audioArea2_BossMusic_Asset.volume;
		
		
		
		while(audioArea2_BossMusic_Asset.volume != 0)
		{
			
			startVol = Mathf.MoveTowards(startVol,0, Time.deltaTime * (1/speed));
			
			audioArea2_BossMusic_Asset.volume = startVol;
			
			yield return null;

		}
		
		audioArea2_BossMusic_Asset.Stop();

	}
	
	
	/// <summary>
	/// Delays by scaled game time, then plays the given source; nothing in this class calls it.
	/// </summary>
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	
	// Mixer Bus Volume Adjust
	
	public void AdjustPitchFromBus(float newPitch)
	{
		
		if(audioArea2_BossMusic_Asset != null)
		{
		
            // The stored base pitch is multiplied, so a new bus pitch replaces the old one instead
            // of compounding.
            audioArea2_BossMusic_Asset.pitch = newPitch*pitch;
			
		}
		                 
		
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{

		if(audioArea2_BossMusic_Asset != null)
		{
			
		    audioArea2_BossMusic_Asset.volume = newVolume*volume;
		
		}

		busVolume = newVolume;	
	}
	
	
	// States code
	
	
	public void StateUpdated(string group, string state)
	{
		
		// This acts only for this object's fixed group and a state not already recorded, so
		// repeated broadcasts do nothing.
		if(stateGroupName == group && lastSavedState != state)
		{
			// The fade-out runs first up to its first yield, copying the old clip, time and volume
			// before the fade-in replaces the clip and zeroes the volume.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
		
	}
	
	
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
    {
		
		float fadeTime = Area2_BossMusic_Asset.ReturnFadeInTime();
		
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
        source2.clip = audioArea2_BossMusic_Asset.clip;
        source2.Play();
        // The copy plays from the main source's current time, so the old music continues
        // seamlessly while it fades.
        source2.time = audioArea2_BossMusic_Asset.time;
        source2.volume = audioArea2_BossMusic_Asset.volume;
        source2.pitch = audioArea2_BossMusic_Asset.pitch;

        float startTime = Time.realtimeSinceStartup;
        float startVolume = source2.volume;

        while (source2.volume > 0f) 
		{
            // Real time is used, so the fade ignores timeScale. With fadeTime 2 and a start of
            // 0.6, the volume is 0.3 after 1 second and 0 after 2, and then the copy is destroyed.
            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
            source2.volume = Mathf.Lerp(startVolume, 0f, t);
            yield return null;
        }
		
        Destroy(source2);
    }
	
	
	IEnumerator CreateNewStateAtSource1AndFadeIn ()
	{
		
		// Create a new clip
		
		WwiseClipInfo newClip = Area2_BossMusic_Asset.ReturnClip();
		
		if(newClip.clipName != "NULL")
		{
	
			volume = newClip.volume;
			
	        float fadeTime = Area2_BossMusic_Asset.ReturnFadeInTime();
			
	        // The target is the new clip volume times the current bus volume; at 0 the loop is
	        // skipped.
	        float targetVolume = (volume * busVolume);
	
	        audioArea2_BossMusic_Asset.volume = 0;
	        audioArea2_BossMusic_Asset.clip = Resources.Load("SFX/" + newClip.clipName) as AudioClip;
	        audioArea2_BossMusic_Asset.Play();
	
	        float startTime = Time.realtimeSinceStartup;
			
	        while (audioArea2_BossMusic_Asset.volume < targetVolume) 
			{
	            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
	            audioArea2_BossMusic_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
	            yield return null;
	        }
			
	        audioArea2_BossMusic_Asset.volume = targetVolume;
			
		}
		
		
		
		// If 'NULL' don't create a clip
		
		else
		{
			
			// A "NULL" clip leaves the source silent and zeroes the base volume, so bus changes
			// keep it at 0.
			audioArea2_BossMusic_Asset.volume = 0f;
			volume = 0f;
			
		}
		
	}
	
}
