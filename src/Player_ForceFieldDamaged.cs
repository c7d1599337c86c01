/*
 * Plays one force-field-damaged clip on an AudioSource added in Awake, with the clip's volume and
 * pitch from the asset multiplied by the latest bus values. Bus events call the Adjust methods,
 * which rescale the source and store the bus value for the next play. If the asset reports a state
 * group, a new state for that group crossfades the clip, fading a temporary copy out while the
 * reloaded clip fades in; OnDestroy removes the handlers.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;


public class Player_ForceFieldDamaged : AudioEvent
{
	
	public static Player_ForceFieldDamaged instance;
	/// <summary>
	/// PlayEvent returns without playing while this is false; Awake sets it first.
	/// </summary>
	public bool init;
	
	private AudioSource audioPlayer_ForceField_Damaged_Asset;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	/// <summary>
	/// Clip-level values; the source gets each one times its bus field, e.g. volume 0.6 with bus
	/// 0.5 gives 0.3.
	/// </summary>
	private float volume = 1;
	private float busVolume = 1;
	private float pitch = 1;
	private float busPitch = 1;
	
	public void Awake()
	{
		instance = this;
		
		
		
		audioPlayer_ForceField_Damaged_Asset = gameObject.AddComponent<AudioSource>();
		audioPlayer_ForceField_Damaged_Asset.maxDistance = Player_ForceField_Damaged_Asset.ReturnAttenuation();
		audioPlayer_ForceField_Damaged_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioPlayer_ForceField_Damaged_Asset.spread = 20.0f;
		audioPlayer_ForceField_Damaged_Asset.playOnAwake = false;
		AudioBus bus = Player_ForceField_Damaged_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		bus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		
		stateGroupName = Player_ForceField_Damaged_Asset.ReturnStateGroupName();
		// Any non-empty group name from the asset becomes this class's own name for StateUpdated
		// to match; the loop flag is reset from the clip when PlayEvent plays one.
		if (stateGroupName != string.Empty) {
			stateGroupName = "Player_ForceFieldDamaged";
			audioPlayer_ForceField_Damaged_Asset.loop = true;
			AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);
		}
		
		
		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = Player_ForceField_Damaged_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		bus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
	}
	
	public override void PlayEvent()
	{
	
		if (init) {
			WwiseClipInfo clip = Player_ForceField_Damaged_Asset.ReturnClip();
			if (clip.clipName != "NULL") {
				lastSavedState = clip.initialStateName;
				// Loads from the SFX folder under Resources; the as-cast yields null if no
				// AudioClip is found by that name.
				audioPlayer_ForceField_Damaged_Asset.clip = Resources.Load("SFX/" + clip.clipName) as AudioClip;
				audioPlayer_ForceField_Damaged_Asset.volume = clip.volume * busVolume;
				volume = clip.volume;
				audioPlayer_ForceField_Damaged_Asset.pitch = clip.pitch * busPitch;
				pitch = clip.pitch;
				audioPlayer_ForceField_Damaged_Asset.loop = clip.loop;
				audioPlayer_ForceField_Damaged_Asset.Play();
			}
			
		}
	}
	
	
	public void audioPlayer_ForceField_Damaged_Asset_Stop () {
		if (audioPlayer_ForceField_Damaged_Asset != null) {
			audioPlayer_ForceField_Damaged_Asset.Stop();
		}
	}
	/// <summary>
	/// Each frame moves the volume toward zero by deltaTime/speed, so speed is the seconds a fade
	/// from 1 takes; reaching exactly zero ends the loop and stops the source.
	/// </summary>
	public IEnumerator _audioPlayer_ForceField_Damaged_Asset_Stop(float speed) {
		float startVol = audioPlayer_ForceField_Damaged_Asset.volume;
		while (audioPlayer_ForceField_Damaged_Asset.volume != 0.0f)	{
			startVol = Mathf.MoveTowards(startVol, 0.0f, Time.deltaTime * (1/speed));
			audioPlayer_ForceField_Damaged_Asset.volume = startVol;
			yield return null;
		}
		audioPlayer_ForceField_Damaged_Asset.Stop();
	}
	
	
	
	
	
	/// <summary>
	/// Plays s after delay seconds of scaled game time, when started as a coroutine.
	/// </summary>
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	
	
	public void AdjustPitchFromBus(float newPitch) {
		if (audioPlayer_ForceField_Damaged_Asset != null) {
			audioPlayer_ForceField_Damaged_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	/// <summary>
	/// Stores busVolume so PlayEvent and the fade-in keep using the newest bus level.
	/// </summary>
	public void AdjustVolumeFromBus(float newVolume) {
		if (audioPlayer_ForceField_Damaged_Asset != null) {
			audioPlayer_ForceField_Damaged_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	
	public void StateUpdated (string group, string state) {
		// States for other groups and repeats of the last state do nothing. The fade-out coroutine
		// copies the current clip, position and volume before it first yields, so it captures the
		// old sound before the fade-in replaces it.
		if (stateGroupName == group && lastSavedState != state) {
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {
		float fadeTime = Player_ForceField_Damaged_Asset.ReturnFadeInTime();
		AudioSource source2= gameObject.AddComponent<AudioSource>();
		source2.clip = audioPlayer_ForceField_Damaged_Asset.clip;
		source2.Play();
		source2.time = audioPlayer_ForceField_Damaged_Asset.time;
		source2.volume = audioPlayer_ForceField_Damaged_Asset.volume;
		source2.pitch = audioPlayer_ForceField_Damaged_Asset.pitch;
		// Real time keeps the fade going when Time.timeScale is zero; with fadeTime 2 and start
		// volume 0.6 the copy is at 0.3 after one second and is destroyed at zero.
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while (source2.volume > 0)
  		{             
            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0.0f, t); 
            yield return null; 
		}
		Destroy (source2);
	}
	IEnumerator CreateNewStateAtSource1AndFadeIn() {
		WwiseClipInfo info = Player_ForceField_Damaged_Asset.ReturnClip();
		if (info.clipName != "NULL") {
			volume = info.volume;
			float fadeTime = Player_ForceField_Damaged_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			// Zeroing first makes the new clip start silent; it then rises to volume × busVolume
			// over fadeTime and is snapped to that value.
			audioPlayer_ForceField_Damaged_Asset.volume = 0.0f;
			audioPlayer_ForceField_Damaged_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioPlayer_ForceField_Damaged_Asset.Play();
			float startTime = Time.realtimeSinceStartup;     
			while (audioPlayer_ForceField_Damaged_Asset.volume < targetVolume) {   
	            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioPlayer_ForceField_Damaged_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t); 
	            yield return null; 
			}
			audioPlayer_ForceField_Damaged_Asset.volume = targetVolume;
		}
		else {
			// No clip: the source is silenced and volume set to zero, so bus changes cannot raise
			// it.
			audioPlayer_ForceField_Damaged_Asset.volume = 0.0f;
			volume = 0;
		}
	}
}
