/*
 * Plays a clip on its own AudioSource, keeps its volume and pitch tied to a shared bus, and
 * crossfades to another clip when a state change for its group arrives. Awake creates and
 * configures the source, hooks the bus handlers and, for a non-empty state group, the
 * AudioWrapper.OnStateChange handler, then calls PlayEvent at once. Clip levels are kept in volume
 * and pitch, and the last bus values in busVolume and busPitch, so either side can change and the
 * source is set from their product. StateUpdated starts a fade-out of a temporary copy of the
 * current sound and a fade-in of the newly returned clip in the same frame.
 */
using UnityEngine;
using System.Collections;

public class E2_PickupPaperNote : AudioEvent {
	/// <summary>
	/// Points at the last component to run Awake, since each Awake assigns it.
	/// </summary>
	public static E2_PickupPaperNote instance;
	public bool init = false;
	/// <summary>
	/// This is null until Awake adds it, which is why Stop and the bus handlers check for null.
	/// </summary>
	AudioSource audioE2_PickupPaperNote_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	float volume = 1.0f;
	float busVolume = 1.0f;
	float pitch = 1.0f;
	float busPitch = 1.0f;
	
	
	public void Awake () {
		instance = this;
		audioE2_PickupPaperNote_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_PickupPaperNote_Asset.maxDistance = E2_PickupPaperNote_Asset.ReturnAttenuation();
		audioE2_PickupPaperNote_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_PickupPaperNote_Asset.spread = 20;
		audioE2_PickupPaperNote_Asset.playOnAwake = false;

		// Each handler added here is removed again in OnDestroy.
		AudioBus _bus = E2_PickupPaperNote_Asset.ReturnBusInstance();
		_bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		_bus.OnPitchAdjustment += AdjustPitchFromBus;


		stateGroupName = E2_PickupPaperNote_Asset.ReturnStateGroupName();
		// Any non-empty returned name is swapped for this fixed group name, which incoming state
		// changes must equal. PlayEvent then overrides the forced loop with the clip's own setting
		// whenever a clip loads.
		if(stateGroupName != string.Empty){
			stateGroupName = "E2_PickupPaperNote";
			audioE2_PickupPaperNote_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		init = true;
		PlayEvent();
	}

	public void OnDestroy () {
		AudioBus _bus = E2_PickupPaperNote_Asset.ReturnBusInstance();
		_bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		_bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent () {
		if(init){
			WwiseClipInfo clipInfo = E2_PickupPaperNote_Asset.ReturnClip();
			// "NULL" is the no-clip marker, and playback is skipped entirely.
			if(clipInfo.clipName != "NULL"){
				lastSavedState = clipInfo.initialStateName;
				// If no AudioClip exists at Resources/SFX with this name, the clip becomes null.
				audioE2_PickupPaperNote_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				audioE2_PickupPaperNote_Asset.volume = clipInfo.volume*busVolume;
				volume = clipInfo.volume;
				audioE2_PickupPaperNote_Asset.pitch = clipInfo.pitch*busPitch;
				pitch = clipInfo.pitch;
				audioE2_PickupPaperNote_Asset.loop = clipInfo.loop;
				audioE2_PickupPaperNote_Asset.Play();
			}
		}
	}
	
	public void audioE2_PickupPaperNote_Asset_Stop () {
		if(audioE2_PickupPaperNote_Asset != null){
			audioE2_PickupPaperNote_Asset.Stop();
		}
	}
	/// <summary>
	/// The volume falls by deltaTime/speed each frame, so speed 0.5 fades 1.0 to 0 in half a
	/// second, and then the source stops.
	/// </summary>
	public IEnumerator _audioE2_PickupPaperNote_Asset_Stop (float speed) {
		float startVol = audioE2_PickupPaperNote_Asset.volume;
		while (audioE2_PickupPaperNote_Asset.volume != 0){
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
			audioE2_PickupPaperNote_Asset.volume = startVol;
			yield return null;
		}
		audioE2_PickupPaperNote_Asset.Stop();
	}
	
	public IEnumerator PlaySourceOnDelay (AudioSource s, float delay) {
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	public void AdjustPitchFromBus (float newPitch){
		if(audioE2_PickupPaperNote_Asset != null){
			audioE2_PickupPaperNote_Asset.pitch = newPitch*pitch;
		}
		busPitch = newPitch;
	}
	public void AdjustVolumeFromBus (float newVolume){
		if(audioE2_PickupPaperNote_Asset != null){
			// For example, a bus volume of 0.5 with a clip volume of 0.6 sets 0.3. The bus value
			// is stored for PlayEvent and the fade-in.
			audioE2_PickupPaperNote_Asset.volume = newVolume*volume;
		}
		busVolume = newVolume;
	}
	
	
	public void StateUpdated(string group, string state){
		if(stateGroupName == group && lastSavedState != state){
			// Call order matters: this coroutine reads the old clip and playback time before the
			// next one replaces them, because each runs synchronously until its first yield.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			// Stored so that the same state arriving again does not restart the crossfade.
			lastSavedState = state;
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut () {
		float fadeTime = E2_PickupPaperNote_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_PickupPaperNote_Asset.clip;
		source2.Play();
		source2.time = audioE2_PickupPaperNote_Asset.time;
		source2.volume = audioE2_PickupPaperNote_Asset.volume;
		source2.pitch = audioE2_PickupPaperNote_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		// The copy is lerped down over fadeTime seconds of real time. If it starts at 0, the loop
		// is skipped and it is destroyed straight away.
		while(source2.volume > 0.0f){
			float t = (Time.realtimeSinceStartup-startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
			yield return null;
		}
		Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn () {
		WwiseClipInfo info = E2_PickupPaperNote_Asset.ReturnClip();
		if(info.clipName != "NULL"){
			volume = info.volume;
			float fadeTime = E2_PickupPaperNote_Asset.ReturnFadeInTime();
			// The new clip's volume is scaled by the bus level at the moment the fade starts.
			float targetVolume = volume*busVolume;
			audioE2_PickupPaperNote_Asset.volume = 0.0f;
			audioE2_PickupPaperNote_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioE2_PickupPaperNote_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			// Lerp from 0 with clamped t, so with fadeTime 4 the volume reaches a quarter of the
			// target after 1 s. A zero target skips the loop.
			while(audioE2_PickupPaperNote_Asset.volume < targetVolume){
				float t = (Time.realtimeSinceStartup-startTime) / fadeTime;
				audioE2_PickupPaperNote_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
				yield return null;
			}
			audioE2_PickupPaperNote_Asset.volume = targetVolume;
		}
		else{
			// No clip: silence the source and zero the base volume, so bus adjustments keep it
			// silent.
			audioE2_PickupPaperNote_Asset.volume = 0.0f;
			volume = 0.0f;
		}
	}
	

}
