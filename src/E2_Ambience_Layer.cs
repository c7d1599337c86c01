/*
 * Plays an ambience clip described by Area2_Ambience_Layer_Asset on an AudioSource added to this
 * GameObject. Awake configures the source and hooks the asset's bus volume and pitch events. If
 * the asset reports a state group, Awake also hooks AudioWrapper.OnStateChange, and it then calls
 * PlayEvent. The bus handlers rescale the source from the stored clip values. A matching state
 * change crossfades: a temporary source continues the old clip and fades out, while the main
 * source loads the asset's current clip and fades in.
 */
using System.Collections;

public class E2_Ambience_Layer : AudioEvent
{

	// Instance
	public static E2_Ambience_Layer instance;
	
	//Init
	public bool init;
	
	// Sound Defs
	private UnityEngine.AudioSource audioArea2_Ambience_Layer_Asset;
	public string stateGroupName = string.Empty;
	/// <summary>
	/// State currently playing; StateUpdated compares incoming states against it.
	/// </summary>
	public string lastSavedState = string.Empty;

	//Volume and Pitch.  Only used for state fading.
	private float volume = 1.0f;
	/// <summary>
	/// Latest bus multipliers, starting at 1; PlayEvent and the fade-in combine them with the
	/// clip's base volume and pitch.
	/// </summary>
	private float busVolume = 1.0f;
	private float pitch = 1.0f;
	private float busPitch = 1.0f;
	
	//INITALIZATION
	public void Awake()
	{
		instance = this;
		audioArea2_Ambience_Layer_Asset = gameObject.AddComponent<UnityEngine.AudioSource>() as UnityEngine.AudioSource;
		// Linear rolloff silences the sound at the attenuation distance the asset supplies.
		audioArea2_Ambience_Layer_Asset.maxDistance = Area2_Ambience_Layer_Asset.ReturnAttenuation();
		audioArea2_Ambience_Layer_Asset.rolloffMode = UnityEngine.AudioRolloffMode.Linear;
		audioArea2_Ambience_Layer_Asset.spread = (float)20;
		audioArea2_Ambience_Layer_Asset.playOnAwake = false;
		
		AudioBus bus = Area2_Ambience_Layer_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;
		
			//NEW STATE GROUP INITIALIZATION
		stateGroupName = Area2_Ambience_Layer_Asset.ReturnStateGroupName();
		// A non-empty group name turns on looping and state handling; the stored name becomes the
		// fixed string "E2_Ambience", not the class name, so this instance follows that group's
		// state changes.
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "E2_Ambience";
			audioArea2_Ambience_Layer_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		
		// Run once inital flag
		init = true;
		
		// Must come after init = true, or PlayEvent would do nothing.
		PlayEvent();
		
	}

