/*
 * Creates and drives one AudioSource for the sound described by
 * MainMenu_DrawConfirmStartNew_Asset, starting playback at the end of Awake. The final volume is
 * the clip volume times the bus volume and the final pitch is the clip pitch times the bus pitch;
 * bus events recompute these from cached factors. When the asset provides a state group, state
 * notifications for a new state crossfade between the outgoing sound, moved onto a temporary
 * AudioSource, and a new clip on the main source. OnDestroy detaches every handler that Awake
 * attached.
 */
using UnityEngine;
using System.Collections;

public class MainMenu_DrawConfirmStartNew : AudioEvent
{
	/// <summary>
	/// Points at whichever instance ran Awake most recently.
	/// </summary>
	public static MainMenu_DrawConfirmStartNew instance;
	public bool init = false;
	/// <summary>
	/// The main source; crossfades reuse it for the incoming clip and only the outgoing copy is
	/// temporary.
	/// </summary>
	private AudioSource audioMainMenu_DrawConfirmStartNew_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	private float volume = 1.0f;
	private float busVolume = 1.0f;
	private float pitch = 1.0f;
	/// <summary>
	/// Last bus pitch; the source pitch is this times the clip pitch.
	/// </summary>
	private float busPitch = 1.0f;
	
	public void Awake ()
	{
		instance = this;
		
		audioMainMenu_DrawConfirmStartNew_Asset = gameObject.AddComponent<AudioSource>();
		audioMainMenu_DrawConfirmStartNew_Asset.maxDistance = MainMenu_DrawConfirmStartNew_Asset.ReturnAttenuation();
		audioMainMenu_DrawConfirmStartNew_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioMainMenu_DrawConfirmStartNew_Asset.spread = 20.0f;
		audioMainMenu_DrawConfirmStartNew_Asset.playOnAwake = false;
		
		AudioBus audioBus = MainMenu_DrawConfirmStartNew_Asset.ReturnBusInstance();
		audioBus.OnVolumeAdjustment += AdjustVolumeFromBus;
		audioBus.OnPitchAdjustment += AdjustPitchFromBus;
		
		stateGroupName = MainMenu_DrawConfirmStartNew_Asset.ReturnStateGroupName();
		// A non-empty group enables state crossfades and forces looping until PlayEvent reads the
		// clip's own loop flag.
		if (stateGroupName != string.Empty)
		{
			// Notifications must use this exact class name as their group to be handled.
			stateGroupName = "MainMenu_DrawConfirmStartNew";
			audioMainMenu_DrawConfirmStartNew_Asset.loop = true;
			
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		init = true;
		
		PlayEvent();
	}

	public void OnDestroy ()
	{
		// Unsubscribing uses the same bus instance the asset returns, so the handlers added in
		// Awake are removed.
		AudioBus audioBus = MainMenu_DrawConfirmStartNew_Asset.ReturnBusInstance();
		audioBus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		audioBus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent()
	{
		// Guards against calls before Awake has configured the source.
		if (init)
		{
			//pick clip to play
			
			WwiseClipInfo info;
			
			info = MainMenu_DrawConfirmStartNew_Asset.ReturnClip();
			
			
			
			if (info.clipName != "NULL")
			{
				{
					// Seeds the state tracking with the clip's initial state, so a notification
					// for it causes no crossfade.
					lastSavedState = info.initialStateName;
				}
				
				
				audioMainMenu_DrawConfirmStartNew_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
				// Bus volume is applied at play time, e.g. 1.0 clip volume on a bus at 0.25 starts
				// at 0.25.
				audioMainMenu_DrawConfirmStartNew_Asset.volume = info.volume * busVolume;
				volume = info.volume;
				audioMainMenu_DrawConfirmStartNew_Asset.pitch = info.pitch * busPitch;
				pitch = info.pitch ;
				audioMainMenu_DrawConfirmStartNew_Asset.loop = info.loop;
				
				
				
				
				audioMainMenu_DrawConfirmStartNew_Asset.Play ();
			}
		}
	}
	
	public void audioMainMenu_DrawConfirmStartNew_Asset_Stop ()
	{
		if ( audioMainMenu_DrawConfirmStartNew_Asset != null)
			audioMainMenu_DrawConfirmStartNew_Asset.Stop();
	}
		
	public IEnumerator _audioMainMenu_DrawConfirmStartNew_Asset_Stop (float speed)
	{
		float startVol;
		
		 startVol = audioMainMenu_DrawConfirmStartNew_Asset.volume;
		// Loops until the volume is exactly 0; MoveTowards lands on 0 rather than overshooting, so
		// the loop ends.
		while (audioMainMenu_DrawConfirmStartNew_Asset.volume != 0)
		{
			// Per frame the volume drops by deltaTime / speed: with speed 0.5 a volume of 1.0
			// fades out in about 0.5 s.
			startVol =  Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
			
			audioMainMenu_DrawConfirmStartNew_Asset.volume = startVol;
			
			yield return null;
		}
		
		audioMainMenu_DrawConfirmStartNew_Asset.Stop();
	}
	
		
	public IEnumerator PlaySourceOnDelay (AudioSource s, float delay)
	{
		// Delay is measured in scaled game time before the source starts.
		yield return new WaitForSeconds(delay);
		
		s.Play();
	}
	
	public void AdjustPitchFromBus (float newPitch)
	{
		if (audioMainMenu_DrawConfirmStartNew_Asset != null)
		{
			audioMainMenu_DrawConfirmStartNew_Asset.pitch = newPitch * pitch;
		}
		
		busPitch = newPitch;
	}
		
	public void AdjustVolumeFromBus (float newVolume)
	{
		if (audioMainMenu_DrawConfirmStartNew_Asset != null)
		{
			// Only the clip factor is cached, so repeated bus changes never compound: bus 0.5 then
			// 1.0 returns to the clip volume.
			audioMainMenu_DrawConfirmStartNew_Asset.volume = newVolume * volume;
		}
		
		busVolume = newVolume;
	}
	
	public void StateUpdated (string group, string state)
	{
		if (stateGroupName == group && lastSavedState != state)
		{
			// Started in this order so the copy captures the old clip before the second coroutine
			// replaces it.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			
			lastSavedState = state;
		}
	}
	
			
		
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut ()
	{
		float fadeTime = MainMenu_DrawConfirmStartNew_Asset.ReturnFadeInTime();
		
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioMainMenu_DrawConfirmStartNew_Asset.clip;
		source2.Play();
		// Starts the copy at the main source's playback position so the outgoing sound does not
		// jump back to its beginning.
		source2.time = audioMainMenu_DrawConfirmStartNew_Asset.time;
		source2.volume = audioMainMenu_DrawConfirmStartNew_Asset.volume;
		source2.pitch = audioMainMenu_DrawConfirmStartNew_Asset.pitch;
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		while (source2.volume > 0.0f)
		{
			// Real time since startup is used, so the fade runs at the same speed whatever
			// Time.timeScale is.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			
			source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
			
			yield return null;
		}
		
		// The temporary source is removed once silent, leaving only the main source.
		Destroy (source2);
	}
	
	
	IEnumerator CreateNewStateAtSource1AndFadeIn ()
	{
		WwiseClipInfo info = MainMenu_DrawConfirmStartNew_Asset.ReturnClip();
		if (info.clipName != "NULL")
		{
			// Stored before the fade so bus changes during the fade scale against the new clip
			// volume.
			volume = info.volume;
			
			//prep fade time
			float fadeTime = MainMenu_DrawConfirmStartNew_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			
			//prep target clip
			audioMainMenu_DrawConfirmStartNew_Asset.volume = 0.0f;
			audioMainMenu_DrawConfirmStartNew_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
			audioMainMenu_DrawConfirmStartNew_Asset.Play();
			
			//fade in new state
			float startTime = Time.realtimeSinceStartup;
			
			// Compares against the bus-scaled target; Lerp's clamping guarantees the target is
			// reached once fadeTime has passed.
			while (audioMainMenu_DrawConfirmStartNew_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioMainMenu_DrawConfirmStartNew_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
				
				yield return null;
			}
			
			// Sets the exact target after the loop, whatever value the last frame left.
			audioMainMenu_DrawConfirmStartNew_Asset.volume = targetVolume;
		}
		
		else
		{
			// No clip for the new state: the main source is silenced and its clip volume zeroed.
			audioMainMenu_DrawConfirmStartNew_Asset.volume = 0.0f;
			volume = 0.0f;
		}
	}
}
