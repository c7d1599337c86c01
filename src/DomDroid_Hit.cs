/*
 * Plays a hit sound on this GameObject through an AudioSource that it adds, configured from
 * ArmyRobot_HitInBody_Asset. It registers under the state group name "DomDroid_Hit". Volume and
 * pitch follow the asset's bus by multiplying the bus values with the clip's own values. Each
 * PlayEvent also sends _audioDomDroid_Change_Asset_Stop with 0.5 to components on the same
 * GameObject. A state change starts a crossfade: a temporary source fades the old clip out while
 * the main source fades the new one in. Awake plays at once, and OnDestroy unsubscribes.
 */
using UnityEngine;
using System.Collections;

public class DomDroid_Hit : AudioEvent {

	public bool init;

	private AudioSource audioArmyRobot_HitInBody_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	/// <summary>
	/// These are the clip values from the asset, kept apart from the bus values so each can change
	/// on its own.
	/// </summary>
	float volume = 1.0f;
	float busVolume = 1.0f;
	float pitch = 1.0f;
	float busPitch = 1.0f;
	public void Awake ()
	{
		// This static holds whichever instance ran Awake last.
		instance=this;
		audioArmyRobot_HitInBody_Asset = gameObject.AddComponent<AudioSource>();
		audioArmyRobot_HitInBody_Asset.maxDistance =  ArmyRobot_HitInBody_Asset.ReturnAttenuation();
		audioArmyRobot_HitInBody_Asset.rolloffMode = AudioRolloffMode.Linear;
		// A spread of 20 degrees sets how widely the sound is spread across speakers when it is
		// played in 3D.
		audioArmyRobot_HitInBody_Asset.spread = 20.0f;
		audioArmyRobot_HitInBody_Asset.playOnAwake = false;
		AudioBus bus = ArmyRobot_HitInBody_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;
		stateGroupName = ArmyRobot_HitInBody_Asset.ReturnStateGroupName();
		if(stateGroupName != string.Empty)
		{
			// Only a non-empty asset group name turns on looping and state handling.
			stateGroupName = "DomDroid_Hit";
			audioArmyRobot_HitInBody_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		// PlayEvent returns without doing anything unless init is true.
		init = true;
		PlayEvent();
	}

	public void OnDestroy ()
	{
		AudioBus bus = ArmyRobot_HitInBody_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	public static DomDroid_Hit instance;

	public override void PlayEvent()
	{

		if(init == true)
		{
			WwiseClipInfo info = ArmyRobot_HitInBody_Asset.ReturnClip();
			if(info.clipName != "NULL")
			{
				// The initial state is stored so that StateUpdated reacts only to a different
				// state.
				lastSavedState = info.initialStateName;
				audioArmyRobot_HitInBody_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
				audioArmyRobot_HitInBody_Asset.volume = (info.volume * busVolume);
				volume = info.volume;
				audioArmyRobot_HitInBody_Asset.pitch = (info.pitch * busPitch);
				pitch = info.pitch;
				audioArmyRobot_HitInBody_Asset.loop = info.loop;
				audioArmyRobot_HitInBody_Asset.Play();
			}
			// SendMessage calls a method of this name on each component of this GameObject,
			// passing 0.5. DontRequireReceiver avoids an error when no component has it. It is
			// sent even when no clip was found.
			gameObject.SendMessage("_audioDomDroid_Change_Asset_Stop", 0.5f, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void audioArmyRobot_HitInBody_Asset_Stop()
	{
		if(audioArmyRobot_HitInBody_Asset != null)
		{
			audioArmyRobot_HitInBody_Asset.Stop();
		}

	}

	public IEnumerator _audioArmyRobot_HitInBody_Asset_Stop(float speed)
	{
		float startVol = audioArmyRobot_HitInBody_Asset.volume;
		while (audioArmyRobot_HitInBody_Asset.volume != 0) {
			// From a volume of 1 with speed 2, each second lowers it by 0.5, so it reaches 0 after
			// 2 s and the source stops.
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1.0f / speed));
			
			audioArmyRobot_HitInBody_Asset.volume = startVol;
			yield return null;
		}
		audioArmyRobot_HitInBody_Asset.Stop();
	}
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		// WaitForSeconds counts scaled time, so a timeScale of 0 delays playback indefinitely.
		yield return new WaitForSeconds(delay);
		s.Play();
	}

	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioArmyRobot_HitInBody_Asset != null)
		{
			// For example, a bus pitch of 0.5 on a clip pitch of 1.2 plays at 0.6.
			audioArmyRobot_HitInBody_Asset.pitch = (newPitch * pitch);
		}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioArmyRobot_HitInBody_Asset != null)
		{
			audioArmyRobot_HitInBody_Asset.volume = (newVolume * volume);
		}
		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state)
	{
		if(stateGroupName == group && lastSavedState != state)
		{
			// Each coroutine runs to its first yield when it is started. The fade-out must copy
			// the old clip before the fade-in replaces it.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = ArmyRobot_HitInBody_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioArmyRobot_HitInBody_Asset.clip;
		source2.Play();
		// The copy resumes at the main source's position.
		source2.time = audioArmyRobot_HitInBody_Asset.time;
		source2.volume = audioArmyRobot_HitInBody_Asset.volume;
		source2.pitch = audioArmyRobot_HitInBody_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while(source2.volume > 0)
		{
			// With a fadeTime of 2 s and a start volume of 0.6, the volume is 0.3 after 1 s and 0
			// after 2 s.
			float t = (Time.realtimeSinceStartup - startTime ) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		Destroy(source2);
	}
	
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = ArmyRobot_HitInBody_Asset.ReturnClip();
		if(info.clipName != "NULL")
		{
			volume = info.volume;
			float fadeTime = ArmyRobot_HitInBody_Asset.ReturnFadeInTime();
			float targetVolume = (volume * busVolume);
			audioArmyRobot_HitInBody_Asset.volume = 0;
			audioArmyRobot_HitInBody_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			
			audioArmyRobot_HitInBody_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			// The loop is skipped when targetVolume is 0.
			while(audioArmyRobot_HitInBody_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime ) / fadeTime;
				audioArmyRobot_HitInBody_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			audioArmyRobot_HitInBody_Asset.volume = targetVolume;
		}
		else
		{
			// Silencing the source and the stored volume keeps bus changes from raising it.
			audioArmyRobot_HitInBody_Asset.volume = 0;
			volume = 0;
		}
	}

}
