/*
 * Plays the dialogue-open sound on an AudioSource that this component adds to its own GameObject,
 * set up from the sfx_ui_dialogue_system_open_Asset object. Awake configures the source,
 * subscribes to the asset's bus and, when the asset names a state group, to
 * AudioWrapper.OnStateChange, then plays at once. A state change cross-fades: the old sound fades
 * out on a temporary second source while the main source restarts and fades in.
 */
using UnityEngine;
using System.Collections;

public class UI_DialogueSystemActivate : AudioEvent
{
	public static UI_DialogueSystemActivate instance;
	public bool init;
	private AudioSource audiosfx_ui_dialogue_system_open_Asset;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	
	/// <summary>
	/// Base values come from the clip and multipliers from the bus, and the source gets their
	/// product whichever side changes last, e.g. clip volume 0.5 and bus volume 0.8 give 0.4.
	/// </summary>
	private float volume   = 1;
	private float busVolume = 1;
	private float pitch    = 1;
	private float busPitch = 1;
	
	public void Awake()
	{
		instance              = this;
		audiosfx_ui_dialogue_system_open_Asset = gameObject.AddComponent<AudioSource>();
		audiosfx_ui_dialogue_system_open_Asset.maxDistance = sfx_ui_dialogue_system_open_Asset.ReturnAttenuation();
		audiosfx_ui_dialogue_system_open_Asset.rolloffMode = AudioRolloffMode.Custom;
		audiosfx_ui_dialogue_system_open_Asset.spread      = 20;
		audiosfx_ui_dialogue_system_open_Asset.playOnAwake = false;
		
		AudioBus bus = sfx_ui_dialogue_system_open_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment  += AdjustPitchFromBus;
		
		stateGroupName = sfx_ui_dialogue_system_open_Asset.ReturnStateGroupName();
		
		// A non-empty group name from the asset is replaced by this class name, and StateUpdated
		// then matches incoming group names against that.
		if (stateGroupName != string.Empty)
		{
			stateGroupName = "UI_DialogueSystemActivate";
			audiosfx_ui_dialogue_system_open_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;		
		}
		
		// Must be set before PlayEvent, which does nothing while init is false.
		init = true;

		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = sfx_ui_dialogue_system_open_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment  -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent()
	{
	if (init)
		{
			WwiseClipInfo clip = sfx_ui_dialogue_system_open_Asset.ReturnClip();
			if (clip.clipName != "NULL")
			{
				// Storing the initial state makes StateUpdated ignore a later change to that same
				// state name.
				lastSavedState               = clip.initialStateName;
				audiosfx_ui_dialogue_system_open_Asset.clip  = Resources.Load("SFX/" + clip.clipName) as AudioClip;
				audiosfx_ui_dialogue_system_open_Asset.volume = clip.volume * busVolume;
				volume                                        = clip.volume;
				audiosfx_ui_dialogue_system_open_Asset.pitch  = clip.pitch * busPitch;
				pitch                                          = clip.pitch;
				// When a clip plays, this replaces the loop flag that Awake set for state groups.
				audiosfx_ui_dialogue_system_open_Asset.loop   = clip.loop;
				audiosfx_ui_dialogue_system_open_Asset.Play();
			}
		}
	}

	public void audiosfx_ui_dialogue_system_open_Asset_Stop()
	{
		if(audiosfx_ui_dialogue_system_open_Asset != null)
		{
			audiosfx_ui_dialogue_system_open_Asset.Stop();	
		}
	}

	public IEnumerator _audiosfx_ui_dialogue_system_open_Asset_Stop(float speed)
	{
	   	float startVol = audiosfx_ui_dialogue_system_open_Asset.volume; 
		// MoveTowards lowers the volume by deltaTime/speed each frame, so from volume 1 the fade
		// takes speed seconds; at 0.6 with speed 2 it drops 0.5 per second and reaches 0 after 1.2
		// s, then the source stops.
		while (audiosfx_ui_dialogue_system_open_Asset.volume != 0) 
		{
	        startVol =  Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
			audiosfx_ui_dialogue_system_open_Asset.volume = startVol;
			yield return null;
		}
		audiosfx_ui_dialogue_system_open_Asset.Stop();
	}

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch)
	{
		if(audiosfx_ui_dialogue_system_open_Asset != null)
		{
			audiosfx_ui_dialogue_system_open_Asset.pitch = newPitch * pitch;
		}
		busPitch  = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audiosfx_ui_dialogue_system_open_Asset != null)
		{
			audiosfx_ui_dialogue_system_open_Asset.volume = newVolume * volume;
		}	
		busVolume = newVolume;
	}
	
	/// <summary>
	/// Reacts only to this component's group and only to a state different from the last one, so
	/// repeated notices of the same state do nothing.
	/// </summary>
	public void StateUpdated(string group, string state)
	{
		if ((stateGroupName     == group    ) &&
		         (lastSavedState     != state    ))
		{
			// Order matters: StartCoroutine runs the fade-out up to its first yield immediately,
			// so it copies the current clip, time and volume before the fade-in zeroes the volume
			// and swaps the clip.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{

	float fadeTime  = sfx_ui_dialogue_system_open_Asset.ReturnFadeInTime();

	AudioSource source2 = gameObject.AddComponent<AudioSource>();
	source2.clip        = audiosfx_ui_dialogue_system_open_Asset.clip; 
	source2.Play();
	source2.time        = audiosfx_ui_dialogue_system_open_Asset.time;
	source2.volume      = audiosfx_ui_dialogue_system_open_Asset.volume;
	source2.pitch       = audiosfx_ui_dialogue_system_open_Asset.pitch;
	float startTime     = Time.realtimeSinceStartup;
	float startVolume   = source2.volume;
			
	while (source2.volume > 0) {
		// Real time is used, so the fade ignores timeScale; Lerp clamps t, so with fadeTime 2 and
		// start volume 0.8 the copy is at 0.4 after 1 s and at 0 from 2 s on, which ends the loop.
		float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
		source2.volume = Mathf.Lerp(startVolume, 0, t);
		yield return null;
		}	
		
	Destroy(source2);
	}
	
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
	WwiseClipInfo info = sfx_ui_dialogue_system_open_Asset.ReturnClip();
	
    	if (info.clipName != "NULL")
		{
			// need to reset attenuations
			volume             = info.volume;
	
			float fadeTime     = sfx_ui_dialogue_system_open_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
	
			audiosfx_ui_dialogue_system_open_Asset.volume = 0;
			audiosfx_ui_dialogue_system_open_Asset.clip   = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audiosfx_ui_dialogue_system_open_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			while (audiosfx_ui_dialogue_system_open_Asset.volume < targetVolume) {
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			audiosfx_ui_dialogue_system_open_Asset.volume = Mathf.Lerp(0, targetVolume, t);
			yield return null;
			}
			audiosfx_ui_dialogue_system_open_Asset.volume = targetVolume;
		}
		else
		{
			// With no clip the source is muted and the base volume zeroed, so later bus volume
			// changes keep it at 0 as well.
			audiosfx_ui_dialogue_system_open_Asset.volume = 0;
			volume = 0;
		}
	}
}
