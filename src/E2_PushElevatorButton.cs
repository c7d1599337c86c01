/*
 * Drives one AudioSource for a single configured sound: Awake creates it, subscribes to bus volume
 * and pitch changes and, when the asset returns a state group name, to AudioWrapper.OnStateChange,
 * then plays through PlayEvent. PlayEvent loads the clip named by the returned clip info from
 * Resources/SFX and applies the clip levels multiplied by the stored bus levels. The bus handlers
 * do the reverse, multiplying new bus values by the stored clip levels. A matching state change
 * runs two coroutines together, one fading out a temporary copy of the old sound and one fading
 * the new clip in on the main source.
 */
using UnityEngine;
using System.Collections;

public class E2_PushElevatorButton : AudioEvent {
	/// <summary>
	/// Reassigned in every Awake, so the last instance to awake is the one kept here.
	/// </summary>
	public static E2_PushElevatorButton instance;
	public bool init = false;
	AudioSource audioE2_PushElevatorButton_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	float volume = 1.0f;
	float busVolume = 1.0f;
	float pitch = 1.0f;
	float busPitch = 1.0f;
	
	
	public void Awake () {
		instance = this;
		// The source is created here, before the bus handlers that reach it are subscribed.
		audioE2_PushElevatorButton_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_PushElevatorButton_Asset.maxDistance = E2_PushElevatorButton_Asset.ReturnAttenuation();
		audioE2_PushElevatorButton_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_PushElevatorButton_Asset.spread = 20;
		audioE2_PushElevatorButton_Asset.playOnAwake = false;

		AudioBus _bus = E2_PushElevatorButton_Asset.ReturnBusInstance();
		_bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		_bus.OnPitchAdjustment += AdjustPitchFromBus;


		stateGroupName = E2_PushElevatorButton_Asset.ReturnStateGroupName();
		// When the group name is non-empty, it is replaced by this fixed name, which StateUpdated
		// matches exactly. The loop forced here holds only until PlayEvent finds a clip and
		// applies its loop flag.
		if(stateGroupName != string.Empty){
			stateGroupName = "E2_PushElevatorButton";
			audioE2_PushElevatorButton_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		// Set before PlayEvent because PlayEvent returns early without it.
		init = true;
		PlayEvent();
	}

	public void OnDestroy () {
		AudioBus _bus = E2_PushElevatorButton_Asset.ReturnBusInstance();
		_bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		_bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent () {
		if(init){
			WwiseClipInfo clipInfo = E2_PushElevatorButton_Asset.ReturnClip();
			// A clip name of "NULL" leaves the source unchanged and lastSavedState as it was.
			if(clipInfo.clipName != "NULL"){
				lastSavedState = clipInfo.initialStateName;
				audioE2_PushElevatorButton_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				// The clip level times the bus level, e.g. 0.9 times 0.5 gives 0.45. The unscaled
				// value is kept in volume for later bus changes.
				audioE2_PushElevatorButton_Asset.volume = clipInfo.volume*busVolume;
				volume = clipInfo.volume;
				audioE2_PushElevatorButton_Asset.pitch = clipInfo.pitch*busPitch;
				pitch = clipInfo.pitch;
				audioE2_PushElevatorButton_Asset.loop = clipInfo.loop;
				audioE2_PushElevatorButton_Asset.Play();
			}
		}
	}
	
	public void audioE2_PushElevatorButton_Asset_Stop () {
		if(audioE2_PushElevatorButton_Asset != null){
			audioE2_PushElevatorButton_Asset.Stop();
		}
	}
	/// <summary>
	/// The step per frame is deltaTime/speed, so speed 3 takes 3 seconds to fade from 1.0. Stop
	/// runs once the volume reaches exactly 0.
	/// </summary>
	public IEnumerator _audioE2_PushElevatorButton_Asset_Stop (float speed) {
		float startVol = audioE2_PushElevatorButton_Asset.volume;
		while (audioE2_PushElevatorButton_Asset.volume != 0){
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
			audioE2_PushElevatorButton_Asset.volume = startVol;
			yield return null;
		}
		audioE2_PushElevatorButton_Asset.Stop();
	}
	
	public IEnumerator PlaySourceOnDelay (AudioSource s, float delay) {
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	public void AdjustPitchFromBus (float newPitch){
		if(audioE2_PushElevatorButton_Asset != null){
			// The bus value is applied to the clip's base pitch, e.g. 1.2 times 0.5 gives 0.6, and
			// then stored for PlayEvent.
			audioE2_PushElevatorButton_Asset.pitch = newPitch*pitch;
		}
		busPitch = newPitch;
	}
	public void AdjustVolumeFromBus (float newVolume){
		if(audioE2_PushElevatorButton_Asset != null){
			audioE2_PushElevatorButton_Asset.volume = newVolume*volume;
		}
		busVolume = newVolume;
	}
	
	
	public void StateUpdated(string group, string state){
		if(stateGroupName == group && lastSavedState != state){
			// Both coroutines start in this frame. The fade-out must come first, since it runs
			// until its first yield and so captures the old clip, time and levels before the
			// fade-in overwrites them.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			// A later broadcast of this same state is ignored by the check above.
			lastSavedState = state;
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut () {
		float fadeTime = E2_PushElevatorButton_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_PushElevatorButton_Asset.clip;
		source2.Play();
		source2.time = audioE2_PushElevatorButton_Asset.time;
		source2.volume = audioE2_PushElevatorButton_Asset.volume;
		source2.pitch = audioE2_PushElevatorButton_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		// t grows with real time over fadeTime, and Lerp clamps it, so volume falls linearly to 0.
		// With fadeTime 2, it is half the start volume after 1 s.
		while(source2.volume > 0.0f){
			float t = (Time.realtimeSinceStartup-startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
			yield return null;
		}
		// Only the temporary source is removed, and the main source keeps playing the new clip.
		Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn () {
		WwiseClipInfo info = E2_PushElevatorButton_Asset.ReturnClip();
		if(info.clipName != "NULL"){
			volume = info.volume;
			float fadeTime = E2_PushElevatorButton_Asset.ReturnFadeInTime();
			// The target is fixed now, so a bus change during the fade is picked up only by the
			// bus handler's direct assignment.
			float targetVolume = volume*busVolume;
			audioE2_PushElevatorButton_Asset.volume = 0.0f;
			audioE2_PushElevatorButton_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioE2_PushElevatorButton_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			// This loop ends once the lerp reaches the target, and the following line sets it
			// exactly. A target of 0 skips the loop.
			while(audioE2_PushElevatorButton_Asset.volume < targetVolume){
				float t = (Time.realtimeSinceStartup-startTime) / fadeTime;
				audioE2_PushElevatorButton_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
				yield return null;
			}
			audioE2_PushElevatorButton_Asset.volume = targetVolume;
		}
		else{
			// Without a clip, the zero base volume keeps later bus adjustments from raising the
			// level.
			audioE2_PushElevatorButton_Asset.volume = 0.0f;
			volume = 0.0f;
		}
	}
	

}
