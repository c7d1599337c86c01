/*
 * Plays one looping ambience sound on an AudioSource that this component adds to its GameObject,
 * with clip, volume, pitch and loop taken from E2_Ambience_Bats_Asset. Awake builds the source and
 * subscribes to the asset's bus events. When the asset names a state group, Awake also subscribes
 * to AudioWrapper.OnStateChange, and it then starts playback. Bus callbacks multiply the stored
 * clip volume and pitch by the latest bus values. A state change in the matching group crossfades:
 * a temporary second source carries on the old clip while the main source fades in the newly
 * returned clip.
 */
using System.Collections;

public class E2_Ambience_Bats : AudioEvent
{

	// Instance
	public static E2_Ambience_Bats instance;
	
	//Init
	public bool init;
	
	// Sound Defs
	private UnityEngine.AudioSource audioE2_Ambience_Bats_Asset;
	public string stateGroupName = string.Empty;
	/// <summary>
	/// Holds the state now playing, so that StateUpdated can ignore repeats of it.
	/// </summary>
	public string lastSavedState = string.Empty;

	//Volume and Pitch.  Only used for state fading.
	private float volume = 1.0f;
	/// <summary>
	/// The bus values start at 1, so a bus that never reports leaves the clip's own volume and
	/// pitch unchanged; PlayEvent and the fade-in multiply by whatever was last stored here.
	/// </summary>
	private float busVolume = 1.0f;
	private float pitch = 1.0f;
	private float busPitch = 1.0f;
	
	//INITALIZATION
	public void Awake()
	{
		instance = this;
		audioE2_Ambience_Bats_Asset = gameObject.AddComponent<UnityEngine.AudioSource>() as UnityEngine.AudioSource;
		// With linear rolloff, the sound falls to silence at the attenuation distance the asset
		// returns.
		audioE2_Ambience_Bats_Asset.maxDistance = E2_Ambience_Bats_Asset.ReturnAttenuation();
		audioE2_Ambience_Bats_Asset.rolloffMode = UnityEngine.AudioRolloffMode.Linear;
		audioE2_Ambience_Bats_Asset.spread = (float)20;
		audioE2_Ambience_Bats_Asset.playOnAwake = false;
		
		AudioBus bus = E2_Ambience_Bats_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;
		
			//NEW STATE GROUP INITIALIZATION
		stateGroupName = E2_Ambience_Bats_Asset.ReturnStateGroupName();
		// Only an asset with a non-empty group name joins state switching; the name is then
		// replaced by the fixed string that StateUpdated compares against.
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "E2_Ambience_Bats";
			audioE2_Ambience_Bats_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		
		// Run once inital flag
		init = true;
		
		// Runs after init is set, because PlayEvent returns without playing while init is false.
		PlayEvent();
		
	}

