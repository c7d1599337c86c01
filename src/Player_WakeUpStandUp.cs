/*
 * Plays one sound effect through an AudioSource it adds to its own GameObject, sets it up in Awake
 * from the inherited sfx_mc_wakeup_standup_Asset, and starts it at once through PlayEvent. The
 * clip's base volume and pitch are stored apart from the bus factors, so each bus event and each
 * new clip rescales the output without losing the other factor. When the asset reports a state
 * group, the component listens to AudioWrapper.OnStateChange and crossfades: a temporary copy of
 * the playing source fades out while the main source restarts with the clip now returned and fades
 * in.
 */
using UnityEngine;
using System.Collections;

public class Player_WakeUpStandUp : AudioEvent
{
	public static Player_WakeUpStandUp instance;
	public bool init;
	private AudioSource audiosfx_mc_wakeup_standup_Asset;
	public string stateGroupName = string.Empty;
	/// <summary>
	/// Seeded from the clip's initial state in PlayEvent, so a notice naming that same state does
	/// not restart the sound.
	/// </summary>
	public string lastSavedState = string.Empty;
	private float volume = 1;
	private float busVolume = 1;
	private float pitch = 1;
	private float busPitch = 1;
	

	public void Awake()
	{
		instance = this;
		audiosfx_mc_wakeup_standup_Asset = gameObject.AddComponent<AudioSource>();
		audiosfx_mc_wakeup_standup_Asset.maxDistance = sfx_mc_wakeup_standup_Asset.ReturnAttenuation();
		audiosfx_mc_wakeup_standup_Asset.rolloffMode = AudioRolloffMode.Linear;
		audiosfx_mc_wakeup_standup_Asset.spread = 20;
		audiosfx_mc_wakeup_standup_Asset.playOnAwake = false;
		AudioBus wwiseBusRef = sfx_mc_wakeup_standup_Asset.ReturnBusInstance();
		wwiseBusRef.OnVolumeAdjustment += AdjustVolumeFromBus;
		wwiseBusRef.OnPitchAdjustment += AdjustPitchFromBus;
		stateGroupName = sfx_mc_wakeup_standup_Asset.ReturnStateGroupName();
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "Player_WakeUpStandUp";
			audiosfx_mc_wakeup_standup_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;	
		}
		// PlayEvent does nothing while init is false, so this must come before the call.
		init = true;
		PlayEvent();
		
	}

	public void OnDestroy()
	{
		AudioBus wwiseBusRef = sfx_mc_wakeup_standup_Asset.ReturnBusInstance();
		wwiseBusRef.OnVolumeAdjustment -= AdjustVolumeFromBus;
		wwiseBusRef.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	public override void PlayEvent()
	{
		if(init)
		{
			WwiseClipInfo wwiseClipInfo = sfx_mc_wakeup_standup_Asset.ReturnClip();
			if(wwiseClipInfo.clipName != "NULL")
			{
				lastSavedState = wwiseClipInfo.initialStateName;
				audiosfx_mc_wakeup_standup_Asset.clip = Resources.Load("SFX/" + wwiseClipInfo.clipName) as AudioClip;
				// The source gets clip volume times bus volume, e.g. 0.8 × 0.5 = 0.4; the base 0.8
				// is kept so a later bus event can rescale it.
				audiosfx_mc_wakeup_standup_Asset.volume = wwiseClipInfo.volume * busVolume;
				volume = wwiseClipInfo.volume;
				audiosfx_mc_wakeup_standup_Asset.pitch = wwiseClipInfo.pitch * busPitch;
				pitch = wwiseClipInfo.pitch;
				audiosfx_mc_wakeup_standup_Asset.loop = wwiseClipInfo.loop;
				audiosfx_mc_wakeup_standup_Asset.Play();
			}
		}	
	}

	public void audiosfx_mc_wakeup_standup_Asset_Stop()
	{
		if(audiosfx_mc_wakeup_standup_Asset != null)
		{
		 audiosfx_mc_wakeup_standup_Asset.Stop();
		}
	}


	/// <summary>
	/// Fades at a fixed rate, not over a fixed time: volume drops by 1/speed per second, so from
	/// 1.0 with speed 2 it takes about two seconds. The loop ends once MoveTowards lands exactly on
	/// 0, and then the source stops.
	/// </summary>
	public IEnumerator _audiosfx_mc_wakeup_standup_Asset_Stop(float speed)
	{
		float startVol = audiosfx_mc_wakeup_standup_Asset.volume;
		while(audiosfx_mc_wakeup_standup_Asset.volume != 0)
		{
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));			   		
			audiosfx_mc_wakeup_standup_Asset.volume = startVol;			
			yield return null;
		}
		audiosfx_mc_wakeup_standup_Asset.Stop();
	}

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}


	/// <summary>
	/// Adjust Pitch Functions
	/// </summary>

	public void AdjustPitchFromBus(float newPitch)
	{
		if(audiosfx_mc_wakeup_standup_Asset != null)
		{
			audiosfx_mc_wakeup_standup_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}

	/// <summary>
	/// Adjust Volume Functions
	/// </summary>

	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audiosfx_mc_wakeup_standup_Asset != null)
		{
			audiosfx_mc_wakeup_standup_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}

	
	public void StateUpdated(string group, string state)
	{
		if(stateGroupName == group)
		{
			if(lastSavedState != state)
			{
				// Order matters: StartCoroutine runs each coroutine up to its first yield at once,
				// so the copy takes the old clip, time and volume before the next coroutine swaps
				// in the new clip.
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());
				lastSavedState = state;
				
				
			}
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = sfx_mc_wakeup_standup_Asset.ReturnFadeInTime();
		
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audiosfx_mc_wakeup_standup_Asset.clip;
		source2.Play();
		source2.time = audiosfx_mc_wakeup_standup_Asset.time;
		source2.volume = audiosfx_mc_wakeup_standup_Asset.volume;
		source2.pitch = audiosfx_mc_wakeup_standup_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while(source2.volume > 0)
		{
			// Lerp clamps t, so with fadeTime 2 the volume is half of startVolume after 1 s and
			// reaches 0 at 2 s, which ends the loop.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
			yield return null;
		}
		Destroy(source2);
			
	}

	


	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo wwiseClipInfo = sfx_mc_wakeup_standup_Asset.ReturnClip();
		if(wwiseClipInfo.clipName != "NULL")
		{
			volume = wwiseClipInfo.volume;
			float fadeTime = sfx_mc_wakeup_standup_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			audiosfx_mc_wakeup_standup_Asset.volume = 0;
			audiosfx_mc_wakeup_standup_Asset.clip = Resources.Load("SFX/" + wwiseClipInfo.clipName) as AudioClip;
			audiosfx_mc_wakeup_standup_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			while(audiosfx_mc_wakeup_standup_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audiosfx_mc_wakeup_standup_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
				yield return null;
			}
			audiosfx_mc_wakeup_standup_Asset.volume = targetVolume;
		}
		else
		{			
			// With no clip, the base volume also becomes 0, so bus events keep the source silent
			// until a later clip sets a volume.
			audiosfx_mc_wakeup_standup_Asset.volume = 0;
			volume = 0;
		}
			
	}
}
