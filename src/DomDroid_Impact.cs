/*
 * Plays one sound on this GameObject through an AudioSource that it adds, with the clip and
 * settings from DomDroid_Impact_Asset. Its volume and pitch are products of the clip's own values
 * and the last bus values. If the asset names a state group, AudioWrapper state changes under
 * "DomDroid_Impact" trigger a crossfade to the clip the asset now returns. Awake configures and
 * plays the sound, and OnDestroy removes the bus and state handlers.
 */
using UnityEngine;
using System.Collections;

public class DomDroid_Impact : AudioEvent {

	public bool init;

	private AudioSource audioDomDroid_Impact_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	float volume = 1.0f;
	/// <summary>
	/// The bus values start at 1, so before any bus event the clip's own values play unchanged.
	/// </summary>
	float busVolume = 1.0f;
	float pitch = 1.0f;
	float busPitch = 1.0f;
	public void Awake ()
	{
		// A static reference is kept, and the last instance to run Awake wins.
		instance=this;
		audioDomDroid_Impact_Asset = gameObject.AddComponent<AudioSource>();
		// Under linear rolloff the sound is silent beyond this distance.
		audioDomDroid_Impact_Asset.maxDistance =  DomDroid_Impact_Asset.ReturnAttenuation();
		audioDomDroid_Impact_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioDomDroid_Impact_Asset.spread = 20.0f;
		audioDomDroid_Impact_Asset.playOnAwake = false;
		AudioBus bus = DomDroid_Impact_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;
		stateGroupName = DomDroid_Impact_Asset.ReturnStateGroupName();
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "DomDroid_Impact";
			// A state-driven sound is set to loop here, but PlayEvent replaces this with the
			// clip's loop flag.
			audioDomDroid_Impact_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		init = true;
		PlayEvent();
	}

	public void OnDestroy ()
	{
		AudioBus bus = DomDroid_Impact_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	public static DomDroid_Impact instance;

	public override void PlayEvent()
	{

		if(init == true)
		{
			WwiseClipInfo info = DomDroid_Impact_Asset.ReturnClip();
			// The clip is left untouched when the name is the sentinel "NULL".
			if(info.clipName != "NULL")
			{
				lastSavedState = info.initialStateName;
				audioDomDroid_Impact_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
				audioDomDroid_Impact_Asset.volume = (info.volume * busVolume);
				volume = info.volume;
				audioDomDroid_Impact_Asset.pitch = (info.pitch * busPitch);
				pitch = info.pitch;
				audioDomDroid_Impact_Asset.loop = info.loop;
				audioDomDroid_Impact_Asset.Play();
			}
		}
	}

	public void audioDomDroid_Impact_Asset_Stop()
	{
		if(audioDomDroid_Impact_Asset != null)
		{
			audioDomDroid_Impact_Asset.Stop();
		}

	}

	public IEnumerator _audioDomDroid_Impact_Asset_Stop(float speed)
	{
		float startVol = audioDomDroid_Impact_Asset.volume;
		while (audioDomDroid_Impact_Asset.volume != 0) {
			// MoveTowards never goes below 0, and reaching exactly 0 ends the loop before Stop.
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1.0f / speed));
			
			audioDomDroid_Impact_Asset.volume = startVol;
			yield return null;
		}
		audioDomDroid_Impact_Asset.Stop();
	}
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}

	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioDomDroid_Impact_Asset != null)
		{
			audioDomDroid_Impact_Asset.pitch = (newPitch * pitch);
		}
		// The bus pitch is remembered for clips loaded by later PlayEvent calls.
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioDomDroid_Impact_Asset != null)
		{
			audioDomDroid_Impact_Asset.volume = (newVolume * volume);
		}
		// The bus volume is remembered for later clips and for the target of state fade-ins.
		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state)
	{
		// A call acts only when the group matches and the state differs from the last one seen.
		if(stateGroupName == group && lastSavedState != state)
		{
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = DomDroid_Impact_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioDomDroid_Impact_Asset.clip;
		source2.Play();
		// The copy is seeked after Play so that it continues from the old position.
		source2.time = audioDomDroid_Impact_Asset.time;
		source2.volume = audioDomDroid_Impact_Asset.volume;
		source2.pitch = audioDomDroid_Impact_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while(source2.volume > 0)
		{
			// t grows with real time and is clamped by Lerp, so the fade ends after fadeTime
			// seconds whatever the timeScale.
			float t = (Time.realtimeSinceStartup - startTime ) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		Destroy(source2);
	}
	
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = DomDroid_Impact_Asset.ReturnClip();
		if(info.clipName != "NULL")
		{
			volume = info.volume;
			float fadeTime = DomDroid_Impact_Asset.ReturnFadeInTime();
			// The target is the new clip's volume times the current bus volume; for example, 0.9 ×
			// 0.5 gives 0.45.
			float targetVolume = (volume * busVolume);
			audioDomDroid_Impact_Asset.volume = 0;
			audioDomDroid_Impact_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			
			audioDomDroid_Impact_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			while(audioDomDroid_Impact_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime ) / fadeTime;
				audioDomDroid_Impact_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			audioDomDroid_Impact_Asset.volume = targetVolume;
		}
		else
		{
			// With no clip, the source and the stored volume go to 0, and bus changes keep it
			// silent.
			audioDomDroid_Impact_Asset.volume = 0;
			volume = 0;
		}
	}

}