	public void OnDestroy()
	{
		// Removes the handlers added in Awake; removing the state handler when it was never added
		// is a no-op for a C# delegate.
		AudioBus bus = E2_Ambience_Bats_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	
	public override void PlayEvent()
	{
		
		if(init == true)
		{
		WwiseClipInfo p_Info = E2_Ambience_Bats_Asset.ReturnClip();
		
		//Asset SFX
			if(p_Info.clipName != "NULL") 
			{
				// A clip name equal to "NULL" skips this block and leaves the source silent. The
				// stored base values stay apart from the bus-scaled ones: clip volume 0.8 with bus
				// 0.5 plays at 0.4 while volume keeps 0.8.
				lastSavedState = p_Info.initialStateName;
				audioE2_Ambience_Bats_Asset.clip = UnityEngine.Resources.Load("SFX/" + p_Info.clipName) as UnityEngine.AudioClip;
				audioE2_Ambience_Bats_Asset.volume = p_Info.volume * busVolume;
				volume = p_Info.volume;
				audioE2_Ambience_Bats_Asset.pitch = p_Info.pitch * busPitch;
				pitch = p_Info.pitch;
				// Takes the loop flag from the clip info, replacing the true that Awake set for
				// state groups.
				audioE2_Ambience_Bats_Asset.loop = p_Info.loop;
				audioE2_Ambience_Bats_Asset.Play();
			}
		}
	}
	
	
	
	//STOP
	public void audioE2_Ambience_Bats_Asset_Stop()
	{
		// The null check covers a call made before Awake has added the source.
		if(audioE2_Ambience_Bats_Asset != null){ audioE2_Ambience_Bats_Asset.Stop(); }
	}
	/// <summary>
	/// Lowers the volume by deltaTime/speed each frame; MoveTowards lands exactly on 0, which ends
	/// the loop. With speed 2, a volume of 1 fades in 2 seconds. It must be run through
	/// StartCoroutine.
	/// </summary>
	public IEnumerator _audioE2_Ambience_Bats_Asset_Stop(float speed)
	{
	float p_StartVol = audioE2_Ambience_Bats_Asset.volume;
		while(audioE2_Ambience_Bats_Asset.volume != 0)
		{
			p_StartVol = UnityEngine.Mathf.MoveTowards(p_StartVol, 0.0f, UnityEngine.Time.deltaTime * (1/speed));
			audioE2_Ambience_Bats_Asset.volume = p_StartVol;
			yield return null;
		}
		audioE2_Ambience_Bats_Asset.Stop();
	}
	
	//PLAY DELAYED
	public IEnumerator PlaySourceOnDelay(UnityEngine.AudioSource s, float delay)
	{
		yield return new UnityEngine.WaitForSeconds(delay);
		s.Play();
	}
	
	//BUS ADJUSTMENTS
	public void AdjustPitchFromBus(float newPitch)
	{
		// Source pitch is the bus value times the clip's stored pitch: 1.2 × 0.9 gives 1.08.
		if(audioE2_Ambience_Bats_Asset!= null) audioE2_Ambience_Bats_Asset.pitch = newPitch * pitch;
		busPitch = newPitch;
	}
	public void AdjustVolumeFromBus(float newVolume)
	{ 
		if(audioE2_Ambience_Bats_Asset!= null) audioE2_Ambience_Bats_Asset.volume = newVolume * volume;
		busVolume = newVolume;
	}
	
	
	#region STATE UPDATES
    public void StateUpdated(string group, string state) 
	{	
		// Repeated notifications of the current state do not restart the crossfade.
		if(stateGroupName == group && lastSavedState != state)
		{
			// Order matters: StartCoroutine runs each coroutine up to its first yield at once, so
			// the fade-out copies the old clip, position, volume and pitch before the fade-in
			// zeroes the volume and swaps the clip.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
    }
	
	
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
	float fadeTime = E2_Ambience_Bats_Asset.ReturnFadeInTime();
	UnityEngine.AudioSource source2 = gameObject.AddComponent<UnityEngine.AudioSource>();
	
	
		//These lines keep the state machine's clips playing in sync.
		source2.clip = audioE2_Ambience_Bats_Asset.clip;
		source2.Play();
		source2.time = audioE2_Ambience_Bats_Asset.time; //set the time to the original source's time!
		source2.volume = audioE2_Ambience_Bats_Asset.volume;
		source2.pitch = audioE2_Ambience_Bats_Asset.pitch;
	
	float startTime = UnityEngine.Time.realtimeSinceStartup;
	float startVolume = source2.volume;

		while (source2.volume > 0) 
		{
			// Uses real time, so the fade proceeds even at timeScale 0. Lerp clamps t to 0..1, so
			// the volume reaches 0 once fadeTime has passed: with fadeTime 2 and start 0.8, the
			// volume is 0.4 after 1 second.
			float t = (UnityEngine.Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = UnityEngine.Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		// Only the temporary source is removed; the main source keeps playing.
		UnityEngine.Object.Destroy(source2);
	}
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn() 
	{	
	
	WwiseClipInfo p_Info = E2_Ambience_Bats_Asset.ReturnClip();
	
		if(p_Info.clipName != "NULL")
		{
			volume = p_Info.volume;
			float fadeTime = E2_Ambience_Bats_Asset.ReturnFadeInTime();
			// Combines the new clip volume with the current bus value, for example 0.5 × 0.8 =
			// 0.4.
			float targetVolume = volume * busVolume;
			audioE2_Ambience_Bats_Asset.volume = 0;
			audioE2_Ambience_Bats_Asset.clip = UnityEngine.Resources.Load("SFX/" + p_Info.clipName) as UnityEngine.AudioClip;
			audioE2_Ambience_Bats_Asset.Play();
			
			float startTime = UnityEngine.Time.realtimeSinceStartup;
			while (audioE2_Ambience_Bats_Asset.volume < targetVolume) 
			{ 
				float t = (UnityEngine.Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_Ambience_Bats_Asset.volume = UnityEngine.Mathf.Lerp(0, targetVolume, t);
				yield return null; 
			}
			
			// Pins the exact target once the rising Lerp has reached it.
			audioE2_Ambience_Bats_Asset.volume = targetVolume;
		}

		//When moving between two states where the bottom one is not defined in this file
		else	 
		{
			// With no clip for the new state, the source is muted and the base volume zeroed, so
			// bus changes keep it silent until PlayEvent sets a new base.
			audioE2_Ambience_Bats_Asset.volume = 0;
			volume = 0;
		}

	}
	
	#endregion
}
