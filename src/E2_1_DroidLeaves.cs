/*
 * Plays one sound on an AudioSource that the component adds to its own GameObject. Attenuation,
 * bus, clip, volume, pitch and loop come from E2_1_DroidLeaves_Asset, and the sound starts as soon
 * as Awake ends. The played volume and pitch are the clip's base values times the latest bus
 * values, so PlayEvent and the bus handlers rebuild the same product in either order. When the
 * asset names a state group, each new state on AudioWrapper starts a crossfade: a temporary copy
 * fades out the old clip while the main source fades in the new one.
 */
using UnityEngine;

public class E2_1_DroidLeaves : AudioEvent
{
	public static E2_1_DroidLeaves instance;
	public bool init = false;
	AudioSource audioE2_1_DroidLeaves_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	/// <summary>
	/// Base values from the clip info. The bus handlers multiply these, not the source's current
	/// value, so repeated bus changes do not compound.
	/// </summary>
	float volume = 1;
	float busVolume = 1;
	float pitch = 1;
	float busPitch = 1;
	
	public void Awake()
	{
		instance = this;
		
		audioE2_1_DroidLeaves_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_1_DroidLeaves_Asset.maxDistance = E2_1_DroidLeaves_Asset.ReturnAttenuation();
		audioE2_1_DroidLeaves_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioE2_1_DroidLeaves_Asset.spread = 20;
		audioE2_1_DroidLeaves_Asset.playOnAwake = false;

        AudioBus bus = E2_1_DroidLeaves_Asset.ReturnBusInstance();
        {
			bus.OnVolumeAdjustment += AdjustVolumeFromBus;
			bus.OnPitchAdjustment += AdjustPitchFromBus;
        }
		
		stateGroupName = E2_1_DroidLeaves_Asset.ReturnStateGroupName();
		// The returned name only decides whether to listen for state changes. It is replaced by
		// the fixed name that StateUpdated compares against. The loop set here is overwritten by
		// info.loop once PlayEvent finds a clip.
		if (stateGroupName != string.Empty)
		{
			stateGroupName = "E2_1_DroidLeaves";
			audioE2_1_DroidLeaves_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		// PlayEvent does nothing until init is true, so this must come first.
		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = E2_1_DroidLeaves_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent()
	{
		if (init)
		{
		
		WwiseClipInfo info = E2_1_DroidLeaves_Asset.ReturnClip();
		// "NULL" marks that there is no clip to play; the source is then left silent and
		// unchanged.
		if (info.clipName != "NULL")
		{
			lastSavedState = info.initialStateName;
			audioE2_1_DroidLeaves_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			// Example: info.volume 0.8 with busVolume 0.5 plays at 0.4. The base 0.8 is kept, so a
			// later bus value of 1 gives 0.8.
			audioE2_1_DroidLeaves_Asset.volume = info.volume * busVolume;
			volume = info.volume;
			audioE2_1_DroidLeaves_Asset.pitch = info.pitch * busPitch;
			pitch = info.pitch;
            audioE2_1_DroidLeaves_Asset.loop = info.loop;
			audioE2_1_DroidLeaves_Asset.Play();
		}
		
		}
	}
	
	public void audioE2_1_DroidLeaves_Asset_Stop()
	{
		if (audioE2_1_DroidLeaves_Asset != null)
		{
			audioE2_1_DroidLeaves_Asset.Stop();
		}
	}
	
	/// <summary>
	/// Lowers volume by Time.deltaTime/speed each frame, so a fade from v takes about v*speed
	/// seconds of scaled time. For example, from 1 with speed 2 it takes two seconds.
	/// </summary>
	public System.Collections.IEnumerator _audioE2_1_DroidLeaves_Asset_Stop(float speed)
	{
		float startVol = audioE2_1_DroidLeaves_Asset.volume;
		
		while (audioE2_1_DroidLeaves_Asset.volume != 0 )
		{
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
			audioE2_1_DroidLeaves_Asset.volume = startVol;
			yield return null;
		}
		
		audioE2_1_DroidLeaves_Asset.Stop();
	}
	
	public System.Collections.IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch)
	{
		if (audioE2_1_DroidLeaves_Asset != null)
		{
			audioE2_1_DroidLeaves_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if (audioE2_1_DroidLeaves_Asset != null)
		{
			audioE2_1_DroidLeaves_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state)
	{
		// A repeat of the current state is ignored. Each coroutine runs to its first yield inside
		// StartCoroutine, so the fade-out copy takes the old clip, position and volume before the
		// fade-in swaps the clip and zeroes the volume. In the reverse order, the copy would take
		// the new clip at volume 0 and be destroyed at once.
		if (stateGroupName == group && lastSavedState != state)
		{
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	System.Collections.IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		// The asset's fade-in time also sets the length of this fade-out.
		float fadeTime = E2_1_DroidLeaves_Asset.ReturnFadeInTime();
		
		AudioSource source2=null;
		source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_1_DroidLeaves_Asset.clip;
		source2.Play();
		source2.time = audioE2_1_DroidLeaves_Asset.time;
		source2.volume = audioE2_1_DroidLeaves_Asset.volume;
		source2.pitch = audioE2_1_DroidLeaves_Asset.pitch;
		
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while (source2.volume > 0)
		{
			// Real time keeps fading while timeScale is 0. Lerp clamps t to 1, so a start of 0.6
			// with fadeTime 2 gives 0.3 after one second and 0 after two, which ends the loop.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
			yield return null;
		}
		
		Destroy(source2);
		yield break;
	}
	
	System.Collections.IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		// Reads the clip for the new state. Only the base volume is refreshed; pitch keeps its
		// earlier base.
		WwiseClipInfo info = E2_1_DroidLeaves_Asset.ReturnClip();
		if (info.clipName != "NULL")
		{
			volume = info.volume;
			float fadeTime = E2_1_DroidLeaves_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			audioE2_1_DroidLeaves_Asset.volume = 0;
			audioE2_1_DroidLeaves_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioE2_1_DroidLeaves_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			// A target of 0 skips the loop. The assignment after it lands exactly on the target.
			while(audioE2_1_DroidLeaves_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_1_DroidLeaves_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			audioE2_1_DroidLeaves_Asset.volume = targetVolume;
		}
		else
		{
			// With no clip, the base volume is zeroed, so bus changes keep the source silent until
			// PlayEvent sets a new base.
			audioE2_1_DroidLeaves_Asset.volume = 0;
			volume = 0;
		}
		
		yield break;
	}

}
