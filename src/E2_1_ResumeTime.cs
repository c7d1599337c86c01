/*
 * Plays one sound on an AudioSource added to this GameObject, configured from
 * ReturnTimeToNormal_Asset and started at the end of Awake. Each time it plays, it also calls
 * SetPitch on Environmental_Bus and Music_Bus, whether or not a clip was found. The volume and
 * pitch that play are the clip's base values times the latest bus values, so the bus events and
 * PlayEvent recompute the same product. If the asset has a state group, each new state from
 * AudioWrapper crossfades from a temporary copy of the old clip to the main source playing the new
 * one.
 */
using UnityEngine;

public class E2_1_ResumeTime : AudioEvent
{
	public static E2_1_ResumeTime instance;
	public bool init = false;
	AudioSource audioReturnTimeToNormal_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	/// <summary>
	/// Base clip values that the bus handlers multiply, so bus changes never compound.
	/// </summary>
	float volume = 1;
	float busVolume = 1;
	float pitch = 1;
	float busPitch = 1;
	
	public void Awake()
	{
		instance = this;
		
		audioReturnTimeToNormal_Asset = gameObject.AddComponent<AudioSource>();
		audioReturnTimeToNormal_Asset.maxDistance = ReturnTimeToNormal_Asset.ReturnAttenuation();
		audioReturnTimeToNormal_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioReturnTimeToNormal_Asset.spread = 20;
		audioReturnTimeToNormal_Asset.playOnAwake = false;

        AudioBus bus = ReturnTimeToNormal_Asset.ReturnBusInstance();
        {
			bus.OnVolumeAdjustment += AdjustVolumeFromBus;
			bus.OnPitchAdjustment += AdjustPitchFromBus;
        }
		
		stateGroupName = ReturnTimeToNormal_Asset.ReturnStateGroupName();
		// A non-empty name from the asset only turns on state listening. StateUpdated then matches
		// against "E2_1_ResumeTime", not a name taken from the asset. PlayEvent replaces the loop
		// set here with info.loop when a clip exists.
		if (stateGroupName != string.Empty)
		{
			stateGroupName = "E2_1_ResumeTime";
			audioReturnTimeToNormal_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		// Must be set before PlayEvent, which otherwise does nothing.
		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = ReturnTimeToNormal_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent()
	{
		if (init)
		{
		
		WwiseClipInfo info = ReturnTimeToNormal_Asset.ReturnClip();
		// "NULL" means no clip; the source stays as it is, but the bus pitch calls below still
		// run.
		if (info.clipName != "NULL")
		{
			lastSavedState = info.initialStateName;
			audioReturnTimeToNormal_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			// Example: clip volume 0.7 at bus 1 plays at 0.7; the base 0.7 is kept for later bus
			// changes.
			audioReturnTimeToNormal_Asset.volume = info.volume * busVolume;
			volume = info.volume;
			audioReturnTimeToNormal_Asset.pitch = info.pitch * busPitch;
			pitch = info.pitch;
            audioReturnTimeToNormal_Asset.loop = info.loop;
			audioReturnTimeToNormal_Asset.Play();
		}
		// Outside the clip check, so both buses get SetPitch on every PlayEvent after init.
		Environmental_Bus.instance.SetPitch(0, 3.0f, 1f);
		Music_Bus.instance.SetPitch(0, 3.0f, 1f);

		}
	}
	
	public void audioReturnTimeToNormal_Asset_Stop()
	{
		if (audioReturnTimeToNormal_Asset != null)
		{
			audioReturnTimeToNormal_Asset.Stop();
		}
	}
	
	/// <summary>
	/// Reduces volume by deltaTime/speed per frame; from 0.6 with speed 5, the stop takes about
	/// three scaled seconds.
	/// </summary>
	public System.Collections.IEnumerator _audioReturnTimeToNormal_Asset_Stop(float speed)
	{
		float startVol = audioReturnTimeToNormal_Asset.volume;
		
		while (audioReturnTimeToNormal_Asset.volume != 0 )
		{
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
			audioReturnTimeToNormal_Asset.volume = startVol;
			yield return null;
		}
		
		audioReturnTimeToNormal_Asset.Stop();
	}
	
	public System.Collections.IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch)
	{
		if (audioReturnTimeToNormal_Asset != null)
		{
			// Example: base pitch 1 at bus pitch 0.5 plays at 0.5.
			audioReturnTimeToNormal_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if (audioReturnTimeToNormal_Asset != null)
		{
			audioReturnTimeToNormal_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state)
	{
		// Only a different state of this group acts. The fade-out copy reads the old clip, time
		// and volume during its first step, before the fade-in swaps them. Starting the fade-in
		// first would copy the new clip at volume 0.
		if (stateGroupName == group && lastSavedState != state)
		{
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	System.Collections.IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = ReturnTimeToNormal_Asset.ReturnFadeInTime();
		
		AudioSource source2=null;
		source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioReturnTimeToNormal_Asset.clip;
		source2.Play();
		// Setting the time after Play makes the copy continue from the main source's position.
		source2.time = audioReturnTimeToNormal_Asset.time;
		source2.volume = audioReturnTimeToNormal_Asset.volume;
		source2.pitch = audioReturnTimeToNormal_Asset.pitch;
		
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while (source2.volume > 0)
		{
			// Real time keeps the fade running at timeScale 0. With 0.9 over fadeTime 3, the
			// volume is 0.6 after one second and 0 after three, which ends the loop.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
			yield return null;
		}
		
		Destroy(source2);
		yield break;
	}
	
	System.Collections.IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		// Takes the new state's clip; only the base volume is updated.
		WwiseClipInfo info = ReturnTimeToNormal_Asset.ReturnClip();
		if (info.clipName != "NULL")
		{
			volume = info.volume;
			float fadeTime = ReturnTimeToNormal_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			audioReturnTimeToNormal_Asset.volume = 0;
			audioReturnTimeToNormal_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioReturnTimeToNormal_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			// A target of 0 means no loop; the line after the loop sets the exact target.
			while(audioReturnTimeToNormal_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioReturnTimeToNormal_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			audioReturnTimeToNormal_Asset.volume = targetVolume;
		}
		else
		{
			// Zeroing the base keeps the source silent through bus volume changes until PlayEvent
			// runs again.
			audioReturnTimeToNormal_Asset.volume = 0;
			volume = 0;
		}
		
		yield break;
	}

}
