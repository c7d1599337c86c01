/*
 * Plays one sound on an AudioSource that Awake adds to this game object, configured from
 * Player_MoveOutOfCover_Asset, and starts it as soon as Awake finishes. Bus volume and pitch
 * events rescale the source by multiplying the bus value with the clip's stored base value. When a
 * state event names this component's group with a new state, two coroutines cross-fade: a
 * temporary copy of the current sound fades out while the main source restarts with the asset's
 * clip and fades in. OnDestroy removes the three handlers that Awake added.
 */
using UnityEngine;
using System.Collections;

public class Player_MoveOutOfCover : AudioEvent {

	/// <summary>
	/// Set by each Awake, so it refers to the instance awakened last.
	/// </summary>
	public static Player_MoveOutOfCover instance;
	public bool init = false;
	
    private AudioSource audioPlayer_MoveOutOfCover_Asset;
	
	public string stateGroupName = string.Empty;

	public string lastSavedState = string.Empty;

	/// <summary>
	/// Base volume and pitch come from the clip, and the bus values are multipliers kept so a later
	/// play or fade-in can combine the two. For example, clip 0.8 and bus 0.5 give 0.4.
	/// </summary>
	private float volume = 1.0f;
	private float busVolume = 1.0f;
	
	private float pitch = 1.0f;
	private float busPitch = 1.0f;

	public void Awake()
	{
		instance = this;
		
		#region Declare Audio Player
		audioPlayer_MoveOutOfCover_Asset = gameObject.AddComponent<AudioSource>();
		audioPlayer_MoveOutOfCover_Asset.maxDistance = Player_MoveOutOfCover_Asset.ReturnAttenuation();
		audioPlayer_MoveOutOfCover_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioPlayer_MoveOutOfCover_Asset.spread = 20.0f;
		audioPlayer_MoveOutOfCover_Asset.playOnAwake = false;
		#endregion

        #region Apply Audio Bus Values

		AudioBus bus = Player_MoveOutOfCover_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate( AdjustVolumeFromBus );
		bus.OnPitchAdjustment += new Delegates.VoidFloatDelegate( AdjustPitchFromBus );

		#endregion

		#region Apply Audio Clip Values
		
		stateGroupName = Player_MoveOutOfCover_Asset.ReturnStateGroupName();
		// The asset's group name is only tested for being non-empty, and the name matched later is
		// the fixed string set next. PlayEvent afterwards sets loop from the clip, so this true
		// remains only when no clip is played.
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "Player_MoveOutOfCover";
			audioPlayer_MoveOutOfCover_Asset.loop = true;
			AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate( StateUpdated );
		}
		#endregion
		
		
		init = true;

		// init must already be true here, because PlayEvent does nothing otherwise.
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = Player_MoveOutOfCover_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate( AdjustVolumeFromBus );
		bus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate( AdjustPitchFromBus );
		AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate( StateUpdated );
	}
	
	public override void PlayEvent()
	{
		if(init == true)
		{
            #region Play Audio Player

			WwiseClipInfo clip = Player_MoveOutOfCover_Asset.ReturnClip();
			
			// A clip name of "NULL" means nothing is played and every stored value stays as it
			// was. lastSavedState takes the clip's initial state, so a later state event naming
			// that same state does not cross-fade.
			if(clip.clipName != "NULL")
			{
				lastSavedState = clip.initialStateName;
				audioPlayer_MoveOutOfCover_Asset.clip = Resources.Load( "SFX/" + clip.clipName ) as AudioClip;
				audioPlayer_MoveOutOfCover_Asset.volume = clip.volume * busVolume;
				volume = clip.volume;
				audioPlayer_MoveOutOfCover_Asset.pitch = clip.pitch * busPitch;
				pitch = clip.pitch;
				audioPlayer_MoveOutOfCover_Asset.loop = clip.loop;
				audioPlayer_MoveOutOfCover_Asset.Play();
			}
            #endregion
		}
		
	}

    #region Player_MoveOutOfCover_ASSET AUDIO PLAYER FUNCTIONS

    public void audioPlayer_MoveOutOfCover_Asset_Stop()
{
	if(audioPlayer_MoveOutOfCover_Asset != null) { audioPlayer_MoveOutOfCover_Asset.Stop(); }
}

public IEnumerator _audioPlayer_MoveOutOfCover_Asset_Stop( float speed )
{
	float startVol = audioPlayer_MoveOutOfCover_Asset.volume; 
	// MoveTowards lowers the volume by deltaTime / speed each frame and lands exactly on 0, which
	// ends the loop. speed is the number of seconds a fade from volume 1 takes, so volume 0.6 with
	// speed 2 fades out in 1.2 s.
	while(audioPlayer_MoveOutOfCover_Asset.volume != 0.0f)
	{
		startVol = Mathf.MoveTowards( startVol, 0.0f, Time.deltaTime * (1.0f / speed));
		audioPlayer_MoveOutOfCover_Asset.volume = startVol;
		yield return null;
	}

	audioPlayer_MoveOutOfCover_Asset.Stop();
}
  public IEnumerator PlaySourceOnDelay( AudioSource s, float delay  )
{
	yield return new WaitForSeconds( delay );
	s.Play();
}
     #endregion


	#region SOUND BUS UPDATERS

	public void AdjustPitchFromBus ( float newPitch )
	{
		if(audioPlayer_MoveOutOfCover_Asset != null)
		{
			audioPlayer_MoveOutOfCover_Asset.pitch = (newPitch * pitch);
		}
		busPitch = newPitch;
	}

	
	public void AdjustVolumeFromBus ( float newVolume )
	{	
		if(audioPlayer_MoveOutOfCover_Asset != null)
		{
			audioPlayer_MoveOutOfCover_Asset.volume = (newVolume * volume);
		}
		busVolume = newVolume;
	}
	#endregion

	public void StateUpdated( string group, string state )
	{
		// So the init and such doesnt set it off..
		if(stateGroupName == group && lastSavedState != state)
		{
			// StartCoroutine runs each coroutine up to its first yield immediately. The fade-out
			// copy therefore takes the old clip, position and volume before the fade-in coroutine
			// silences the main source and swaps its clip.
			StartCoroutine( ShiftAudioSource1ToSource2AndFadeOut() );
			StartCoroutine( CreateNewStateAtSource1AndFadeIn() );
			lastSavedState = state;
		}
	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = Player_MoveOutOfCover_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioPlayer_MoveOutOfCover_Asset.clip;
		source2.Play();
		source2.time = audioPlayer_MoveOutOfCover_Asset.time;
		source2.volume = audioPlayer_MoveOutOfCover_Asset.volume;
		source2.pitch = audioPlayer_MoveOutOfCover_Asset.pitch;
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
		WwiseClipInfo info = Player_MoveOutOfCover_Asset.ReturnClip();
		if(info.clipName != "NULL")
		{
			volume = info.volume;
			float fadeTime = Player_MoveOutOfCover_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			audioPlayer_MoveOutOfCover_Asset.volume = 0.0f;
			audioPlayer_MoveOutOfCover_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioPlayer_MoveOutOfCover_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			
			while(audioPlayer_MoveOutOfCover_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioPlayer_MoveOutOfCover_Asset.volume = Mathf.Lerp(0, targetVolume,t);
				yield return null;
			}
			audioPlayer_MoveOutOfCover_Asset.volume = targetVolume;
		}
		else
		{
			audioPlayer_MoveOutOfCover_Asset.volume = 0.0f;
			volume = 0.0f;
		}
	}
}
