/*
 * Plays the Pickup_Metal_Asset sound through an AudioSource created in Awake, which applies the
 * asset's attenuation distance, linear rolloff and a spread of 20, then plays the clip
 * immediately. Two bus events rescale the source from stored base values. A group state event
 * triggers a cross-fade between a short-lived copy of the old sound and the main source. OnDestroy
 * undoes the subscriptions made in Awake.
 */
using UnityEngine;
using System.Collections;

public class Player_PickupMetal : AudioEvent {

	public static Player_PickupMetal instance;
	public bool init = false;
	
    /// <summary>
    /// This is the only persistent source, since the cross-fade adds further sources to the same
    /// object and destroys them again.
    /// </summary>
    private AudioSource audioPickup_Metal_Asset;
	
	public string stateGroupName = string.Empty;

	public string lastSavedState = string.Empty;

	private float volume = 1.0f;
	private float busVolume = 1.0f;
	
	private float pitch = 1.0f;
	private float busPitch = 1.0f;

	public void Awake()
	{
		instance = this;
		
		#region Declare Audio Player
		audioPickup_Metal_Asset = gameObject.AddComponent<AudioSource>();
		audioPickup_Metal_Asset.maxDistance = Pickup_Metal_Asset.ReturnAttenuation();
		audioPickup_Metal_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioPickup_Metal_Asset.spread = 20.0f;
		audioPickup_Metal_Asset.playOnAwake = false;
		#endregion

        #region Apply Audio Bus Values

		AudioBus bus = Pickup_Metal_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate( AdjustVolumeFromBus );
		bus.OnPitchAdjustment += new Delegates.VoidFloatDelegate( AdjustPitchFromBus );

		#endregion

		#region Apply Audio Clip Values
		
		stateGroupName = Pickup_Metal_Asset.ReturnStateGroupName();
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "Player_PickupMetal";
			audioPickup_Metal_Asset.loop = true;
			AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate( StateUpdated );
		}
		#endregion
		
		
		init = true;

		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = Pickup_Metal_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate( AdjustVolumeFromBus );
		bus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate( AdjustPitchFromBus );
		AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate( StateUpdated );
	}
	
	public override void PlayEvent()
	{
		if(init == true)
		{
            #region Play Audio Player

			WwiseClipInfo clip = Pickup_Metal_Asset.ReturnClip();
			
			if(clip.clipName != "NULL")
			{
				// Remembering the clip's initial state lets StateUpdated ignore an event that
				// repeats it.
				lastSavedState = clip.initialStateName;
				audioPickup_Metal_Asset.clip = Resources.Load( "SFX/" + clip.clipName ) as AudioClip;
				audioPickup_Metal_Asset.volume = clip.volume * busVolume;
				volume = clip.volume;
				audioPickup_Metal_Asset.pitch = clip.pitch * busPitch;
				pitch = clip.pitch;
				audioPickup_Metal_Asset.loop = clip.loop;
				audioPickup_Metal_Asset.Play();
			}
            #endregion
		}
		
	}

    #region Pickup_Metal_ASSET AUDIO PLAYER FUNCTIONS

    public void audioPickup_Metal_Asset_Stop()
{
	// Stops at once without fading, and the null check lets this be called before Awake.
	if(audioPickup_Metal_Asset != null) { audioPickup_Metal_Asset.Stop(); }
}

public IEnumerator _audioPickup_Metal_Asset_Stop( float speed )
{
	float startVol = audioPickup_Metal_Asset.volume; 
	while(audioPickup_Metal_Asset.volume != 0.0f)
	{
		// Each frame moves the volume toward 0 by deltaTime / speed in scaled time. For example,
		// volume 1 with speed 0.5 drops 2 per second and is silent after 0.5 s. The loop relies on
		// the exact 0 that MoveTowards reaches.
		startVol = Mathf.MoveTowards( startVol, 0.0f, Time.deltaTime * (1.0f / speed));
		audioPickup_Metal_Asset.volume = startVol;
		yield return null;
	}

	audioPickup_Metal_Asset.Stop();
}
  public IEnumerator PlaySourceOnDelay( AudioSource s, float delay  )
{
	// Waits delay seconds of scaled time, then plays whichever AudioSource was passed in.
	yield return new WaitForSeconds( delay );
	s.Play();
}
     #endregion


	#region SOUND BUS UPDATERS

	public void AdjustPitchFromBus ( float newPitch )
	{
		if(audioPickup_Metal_Asset != null)
		{
			audioPickup_Metal_Asset.pitch = (newPitch * pitch);
		}
		busPitch = newPitch;
	}

	
	public void AdjustVolumeFromBus ( float newVolume )
	{	
		if(audioPickup_Metal_Asset != null)
		{
			// The live volume is bus times base, for example bus 0.5 × base 0.8 = 0.4. busVolume
			// is stored so a later PlayEvent or fade-in uses it too.
			audioPickup_Metal_Asset.volume = (newVolume * volume);
		}
		busVolume = newVolume;
	}
	#endregion

	public void StateUpdated( string group, string state )
	{
		// So the init and such doesnt set it off..
		if(stateGroupName == group && lastSavedState != state)
		{
			// Because StartCoroutine runs each coroutine up to its first yield immediately, the
			// temporary copy captures the old clip, position and volume before the fade-in
			// coroutine zeroes the main source and loads the new clip.
			StartCoroutine( ShiftAudioSource1ToSource2AndFadeOut() );
			StartCoroutine( CreateNewStateAtSource1AndFadeIn() );
			lastSavedState = state;
		}
	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = Pickup_Metal_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioPickup_Metal_Asset.clip;
		source2.Play();
		source2.time = audioPickup_Metal_Asset.time;
		source2.volume = audioPickup_Metal_Asset.volume;
		source2.pitch = audioPickup_Metal_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		while(source2.volume > 0.0f)
		{
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume,0.0f,t);
			yield return null;
		}
		Destroy(source2);
		
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = Pickup_Metal_Asset.ReturnClip();
		if(info.clipName != "NULL")
		{
			// The new clip's volume becomes the base that later bus changes scale from.
			volume = info.volume;
			float fadeTime = Pickup_Metal_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			audioPickup_Metal_Asset.volume = 0.0f;
			audioPickup_Metal_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioPickup_Metal_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			
			while(audioPickup_Metal_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioPickup_Metal_Asset.volume = Mathf.Lerp(0, targetVolume,t);
				yield return null;
			}
			audioPickup_Metal_Asset.volume = targetVolume;
		}
		else
		{
			// With no clip, the main source is silenced and its base volume set to 0. Later bus
			// changes therefore keep it silent until PlayEvent sets a new base.
			audioPickup_Metal_Asset.volume = 0.0f;
			volume = 0.0f;
		}
	}
}
