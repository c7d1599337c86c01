/*
 * Plays the sound described by E2_Boss_Die_Asset on an AudioSource that Awake adds to this
 * GameObject. Awake also wires the source to the asset's bus volume and pitch events, optionally
 * joins AudioWrapper state changes, then calls PlayEvent. Volume and pitch on the source are the
 * stored clip values times the latest bus values. When this component's state group changes state,
 * a temporary copy of the source fades the old clip out while the main source fades in the clip
 * the asset now returns.
 */
using System.Collections;

public class E2_Boss_Die : AudioEvent
{

	// Instance
	public static E2_Boss_Die instance;
	
	//Init
	public bool init;
	
	// Sound Defs
	private UnityEngine.AudioSource audioE2_Boss_Die_Asset;
	public string stateGroupName = string.Empty;
	/// <summary>
	/// Last state started, used to skip repeated state notifications.
	/// </summary>
	public string lastSavedState = string.Empty;

	//Volume and Pitch.  Only used for state fading.
	private float volume = 1.0f;
	/// <summary>
	/// Bus multipliers kept so a later PlayEvent or fade-in uses the current bus level; 1 means no
	/// bus change yet.
	/// </summary>
	private float busVolume = 1.0f;
	private float pitch = 1.0f;
	private float busPitch = 1.0f;
	
	//INITALIZATION
	public void Awake()
	{
		instance = this;
		audioE2_Boss_Die_Asset = gameObject.AddComponent<UnityEngine.AudioSource>() as UnityEngine.AudioSource;
		// Linear rolloff makes the sound inaudible beyond the asset's attenuation distance.
		audioE2_Boss_Die_Asset.maxDistance = E2_Boss_Die_Asset.ReturnAttenuation();
		audioE2_Boss_Die_Asset.rolloffMode = UnityEngine.AudioRolloffMode.Linear;
		audioE2_Boss_Die_Asset.spread = (float)20;
		audioE2_Boss_Die_Asset.playOnAwake = false;
		
		AudioBus bus = E2_Boss_Die_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;
		
			//NEW STATE GROUP INITIALIZATION
		stateGroupName = E2_Boss_Die_Asset.ReturnStateGroupName();
		// Only a non-empty group from the asset enables looping and the state handler, and the
		// name is then swapped for a fixed group string.
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "E2_Boss_Die";
			audioE2_Boss_Die_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		
		// Run once inital flag
		init = true;
		
		// Called only after init is true, which PlayEvent requires.
		PlayEvent();
		
	}

