using UnityEngine;
using System.Collections;

/// <summary>
/// Event component that owns its AudioSource, follows its bus's volume and pitch, and crossfades to
/// a new clip when its state group changes state.
/// </summary>
public class Intro_TypeLogo : AudioEvent 
{

	#region Variables
	public static Intro_TypeLogo 		instance;
	public bool               		init = false;			// bool to know if initialization is complete

	// declare our variables
	AudioSource 			audioIntro_TypeLogo_Asset;				// the object inside our event

	public string 					stateGroupName = string.Empty;			// get the name of our state group from our INFO class
	public string 					lastSavedState = string.Empty;	// when we have gotten the last state (when certain events are called), save the state name here


	// bus variables
	float 									volume		= 1.0f;				// bus volume (if local, just multiplies, if global, uses same local init)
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

		audioIntro_TypeLogo_Asset	= gameObject.AddComponent<AudioSource>();
		audioIntro_TypeLogo_Asset.maxDistance	= Intro_TypeLogo_Asset.ReturnAttenuation();
		audioIntro_TypeLogo_Asset.rolloffMode	= AudioRolloffMode.Custom;
		audioIntro_TypeLogo_Asset.spread		= 20.0f;
		audioIntro_TypeLogo_Asset.playOnAwake	= false;
		
		// Bus handlers are attached in Awake and detached in OnDestroy.
		AudioBus eventBus = Intro_TypeLogo_Asset.ReturnBusInstance();
		eventBus.OnVolumeAdjustment += AdjustVolumeFromBus;
		eventBus.OnPitchAdjustment 	+= AdjustPitchFromBus;
		
		// detect if state group name is set
		stateGroupName = Intro_TypeLogo_Asset.ReturnStateGroupName();
		// Any non-empty group name from the asset is replaced by the event's own name, so
		// StateUpdated only reacts to group "Intro_TypeLogo".
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "Intro_TypeLogo";

			// by default set loop true for states
			audioIntro_TypeLogo_Asset.loop = true;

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
		AudioBus eventBus = Intro_TypeLogo_Asset.ReturnBusInstance();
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

			WwiseClipInfo clipInfo = Intro_TypeLogo_Asset.ReturnClip();
			 // "NULL" is the marker for no clip; in that case nothing is loaded or played and
			 // lastSavedState stays as it was.
			 if(clipInfo.clipName != "NULL")
			{
				lastSavedState = clipInfo.initialStateName;
				
				// set clip
				audioIntro_TypeLogo_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;

				// set volume
				audioIntro_TypeLogo_Asset.volume = clipInfo.volume * busVolume;
				// The unscaled clip volume and pitch are stored so later bus changes multiply
				// against them, e.g. clip 0.8 with bus 0.5 plays at 0.4.
				volume = clipInfo.volume;

				// set pitch
				audioIntro_TypeLogo_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;

				// set loop
				audioIntro_TypeLogo_Asset.loop = clipInfo.loop;

				// PLAY SOUND
				audioIntro_TypeLogo_Asset.Play();
			}

		}
	}

	public void audioIntro_TypeLogo_Asset_Stop()
	{
		if(audioIntro_TypeLogo_Asset != null)
		{
			audioIntro_TypeLogo_Asset.Stop();
		}
	}

	public IEnumerator _audioIntro_TypeLogo_Asset_Stop(float speed)
	{
		float startVol = audioIntro_TypeLogo_Asset.volume;
		// Exact float comparison ends the loop, since MoveTowards lands on exactly 0. A speed of 0
		// makes the step infinite, so it reaches 0 in one frame.
		while(audioIntro_TypeLogo_Asset.volume != 0.0f)
		{
			startVol = Mathf.MoveTowards(startVol, 0.0f, Time.deltaTime * (1.0f/speed) );
			audioIntro_TypeLogo_Asset.volume = startVol;
			
			yield return null;
		}
		
		audioIntro_TypeLogo_Asset.Stop();
	}

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	#endregion


	#region BusFunctions

	/// <summary>
	/// The pitch applied is bus pitch times clip pitch; busPitch is saved for the next PlayEvent.
	/// </summary>
	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioIntro_TypeLogo_Asset != null)
		   {
		   		audioIntro_TypeLogo_Asset.pitch = newPitch * pitch;
		   }
		
		busPitch = newPitch;
	}

	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioIntro_TypeLogo_Asset != null)
		   {
		   		audioIntro_TypeLogo_Asset.volume = newVolume * volume;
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
			// Both coroutines start in the same frame. The fade-out copies the old clip before the
			// fade-in swaps it.
			StartCoroutine( CreateNewStateAtSource1AndFadeIn() );

			// refresh the last saved state
			lastSavedState = state;
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = Intro_TypeLogo_Asset.ReturnFadeInTime();
		
		AudioSource source2			= gameObject.AddComponent<AudioSource>();
		source2.clip				= audioIntro_TypeLogo_Asset.clip;	// set the old audio source as a clip
		source2.Play();												// play old clip
		// Time is set after Play so the copy resumes at the old playhead instead of the clip
		// start.
		source2.time				= audioIntro_TypeLogo_Asset.time;	// set the time in the clip to be the same as the current audio source
		source2.volume				= audioIntro_TypeLogo_Asset.volume;
		source2.pitch				= audioIntro_TypeLogo_Asset.pitch;

		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		// now that everything is a start fade
		while(source2.volume > 0.0f)
		{
			// Real time is used, so the fade ignores Time.timeScale. With fadeTime 2 and 1 second
			// elapsed, t is 0.5. A fadeTime of 0 gives an infinite or NaN t, which Lerp clamps.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			
			source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
			
			yield return null;
		}
		// by the end of this fade, just being doing nothing and destroy at last second
		Destroy(source2);
	}

	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = Intro_TypeLogo_Asset.ReturnClip();
		 if(info.clipName != "NULL")
		{
		 	// first get fade in animation info
			volume = info.volume;

			float fadeTime = Intro_TypeLogo_Asset.ReturnFadeInTime();
			// Uses the bus volume cached by AdjustVolumeFromBus; a bus change during the fade is
			// overwritten by line 441.
			float targetVolume = volume * busVolume;
		 	// now set env 1 to new samples and start playing them
			audioIntro_TypeLogo_Asset.volume	= 0.0f;
			audioIntro_TypeLogo_Asset.clip		= Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioIntro_TypeLogo_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			
			while(audioIntro_TypeLogo_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				
				audioIntro_TypeLogo_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
				yield return null;
			}
			
			audioIntro_TypeLogo_Asset.volume = targetVolume;
		}
		else
		{	
			// set it to silent as intent is to play nothing
			audioIntro_TypeLogo_Asset.volume = 0.0f;
			// Zeroing volume keeps later bus adjustments silent too.
			volume = 0.0f;
		}	

	}
	#endregion
}
