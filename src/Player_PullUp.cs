/*
 * Plays two sounds together, one from Player_PullUp_Asset and one from Movement_Asset, each on its
 * own AudioSource added in Awake and started by PlayEvent right after. Bus events scale both
 * sources: each volume from its own clip base, and both pitches from one shared stored pitch. Only
 * the pull-up source follows state events. For the group "Player_PullUp", a new state cross-fades
 * a temporary copy of its old sound against the restarted source, while the movement source plays
 * on untouched. OnDestroy removes the subscriptions made in Awake.
 */
using UnityEngine;
using System.Collections;

public class Player_PullUp : AudioEvent {

	public static Player_PullUp instance;
	public bool init = false;
	
    private AudioSource audioPlayer_PullUp_Asset;
    private AudioSource audioMovement_Asset;
	
	public string stateGroupName = string.Empty;

	public string lastSavedState = string.Empty;

	private float volume = 1.0f;
	/// <summary>
	/// Set only by PlayEvent, since state cross-fades never change it.
	/// </summary>
	private float movementVolume = 1.0f;
	private float busVolume = 1.0f;
	
	private float pitch = 1.0f;
	private float busPitch = 1.0f;

	public void Awake()
	{
		instance = this;
		
		#region Declare Audio Player
		audioPlayer_PullUp_Asset = gameObject.AddComponent<AudioSource>();
		audioPlayer_PullUp_Asset.maxDistance = Player_PullUp_Asset.ReturnAttenuation();
		audioPlayer_PullUp_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioPlayer_PullUp_Asset.spread = 20.0f;
		audioPlayer_PullUp_Asset.playOnAwake = false;
		audioMovement_Asset = gameObject.AddComponent<AudioSource>();
		audioMovement_Asset.maxDistance = Movement_Asset.ReturnAttenuation();
		audioMovement_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioMovement_Asset.spread = 20.0f;
		audioMovement_Asset.playOnAwake = false;
		#endregion

        #region Apply Audio Bus Values

		// Only the pull-up asset's bus is subscribed, and the movement source follows that same
		// bus through the shared handlers.
		AudioBus bus = Player_PullUp_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate( AdjustVolumeFromBus );
		bus.OnPitchAdjustment += new Delegates.VoidFloatDelegate( AdjustPitchFromBus );

		#endregion

		#region Apply Audio Clip Values
		
		stateGroupName = Player_PullUp_Asset.ReturnStateGroupName();
		// Only the pull-up asset's group name is tested, and StateUpdated matches against the
		// fixed name set next.
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "Player_PullUp";
			audioPlayer_PullUp_Asset.loop = true;
			AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate( StateUpdated );
		}
		#endregion
		
		
		init = true;

		// Runs after init is set, so both sources start immediately.
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = Player_PullUp_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate( AdjustVolumeFromBus );
		bus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate( AdjustPitchFromBus );
		AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate( StateUpdated );
	}
	
	public override void PlayEvent()
	{
		if(init == true)
		{
            #region Play Audio Player

			WwiseClipInfo clip = Player_PullUp_Asset.ReturnClip();
			
			if(clip.clipName != "NULL")
			{
				lastSavedState = clip.initialStateName;
				audioPlayer_PullUp_Asset.clip = Resources.Load( "SFX/" + clip.clipName ) as AudioClip;
				// Volume is clip value times the bus value seen so far, for example 0.8 × 1.0 =
				// 0.8 before any bus event.
				audioPlayer_PullUp_Asset.volume = clip.volume * busVolume;
				volume = clip.volume;
				audioPlayer_PullUp_Asset.pitch = clip.pitch * busPitch;
				pitch = clip.pitch;
				audioPlayer_PullUp_Asset.loop = clip.loop;
				audioPlayer_PullUp_Asset.Play();
			}
			
			// The movement clip runs second, so its pitch overwrites the value the pull-up clip
			// just stored. Its volume is kept apart, and state checks use the pull-up state.
			WwiseClipInfo movementClip = Movement_Asset.ReturnClip();
			
			if(movementClip.clipName != "NULL")
			{
				audioMovement_Asset.clip = Resources.Load( "SFX/" + movementClip.clipName ) as AudioClip;
				audioMovement_Asset.volume = movementClip.volume * busVolume;
				movementVolume = movementClip.volume;
				audioMovement_Asset.pitch = movementClip.pitch * busPitch;
				pitch = movementClip.pitch;
				audioMovement_Asset.loop = movementClip.loop;
				audioMovement_Asset.Play();
			}
            #endregion
		}
		
	}

    #region Player_PullUp_ASSET AUDIO PLAYER FUNCTIONS

    public void audioPlayer_PullUp_Asset_Stop()
{
	if(audioPlayer_PullUp_Asset != null) { audioPlayer_PullUp_Asset.Stop(); }
}

