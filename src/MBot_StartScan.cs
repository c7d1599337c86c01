using UnityEngine;
using System.Collections;

/// <summary>
/// Event with two sources, a main one and a loop one. Both share one bus and one pitch, each keeps
/// its own volume, and only the main source takes part in state crossfades.
/// </summary>
public class MBot_StartScan : AudioEvent 
{

	#region Variables
	public static MBot_StartScan 		instance;
	public bool               		init = false;			// bool to know if initialization is complete

	// declare our variables
	AudioSource 			audioMBot_StartScan_Asset;				// the object inside our event
	AudioSource 			audioMBot_StartScan_loop_Asset;				// the object inside our event

	public string 					stateGroupName = string.Empty;			// get the name of our state group from our INFO class
	public string 					lastSavedState = string.Empty;	// when we have gotten the last state (when certain events are called), save the state name here


	// bus variables
	float 									volume		= 1.0f;				// bus volume (if local, just multiplies, if global, uses same local init)
	float 									loopVolume	= 1.0f;				// the loop source's own clip volume
	float 									busVolume	= 1.0f;				// instantaneous volume of the event bus
	float 									pitch		= 1.0f;
	float 									busPitch	= 1.0f;

	#endregion
	
	// connect to event bus events
	
	public void Awake()
	{
		// Last Awake wins: with several of these components alive, instance points only at the
		// most recent one.
		instance = this;

		audioMBot_StartScan_Asset	= gameObject.AddComponent<AudioSource>();
		audioMBot_StartScan_Asset.maxDistance	= MBot_StartScan_Asset.ReturnAttenuation();
		audioMBot_StartScan_Asset.rolloffMode	= AudioRolloffMode.Custom;
		audioMBot_StartScan_Asset.spread		= 20.0f;
		audioMBot_StartScan_Asset.playOnAwake	= false;
		audioMBot_StartScan_loop_Asset	= gameObject.AddComponent<AudioSource>();
		// The loop source takes its attenuation from its own asset, but its bus and state group
		// come only from the main asset.
		audioMBot_StartScan_loop_Asset.maxDistance	= MBot_StartScan_loop_Asset.ReturnAttenuation();
		audioMBot_StartScan_loop_Asset.rolloffMode	= AudioRolloffMode.Custom;
		audioMBot_StartScan_loop_Asset.spread		= 20.0f;
		audioMBot_StartScan_loop_Asset.playOnAwake	= false;
		
		AudioBus eventBus = MBot_StartScan_Asset.ReturnBusInstance();
		eventBus.OnVolumeAdjustment += AdjustVolumeFromBus;
		eventBus.OnPitchAdjustment 	+= AdjustPitchFromBus;
		
		// detect if state group name is set
		stateGroupName = MBot_StartScan_Asset.ReturnStateGroupName();
		// Any non-empty group name from the main asset is replaced by "MBot_StartScan". Only the
		// main source is forced to loop.
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "MBot_StartScan";

			// by default set loop true for states
			audioMBot_StartScan_Asset.loop = true;

			// subscribe to state change event
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		// lastly, set the init to true and call play for the wrapper
		init = true;
		// init is set first because PlayEvent does nothing while init is false.
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus eventBus = MBot_StartScan_Asset.ReturnBusInstance();
		eventBus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		eventBus.OnPitchAdjustment 	-= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}


	#region Triggers

	public override void PlayEvent()
	{
		if(init)
		{
			// PREPARE TO PLAY THE LAST USED CLIP

			WwiseClipInfo clipInfo = MBot_StartScan_Asset.ReturnClip();
			 // "NULL" is the marker for no clip; in that case that source is skipped and keeps its
			 // previous settings.
			 if(clipInfo.clipName != "NULL")
			{
				lastSavedState = clipInfo.initialStateName;
				
				// set clip
				audioMBot_StartScan_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;

				// set volume
				audioMBot_StartScan_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;

				// set pitch
				audioMBot_StartScan_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;

				// set loop
				audioMBot_StartScan_Asset.loop = clipInfo.loop;

				// PLAY SOUND
				audioMBot_StartScan_Asset.Play();
			}

			// The loop clip is handled second, so when it is present its initial state and pitch
			// overwrite the main clip's values here.
			WwiseClipInfo clipInfo_MBot_StartScan_loop_Asset = MBot_StartScan_loop_Asset.ReturnClip();
			 if(clipInfo_MBot_StartScan_loop_Asset.clipName != "NULL")
			{
				lastSavedState = clipInfo_MBot_StartScan_loop_Asset.initialStateName;
				
				// set clip
				audioMBot_StartScan_loop_Asset.clip = Resources.Load("SFX/" + clipInfo_MBot_StartScan_loop_Asset.clipName) as AudioClip;

				// set volume
				audioMBot_StartScan_loop_Asset.volume = clipInfo_MBot_StartScan_loop_Asset.volume * busVolume;
				// Bus changes scale the loop source by this clip's volume, e.g. loop 0.6 with bus
				// 0.5 gives 0.3.
				loopVolume = clipInfo_MBot_StartScan_loop_Asset.volume;

				// set pitch
				audioMBot_StartScan_loop_Asset.pitch = clipInfo_MBot_StartScan_loop_Asset.pitch * busPitch;
				pitch = clipInfo_MBot_StartScan_loop_Asset.pitch;

				// set loop
				audioMBot_StartScan_loop_Asset.loop = clipInfo_MBot_StartScan_loop_Asset.loop;

				// PLAY SOUND
				audioMBot_StartScan_loop_Asset.Play();
			}

		}
	}

