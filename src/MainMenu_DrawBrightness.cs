/*
 * Wraps a single sound effect from MainMenu_DrawBrightness_Asset in an AudioSource created during
 * Awake, then plays it immediately. The asset supplies the clip, its volume, pitch and loop flag,
 * the attenuation distance, the bus and an optional state group. Bus volume and pitch events are
 * combined multiplicatively with the clip's values, and the latest bus values are remembered for
 * the next play. If a state group exists, a change to a new state fades a copy of the current
 * sound out while the main source switches to a freshly returned clip and fades in.
 */
using UnityEngine;
using System.Collections;

public class MainMenu_DrawBrightness : AudioEvent
{
	/// <summary>
	/// Shared handle to the most recently awakened instance; each Awake replaces it.
	/// </summary>
	public static MainMenu_DrawBrightness instance;
	public bool init = false;
	private AudioSource audioMainMenu_DrawBrightness_Asset;
	public string stateGroupName = string.Empty;
	/// <summary>
	/// Holds the state last applied, so repeated notifications of the same state do not restart the
	/// crossfade.
	/// </summary>
	public string lastSavedState = string.Empty;
	private float volume = 1.0f;
	private float busVolume = 1.0f;
	private float pitch = 1.0f;
	private float busPitch = 1.0f;
	
