/*
 * Plays two sounds on this GameObject, the cloak clip and a cloak loop clip, each on its own
 * AudioSource that Awake creates before calling PlayEvent to start both. Name, volume, pitch and
 * loop flag come from each asset's ReturnClip data, and volume and pitch are multiplied by the bus
 * factors that the bus callbacks keep current. When the cloak asset names a state group,
 * StateUpdated crossfades only the cloak source: a temporary copy fades out while the source
 * restarts with a freshly fetched clip and fades in. OnDestroy removes every handler that Awake
 * added.
 */
using UnityEngine;
using System.Collections;

public class Player_Cloak : AudioEvent 
{
	/// <summary>
	/// Each Awake overwrites this, so with several instances it refers to the one that woke most
	/// recently.
	/// </summary>
	public static Player_Cloak instance ;
	public bool init = false ;
	private AudioSource audioPlayer_Cloak_Asset ;
	private AudioSource audioPlayer_CloakLoop_Asset ;
	
	public string stateGroupName = string.Empty ;
	public string lastSavedState = string.Empty ;
	
	/// <summary>
	/// These hold clip values before bus scaling, and the bus factors are kept apart so a bus
	/// change can recompute the played value; e.g. clip volume 0.5 with bus 0.6 plays at 0.3.
	/// </summary>
	private float volume = 1.0f;
	private float loopVolume = 1.0f;
	private float busVolume = 1.0f;
	private float pitch = 1.0f;
	private float busPitch = 1.0f;
	
	public void Awake()
	{
		instance = this;
		
		//create audio sources
		audioPlayer_Cloak_Asset = (AudioSource) gameObject.AddComponent<AudioSource>();
		audioPlayer_Cloak_Asset.maxDistance = Player_Cloak_Asset.ReturnAttenuation() ; 
		audioPlayer_Cloak_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioPlayer_Cloak_Asset.spread = 20;
		audioPlayer_Cloak_Asset.playOnAwake = false;
		audioPlayer_CloakLoop_Asset = (AudioSource) gameObject.AddComponent<AudioSource>();
		audioPlayer_CloakLoop_Asset.maxDistance = Player_CloakLoop_Asset.ReturnAttenuation() ; 
		audioPlayer_CloakLoop_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioPlayer_CloakLoop_Asset.spread = 20;
		audioPlayer_CloakLoop_Asset.playOnAwake = false;
	
		//register for updates on preferences
		AudioBus bus = Player_Cloak_Asset.ReturnBusInstance () ; 
		// Only the cloak asset's bus is subscribed, and both sources follow it.
		bus.OnVolumeAdjustment += AdjustVolumeFromBus ; 
		bus.OnPitchAdjustment += AdjustPitchFromBus ;
	
		//handle state
		stateGroupName = Player_Cloak_Asset.ReturnStateGroupName () ; 
		// A non-empty group name only switches state handling on; the stored name is then replaced
		// by the fixed class name that StateUpdated compares against. The forced loop lasts only
		// until PlayEvent, which overwrites it from the clip info whenever a clip is found.
		if(stateGroupName != string.Empty)
		{	
			stateGroupName = "Player_Cloak" ; 
			audioPlayer_Cloak_Asset.loop = true ; 
			AudioWrapper.OnStateChange += StateUpdated ;
		}
		// Set before PlayEvent, which does nothing while this is false.
		init = true ;
		
		//start playback
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = Player_Cloak_Asset.ReturnBusInstance () ;
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus ;
		bus.OnPitchAdjustment -= AdjustPitchFromBus ;
		// Removing a handler that was never added does nothing in C#, so this line also runs
		// without effect when no state group was set.
		AudioWrapper.OnStateChange -= StateUpdated ;
	}
	
	public override void PlayEvent()
	{
		if(init)
		{
		#region SELF
		//get all sound preferences
		WwiseClipInfo info = Player_Cloak_Asset.ReturnClip() ; 
		// The literal "NULL" marks no clip; the source is then neither given a clip nor played.
		if(info.clipName != "NULL")
		{	
			// When both clips load, the loop clip's values win for lastSavedState and pitch,
			// because its block runs second.
			lastSavedState = info.initialStateName ; 
			// Resources.Load returns null when nothing exists at this path, and the as-cast also
			// gives null for a non-clip asset.
			audioPlayer_Cloak_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioPlayer_Cloak_Asset.volume = info.volume * busVolume ;
			volume = info.volume ; //for state changes keep unaffected by bus so when re-adjusted things make sense
			audioPlayer_Cloak_Asset.pitch = info.pitch * busPitch;
			pitch = info.pitch;
			audioPlayer_Cloak_Asset.loop = info.loop;
			audioPlayer_Cloak_Asset.Play();
		}
		#endregion 
		
		#region SELF
		//get all sound preferences
		WwiseClipInfo info1 = Player_CloakLoop_Asset.ReturnClip() ; 
		if(info1.clipName != "NULL")
		{	
			lastSavedState = info1.initialStateName ; 
			audioPlayer_CloakLoop_Asset.clip = Resources.Load("SFX/" + info1.clipName) as AudioClip;
			audioPlayer_CloakLoop_Asset.volume = info1.volume * busVolume ;
			loopVolume = info1.volume ; //for state changes keep unaffected by bus so when re-adjusted things make sense
			audioPlayer_CloakLoop_Asset.pitch = info1.pitch * busPitch;
			pitch = info1.pitch;
			audioPlayer_CloakLoop_Asset.loop = info1.loop;
			audioPlayer_CloakLoop_Asset.Play();
		}
		#endregion
		}
	}		
	#region Stop Functions
	public void audioPlayer_Cloak_Asset_Stop()
	{
		if(audioPlayer_Cloak_Asset != null)
			audioPlayer_Cloak_Asset.Stop();
	}
	