	public void OnDestroy()
	{
		// Undoes the subscriptions made in Awake; removing a delegate that was never added leaves
		// a C# event unchanged.
		AudioBus bus = Area2_Ambience_Layer_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	
	public override void PlayEvent()
	{
		
		if(init == true)
		{
		WwiseClipInfo p_Info = Area2_Ambience_Layer_Asset.ReturnClip();
		
		//Asset SFX
			if(p_Info.clipName != "NULL") 
			{
				// A clip name of "NULL" skips playback entirely. Otherwise the clip loads from
				// Resources/SFX, and the source gets base × bus: clip volume 0.6 with bus 0.5
				// gives 0.3, while volume keeps 0.6.
				lastSavedState = p_Info.initialStateName;
				audioArea2_Ambience_Layer_Asset.clip = UnityEngine.Resources.Load("SFX/" + p_Info.clipName) as UnityEngine.AudioClip;
				audioArea2_Ambience_Layer_Asset.volume = p_Info.volume * busVolume;
				volume = p_Info.volume;
				audioArea2_Ambience_Layer_Asset.pitch = p_Info.pitch * busPitch;
				pitch = p_Info.pitch;
				// The clip info's loop flag overrides the looping set in Awake.
				audioArea2_Ambience_Layer_Asset.loop = p_Info.loop;
				audioArea2_Ambience_Layer_Asset.Play();
			}
		}
	}
	
	
	
	//STOP
	public void audioArea2_Ambience_Layer_Asset_Stop()
	{
		// Guarded against a call that arrives before Awake has created the source.
		if(audioArea2_Ambience_Layer_Asset != null){ audioArea2_Ambience_Layer_Asset.Stop(); }
	}
	/// <summary>
	/// MoveTowards steps the volume down by deltaTime/speed per frame and stops exactly at 0. For
	/// example, speed 0.5 fades a volume of 1 in half a second. It must be started with
	/// StartCoroutine.
	/// </summary>
	public IEnumerator _audioArea2_Ambience_Layer_Asset_Stop(float speed)
	{
	float p_StartVol = audioArea2_Ambience_Layer_Asset.volume;
		while(audioArea2_Ambience_Layer_Asset.volume != 0)
		{
			p_StartVol = UnityEngine.Mathf.MoveTowards(p_StartVol, 0.0f, UnityEngine.Time.deltaTime * (1/speed));
			audioArea2_Ambience_Layer_Asset.volume = p_StartVol;
			yield return null;
		}
		audioArea2_Ambience_Layer_Asset.Stop();
	}
	
	//PLAY DELAYED
	public IEnumerator PlaySourceOnDelay(UnityEngine.AudioSource s, float delay)
	{
		// The wait uses scaled game time; any AudioSource can be passed in.
		yield return new UnityEngine.WaitForSeconds(delay);
		s.Play();
	}
	
	//BUS ADJUSTMENTS
	public void AdjustPitchFromBus(float newPitch)
	{
		// Pitch on the source is bus × stored clip pitch, e.g. 0.8 × 1.0 = 0.8.
		if(audioArea2_Ambience_Layer_Asset!= null) audioArea2_Ambience_Layer_Asset.pitch = newPitch * pitch;
		busPitch = newPitch;
	}
	public void AdjustVolumeFromBus(float newVolume)
	{ 
		if(audioArea2_Ambience_Layer_Asset!= null) audioArea2_Ambience_Layer_Asset.volume = newVolume * volume;
		busVolume = newVolume;
	}
	
	
	#region STATE UPDATES
    public void StateUpdated(string group, string state) 
	{	
		// Ignores other groups and a repeat of the current state.
		if(stateGroupName == group && lastSavedState != state)
		{
			// Both coroutines run to their first yield right away, in this order. The fade-out
			// therefore copies the old clip, time, volume and pitch before the fade-in sets the
			// volume to 0 and replaces the clip.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
    }
	
	
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
	// The fade-out borrows the asset's fade-in time, so both halves of the crossfade last equally
	// long.
	float fadeTime = Area2_Ambience_Layer_Asset.ReturnFadeInTime();
	UnityEngine.AudioSource source2 = gameObject.AddComponent<UnityEngine.AudioSource>();
	
	
		//These lines keep the state machine's clips playing in sync.
		source2.clip = audioArea2_Ambience_Layer_Asset.clip;
		source2.Play();
		source2.time = audioArea2_Ambience_Layer_Asset.time; //set the time to the original source's time!
		source2.volume = audioArea2_Ambience_Layer_Asset.volume;
		source2.pitch = audioArea2_Ambience_Layer_Asset.pitch;
	
	float startTime = UnityEngine.Time.realtimeSinceStartup;
	float startVolume = source2.volume;

		while (source2.volume > 0) 
		{
			// Driven by realtimeSinceStartup, so pausing with timeScale does not stall it. Lerp
			// clamps t, so after fadeTime the volume is exactly 0 and the loop exits; with
			// fadeTime 4 and start 1.0, 2 seconds in gives 0.5.
			float t = (UnityEngine.Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = UnityEngine.Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		// Removes just the temporary component, leaving the main source in place.
		UnityEngine.Object.Destroy(source2);
	}
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn() 
	{	
	
	// Asks the asset again, so the clip for the new state is whatever it returns now.
	WwiseClipInfo p_Info = Area2_Ambience_Layer_Asset.ReturnClip();
	
		if(p_Info.clipName != "NULL")
		{
			volume = p_Info.volume;
			float fadeTime = Area2_Ambience_Layer_Asset.ReturnFadeInTime();
			// Target is the new base volume times the current bus, e.g. 0.7 × 1.0 = 0.7.
			float targetVolume = volume * busVolume;
			audioArea2_Ambience_Layer_Asset.volume = 0;
			audioArea2_Ambience_Layer_Asset.clip = UnityEngine.Resources.Load("SFX/" + p_Info.clipName) as UnityEngine.AudioClip;
			audioArea2_Ambience_Layer_Asset.Play();
			
			float startTime = UnityEngine.Time.realtimeSinceStartup;
			while (audioArea2_Ambience_Layer_Asset.volume < targetVolume) 
			{ 
				float t = (UnityEngine.Time.realtimeSinceStartup - startTime) / fadeTime;
				audioArea2_Ambience_Layer_Asset.volume = UnityEngine.Mathf.Lerp(0, targetVolume, t);
				yield return null; 
			}
			
			// Sets the target exactly after the loop ends.
			audioArea2_Ambience_Layer_Asset.volume = targetVolume;
		}

		//When moving between two states where the bottom one is not defined in this file
		else	 
		{
			// If the new state has no clip, the source is silenced and the base zeroed, so bus
			// updates stay silent until PlayEvent runs again.
			audioArea2_Ambience_Layer_Asset.volume = 0;
			volume = 0;
		}

	}
	
	#endregion
}
