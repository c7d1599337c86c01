/*
 * Plays the UI_NeuralInterface_Asset sound on an AudioSource that Awake adds and then starts at
 * once. Bus events keep the live volume and pitch at bus value times clip value, and remember the
 * bus values for later plays. A state event for the group "Player_Network" whose state differs
 * from lastSavedState starts a cross-fade from a temporary copy of the old sound to the restarted
 * main source. OnDestroy removes every handler that Awake adds.
 */
using UnityEngine;
using System.Collections;

public class Player_Network : AudioEvent {

	public static Player_Network instance;
	public bool init = false;
	
    private AudioSource audioUI_NeuralInterface_Asset;
	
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
		audioUI_NeuralInterface_Asset = gameObject.AddComponent<AudioSource>();
		audioUI_NeuralInterface_Asset.maxDistance = UI_NeuralInterface_Asset.ReturnAttenuation();
		audioUI_NeuralInterface_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioUI_NeuralInterface_Asset.spread = 20.0f;
		audioUI_NeuralInterface_Asset.playOnAwake = false;
		#endregion

        #region Apply Audio Bus Values

		AudioBus bus = UI_NeuralInterface_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate( AdjustVolumeFromBus );
		bus.OnPitchAdjustment += new Delegates.VoidFloatDelegate( AdjustPitchFromBus );

		#endregion

		#region Apply Audio Clip Values
		
		stateGroupName = UI_NeuralInterface_Asset.ReturnStateGroupName();
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "Player_Network";
			audioUI_NeuralInterface_Asset.loop = true;
			AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate( StateUpdated );
		}
		#endregion
		
		
		init = true;

		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = UI_NeuralInterface_Asset.ReturnBusInstance();
		// Removing with new delegate instances works because C# delegates compare equal by target
		// and method.
		bus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate( AdjustVolumeFromBus );
		bus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate( AdjustPitchFromBus );
		AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate( StateUpdated );
	}
	
	public override void PlayEvent()
	{
		if(init == true)
		{
            #region Play Audio Player

			WwiseClipInfo clip = UI_NeuralInterface_Asset.ReturnClip();
			
			if(clip.clipName != "NULL")
			{
				lastSavedState = clip.initialStateName;
				audioUI_NeuralInterface_Asset.clip = Resources.Load( "SFX/" + clip.clipName ) as AudioClip;
				// Volume and pitch start at clip value times the bus value already received. For
				// example, clip pitch 1.2 with bus 0.5 gives 0.6.
				audioUI_NeuralInterface_Asset.volume = clip.volume * busVolume;
				volume = clip.volume;
				audioUI_NeuralInterface_Asset.pitch = clip.pitch * busPitch;
				pitch = clip.pitch;
				audioUI_NeuralInterface_Asset.loop = clip.loop;
				audioUI_NeuralInterface_Asset.Play();
			}
            #endregion
		}
		
	}

    #region UI_NeuralInterface_ASSET AUDIO PLAYER FUNCTIONS

    public void audioUI_NeuralInterface_Asset_Stop()
{
	if(audioUI_NeuralInterface_Asset != null) { audioUI_NeuralInterface_Asset.Stop(); }
}

public IEnumerator _audioUI_NeuralInterface_Asset_Stop( float speed )
{
	float startVol = audioUI_NeuralInterface_Asset.volume; 
	while(audioUI_NeuralInterface_Asset.volume != 0.0f)
	{
		startVol = Mathf.MoveTowards( startVol, 0.0f, Time.deltaTime * (1.0f / speed));
		audioUI_NeuralInterface_Asset.volume = startVol;
		yield return null;
	}

	audioUI_NeuralInterface_Asset.Stop();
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
		if(audioUI_NeuralInterface_Asset != null)
		{
			// busPitch is stored even when the source is null, so the next PlayEvent still applies
			// it.
			audioUI_NeuralInterface_Asset.pitch = (newPitch * pitch);
		}
		busPitch = newPitch;
	}

	
	public void AdjustVolumeFromBus ( float newVolume )
	{	
		if(audioUI_NeuralInterface_Asset != null)
		{
			audioUI_NeuralInterface_Asset.volume = (newVolume * volume);
		}
		busVolume = newVolume;
	}
	#endregion

	public void StateUpdated( string group, string state )
	{
		// So the init and such doesnt set it off..
		if(stateGroupName == group && lastSavedState != state)
		{
			StartCoroutine( ShiftAudioSource1ToSource2AndFadeOut() );
			StartCoroutine( CreateNewStateAtSource1AndFadeIn() );
			lastSavedState = state;
		}
	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = UI_NeuralInterface_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioUI_NeuralInterface_Asset.clip;
		source2.Play();
		// time is set after Play so the copy continues from the main source's position instead of
		// the clip's start.
		source2.time = audioUI_NeuralInterface_Asset.time;
		source2.volume = audioUI_NeuralInterface_Asset.volume;
		source2.pitch = audioUI_NeuralInterface_Asset.pitch;
		// The fade runs on real time since startup rather than scaled time, so its speed does not
		// depend on Time.timeScale.
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		while(source2.volume > 0.0f)
		{
			// Lerp clamps t to 1, so the volume reaches 0 once fadeTime has passed. For example,
			// from 0.8 over 2 s it is 0.4 after 1 s. When it reaches 0, the loop ends and the
			// temporary source is destroyed.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume,0.0f,t);
			yield return null;
		}
		Destroy(source2);
		
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = UI_NeuralInterface_Asset.ReturnClip();
		if(info.clipName != "NULL")
		{
			volume = info.volume;
			float fadeTime = UI_NeuralInterface_Asset.ReturnFadeInTime();
			// The fade aims at clip volume times the current bus volume, for example 0.5 × 0.8 =
			// 0.4. A target of 0 skips the loop entirely.
			float targetVolume = volume * busVolume;
			audioUI_NeuralInterface_Asset.volume = 0.0f;
			audioUI_NeuralInterface_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioUI_NeuralInterface_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			
			while(audioUI_NeuralInterface_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioUI_NeuralInterface_Asset.volume = Mathf.Lerp(0, targetVolume,t);
				yield return null;
			}
			// The target is assigned once more after the loop, so the source ends at exactly that
			// value.
			audioUI_NeuralInterface_Asset.volume = targetVolume;
		}
		else
		{
			audioUI_NeuralInterface_Asset.volume = 0.0f;
			volume = 0.0f;
		}
	}
}