public IEnumerator _audioPlayer_PullUp_Asset_Stop( float speed )
{
	float startVol = audioPlayer_PullUp_Asset.volume; 
	while(audioPlayer_PullUp_Asset.volume != 0.0f)
	{
		// Fades by deltaTime / speed per frame, so volume 0.9 with speed 3 takes 2.7 s. Only the
		// pull-up source is faded here.
		startVol = Mathf.MoveTowards( startVol, 0.0f, Time.deltaTime * (1.0f / speed));
		audioPlayer_PullUp_Asset.volume = startVol;
		yield return null;
	}

	audioPlayer_PullUp_Asset.Stop();
}
public void audioMovement_Asset_Stop()
{
	if(audioMovement_Asset != null) { audioMovement_Asset.Stop(); }
}

public IEnumerator _audioMovement_Asset_Stop( float speed )
{
	float startVol = audioMovement_Asset.volume; 
	// Applies the same fade to the movement source alone, ending with Stop once the volume is
	// exactly 0.
	while(audioMovement_Asset.volume != 0.0f)
	{
		startVol = Mathf.MoveTowards( startVol, 0.0f, Time.deltaTime * (1.0f / speed));
		audioMovement_Asset.volume = startVol;
		yield return null;
	}

	audioMovement_Asset.Stop();
}
  public IEnumerator PlaySourceOnDelay( AudioSource s, float delay  )
{
	// Waits delay seconds of scaled time, then plays the given source, which can be either of this
	// object's sources or any other.
	yield return new WaitForSeconds( delay );
	s.Play();
}
     #endregion


	#region SOUND BUS UPDATERS

	public void AdjustPitchFromBus ( float newPitch )
	{
		if(audioPlayer_PullUp_Asset != null)
		{
			audioPlayer_PullUp_Asset.pitch = (newPitch * pitch);
		}
		if(audioMovement_Asset != null)
		{
			// Both sources take newPitch times the single stored pitch, whatever the pull-up
			// clip's own pitch was. For example, bus 0.5 and stored 1.2 give 0.6 on each.
			audioMovement_Asset.pitch = (newPitch * pitch);
		}
		busPitch = newPitch;
	}

	
	public void AdjustVolumeFromBus ( float newVolume )
	{	
		if(audioPlayer_PullUp_Asset != null)
		{
			audioPlayer_PullUp_Asset.volume = (newVolume * volume);
		}
		// Each source is set from its own clip's base volume, so after a bus change they keep
		// their own levels.
		if(audioMovement_Asset != null)
		{
			audioMovement_Asset.volume = (newVolume * movementVolume);
		}
		busVolume = newVolume;
	}
	#endregion

	public void StateUpdated( string group, string state )
	{
		// So the init and such doesnt set it off..
		if(stateGroupName == group && lastSavedState != state)
		{
			// StartCoroutine runs each coroutine up to its first yield at once, so the copy
			// captures the pull-up source before the fade-in coroutine silences it and swaps its
			// clip. The movement source is not part of this cross-fade.
			StartCoroutine( ShiftAudioSource1ToSource2AndFadeOut() );
			StartCoroutine( CreateNewStateAtSource1AndFadeIn() );
			lastSavedState = state;
		}
	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = Player_PullUp_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioPlayer_PullUp_Asset.clip;
		source2.Play();
		// Setting time after Play makes the copy resume where the pull-up source currently is.
		source2.time = audioPlayer_PullUp_Asset.time;
		source2.volume = audioPlayer_PullUp_Asset.volume;
		source2.pitch = audioPlayer_PullUp_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		while(source2.volume > 0.0f)
		{
			// Elapsed real time over fadeTime, clamped to 1 by Lerp, drives the volume to 0. For
			// example, from 0.6 over 3 s it is 0.4 after 1 s. After that, the loop exits and the
			// copy is destroyed.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume,0.0f,t);
			yield return null;
		}
		Destroy(source2);
		
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = Player_PullUp_Asset.ReturnClip();
		if(info.clipName != "NULL")
		{
			// This overwrites the pull-up base volume; the movement source keeps its own.
			volume = info.volume;
			float fadeTime = Player_PullUp_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			audioPlayer_PullUp_Asset.volume = 0.0f;
			audioPlayer_PullUp_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioPlayer_PullUp_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			
			// The loop runs until the unscaled elapsed time reaches fadeTime, when the clamped
			// Lerp reaches the target. For example, a target of 0.4 over 1 s is 0.2 at 0.5 s.
			while(audioPlayer_PullUp_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioPlayer_PullUp_Asset.volume = Mathf.Lerp(0, targetVolume,t);
				yield return null;
			}
			audioPlayer_PullUp_Asset.volume = targetVolume;
		}
		else
		{
			// With no clip, the pull-up source is muted and its base volume becomes 0; the
			// movement source keeps its own.
			audioPlayer_PullUp_Asset.volume = 0.0f;
			volume = 0.0f;
		}
	}
}