	public void OnDestroy()
	{
		// Mirrors the subscriptions in Awake; removing an absent delegate does nothing.
		AudioBus bus = E2_Boss_Die_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	
	public override void PlayEvent()
	{
		
		if(init == true)
		{
		WwiseClipInfo p_Info = E2_Boss_Die_Asset.ReturnClip();
		
		//Asset SFX
			if(p_Info.clipName != "NULL") 
			{
				// Skipped when the clip name is "NULL". The source plays base × bus: volume 1.0
				// with bus 0.25 gives 0.25, while volume keeps 1.0.
				lastSavedState = p_Info.initialStateName;
				audioE2_Boss_Die_Asset.clip = UnityEngine.Resources.Load("SFX/" + p_Info.clipName) as UnityEngine.AudioClip;
				audioE2_Boss_Die_Asset.volume = p_Info.volume * busVolume;
				volume = p_Info.volume;
				audioE2_Boss_Die_Asset.pitch = p_Info.pitch * busPitch;
				pitch = p_Info.pitch;
				// Loop now follows the clip info, replacing Awake's forced loop.
				audioE2_Boss_Die_Asset.loop = p_Info.loop;
				audioE2_Boss_Die_Asset.Play();
			}
		}
	}
	
	
	
	//STOP
	public void audioE2_Boss_Die_Asset_Stop()
	{
		// Does nothing if Awake has not created the source yet.
		if(audioE2_Boss_Die_Asset != null){ audioE2_Boss_Die_Asset.Stop(); }
	}
	/// <summary>
	/// Each frame, the volume drops by deltaTime/speed until it is exactly 0, then the source
	/// stops; speed 3 fades a volume of 1 in 3 seconds. It needs StartCoroutine to run.
	/// </summary>
	public IEnumerator _audioE2_Boss_Die_Asset_Stop(float speed)
	{
	float p_StartVol = audioE2_Boss_Die_Asset.volume;
		while(audioE2_Boss_Die_Asset.volume != 0)
		{
			p_StartVol = UnityEngine.Mathf.MoveTowards(p_StartVol, 0.0f, UnityEngine.Time.deltaTime * (1/speed));
			audioE2_Boss_Die_Asset.volume = p_StartVol;
			yield return null;
		}
		audioE2_Boss_Die_Asset.Stop();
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
		// Pitch becomes bus × stored pitch: 1.1 × 1.0 = 1.1.
		if(audioE2_Boss_Die_Asset!= null) audioE2_Boss_Die_Asset.pitch = newPitch * pitch;
		busPitch = newPitch;
	}
	public void AdjustVolumeFromBus(float newVolume)
	{ 
		if(audioE2_Boss_Die_Asset!= null) audioE2_Boss_Die_Asset.volume = newVolume * volume;
		busVolume = newVolume;
	}
	
	
	#region STATE UPDATES
    public void StateUpdated(string group, string state) 
	{	
		// Only a new state in this group triggers the crossfade.
		if(stateGroupName == group && lastSavedState != state)
		{
			// Each StartCoroutine runs to the first yield immediately, so the old clip and its
			// position are copied before the fade-in replaces them.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
    }
	
	
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
	float fadeTime = E2_Boss_Die_Asset.ReturnFadeInTime();
	UnityEngine.AudioSource source2 = gameObject.AddComponent<UnityEngine.AudioSource>();
	
	
		//These lines keep the state machine's clips playing in sync.
		source2.clip = audioE2_Boss_Die_Asset.clip;
		source2.Play();
		source2.time = audioE2_Boss_Die_Asset.time; //set the time to the original source's time!
		source2.volume = audioE2_Boss_Die_Asset.volume;
		source2.pitch = audioE2_Boss_Die_Asset.pitch;
	
	float startTime = UnityEngine.Time.realtimeSinceStartup;
	float startVolume = source2.volume;

		while (source2.volume > 0) 
		{
			float t = (UnityEngine.Time.realtimeSinceStartup - startTime) / fadeTime;
			// Real-time based and clamped by Lerp, so after fadeTime the volume is 0 and the copy
			// is removed; with fadeTime 1 and start 0.6, half a second gives 0.3.
			source2.volume = UnityEngine.Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		UnityEngine.Object.Destroy(source2);
	}
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn() 
	{	
	
	// The asset is queried again, so its current answer decides the new clip.
	WwiseClipInfo p_Info = E2_Boss_Die_Asset.ReturnClip();
	
		if(p_Info.clipName != "NULL")
		{
			volume = p_Info.volume;
			float fadeTime = E2_Boss_Die_Asset.ReturnFadeInTime();
			// New base volume times bus, e.g. 0.9 × 0.5 = 0.45.
			float targetVolume = volume * busVolume;
			audioE2_Boss_Die_Asset.volume = 0;
			audioE2_Boss_Die_Asset.clip = UnityEngine.Resources.Load("SFX/" + p_Info.clipName) as UnityEngine.AudioClip;
			audioE2_Boss_Die_Asset.Play();
			
			float startTime = UnityEngine.Time.realtimeSinceStartup;
			while (audioE2_Boss_Die_Asset.volume < targetVolume) 
			{ 
				float t = (UnityEngine.Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_Boss_Die_Asset.volume = UnityEngine.Mathf.Lerp(0, targetVolume, t);
				yield return null; 
			}
			
			// Fixes the volume at exactly the target after the rise.
			audioE2_Boss_Die_Asset.volume = targetVolume;
		}

		//When moving between two states where the bottom one is not defined in this file
		else	 
		{
			// No clip for the new state leaves the source muted with a zero base until PlayEvent
			// runs.
			audioE2_Boss_Die_Asset.volume = 0;
			volume = 0;
		}

	}
	
	#endregion
}
