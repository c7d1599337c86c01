/*
 * Plays the looping dialogue sound on an AudioSource that this component adds, set up from the
 * sfx_ui_dialogue_system_loop_Asset object. Awake configures the source, subscribes to the asset's
 * bus and, when a state group is named, to AudioWrapper.OnStateChange, then starts playing. Volume
 * and pitch are kept as clip base values times bus multipliers. A state change cross-fades the old
 * sound out on a temporary source while the main source fades back in.
 */
using UnityEngine;
using System.Collections;

public class UI_DialogueSystemLoopStart : AudioEvent
{
	public static UI_DialogueSystemLoopStart instance;
	public bool init;
	private AudioSource audiosfx_ui_dialogue_system_loop_Asset;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	
	/// <summary>
	/// Base values and bus multipliers are stored apart so either can change alone, e.g. clip
	/// volume 0.5 with bus volume 0.8 gives the source 0.4.
	/// </summary>
	private float volume   = 1;
	private float busVolume = 1;
	private float pitch    = 1;
	private float busPitch = 1;
	
	public void Awake()
	{
		instance              = this;
		audiosfx_ui_dialogue_system_loop_Asset = gameObject.AddComponent<AudioSource>();
		audiosfx_ui_dialogue_system_loop_Asset.maxDistance = sfx_ui_dialogue_system_loop_Asset.ReturnAttenuation();
		audiosfx_ui_dialogue_system_loop_Asset.rolloffMode = AudioRolloffMode.Custom;
		audiosfx_ui_dialogue_system_loop_Asset.spread      = 20;
		audiosfx_ui_dialogue_system_loop_Asset.playOnAwake = false;
		
		AudioBus bus = sfx_ui_dialogue_system_loop_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment  += AdjustPitchFromBus;
		
		stateGroupName = sfx_ui_dialogue_system_loop_Asset.ReturnStateGroupName();
		
		// A non-empty group from the asset turns on looping and state handling; the name is then
		// replaced by this class name, which StateUpdated compares against.
		if (stateGroupName != string.Empty)
		{
			stateGroupName = "UI_DialogueSystemLoopStart";
			audiosfx_ui_dialogue_system_loop_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;		
		}
		
		// PlayEvent only acts once init is true, so this must come first.
		init = true;

		PlayEvent();
	}

	/// <summary>
	/// Unhooking the bus and the static AudioWrapper event stops them calling into this destroyed
	/// component; removing a handler that was never added does nothing.
	/// </summary>
	public void OnDestroy()
	{
		AudioBus bus = sfx_ui_dialogue_system_loop_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment  -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent()
	{
	if (init)
		{
			WwiseClipInfo clip = sfx_ui_dialogue_system_loop_Asset.ReturnClip();
			if (clip.clipName != "NULL")
			{
				// The initial state is remembered so a notice for that same state starts no
				// cross-fade.
				lastSavedState               = clip.initialStateName;
				audiosfx_ui_dialogue_system_loop_Asset.clip  = Resources.Load("SFX/" + clip.clipName) as AudioClip;
				audiosfx_ui_dialogue_system_loop_Asset.volume = clip.volume * busVolume;
				volume                                        = clip.volume;
				audiosfx_ui_dialogue_system_loop_Asset.pitch  = clip.pitch * busPitch;
				pitch                                          = clip.pitch;
				audiosfx_ui_dialogue_system_loop_Asset.loop   = clip.loop;
				audiosfx_ui_dialogue_system_loop_Asset.Play();
			}
		}
	}

	/// <summary>
	/// UI_DialogueSystemLoopEnd calls this method by name through SendMessage when both components
	/// share a GameObject.
	/// </summary>
	public void audiosfx_ui_dialogue_system_loop_Asset_Stop()
	{
		if(audiosfx_ui_dialogue_system_loop_Asset != null)
		{
			audiosfx_ui_dialogue_system_loop_Asset.Stop();	
		}
	}

	public IEnumerator _audiosfx_ui_dialogue_system_loop_Asset_Stop(float speed)
	{
	   	float startVol = audiosfx_ui_dialogue_system_loop_Asset.volume; 
		// Each frame the volume moves toward 0 by deltaTime/speed, so from 1 with speed 2 it takes
		// 2 s; the source stops when it reaches 0.
		while (audiosfx_ui_dialogue_system_loop_Asset.volume != 0) 
		{
	        startVol =  Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
			audiosfx_ui_dialogue_system_loop_Asset.volume = startVol;
			yield return null;
		}
		audiosfx_ui_dialogue_system_loop_Asset.Stop();
	}

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch)
	{
		if(audiosfx_ui_dialogue_system_loop_Asset != null)
		{
			audiosfx_ui_dialogue_system_loop_Asset.pitch = newPitch * pitch;
		}
		busPitch  = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audiosfx_ui_dialogue_system_loop_Asset != null)
		{
			audiosfx_ui_dialogue_system_loop_Asset.volume = newVolume * volume;
		}	
		busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state)
	{
		if ((stateGroupName     == group    ) &&
		         (lastSavedState     != state    ))
		{
			// The fade-out is started first because it runs synchronously up to its first yield,
			// so it copies the current clip, time and volume before the fade-in zeroes and
			// replaces them.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{

	float fadeTime  = sfx_ui_dialogue_system_loop_Asset.ReturnFadeInTime();

	AudioSource source2 = gameObject.AddComponent<AudioSource>();
	source2.clip        = audiosfx_ui_dialogue_system_loop_Asset.clip; 
	source2.Play();
	source2.time        = audiosfx_ui_dialogue_system_loop_Asset.time;
	source2.volume      = audiosfx_ui_dialogue_system_loop_Asset.volume;
	source2.pitch       = audiosfx_ui_dialogue_system_loop_Asset.pitch;
	float startTime     = Time.realtimeSinceStartup;
	float startVolume   = source2.volume;
			
	while (source2.volume > 0) {
		// Real time drives the fade, so timeScale has no effect; Lerp clamps t to 1, so after
		// fadeTime seconds the copy reaches 0, the loop ends and the copy is destroyed.
		float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
		source2.volume = Mathf.Lerp(startVolume, 0, t);
		yield return null;
		}	
		
	Destroy(source2);
	}
	
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
	WwiseClipInfo info = sfx_ui_dialogue_system_loop_Asset.ReturnClip();
	
    	if (info.clipName != "NULL")
		{
			// need to reset attenuations
			volume             = info.volume;
	
			float fadeTime     = sfx_ui_dialogue_system_loop_Asset.ReturnFadeInTime();
			// The target pairs the new clip volume with the last bus volume, and the volume is set
			// to it exactly once the Lerp loop stops.
			float targetVolume = volume * busVolume;
	
			audiosfx_ui_dialogue_system_loop_Asset.volume = 0;
			audiosfx_ui_dialogue_system_loop_Asset.clip   = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audiosfx_ui_dialogue_system_loop_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			while (audiosfx_ui_dialogue_system_loop_Asset.volume < targetVolume) {
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			audiosfx_ui_dialogue_system_loop_Asset.volume = Mathf.Lerp(0, targetVolume, t);
			yield return null;
			}
			audiosfx_ui_dialogue_system_loop_Asset.volume = targetVolume;
		}
		else
		{
			// With no clip the source is silenced and the base volume zeroed, so later bus volume
			// changes keep it silent.
			audiosfx_ui_dialogue_system_loop_Asset.volume = 0;
			volume = 0;
		}
	}
}
