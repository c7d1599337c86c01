/*
 * Plays the dialogue-confirm sound on an AudioSource added to this GameObject, with distance, bus
 * and clip settings taken from the UI_DialogueSystemConfirm_Asset object. Awake configures the
 * source, hooks the bus volume and pitch events and, if a state group is named,
 * AudioWrapper.OnStateChange, then calls PlayEvent. A change to a new state hands the playing
 * sound to a temporary source that fades out while the main source fades in afresh.
 */
using UnityEngine;
using System.Collections;

public class UI_DialogueSystemConfirm : AudioEvent
{
	public static UI_DialogueSystemConfirm instance;
	public bool init;
	private AudioSource audioUI_DialogueSystemConfirm_Asset;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	
	/// <summary>
	/// The source's volume and pitch are always these base values multiplied by the latest bus
	/// values, e.g. pitch 1.2 with bus pitch 0.5 plays at 0.6.
	/// </summary>
	private float volume   = 1;
	private float busVolume = 1;
	private float pitch    = 1;
	private float busPitch = 1;
	
	public void Awake()
	{
		instance              = this;
		audioUI_DialogueSystemConfirm_Asset = gameObject.AddComponent<AudioSource>();
		audioUI_DialogueSystemConfirm_Asset.maxDistance = UI_DialogueSystemConfirm_Asset.ReturnAttenuation();
		audioUI_DialogueSystemConfirm_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioUI_DialogueSystemConfirm_Asset.spread      = 20;
		audioUI_DialogueSystemConfirm_Asset.playOnAwake = false;
		
		AudioBus bus = UI_DialogueSystemConfirm_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment  += AdjustPitchFromBus;
		
		stateGroupName = UI_DialogueSystemConfirm_Asset.ReturnStateGroupName();
		
		// Only a non-empty state group from the asset enables looping and state tracking; the
		// stored name becomes this class name for matching in StateUpdated.
		if (stateGroupName != string.Empty)
		{
			stateGroupName = "UI_DialogueSystemConfirm";
			audioUI_DialogueSystemConfirm_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;		
		}
		
		// PlayEvent checks this flag, so it has to be true before the call below.
		init = true;

		PlayEvent();
	}

	/// <summary>
	/// Removing the handlers keeps the bus and the static AudioWrapper event from calling this
	/// destroyed component; removing a handler that was never added has no effect.
	/// </summary>
	public void OnDestroy()
	{
		AudioBus bus = UI_DialogueSystemConfirm_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment  -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent()
	{
	if (init)
		{
			WwiseClipInfo clip = UI_DialogueSystemConfirm_Asset.ReturnClip();
			if (clip.clipName != "NULL")
			{
				// The starting state is recorded so that a notice for that same state does not
				// trigger a cross-fade.
				lastSavedState               = clip.initialStateName;
				audioUI_DialogueSystemConfirm_Asset.clip  = Resources.Load("SFX/" + clip.clipName) as AudioClip;
				audioUI_DialogueSystemConfirm_Asset.volume = clip.volume * busVolume;
				volume                                        = clip.volume;
				audioUI_DialogueSystemConfirm_Asset.pitch  = clip.pitch * busPitch;
				pitch                                          = clip.pitch;
				audioUI_DialogueSystemConfirm_Asset.loop   = clip.loop;
				audioUI_DialogueSystemConfirm_Asset.Play();
			}
		}
	}

	public void audioUI_DialogueSystemConfirm_Asset_Stop()
	{
		if(audioUI_DialogueSystemConfirm_Asset != null)
		{
			audioUI_DialogueSystemConfirm_Asset.Stop();	
		}
	}

	public IEnumerator _audioUI_DialogueSystemConfirm_Asset_Stop(float speed)
	{
	   	float startVol = audioUI_DialogueSystemConfirm_Asset.volume; 
		// Each frame the volume moves toward 0 by deltaTime/speed, e.g. speed 4 removes 0.25 per
		// second, so a volume of 1 takes 4 s; the source is stopped once it reaches 0.
		while (audioUI_DialogueSystemConfirm_Asset.volume != 0) 
		{
	        startVol =  Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
			audioUI_DialogueSystemConfirm_Asset.volume = startVol;
			yield return null;
		}
		audioUI_DialogueSystemConfirm_Asset.Stop();
	}

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioUI_DialogueSystemConfirm_Asset != null)
		{
			audioUI_DialogueSystemConfirm_Asset.pitch = newPitch * pitch;
		}
		busPitch  = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioUI_DialogueSystemConfirm_Asset != null)
		{
			audioUI_DialogueSystemConfirm_Asset.volume = newVolume * volume;
		}	
		busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state)
	{
		if ((stateGroupName     == group    ) &&
		         (lastSavedState     != state    ))
		{
			// The fade-out starts first because it runs synchronously to its first yield, copying
			// the clip, playback time and volume before the fade-in resets them.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{

	float fadeTime  = UI_DialogueSystemConfirm_Asset.ReturnFadeInTime();

	AudioSource source2 = gameObject.AddComponent<AudioSource>();
	source2.clip        = audioUI_DialogueSystemConfirm_Asset.clip; 
	source2.Play();
	source2.time        = audioUI_DialogueSystemConfirm_Asset.time;
	source2.volume      = audioUI_DialogueSystemConfirm_Asset.volume;
	source2.pitch       = audioUI_DialogueSystemConfirm_Asset.pitch;
	float startTime     = Time.realtimeSinceStartup;
	float startVolume   = source2.volume;
			
	while (source2.volume > 0) {
		// t is elapsed real seconds over fadeTime and Lerp clamps it to 1, so after fadeTime
		// seconds the volume is exactly 0 and the loop ends before the temporary source is
		// destroyed.
		float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
		source2.volume = Mathf.Lerp(startVolume, 0, t);
		yield return null;
		}	
		
	Destroy(source2);
	}
	
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
	WwiseClipInfo info = UI_DialogueSystemConfirm_Asset.ReturnClip();
	
    	if (info.clipName != "NULL")
		{
			// need to reset attenuations
			volume             = info.volume;
	
			float fadeTime     = UI_DialogueSystemConfirm_Asset.ReturnFadeInTime();
			// The target combines the fresh clip volume with the bus value saved by
			// AdjustVolumeFromBus; the last assignment below snaps to it after the Lerp loop.
			float targetVolume = volume * busVolume;
	
			audioUI_DialogueSystemConfirm_Asset.volume = 0;
			audioUI_DialogueSystemConfirm_Asset.clip   = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioUI_DialogueSystemConfirm_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			while (audioUI_DialogueSystemConfirm_Asset.volume < targetVolume) {
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			audioUI_DialogueSystemConfirm_Asset.volume = Mathf.Lerp(0, targetVolume, t);
			yield return null;
			}
			audioUI_DialogueSystemConfirm_Asset.volume = targetVolume;
		}
		else
		{
			// No clip means the source is silenced and the base volume becomes 0, so bus changes
			// also leave it silent.
			audioUI_DialogueSystemConfirm_Asset.volume = 0;
			volume = 0;
		}
	}
}
