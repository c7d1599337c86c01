/*
 * Plays the decloak sound on one AudioSource built in Awake and started through PlayEvent, and on
 * each play also asks the same GameObject to fade out the cloak loop. Clip values from the asset
 * are stored unscaled and multiplied by bus volume and pitch factors, which the bus callbacks
 * update and reapply. If the asset names a state group, StateUpdated crossfades by fading a
 * temporary copy out while the main source restarts with a freshly fetched clip and fades in.
 * OnDestroy removes the handlers added in Awake.
 */
using UnityEngine;
using System.Collections;

public class Player_DeCloak : AudioEvent 
{
	/// <summary>
	/// Each Awake overwrites this, so it refers to the instance that woke last.
	/// </summary>
	public static Player_DeCloak instance ;
	public bool init = false ;
	private AudioSource audioPlayer_DeCloak_Asset ;
	
	public string stateGroupName = string.Empty ;
	public string lastSavedState = string.Empty ;
	
	/// <summary>
	/// Unscaled clip values kept beside the bus factors so a bus change can recompute output; e.g.
	/// clip 0.5 with bus 0.6 plays at 0.3.
	/// </summary>
	private float volume = 1.0f;
	private float busVolume = 1.0f;
	private float pitch = 1.0f;
	private float busPitch = 1.0f;
	
