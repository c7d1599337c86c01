/*
 * Plays one sound on an AudioSource added to this GameObject, configured from
 * E2_1_FallenWireUse_Asset and started at the end of Awake. The volume and pitch that play are
 * base clip values multiplied by the latest bus values. The bus events and PlayEvent each
 * recompute that product from the stored fields. If the asset has a state group, every new state
 * from AudioWrapper triggers a crossfade between a temporary copy of the old clip and the main
 * source playing the new one.
 */
using UnityEngine;

public class E2_1_FallenWireUse : AudioEvent
{
	public static E2_1_FallenWireUse instance;
	public bool init = false;
	AudioSource audioE2_1_FallenWireUse_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	/// <summary>
	/// Unscaled clip values. Bus handlers rescale from these so that bus changes never accumulate.
	/// </summary>
	float volume = 1;
	float busVolume = 1;
	float pitch = 1;
	float busPitch = 1;
	
	public void Awake()
	{
		instance = this;
		
		audioE2_1_FallenWireUse_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_1_FallenWireUse_Asset.maxDistance = E2_1_FallenWireUse_Asset.ReturnAttenuation();
		audioE2_1_FallenWireUse_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioE2_1_FallenWireUse_Asset.spread = 20;
		audioE2_1_FallenWireUse_Asset.playOnAwake = false;

        AudioBus bus = E2_1_FallenWireUse_Asset.ReturnBusInstance();
        {
			bus.OnVolumeAdjustment += AdjustVolumeFromBus;
			bus.OnPitchAdjustment += AdjustPitchFromBus;
        }
		
		stateGroupName = E2_1_FallenWireUse_Asset.ReturnStateGroupName();
		// A non-empty name only turns on state listening; the name is then fixed to the string
		// StateUpdated matches. PlayEvent later replaces loop with info.loop when a clip exists.
		if (stateGroupName != string.Empty)
		{
			stateGroupName = "E2_1_FallenWireUse";
			audioE2_1_FallenWireUse_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		// Set before PlayEvent, which is a no-op while init is false.
		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = E2_1_FallenWireUse_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent()
	{
		if (init)
		{
		
		WwiseClipInfo info = E2_1_FallenWireUse_Asset.ReturnClip();
		// The clip name "NULL" means nothing to play, and then no field here changes.
		if (info.clipName != "NULL")
		{
			lastSavedState = info.initialStateName;
			audioE2_1_FallenWireUse_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			// Example: 0.5 clip volume at bus 0.6 gives 0.3. AdjustVolumeFromBus later multiplies
			// the stored 0.5, not 0.3.
			audioE2_1_FallenWireUse_Asset.volume = info.volume * busVolume;
			volume = info.volume;
			audioE2_1_FallenWireUse_Asset.pitch = info.pitch * busPitch;
			pitch = info.pitch;
            audioE2_1_FallenWireUse_Asset.loop = info.loop;
			audioE2_1_FallenWireUse_Asset.Play();
		}
		
		}
	}
	
	public void audioE2_1_FallenWireUse_Asset_Stop()
	{
		if (audioE2_1_FallenWireUse_Asset != null)
		{
			audioE2_1_FallenWireUse_Asset.Stop();
		}
	}
	
	/// <summary>
	/// Steps volume toward 0 by deltaTime/speed per frame, taking about volume*speed scaled
	/// seconds. Starting at 0.5 with speed 4 takes two seconds.
	/// </summary>
	public System.Collections.IEnumerator _audioE2_1_FallenWireUse_Asset_Stop(float speed)
	{
		float startVol = audioE2_1_FallenWireUse_Asset.volume;
		
		while (audioE2_1_FallenWireUse_Asset.volume != 0 )
		{
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
			audioE2_1_FallenWireUse_Asset.volume = startVol;
			yield return null;
		}
		
		audioE2_1_FallenWireUse_Asset.Stop();
	}
	
	public System.Collections.IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch)
	{
		if (audioE2_1_FallenWireUse_Asset != null)
		{
			// Example: base pitch 1.5 at bus pitch 0.8 plays at 1.2.
			audioE2_1_FallenWireUse_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if (audioE2_1_FallenWireUse_Asset != null)
		{
			audioE2_1_FallenWireUse_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state)
	{
		// Only a different state in this group acts. Each started coroutine runs to its first
		// yield right away, so the copy is made from the old clip, time and volume before the
		// fade-in changes them. Swapping the two calls would copy the new clip at volume 0.
		if (stateGroupName == group && lastSavedState != state)
		{
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	System.Collections.IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = E2_1_FallenWireUse_Asset.ReturnFadeInTime();
		
		AudioSource source2=null;
		source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_1_FallenWireUse_Asset.clip;
		source2.Play();
		// Position is set after Play so the copy continues where the main source was.
		source2.time = audioE2_1_FallenWireUse_Asset.time;
		source2.volume = audioE2_1_FallenWireUse_Asset.volume;
		source2.pitch = audioE2_1_FallenWireUse_Asset.pitch;
		
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while (source2.volume > 0)
		{
			// Elapsed real time over fadeTime, clamped by Lerp. With 0.8 and fadeTime 4, volume is
			// 0.4 after two seconds. A copy starting at 0 is destroyed without waiting.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
			yield return null;
		}
		
		Destroy(source2);
		yield break;
	}
	
	System.Collections.IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = E2_1_FallenWireUse_Asset.ReturnClip();
		if (info.clipName != "NULL")
		{
			// Takes the new state's clip; pitch is not refreshed.
			volume = info.volume;
			float fadeTime = E2_1_FallenWireUse_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			audioE2_1_FallenWireUse_Asset.volume = 0;
			audioE2_1_FallenWireUse_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioE2_1_FallenWireUse_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			// Ends once the target is reached, at once if it is 0; the line after the loop sets
			// the exact target.
			while(audioE2_1_FallenWireUse_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_1_FallenWireUse_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			audioE2_1_FallenWireUse_Asset.volume = targetVolume;
		}
		else
		{
			// Zeroing the base keeps the source silent through bus changes until PlayEvent runs
			// again.
			audioE2_1_FallenWireUse_Asset.volume = 0;
			volume = 0;
		}
		
		yield break;
	}

}
