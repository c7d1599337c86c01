/*
 * Plays the crouch sound on one AudioSource that Awake creates, configures from the crouch asset
 * and starts through PlayEvent. Clip volume and pitch are stored unscaled and multiplied by bus
 * factors, which the bus callbacks update and reapply. When the asset supplies a state group,
 * StateUpdated crossfades: a temporary copy of the playing source fades out while the main source
 * restarts with a newly fetched clip and fades in. OnDestroy unhooks the bus and state handlers.
 */
using UnityEngine;
using System.Collections;

public class Player_Crouch : AudioEvent 
{
	public static Player_Crouch instance ;
	public bool init = false ;
	private AudioSource audioCrouch_Asset ;
	
	public string stateGroupName = string.Empty ;
	public string lastSavedState = string.Empty ;
	
	/// <summary>
	/// Unscaled clip values plus the last bus factors; the played value is their product, e.g. 0.5
	/// times 0.8 gives 0.4.
	/// </summary>
	private float volume = 1.0f;
	private float busVolume = 1.0f;
	private float pitch = 1.0f;
	private float busPitch = 1.0f;
	
	public void Awake()
	{
		instance = this;
		
		//create audio sources
		audioCrouch_Asset = (AudioSource) gameObject.AddComponent<AudioSource>();
		audioCrouch_Asset.maxDistance = Crouch_Asset.ReturnAttenuation() ; 
		audioCrouch_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioCrouch_Asset.spread = 20;
		audioCrouch_Asset.playOnAwake = false;
	
		//register for updates on preferences
		AudioBus bus = Crouch_Asset.ReturnBusInstance () ; 
		bus.OnVolumeAdjustment += AdjustVolumeFromBus ; 
		bus.OnPitchAdjustment += AdjustPitchFromBus ;
	
		//handle state
		stateGroupName = Crouch_Asset.ReturnStateGroupName () ; 
		// Only a non-empty group enables state handling; the name is then fixed to the class name
		// that StateUpdated compares. PlayEvent overwrites this loop flag whenever a clip is
		// found.
		if(stateGroupName != string.Empty)
		{	
			stateGroupName = "Player_Crouch" ; 
			audioCrouch_Asset.loop = true ; 
			AudioWrapper.OnStateChange += StateUpdated ;
		}
		// PlayEvent checks this flag and does nothing before it is set.
		init = true ;
		
		//start playback
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = Crouch_Asset.ReturnBusInstance () ;
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus ;
		bus.OnPitchAdjustment -= AdjustPitchFromBus ;
		AudioWrapper.OnStateChange -= StateUpdated ;
	}
	
	public override void PlayEvent()
	{
		if(init)
		{
		#region SELF
		//get all sound preferences
		WwiseClipInfo info = Crouch_Asset.ReturnClip() ; 
		// The literal "NULL" means no clip, so the source is not loaded or started.
		if(info.clipName != "NULL")
		{	
			lastSavedState = info.initialStateName ; 
			audioCrouch_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioCrouch_Asset.volume = info.volume * busVolume ;
			volume = info.volume ; //for state changes keep unaffected by bus so when re-adjusted things make sense
			audioCrouch_Asset.pitch = info.pitch * busPitch;
			pitch = info.pitch;
			audioCrouch_Asset.loop = info.loop;
			audioCrouch_Asset.Play();
		}
		#endregion 
		
		
		}
	}		
	#region Stop Functions
	public void audioCrouch_Asset_Stop()
	{
		if(audioCrouch_Asset != null)
			audioCrouch_Asset.Stop();
	}
	
	/// <summary>
	/// Fades on scaled frame time at 1/speed volume per second, e.g. speed 2 takes 0.5 s from
	/// volume 0.25, then stops the source.
	/// </summary>
	public IEnumerator _audioCrouch_Asset_Stop(float speed)
	{
		float startVol = audioCrouch_Asset.volume;
		while(audioCrouch_Asset.volume != 0)
		{
			startVol = Mathf.MoveTowards(startVol,0,Time.deltaTime*(1.0f/speed));
			audioCrouch_Asset.volume = startVol;
			yield return null;
		}
		audioCrouch_Asset.Stop();
	}
	
	
	#endregion
	
	/// <summary>
	/// Plays the given source after that many seconds of scaled time.
	/// </summary>
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioCrouch_Asset != null)
			audioCrouch_Asset.pitch = newPitch * pitch ; 
		
		busPitch = newPitch;
	} 
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioCrouch_Asset != null)
			audioCrouch_Asset.volume = newVolume * volume ; 
		
		busVolume = newVolume;
	} 
	
	//on external state 
	public void StateUpdated(string group, string state)
	{
		if(stateGroupName == group && lastSavedState != state)
		{	
			// The copy must be started first: it reads the old clip, time and volume before its
			// first yield, ahead of the fade-in replacing them.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut()) ;
			StartCoroutine(CreateNewStateAtSource1AndFadeIn()) ;
			lastSavedState = state ;
		}
	}
	
	/// <summary>
	/// The copy gets only clip, time, volume and pitch, fades on unscaled real time and is
	/// destroyed at 0; a start volume of 0 destroys it at once.
	/// </summary>
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = Crouch_Asset.ReturnFadeInTime() ;
		
		//create new sources for the ending time sample
		AudioSource source2 = (AudioSource)gameObject.AddComponent<AudioSource>() ;
		source2.clip = audioCrouch_Asset.clip ;
		source2.Play () ;
		source2.time = audioCrouch_Asset.time ;
		source2.volume = audioCrouch_Asset.volume ;
		source2.pitch = audioCrouch_Asset.pitch ;
		
		float startTime = Time.realtimeSinceStartup;
        float startVolume = source2.volume ; 
		while(source2.volume  > 0)
		{
			float t = (Time.realtimeSinceStartup-startTime)/fadeTime;
			source2.volume = Mathf.Lerp(startVolume,0,t) ;
			yield return null ;
		}
		
		Destroy(source2) ; 
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = Crouch_Asset.ReturnClip() ; 
		if(info.clipName != "NULL")
		{	
			volume = info.volume ; 
			float fadeTime = Crouch_Asset.ReturnFadeInTime() ;
			float targetVolume = volume * busVolume ;
			audioCrouch_Asset.volume = 0 ;
			audioCrouch_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioCrouch_Asset.Play() ;
			
			float startTime = Time.realtimeSinceStartup;
	        // Clamped Lerp reaches the target exactly when elapsed real time equals fadeTime,
	        // ending the loop; e.g. target 0.4 and fadeTime 1 give 0.2 at 0.5 s.
	        while(audioCrouch_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup-startTime)/fadeTime;
				audioCrouch_Asset.volume = Mathf.Lerp(0,targetVolume,t) ;
				yield return null ; 
			}
			audioCrouch_Asset.volume = targetVolume ; 
		}
		else
		{
			// Stored volume 0 keeps later bus changes silent as well.
			audioCrouch_Asset.volume = 0 ;
			volume = 0 ;
		}
	}
}