	public void Awake ()
	{
		instance = this;
		
		audioMainMenu_DrawBrightness_Asset = gameObject.AddComponent<AudioSource>();
		// Attenuation range comes from the asset; with Custom rolloff the source's curve is spread
		// over this distance.
		audioMainMenu_DrawBrightness_Asset.maxDistance = MainMenu_DrawBrightness_Asset.ReturnAttenuation();
		audioMainMenu_DrawBrightness_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioMainMenu_DrawBrightness_Asset.spread = 20.0f;
		audioMainMenu_DrawBrightness_Asset.playOnAwake = false;
		
		AudioBus audioBus = MainMenu_DrawBrightness_Asset.ReturnBusInstance();
		audioBus.OnVolumeAdjustment += AdjustVolumeFromBus;
		audioBus.OnPitchAdjustment += AdjustPitchFromBus;
		
		stateGroupName = MainMenu_DrawBrightness_Asset.ReturnStateGroupName();
		// The asset's group name is only used as a presence test; the stored name becomes
		// "MainMenu_DrawBrightness" for matching.
		if (stateGroupName != string.Empty)
		{
			stateGroupName = "MainMenu_DrawBrightness";
			audioMainMenu_DrawBrightness_Asset.loop = true;
			
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		init = true;
		
		// Called last, after the source, bus handlers and init are ready, so the sound starts as
		// soon as the component wakes.
		PlayEvent();
	}

	public void OnDestroy ()
	{
		AudioBus audioBus = MainMenu_DrawBrightness_Asset.ReturnBusInstance();
		audioBus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		audioBus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent()
	{
		if (init)
		{
			//pick clip to play
			
			WwiseClipInfo info;
			
			info = MainMenu_DrawBrightness_Asset.ReturnClip();
			
			
			
			if (info.clipName != "NULL")
			{
				{
					// The clip's starting state is recorded so a later notification for that same
					// state is ignored.
					lastSavedState = info.initialStateName;
				}
				
				
				// Loads from a Resources folder under SFX; the cast gives null if the asset found
				// is not an AudioClip.
				audioMainMenu_DrawBrightness_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
				audioMainMenu_DrawBrightness_Asset.volume = info.volume * busVolume;
				volume = info.volume;
				audioMainMenu_DrawBrightness_Asset.pitch = info.pitch * busPitch;
				pitch = info.pitch ;
				audioMainMenu_DrawBrightness_Asset.loop = info.loop;
				
				
				
				
				audioMainMenu_DrawBrightness_Asset.Play ();
			}
		}
	}
	
	public void audioMainMenu_DrawBrightness_Asset_Stop ()
	{
		if ( audioMainMenu_DrawBrightness_Asset != null)
			audioMainMenu_DrawBrightness_Asset.Stop();
	}
		
	/// <summary>
	/// Fades using scaled frame time, so pausing time with timeScale 0 also pauses this fade.
	/// </summary>
	public IEnumerator _audioMainMenu_DrawBrightness_Asset_Stop (float speed)
	{
		float startVol;
		
		 startVol = audioMainMenu_DrawBrightness_Asset.volume;
		while (audioMainMenu_DrawBrightness_Asset.volume != 0)
		{
			startVol =  Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
			
			audioMainMenu_DrawBrightness_Asset.volume = startVol;
			
			yield return null;
		}
		
		audioMainMenu_DrawBrightness_Asset.Stop();
	}
	
		
	/// <summary>
	/// Waits in scaled time, then starts the given source; it does not touch the volume or pitch
	/// cached here.
	/// </summary>
	public IEnumerator PlaySourceOnDelay (AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		
		s.Play();
	}
	
	public void AdjustPitchFromBus (float newPitch)
	{
		if (audioMainMenu_DrawBrightness_Asset != null)
		{
			audioMainMenu_DrawBrightness_Asset.pitch = newPitch * pitch;
		}
		
		busPitch = newPitch;
	}
		
	public void AdjustVolumeFromBus (float newVolume)
	{
		if (audioMainMenu_DrawBrightness_Asset != null)
		{
			// The bus value is stored even while the source is null, so a later PlayEvent applies
			// it.
			audioMainMenu_DrawBrightness_Asset.volume = newVolume * volume;
		}
		
		busVolume = newVolume;
	}
	
	public void StateUpdated (string group, string state)
	{
		// Both the group and a changed state are required; a repeat of lastSavedState does
		// nothing.
		if (stateGroupName == group && lastSavedState != state)
		{
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			
			lastSavedState = state;
		}
	}
	
			
		
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut ()
	{
		float fadeTime = MainMenu_DrawBrightness_Asset.ReturnFadeInTime();
		
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		// Takes over the sound currently playing so it can fade out while the main source is
		// reused for the new state.
		source2.clip = audioMainMenu_DrawBrightness_Asset.clip;
		source2.Play();
		source2.time = audioMainMenu_DrawBrightness_Asset.time;
		source2.volume = audioMainMenu_DrawBrightness_Asset.volume;
		source2.pitch = audioMainMenu_DrawBrightness_Asset.pitch;
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		while (source2.volume > 0.0f)
		{
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			
			// E.g. fadeTime 2 and start volume 0.6: after 1 s t is 0.5 and volume 0.3.
			source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
			
			yield return null;
		}
		
		Destroy (source2);
	}
	
	
	IEnumerator CreateNewStateAtSource1AndFadeIn ()
	{
		WwiseClipInfo info = MainMenu_DrawBrightness_Asset.ReturnClip();
		if (info.clipName != "NULL")
		{
			volume = info.volume;
			
			//prep fade time
			float fadeTime = MainMenu_DrawBrightness_Asset.ReturnFadeInTime();
			// Target includes the bus level: clip volume 0.5 on a bus at 0.8 fades in to 0.4.
			float targetVolume = volume * busVolume;
			
			//prep target clip
			audioMainMenu_DrawBrightness_Asset.volume = 0.0f;
			audioMainMenu_DrawBrightness_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
			audioMainMenu_DrawBrightness_Asset.Play();
			
			//fade in new state
			float startTime = Time.realtimeSinceStartup;
			
			while (audioMainMenu_DrawBrightness_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				// Lerp clamps t at 1, so the volume reaches targetVolume and the loop ends after
				// fadeTime seconds.
				audioMainMenu_DrawBrightness_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
				
				yield return null;
			}
			
			audioMainMenu_DrawBrightness_Asset.volume = targetVolume;
		}
		
		else
		{
			// When the new state has no clip, the main source is muted and the clip volume zeroed,
			// so bus changes keep it silent.
			audioMainMenu_DrawBrightness_Asset.volume = 0.0f;
			volume = 0.0f;
		}
	}
}