	/// <summary>
	/// Fades this source to zero on scaled frame time, then stops it; speed is the seconds one full
	/// unit of volume takes, e.g. volume 1 with speed 0.5 falls 2 per second and stops after 0.5 s.
	/// MoveTowards lands exactly on 0, so the loop ends.
	/// </summary>
	public IEnumerator _audioPlayer_Cloak_Asset_Stop(float speed)
	{
		float startVol = audioPlayer_Cloak_Asset.volume;
		while(audioPlayer_Cloak_Asset.volume != 0)
		{
			startVol = Mathf.MoveTowards(startVol,0,Time.deltaTime*(1.0f/speed));
			audioPlayer_Cloak_Asset.volume = startVol;
			yield return null;
		}
		audioPlayer_Cloak_Asset.Stop();
	}
	
	
	
	
	public void audioPlayer_CloakLoop_Asset_Stop()
	{
		if(audioPlayer_CloakLoop_Asset != null)
			audioPlayer_CloakLoop_Asset.Stop();
	}
	
	public IEnumerator _audioPlayer_CloakLoop_Asset_Stop(float speed)
	{
		float startVol = audioPlayer_CloakLoop_Asset.volume;
		while(audioPlayer_CloakLoop_Asset.volume != 0)
		{
			startVol = Mathf.MoveTowards(startVol,0,Time.deltaTime*(1.0f/speed));
			audioPlayer_CloakLoop_Asset.volume = startVol;
			yield return null;
		}
		audioPlayer_CloakLoop_Asset.Stop();
	}
	
	
	#endregion
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	/// <summary>
	/// Both sources get the same bus-scaled pitch, that of the last clip played.
	/// </summary>
	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioPlayer_Cloak_Asset != null)
			audioPlayer_Cloak_Asset.pitch = newPitch * pitch ; 
		if(audioPlayer_CloakLoop_Asset != null)
			audioPlayer_CloakLoop_Asset.pitch = newPitch * pitch ;
		
		busPitch = newPitch;
	} 
	
	/// <summary>
	/// Each source keeps its own stored clip volume; the cloak clip's is also written by the
	/// crossfade.
	/// </summary>
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioPlayer_Cloak_Asset != null)
			audioPlayer_Cloak_Asset.volume = newVolume * volume ; 
		if(audioPlayer_CloakLoop_Asset != null)
			audioPlayer_CloakLoop_Asset.volume = newVolume * loopVolume ;
		
		busVolume = newVolume;
	} 
	
	//on external state 
	public void StateUpdated(string group, string state)
	{
		if(stateGroupName == group && lastSavedState != state)
		{	
			// Order matters: a started coroutine runs up to its first yield at once, so the copy
			// takes the old clip, time and volume before the fade-in replaces the clip and zeroes
			// the volume.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut()) ;
			StartCoroutine(CreateNewStateAtSource1AndFadeIn()) ;
			lastSavedState = state ;
		}
	}
	
	/// <summary>
	/// Only clip, playback time, volume and pitch are copied into the new source; its other
	/// settings keep AudioSource defaults. The fade runs on unscaled real time, so the game's time
	/// scale does not change its length.
	/// </summary>
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = Player_Cloak_Asset.ReturnFadeInTime() ;
		
		//create new sources for the ending time sample
		AudioSource source2 = (AudioSource)gameObject.AddComponent<AudioSource>() ;
		source2.clip = audioPlayer_Cloak_Asset.clip ;
		source2.Play () ;
		source2.time = audioPlayer_Cloak_Asset.time ;
		source2.volume = audioPlayer_Cloak_Asset.volume ;
		source2.pitch = audioPlayer_Cloak_Asset.pitch ;
		
		float startTime = Time.realtimeSinceStartup;
        float startVolume = source2.volume ; 
		// Lerp clamps t at 1, so volume reaches exactly 0 once fadeTime has passed; e.g. start 0.8
		// with fadeTime 2 gives 0.4 after 1 s. A start volume of 0 skips the loop and destroys the
		// copy at once.
		while(source2.volume  > 0)
		{
			float t = (Time.realtimeSinceStartup-startTime)/fadeTime;
			source2.volume = Mathf.Lerp(startVolume,0,t) ;
			yield return null ;
		}
		
		Destroy(source2) ; 
	}
	
	/// <summary>
	/// Asks the asset for its clip again and restarts the cloak source at volume 0, rising to clip
	/// volume times bus volume; pitch and loop are left as they were.
	/// </summary>
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = Player_Cloak_Asset.ReturnClip() ; 
		if(info.clipName != "NULL")
		{	
			volume = info.volume ; 
			float fadeTime = Player_Cloak_Asset.ReturnFadeInTime() ;
			float targetVolume = volume * busVolume ;
			audioPlayer_Cloak_Asset.volume = 0 ;
			audioPlayer_Cloak_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioPlayer_Cloak_Asset.Play() ;
			
			float startTime = Time.realtimeSinceStartup;
	        // E.g. clip 0.5 and bus 0.8 give a target of 0.4, reached at 0.2 halfway through the
	        // fade; a target of 0 skips the loop.
	        while(audioPlayer_Cloak_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup-startTime)/fadeTime;
				audioPlayer_Cloak_Asset.volume = Mathf.Lerp(0,targetVolume,t) ;
				yield return null ; 
			}
			audioPlayer_Cloak_Asset.volume = targetVolume ; 
		}
		else
		{
			// Storing 0 keeps the source silent when a later bus change multiplies by it.
			audioPlayer_Cloak_Asset.volume = 0 ;
			volume = 0 ;
		}
	}
}
