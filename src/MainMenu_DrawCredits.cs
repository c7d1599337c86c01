/*
 * Plays the MainMenu_DrawCredits_Asset sound on an AudioSource that Awake adds and configures,
 * starting it right away. Volume and pitch are always the clip's values multiplied by the last bus
 * values, with both factors cached so either side can change independently. If the asset has a
 * state group, each change to a different state starts two coroutines together: one moves the
 * current sound onto a temporary source and fades it out, the other loads the new clip on the main
 * source and fades it in.
 */
using UnityEngine;
using System.Collections;

public class MainMenu_DrawCredits : AudioEvent
{
	/// <summary>
	/// Reassigned by every Awake, so it names the latest instance only.
	/// </summary>
	public static MainMenu_DrawCredits instance;
	public bool init = false;
	private AudioSource audioMainMenu_DrawCredits_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	/// <summary>
	/// Clip volume and pitch kept separately from the bus values so bus events can rescale without
	/// losing them.
	/// </summary>
	private float volume = 1.0f;
	private float busVolume = 1.0f;
	private float pitch = 1.0f;
	private float busPitch = 1.0f;
	
	public void Awake ()
	{
		instance = this;
		
		audioMainMenu_DrawCredits_Asset = gameObject.AddComponent<AudioSource>();
		audioMainMenu_DrawCredits_Asset.maxDistance = MainMenu_DrawCredits_Asset.ReturnAttenuation();
		audioMainMenu_DrawCredits_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioMainMenu_DrawCredits_Asset.spread = 20.0f;
		audioMainMenu_DrawCredits_Asset.playOnAwake = false;
		
		AudioBus audioBus = MainMenu_DrawCredits_Asset.ReturnBusInstance();
		audioBus.OnVolumeAdjustment += AdjustVolumeFromBus;
		// Handlers stay attached until OnDestroy removes them from the same bus instance.
		audioBus.OnPitchAdjustment += AdjustPitchFromBus;
		
		stateGroupName = MainMenu_DrawCredits_Asset.ReturnStateGroupName();
		if (stateGroupName != string.Empty)
		{
			// Matching uses this name rather than the group read from the asset.
			stateGroupName = "MainMenu_DrawCredits";
			audioMainMenu_DrawCredits_Asset.loop = true;
			
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		init = true;
		
		// Starts playback immediately after setup; init is already true, so the guard in PlayEvent
		// passes.
		PlayEvent();
	}

	public void OnDestroy ()
	{
		AudioBus audioBus = MainMenu_DrawCredits_Asset.ReturnBusInstance();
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
			
			info = MainMenu_DrawCredits_Asset.ReturnClip();
			
			
			
			// A clip name of "NULL" leaves the source unchanged and silent if nothing was loaded
			// before.
			if (info.clipName != "NULL")
			{
				{
					lastSavedState = info.initialStateName;
				}
				
				
				audioMainMenu_DrawCredits_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
				audioMainMenu_DrawCredits_Asset.volume = info.volume * busVolume;
				volume = info.volume;
				// Pitch is set the same way as volume, e.g. clip pitch 1.1 on a bus at 1.0 plays
				// at 1.1.
				audioMainMenu_DrawCredits_Asset.pitch = info.pitch * busPitch;
				pitch = info.pitch ;
				// Overrides the looping forced in Awake for state groups.
				audioMainMenu_DrawCredits_Asset.loop = info.loop;
				
				
				
				
				audioMainMenu_DrawCredits_Asset.Play ();
			}
		}
	}
	
	public void audioMainMenu_DrawCredits_Asset_Stop ()
	{
		// Stops at once with no fade; the coroutine below provides a faded stop.
		if ( audioMainMenu_DrawCredits_Asset != null)
			audioMainMenu_DrawCredits_Asset.Stop();
	}
		
	public IEnumerator _audioMainMenu_DrawCredits_Asset_Stop (float speed)
	{
		float startVol;
		
		 startVol = audioMainMenu_DrawCredits_Asset.volume;
		while (audioMainMenu_DrawCredits_Asset.volume != 0)
		{
			// E.g. speed 4 lowers the volume by a quarter per second, so 0.5 reaches 0 after about
			// 2 s of scaled time.
			startVol =  Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
			
			audioMainMenu_DrawCredits_Asset.volume = startVol;
			
			yield return null;
		}
		
		audioMainMenu_DrawCredits_Asset.Stop();
	}
	
		
	public IEnumerator PlaySourceOnDelay (AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		
		// Starts any source given to it after the delay, not only this component's own source.
		s.Play();
	}
	
	public void AdjustPitchFromBus (float newPitch)
	{
		if (audioMainMenu_DrawCredits_Asset != null)
		{
			// Recomputed from the cached clip pitch, so the result never compounds across bus
			// events.
			audioMainMenu_DrawCredits_Asset.pitch = newPitch * pitch;
		}
		
		busPitch = newPitch;
	}
		
	public void AdjustVolumeFromBus (float newVolume)
	{
		if (audioMainMenu_DrawCredits_Asset != null)
		{
			audioMainMenu_DrawCredits_Asset.volume = newVolume * volume;
		}
		
		busVolume = newVolume;
	}
	
	public void StateUpdated (string group, string state)
	{
		// State changes for other groups, or a repeat of the current state, are ignored.
		if (stateGroupName == group && lastSavedState != state)
		{
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			
			// Recorded right away, so a second identical notification during the crossfade is
			// ignored.
			lastSavedState = state;
		}
	}
	
			
		
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut ()
	{
		float fadeTime = MainMenu_DrawCredits_Asset.ReturnFadeInTime();
		
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioMainMenu_DrawCredits_Asset.clip;
		source2.Play();
		// The copy continues from the main source's current time, so the old sound fades from
		// where it was.
		source2.time = audioMainMenu_DrawCredits_Asset.time;
		source2.volume = audioMainMenu_DrawCredits_Asset.volume;
		source2.pitch = audioMainMenu_DrawCredits_Asset.pitch;
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		while (source2.volume > 0.0f)
		{
			// E.g. fadeTime 1.5: after 0.75 s the copy is at half its starting volume; clamping
			// ends the loop at 0.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			
			source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
			
			yield return null;
		}
		
		Destroy (source2);
	}
	
	
	IEnumerator CreateNewStateAtSource1AndFadeIn ()
	{
		WwiseClipInfo info = MainMenu_DrawCredits_Asset.ReturnClip();
		if (info.clipName != "NULL")
		{
			volume = info.volume;
			
			//prep fade time
			float fadeTime = MainMenu_DrawCredits_Asset.ReturnFadeInTime();
			// Combined with the current bus volume, e.g. clip 0.6 on bus 0.5 fades in to 0.3.
			float targetVolume = volume * busVolume;
			
			//prep target clip
			audioMainMenu_DrawCredits_Asset.volume = 0.0f;
			audioMainMenu_DrawCredits_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
			audioMainMenu_DrawCredits_Asset.Play();
			
			//fade in new state
			float startTime = Time.realtimeSinceStartup;
			
			while (audioMainMenu_DrawCredits_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioMainMenu_DrawCredits_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
				
				yield return null;
			}
			
			// Ensures the final level is exactly the target after the loop ends.
			audioMainMenu_DrawCredits_Asset.volume = targetVolume;
		}
		
		else
		{
			// Without a clip the main source is muted, and the zero clip volume keeps later bus
			// changes silent.
			audioMainMenu_DrawCredits_Asset.volume = 0.0f;
			volume = 0.0f;
		}
	}
}