	public void audioMBot_StartScan_Asset_Stop()
	{
		if(audioMBot_StartScan_Asset != null)
		{
			audioMBot_StartScan_Asset.Stop();
		}
	}

	public IEnumerator _audioMBot_StartScan_Asset_Stop(float speed)
	{
		float startVol = audioMBot_StartScan_Asset.volume;
		// Exact float comparison ends the loop, since MoveTowards lands on exactly 0. A speed of 0
		// finishes in one frame.
		while(audioMBot_StartScan_Asset.volume != 0.0f)
		{
			startVol = Mathf.MoveTowards(startVol, 0.0f, Time.deltaTime * (1.0f/speed) );
			audioMBot_StartScan_Asset.volume = startVol;
			
			yield return null;
		}
		
		audioMBot_StartScan_Asset.Stop();
	}

	public void audioMBot_StartScan_loop_Asset_Stop()
	{
		if(audioMBot_StartScan_loop_Asset != null)
		{
			audioMBot_StartScan_loop_Asset.Stop();
		}
	}

	public IEnumerator _audioMBot_StartScan_loop_Asset_Stop(float speed)
	{
		float startVol = audioMBot_StartScan_loop_Asset.volume;
		// Same fade as the main source, applied to the loop source only.
		while(audioMBot_StartScan_loop_Asset.volume != 0.0f)
		{
			startVol = Mathf.MoveTowards(startVol, 0.0f, Time.deltaTime * (1.0f/speed) );
			audioMBot_StartScan_loop_Asset.volume = startVol;
			
			yield return null;
		}
		
		audioMBot_StartScan_loop_Asset.Stop();
	}

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	#endregion


	#region BusFunctions

	/// <summary>
	/// Both sources get bus pitch times the one shared pitch, so a difference in pitch between the
	/// two clips is lost on the first bus change.
	/// </summary>
	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioMBot_StartScan_Asset != null)
		   {
		   		audioMBot_StartScan_Asset.pitch = newPitch * pitch;
		   }
		if(audioMBot_StartScan_loop_Asset != null)
		   {
		   		audioMBot_StartScan_loop_Asset.pitch = newPitch * pitch;
		   }
		
		busPitch = newPitch;
	}

	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioMBot_StartScan_Asset != null)
		   {
		   		audioMBot_StartScan_Asset.volume = newVolume * volume;
		   }
		if(audioMBot_StartScan_loop_Asset != null)
		   {
		   		audioMBot_StartScan_loop_Asset.volume = newVolume * loopVolume;
		   }
		busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state)
	{
		// get the state name and check this instances state group
		if(stateGroupName == group && lastSavedState != state)
		{
			// if state object is not empty apply the fade coroutines
			StartCoroutine( ShiftAudioSource1ToSource2AndFadeOut() );
			// Only the main source is crossfaded; the loop source keeps playing its clip
			// unchanged.
			StartCoroutine( CreateNewStateAtSource1AndFadeIn() );

			// refresh the last saved state
			lastSavedState = state;
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = MBot_StartScan_Asset.ReturnFadeInTime();
		
		AudioSource source2			= gameObject.AddComponent<AudioSource>();
		source2.clip				= audioMBot_StartScan_Asset.clip;	// set the old audio source as a clip
		source2.Play();												// play old clip
		// Time is set after Play so the copy resumes at the old playhead instead of the clip
		// start.
		source2.time				= audioMBot_StartScan_Asset.time;	// set the time in the clip to be the same as the current audio source
		source2.volume				= audioMBot_StartScan_Asset.volume;
		source2.pitch				= audioMBot_StartScan_Asset.pitch;

		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		// now that everything is a start fade
		while(source2.volume > 0.0f)
		{
			// Real time is used, so the fade ignores Time.timeScale. With fadeTime 2 and 1 second
			// elapsed, t is 0.5.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			
			source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
			
			yield return null;
		}
		// by the end of this fade, just being doing nothing and destroy at last second
		Destroy(source2);
	}

	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = MBot_StartScan_Asset.ReturnClip();
		 if(info.clipName != "NULL")
		{
		 	// first get fade in animation info
			volume = info.volume;

			float fadeTime = MBot_StartScan_Asset.ReturnFadeInTime();
			// Uses the bus volume cached by AdjustVolumeFromBus; a bus change during the fade is
			// overwritten by line 950.
			float targetVolume = volume * busVolume;
		 	// now set env 1 to new samples and start playing them
			audioMBot_StartScan_Asset.volume	= 0.0f;
			audioMBot_StartScan_Asset.clip		= Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioMBot_StartScan_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			
			while(audioMBot_StartScan_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				
				audioMBot_StartScan_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
				yield return null;
			}
			
			audioMBot_StartScan_Asset.volume = targetVolume;
		}
		else
		{	
			// set it to silent as intent is to play nothing
			audioMBot_StartScan_Asset.volume = 0.0f;
			volume = 0.0f;
		}	

	}
	#endregion
}
