/*
 * Plays the dialogue-close sound through an AudioSource created on this GameObject and driven by
 * the sfx_ui_dialogue_system_close_Asset object. Awake builds the source, subscribes to the
 * asset's bus and, for assets with a state group, to AudioWrapper.OnStateChange, then plays right
 * away. Volume and pitch fields hold clip base values and bus multipliers shared by PlayEvent, the
 * bus handlers and the fade-in. On a new state, two coroutines cross-fade the old and new sound.
 */
using UnityEngine;
using System.Collections;

public class UI_DialogueSystemDeActivate : AudioEvent
{
	/// <summary>
	/// Each Awake overwrites this, so it points at the most recently awakened instance.
	/// </summary>
	public static UI_DialogueSystemDeActivate instance;
	public bool init;
	private AudioSource audiosfx_ui_dialogue_system_close_Asset;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	
	/// <summary>
	/// The source always receives base times bus, e.g. a clip volume of 0.5 under a bus volume of
	/// 0.8 plays at 0.4.
	/// </summary>
	private float volume   = 1;
	private float busVolume = 1;
	private float pitch    = 1;
	private float busPitch = 1;
	
	public void Awake()
	{
		instance              = this;
		audiosfx_ui_dialogue_system_close_Asset = gameObject.AddComponent<AudioSource>();
		audiosfx_ui_dialogue_system_close_Asset.maxDistance = sfx_ui_dialogue_system_close_Asset.ReturnAttenuation();
		audiosfx_ui_dialogue_system_close_Asset.rolloffMode = AudioRolloffMode.Custom;
		audiosfx_ui_dialogue_system_close_Asset.spread      = 20;
		audiosfx_ui_dialogue_system_close_Asset.playOnAwake = false;
		
		AudioBus bus = sfx_ui_dialogue_system_close_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment  += AdjustPitchFromBus;
		
		stateGroupName = sfx_ui_dialogue_system_close_Asset.ReturnStateGroupName();
		
		// With a group name from the asset, the source loops and state changes are heard; the name
		// is then replaced by this class name, which is what StateUpdated compares against.
		if (stateGroupName != string.Empty)
		{
			stateGroupName = "UI_DialogueSystemDeActivate";
			audiosfx_ui_dialogue_system_close_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;		
		}
		
		// Set before PlayEvent, because PlayEvent does nothing until init is true.
		init = true;

		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = sfx_ui_dialogue_system_close_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment  -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent()
	{
	if (init)
		{
			WwiseClipInfo clip = sfx_ui_dialogue_system_close_Asset.ReturnClip();
			// A clip name of "NULL" stands for no clip, and nothing is loaded or played.
			if (clip.clipName != "NULL")
			{
				// Recording the initial state keeps StateUpdated from cross-fading to the state
				// already playing.
				lastSavedState               = clip.initialStateName;
				audiosfx_ui_dialogue_system_close_Asset.clip  = Resources.Load("SFX/" + clip.clipName) as AudioClip;
				audiosfx_ui_dialogue_system_close_Asset.volume = clip.volume * busVolume;
				volume                                        = clip.volume;
				audiosfx_ui_dialogue_system_close_Asset.pitch  = clip.pitch * busPitch;
				pitch                                          = clip.pitch;
				audiosfx_ui_dialogue_system_close_Asset.loop   = clip.loop;
				audiosfx_ui_dialogue_system_close_Asset.Play();
			}
		}
	}

	public void audiosfx_ui_dialogue_system_close_Asset_Stop()
	{
		if(audiosfx_ui_dialogue_system_close_Asset != null)
		{
			audiosfx_ui_dialogue_system_close_Asset.Stop();	
		}
	}

	public IEnumerator _audiosfx_ui_dialogue_system_close_Asset_Stop(float speed)
	{
	   	float startVol = audiosfx_ui_dialogue_system_close_Asset.volume; 
		while (audiosfx_ui_dialogue_system_close_Asset.volume != 0) 
		{
	        // The volume falls by deltaTime/speed per frame, so a volume of 0.6 with speed 2 falls
	        // 0.5 per second and hits 0 after 1.2 s, after which the source is stopped.
	        startVol =  Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
			audiosfx_ui_dialogue_system_close_Asset.volume = startVol;
			yield return null;
		}
		audiosfx_ui_dialogue_system_close_Asset.Stop();
	}

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch)
	{
		if(audiosfx_ui_dialogue_system_close_Asset != null)
		{
			audiosfx_ui_dialogue_system_close_Asset.pitch = newPitch * pitch;
		}
		busPitch  = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audiosfx_ui_dialogue_system_close_Asset != null)
		{
			audiosfx_ui_dialogue_system_close_Asset.volume = newVolume * volume;
		}	
		busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state)
	{
		// Only this component's group matters, and only a state different from the last recorded
		// one starts a cross-fade.
		if ((stateGroupName     == group    ) &&
		         (lastSavedState     != state    ))
		{
			// The fade-out must start first: it runs at once up to its first yield and so copies
			// the current clip, position and volume before the fade-in clears the volume and loads
			// the new clip.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{

	float fadeTime  = sfx_ui_dialogue_system_close_Asset.ReturnFadeInTime();

	AudioSource source2 = gameObject.AddComponent<AudioSource>();
	source2.clip        = audiosfx_ui_dialogue_system_close_Asset.clip; 
	source2.Play();
	source2.time        = audiosfx_ui_dialogue_system_close_Asset.time;
	source2.volume      = audiosfx_ui_dialogue_system_close_Asset.volume;
	source2.pitch       = audiosfx_ui_dialogue_system_close_Asset.pitch;
	float startTime     = Time.realtimeSinceStartup;
	float startVolume   = source2.volume;
			
	while (source2.volume > 0) {
		// The fade uses real time, not scaled time; with fadeTime 2 and a start volume of 0.8 the
		// copy plays at 0.4 after 1 s and at 0 from 2 s on, when the loop exits and the copy is
		// destroyed.
		float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
		source2.volume = Mathf.Lerp(startVolume, 0, t);
		yield return null;
		}	
		
	Destroy(source2);
	}
	
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
	WwiseClipInfo info = sfx_ui_dialogue_system_close_Asset.ReturnClip();
	
    	if (info.clipName != "NULL")
		{
			// need to reset attenuations
			volume             = info.volume;
	
			float fadeTime     = sfx_ui_dialogue_system_close_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
	
			audiosfx_ui_dialogue_system_close_Asset.volume = 0;
			audiosfx_ui_dialogue_system_close_Asset.clip   = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audiosfx_ui_dialogue_system_close_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			while (audiosfx_ui_dialogue_system_close_Asset.volume < targetVolume) {
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			audiosfx_ui_dialogue_system_close_Asset.volume = Mathf.Lerp(0, targetVolume, t);
			yield return null;
			}
			audiosfx_ui_dialogue_system_close_Asset.volume = targetVolume;
		}
		else
		{
			// Without a clip the source is muted and the base volume set to 0, so bus volume
			// changes keep it at 0.
			audiosfx_ui_dialogue_system_close_Asset.volume = 0;
			volume = 0;
		}
	}
}