	public void Awake()
	{
		instance = this;
		
		//create audio sources
		audioPlayer_DeCloak_Asset = (AudioSource) gameObject.AddComponent<AudioSource>();
		audioPlayer_DeCloak_Asset.maxDistance = Player_DeCloak_Asset.ReturnAttenuation() ; 
		audioPlayer_DeCloak_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioPlayer_DeCloak_Asset.spread = 20;
		audioPlayer_DeCloak_Asset.playOnAwake = false;
	
		//register for updates on preferences
		AudioBus bus = Player_DeCloak_Asset.ReturnBusInstance () ; 
		bus.OnVolumeAdjustment += AdjustVolumeFromBus ; 
		bus.OnPitchAdjustment += AdjustPitchFromBus ;
	
		//handle state
		stateGroupName = Player_DeCloak_Asset.ReturnStateGroupName () ; 
		// A non-empty group turns on state handling and the name becomes the fixed class name
		// StateUpdated matches. PlayEvent overwrites this loop flag when a clip is found.
		if(stateGroupName != string.Empty)
		{	
			stateGroupName = "Player_DeCloak" ; 
			audioPlayer_DeCloak_Asset.loop = true ; 
			AudioWrapper.OnStateChange += StateUpdated ;
		}
		// Set before PlayEvent, which does nothing while false.
		init = true ;
		
		//start playback
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = Player_DeCloak_Asset.ReturnBusInstance () ;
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
		WwiseClipInfo info = Player_DeCloak_Asset.ReturnClip() ; 
		// "NULL" means no clip: nothing loads or plays, though the cloak loop fade below still
		// runs.
		if(info.clipName != "NULL")
		{	
			lastSavedState = info.initialStateName ; 
			audioPlayer_DeCloak_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioPlayer_DeCloak_Asset.volume = info.volume * busVolume ;
			volume = info.volume ; //for state changes keep unaffected by bus so when re-adjusted things make sense
			audioPlayer_DeCloak_Asset.pitch = info.pitch * busPitch;
			pitch = info.pitch;
			audioPlayer_DeCloak_Asset.loop = info.loop;
			audioPlayer_DeCloak_Asset.Play();
		}
		#endregion 
		
		// Reaches a method of that name on any component of this GameObject, such as Player_Cloak,
		// passing 0.5 as the fade speed; DontRequireReceiver avoids an error when none exists. It
		// runs whether or not a decloak clip was found.
		gameObject.SendMessage("_audioPlayer_CloakLoop_Asset_Stop",0.5f, SendMessageOptions.DontRequireReceiver);
		}
	}		
	#region Stop Functions
	public void audioPlayer_DeCloak_Asset_Stop()
	{
		if(audioPlayer_DeCloak_Asset != null)
			audioPlayer_DeCloak_Asset.Stop();
	}
	
	/// <summary>
	/// Fades at 1/speed volume per second of scaled time, e.g. speed 0.5 takes 0.5 s from volume 1,
	/// then stops the source.
	/// </summary>
	public IEnumerator _audioPlayer_DeCloak_Asset_Stop(float speed)
	{
		float startVol = audioPlayer_DeCloak_Asset.volume;
		while(audioPlayer_DeCloak_Asset.volume != 0)
		{
			startVol = Mathf.MoveTowards(startVol,0,Time.deltaTime*(1.0f/speed));
			audioPlayer_DeCloak_Asset.volume = startVol;
			yield return null;
		}
		audioPlayer_DeCloak_Asset.Stop();
	}
	
	
	#endregion
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioPlayer_DeCloak_Asset != null)
			audioPlayer_DeCloak_Asset.pitch = newPitch * pitch ; 
		
		busPitch = newPitch;
	} 
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioPlayer_DeCloak_Asset != null)
			audioPlayer_DeCloak_Asset.volume = newVolume * volume ; 
		
		busVolume = newVolume;
	} 
	
	//on external state 
	public void StateUpdated(string group, string state)
	{
		if(stateGroupName == group && lastSavedState != state)
		{	
			// Order matters: the fade-out copy reads the old clip, time and volume before its
			// first yield, before the fade-in swaps the clip and zeroes the volume.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut()) ;
			StartCoroutine(CreateNewStateAtSource1AndFadeIn()) ;
			lastSavedState = state ;
		}
	}
	
	/// <summary>
	/// Only clip, time, volume and pitch are copied into the new source; it fades on unscaled real
	/// time, so time scale does not change its length, then is destroyed.
	/// </summary>
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = Player_DeCloak_Asset.ReturnFadeInTime() ;
		
		//create new sources for the ending time sample
		AudioSource source2 = (AudioSource)gameObject.AddComponent<AudioSource>() ;
		source2.clip = audioPlayer_DeCloak_Asset.clip ;
		source2.Play () ;
		source2.time = audioPlayer_DeCloak_Asset.time ;
		source2.volume = audioPlayer_DeCloak_Asset.volume ;
		source2.pitch = audioPlayer_DeCloak_Asset.pitch ;
		
		float startTime = Time.realtimeSinceStartup;
        float startVolume = source2.volume ; 
		// Clamped Lerp gives exactly 0 once fadeTime has passed; e.g. start 0.8 with fadeTime 2
		// gives 0.4 after 1 s.
		while(source2.volume  > 0)
		{
			float t = (Time.realtimeSinceStartup-startTime)/fadeTime;
			source2.volume = Mathf.Lerp(startVolume,0,t) ;
			yield return null ;
		}
		
		Destroy(source2) ; 
	}
	
	/// <summary>
	/// Refetches the clip and fades the main source from 0 to clip volume times bus volume, e.g.
	/// 0.5 times 0.8 gives 0.4; pitch is left unchanged.
	/// </summary>
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = Player_DeCloak_Asset.ReturnClip() ; 
		if(info.clipName != "NULL")
		{	
			volume = info.volume ; 
			float fadeTime = Player_DeCloak_Asset.ReturnFadeInTime() ;
			float targetVolume = volume * busVolume ;
			audioPlayer_DeCloak_Asset.volume = 0 ;
			audioPlayer_DeCloak_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioPlayer_DeCloak_Asset.Play() ;
			
			float startTime = Time.realtimeSinceStartup;
	        while(audioPlayer_DeCloak_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup-startTime)/fadeTime;
				audioPlayer_DeCloak_Asset.volume = Mathf.Lerp(0,targetVolume,t) ;
				yield return null ; 
			}
			audioPlayer_DeCloak_Asset.volume = targetVolume ; 
		}
		else
		{
			// Zeroing the stored volume keeps later bus adjustments silent.
			audioPlayer_DeCloak_Asset.volume = 0 ;
			volume = 0 ;
		}
	}
}
