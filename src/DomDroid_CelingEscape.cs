/*
 * Plays one sound on this GameObject through an AudioSource that it adds, with the clip and
 * settings taken from DomDroid_CelingEscape_Asset. Awake sets up the source and subscribes to the
 * asset's bus for volume and pitch changes. When the asset names a state group, Awake also
 * subscribes to AudioWrapper state changes. It then starts playback. What the source plays is the
 * clip's value times the last bus value, so either side can change later. A state change
 * crossfades: a temporary copy of the old clip fades out while the main source fades in the clip
 * the asset now returns.
 */
using UnityEngine;
using System.Collections;

public class DomDroid_CelingEscape : AudioEvent {

	public bool init;

	private AudioSource audioDomDroid_CelingEscape_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	/// <summary>
	/// These hold the clip's own values; the bus handlers multiply them by new bus values, and
	/// PlayEvent multiplies the stored bus values by new clip values.
	/// </summary>
	float volume = 1.0f;
	float busVolume = 1.0f;
	float pitch = 1.0f;
	float busPitch = 1.0f;
	public void Awake ()
	{
		// Each Awake overwrites this static, so it refers to the most recently awakened component.
		instance=this;
		audioDomDroid_CelingEscape_Asset = gameObject.AddComponent<AudioSource>();
		audioDomDroid_CelingEscape_Asset.maxDistance =  DomDroid_CelingEscape_Asset.ReturnAttenuation();
		// With linear rolloff the sound falls to silence at maxDistance, the asset's attenuation
		// value.
		audioDomDroid_CelingEscape_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioDomDroid_CelingEscape_Asset.spread = 20.0f;
		audioDomDroid_CelingEscape_Asset.playOnAwake = false;
		AudioBus bus = DomDroid_CelingEscape_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;
		stateGroupName = DomDroid_CelingEscape_Asset.ReturnStateGroupName();
		if(stateGroupName != string.Empty)
		{
			// Any non-empty name from the asset is replaced by this fixed group name, which
			// StateUpdated compares against.
			stateGroupName = "DomDroid_CelingEscape";
			// PlayEvent overwrites this with info.loop whenever it finds a clip.
			audioDomDroid_CelingEscape_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		// init has to be true before this call, because PlayEvent does nothing while it is false.
		init = true;
		PlayEvent();
	}

	public void OnDestroy ()
	{
		AudioBus bus = DomDroid_CelingEscape_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	public static DomDroid_CelingEscape instance;

	public override void PlayEvent()
	{

		if(init == true)
		{
			WwiseClipInfo info = DomDroid_CelingEscape_Asset.ReturnClip();
			// A clip name of "NULL" means nothing is loaded or played, and lastSavedState is left
			// as it was.
			if(info.clipName != "NULL")
			{
				// Recording the starting state makes a later StateUpdated with this same state do
				// nothing.
				lastSavedState = info.initialStateName;
				audioDomDroid_CelingEscape_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
				audioDomDroid_CelingEscape_Asset.volume = (info.volume * busVolume);
				volume = info.volume;
				audioDomDroid_CelingEscape_Asset.pitch = (info.pitch * busPitch);
				pitch = info.pitch;
				audioDomDroid_CelingEscape_Asset.loop = info.loop;
				audioDomDroid_CelingEscape_Asset.Play();
			}
		}
	}

	public void audioDomDroid_CelingEscape_Asset_Stop()
	{
		if(audioDomDroid_CelingEscape_Asset != null)
		{
			audioDomDroid_CelingEscape_Asset.Stop();
		}

	}

	public IEnumerator _audioDomDroid_CelingEscape_Asset_Stop(float speed)
	{
		float startVol = audioDomDroid_CelingEscape_Asset.volume;
		while (audioDomDroid_CelingEscape_Asset.volume != 0) {
			// Each frame moves the volume by deltaTime/speed, so from 0.8 with speed 0.5 it drops
			// 2 per second and reaches 0 after 0.4 s. MoveTowards lands exactly on 0, which ends
			// the loop.
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1.0f / speed));
			
			audioDomDroid_CelingEscape_Asset.volume = startVol;
			yield return null;
		}
		audioDomDroid_CelingEscape_Asset.Stop();
	}
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}

	/// <summary>
	/// The bus value is multiplied by the clip's pitch.
	/// </summary>
	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioDomDroid_CelingEscape_Asset != null)
		{
			audioDomDroid_CelingEscape_Asset.pitch = (newPitch * pitch);
		}
		// This is stored even when there is no source, so the next PlayEvent applies it.
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioDomDroid_CelingEscape_Asset != null)
		{
			audioDomDroid_CelingEscape_Asset.volume = (newVolume * volume);
		}
		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state)
	{
		if(stateGroupName == group && lastSavedState != state)
		{
			// StartCoroutine runs each coroutine up to its first yield before it returns. In this
			// order the copy takes the old clip, time and volume before the fade-in swaps the clip
			// and sets the volume to 0.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = DomDroid_CelingEscape_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioDomDroid_CelingEscape_Asset.clip;
		source2.Play();
		source2.time = audioDomDroid_CelingEscape_Asset.time;
		source2.volume = audioDomDroid_CelingEscape_Asset.volume;
		source2.pitch = audioDomDroid_CelingEscape_Asset.pitch;
		// Real time keeps the fade running when Time.timeScale is 0.
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while(source2.volume > 0)
		{
			// Lerp clamps t at 1, so after fadeTime the volume is 0 and the loop ends. For
			// example, starting at 0.6 with a fadeTime of 2, the volume is 0.3 after 1 s. The
			// fade-out uses the asset's fade-in time.
			float t = (Time.realtimeSinceStartup - startTime ) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		Destroy(source2);
	}
	
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = DomDroid_CelingEscape_Asset.ReturnClip();
		if(info.clipName != "NULL")
		{
			volume = info.volume;
			float fadeTime = DomDroid_CelingEscape_Asset.ReturnFadeInTime();
			float targetVolume = (volume * busVolume);
			audioDomDroid_CelingEscape_Asset.volume = 0;
			audioDomDroid_CelingEscape_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			
			audioDomDroid_CelingEscape_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			while(audioDomDroid_CelingEscape_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime ) / fadeTime;
				audioDomDroid_CelingEscape_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			audioDomDroid_CelingEscape_Asset.volume = targetVolume;
		}
		else
		{
			audioDomDroid_CelingEscape_Asset.volume = 0;
			// With volume at 0, bus adjustments keep the source silent until a later clip is
			// loaded.
			volume = 0;
		}
	}

}
