/*
 * Plays one sound on an AudioSource added to this GameObject, with settings read from
 * E2_1_PlayerSpottedCrucifiedCorpse_Asset and playback started at the end of Awake. Each time it
 * plays, it also calls SetVolume on Ambience_Bus, whether or not a clip was found. The volume and
 * pitch that play are the clip's base values times the most recent bus values, kept in separate
 * fields so either side can change first. If the asset has a state group, a new state from
 * AudioWrapper crossfades from a temporary copy of the old clip to the main source playing the new
 * one.
 */
using UnityEngine;

public class E2_1_PlayerSpottedCrucifiedCorpse : AudioEvent
{
	public static E2_1_PlayerSpottedCrucifiedCorpse instance;
	public bool init = false;
	AudioSource audioE2_1_PlayerSpottedCrucifiedCorpse_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	/// <summary>
	/// Clip base values; the bus handlers multiply these, so repeated bus updates do not stack.
	/// </summary>
	float volume = 1;
	float busVolume = 1;
	float pitch = 1;
	float busPitch = 1;
	
	public void Awake()
	{
		instance = this;
		
		audioE2_1_PlayerSpottedCrucifiedCorpse_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_1_PlayerSpottedCrucifiedCorpse_Asset.maxDistance = E2_1_PlayerSpottedCrucifiedCorpse_Asset.ReturnAttenuation();
		audioE2_1_PlayerSpottedCrucifiedCorpse_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioE2_1_PlayerSpottedCrucifiedCorpse_Asset.spread = 20;
		audioE2_1_PlayerSpottedCrucifiedCorpse_Asset.playOnAwake = false;

        AudioBus bus = E2_1_PlayerSpottedCrucifiedCorpse_Asset.ReturnBusInstance();
        {
			bus.OnVolumeAdjustment += AdjustVolumeFromBus;
			bus.OnPitchAdjustment += AdjustPitchFromBus;
        }
		
		stateGroupName = E2_1_PlayerSpottedCrucifiedCorpse_Asset.ReturnStateGroupName();
		// A non-empty group name only enables state listening; it is then replaced by the fixed
		// name that StateUpdated compares. The loop flag set here is overwritten by info.loop when
		// PlayEvent finds a clip.
		if (stateGroupName != string.Empty)
		{
			stateGroupName = "E2_1_PlayerSpottedCrucifiedCorpse";
			audioE2_1_PlayerSpottedCrucifiedCorpse_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		// PlayEvent returns without doing anything unless init is already true.
		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = E2_1_PlayerSpottedCrucifiedCorpse_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent()
	{
		if (init)
		{
		
		WwiseClipInfo info = E2_1_PlayerSpottedCrucifiedCorpse_Asset.ReturnClip();
		// "NULL" means no clip; the source is then not touched, but the ambience bus call below
		// still runs.
		if (info.clipName != "NULL")
		{
			lastSavedState = info.initialStateName;
			audioE2_1_PlayerSpottedCrucifiedCorpse_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			// Example: clip volume 1 at bus 0.25 plays at 0.25; the base 1 is stored for later bus
			// changes.
			audioE2_1_PlayerSpottedCrucifiedCorpse_Asset.volume = info.volume * busVolume;
			volume = info.volume;
			audioE2_1_PlayerSpottedCrucifiedCorpse_Asset.pitch = info.pitch * busPitch;
			pitch = info.pitch;
            audioE2_1_PlayerSpottedCrucifiedCorpse_Asset.loop = info.loop;
			audioE2_1_PlayerSpottedCrucifiedCorpse_Asset.Play();
		}
		// Sits outside the clip check, so it runs on every PlayEvent once init is set, including
		// when the clip name is "NULL".
		Ambience_Bus.instance.SetVolume(0, 0.5f, 0.5011872f);

		}
	}
	
	public void audioE2_1_PlayerSpottedCrucifiedCorpse_Asset_Stop()
	{
		if (audioE2_1_PlayerSpottedCrucifiedCorpse_Asset != null)
		{
			audioE2_1_PlayerSpottedCrucifiedCorpse_Asset.Stop();
		}
	}
	
	/// <summary>
	/// Decreases volume by deltaTime/speed per frame, so stopping from volume v takes about v*speed
	/// scaled seconds. For example, 0.5 with speed 2 takes one second.
	/// </summary>
	public System.Collections.IEnumerator _audioE2_1_PlayerSpottedCrucifiedCorpse_Asset_Stop(float speed)
	{
		float startVol = audioE2_1_PlayerSpottedCrucifiedCorpse_Asset.volume;
		
		while (audioE2_1_PlayerSpottedCrucifiedCorpse_Asset.volume != 0 )
		{
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
			audioE2_1_PlayerSpottedCrucifiedCorpse_Asset.volume = startVol;
			yield return null;
		}
		
		audioE2_1_PlayerSpottedCrucifiedCorpse_Asset.Stop();
	}
	
	public System.Collections.IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		// WaitForSeconds counts scaled time, so a time scale of 0 holds back the Play.
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch)
	{
		if (audioE2_1_PlayerSpottedCrucifiedCorpse_Asset != null)
		{
			// Example: base pitch 0.9 at bus pitch 2 plays at 1.8.
			audioE2_1_PlayerSpottedCrucifiedCorpse_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if (audioE2_1_PlayerSpottedCrucifiedCorpse_Asset != null)
		{
			audioE2_1_PlayerSpottedCrucifiedCorpse_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state)
	{
		// Ignores other groups and repeats of the saved state. Each coroutine runs up to its first
		// yield inside StartCoroutine, so the fade-out copy reads the old clip, time and volume
		// before the fade-in replaces the clip and zeroes the volume. Reversing the calls would
		// copy the new clip at volume 0.
		if (stateGroupName == group && lastSavedState != state)
		{
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	System.Collections.IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		// The fade-in time from the asset also times this fade-out.
		float fadeTime = E2_1_PlayerSpottedCrucifiedCorpse_Asset.ReturnFadeInTime();
		
		AudioSource source2=null;
		source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_1_PlayerSpottedCrucifiedCorpse_Asset.clip;
		source2.Play();
		// Time is set after Play so the copy picks up at the main source's position.
		source2.time = audioE2_1_PlayerSpottedCrucifiedCorpse_Asset.time;
		source2.volume = audioE2_1_PlayerSpottedCrucifiedCorpse_Asset.volume;
		source2.pitch = audioE2_1_PlayerSpottedCrucifiedCorpse_Asset.pitch;
		
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while (source2.volume > 0)
		{
			// Uses real time, so the fade continues at timeScale 0. Lerp clamps t at 1, so 0.6
			// over fadeTime 3 is 0.4 after one second and 0 after three, which ends the loop.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
			yield return null;
		}
		
		Destroy(source2);
		yield break;
	}
	
	System.Collections.IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		// Reads the clip for the new state; the base pitch is left unchanged.
		WwiseClipInfo info = E2_1_PlayerSpottedCrucifiedCorpse_Asset.ReturnClip();
		if (info.clipName != "NULL")
		{
			volume = info.volume;
			float fadeTime = E2_1_PlayerSpottedCrucifiedCorpse_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			audioE2_1_PlayerSpottedCrucifiedCorpse_Asset.volume = 0;
			audioE2_1_PlayerSpottedCrucifiedCorpse_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioE2_1_PlayerSpottedCrucifiedCorpse_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			// A target of 0 skips the loop; the line after it sets the exact target.
			while(audioE2_1_PlayerSpottedCrucifiedCorpse_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_1_PlayerSpottedCrucifiedCorpse_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			audioE2_1_PlayerSpottedCrucifiedCorpse_Asset.volume = targetVolume;
		}
		else
		{
			// Zeroing the base volume keeps the source silent through bus changes until PlayEvent
			// sets a new base.
			audioE2_1_PlayerSpottedCrucifiedCorpse_Asset.volume = 0;
			volume = 0;
		}
		
		yield break;
	}

}
