/*
 * Plays a footstep clip and a movement clip through two AudioSources that Awake adds to this
 * object, taking each clip's name, volume, pitch and loop flag from its asset's ReturnClip. Each
 * source's volume and pitch are the clip's value times the latest bus value; the bus events call
 * the Adjust methods, which rescale the sources and keep the bus value for later plays. When the
 * asset reports a state group, a new state for that group crossfades the footstep source, with a
 * temporary copy fading out while the reloaded clip fades in. OnDestroy removes the handlers that
 * Awake added.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;


public class Player_Footstep : AudioEvent
{
	
	public static Player_Footstep instance;
	/// <summary>
	/// PlayEvent does nothing until Awake sets this.
	/// </summary>
	public bool init;
	
	private AudioSource audioPlayer_Footstep_Asset;
	private AudioSource audioMovement_Asset;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	/// <summary>
	/// Clip-level multipliers; each source's setting is one of these times the matching bus field,
	/// e.g. clip volume 0.8 with bus volume 0.5 gives 0.4. The bus fields start at 1, so a play
	/// before any bus event uses the clip values unchanged.
	/// </summary>
	private float volume = 1;
	private float movementVolume = 1;
	private float busVolume = 1;
	private float pitch = 1;
	private float busPitch = 1;
	
	public void Awake()
	{
		instance = this;
		
		
		
		audioPlayer_Footstep_Asset = gameObject.AddComponent<AudioSource>();
		audioPlayer_Footstep_Asset.maxDistance = Player_Footstep_Asset.ReturnAttenuation();
		audioPlayer_Footstep_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioPlayer_Footstep_Asset.spread = 20.0f;
		audioPlayer_Footstep_Asset.playOnAwake = false;
		
		audioMovement_Asset = gameObject.AddComponent<AudioSource>();
		audioMovement_Asset.maxDistance = Movement_Asset.ReturnAttenuation();
		audioMovement_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioMovement_Asset.spread = 20.0f;
		audioMovement_Asset.playOnAwake = false;
		AudioBus bus = Player_Footstep_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		bus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		
		stateGroupName = Player_Footstep_Asset.ReturnStateGroupName();
		// Any non-empty group from the asset is replaced by this class's own name, and
		// StateUpdated compares against that. PlayEvent runs after this and sets loop from the
		// clip, so the true set here stays only if the footstep clip is skipped.
		if (stateGroupName != string.Empty) {
			stateGroupName = "Player_Footstep";
			audioPlayer_Footstep_Asset.loop = true;
			AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);
		}
		
		
		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = Player_Footstep_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		bus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
	}
	
	public override void PlayEvent()
	{
	
		if (init) {
			WwiseClipInfo clip = Player_Footstep_Asset.ReturnClip();
			if (clip.clipName != "NULL") {
				lastSavedState = clip.initialStateName;
				// Clips load by name from the SFX folder under Resources; the as-cast gives null
				// if nothing there loads as an AudioClip.
				audioPlayer_Footstep_Asset.clip = Resources.Load("SFX/" + clip.clipName) as AudioClip;
				audioPlayer_Footstep_Asset.volume = clip.volume * busVolume;
				volume = clip.volume;
				audioPlayer_Footstep_Asset.pitch = clip.pitch * busPitch;
				// The movement block below overwrites lastSavedState and pitch; its volume is kept
				// apart, so later bus volume changes scale each source by its own clip's volume.
				pitch = clip.pitch;
				audioPlayer_Footstep_Asset.loop = clip.loop;
				audioPlayer_Footstep_Asset.Play();
			}
			
			WwiseClipInfo altClip = Movement_Asset.ReturnClip();
			if (altClip.clipName != "NULL") {
				lastSavedState = altClip.initialStateName;
				audioMovement_Asset.clip = Resources.Load("SFX/" + altClip.clipName) as AudioClip;
				audioMovement_Asset.volume = altClip.volume * busVolume;
				movementVolume = altClip.volume;
				audioMovement_Asset.pitch = altClip.pitch * busPitch;
				pitch = altClip.pitch;
				audioMovement_Asset.loop = altClip.loop;
				audioMovement_Asset.Play();
			}
			
		}
	}
	
	
	public void audioPlayer_Footstep_Asset_Stop () {
		if (audioPlayer_Footstep_Asset != null) {
			audioPlayer_Footstep_Asset.Stop();
		}
	}
	/// <summary>
	/// Lowers the volume by deltaTime/speed each frame, so from volume 1 it takes speed seconds,
	/// e.g. speed 2 from 0.5 takes one second. MoveTowards lands exactly on zero, which ends the
	/// loop, and then the source stops.
	/// </summary>
	public IEnumerator _audioPlayer_Footstep_Asset_Stop(float speed) {
		float startVol = audioPlayer_Footstep_Asset.volume;
		while (audioPlayer_Footstep_Asset.volume != 0.0f)	{
			startVol = Mathf.MoveTowards(startVol, 0.0f, Time.deltaTime * (1/speed));
			audioPlayer_Footstep_Asset.volume = startVol;
			yield return null;
		}
		audioPlayer_Footstep_Asset.Stop();
	}
	
	public void audioMovement_Asset_Stop () {
		if (audioMovement_Asset != null) {
			audioMovement_Asset.Stop();
		}
	}
	public IEnumerator _audioMovement_Asset_Stop(float speed) {
		float startVol = audioMovement_Asset.volume;
		while (audioMovement_Asset.volume != 0.0f)	{
			startVol = Mathf.MoveTowards(startVol, 0.0f, Time.deltaTime * (1/speed));
			audioMovement_Asset.volume = startVol;
			yield return null;
		}
		audioMovement_Asset.Stop();
	}
	
	
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	
	
	/// <summary>
	/// Both sources are scaled by the one stored pitch, e.g. bus 1.2 times pitch 0.9 gives 1.08;
	/// busPitch is kept so the next PlayEvent applies it too.
	/// </summary>
	public void AdjustPitchFromBus(float newPitch) {
		if (audioPlayer_Footstep_Asset != null) {
			audioPlayer_Footstep_Asset.pitch = newPitch * pitch;
		}
		if (audioMovement_Asset != null) {
			audioMovement_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	public void AdjustVolumeFromBus(float newVolume) {
		if (audioPlayer_Footstep_Asset != null) {
			audioPlayer_Footstep_Asset.volume = newVolume * volume;
		}
		if (audioMovement_Asset != null) {
			audioMovement_Asset.volume = newVolume * movementVolume;
		}
		busVolume = newVolume;
	}
	
	public void StateUpdated (string group, string state) {
		// Repeated states and other groups are ignored. StartCoroutine runs each coroutine up to
		// its first yield at once, so the fade-out copies the clip, position and volume before the
		// fade-in zeroes the volume and swaps the clip.
		if (stateGroupName == group && lastSavedState != state) {
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {
		float fadeTime = Player_Footstep_Asset.ReturnFadeInTime();
		AudioSource source2= gameObject.AddComponent<AudioSource>();
		source2.clip = audioPlayer_Footstep_Asset.clip;
		source2.Play();
		source2.time = audioPlayer_Footstep_Asset.time;
		source2.volume = audioPlayer_Footstep_Asset.volume;
		source2.pitch = audioPlayer_Footstep_Asset.pitch;
		// Real time ignores Time.timeScale. Lerp clamps t, so the volume reaches zero once
		// fadeTime has passed, e.g. fadeTime 2 from 0.6 gives 0.3 after one second; a start volume
		// of zero skips the loop and the copy is destroyed at once.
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
		WwiseClipInfo info = Player_Footstep_Asset.ReturnClip();
		if (info.clipName != "NULL") {
			volume = info.volume;
			float fadeTime = Player_Footstep_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			// Starting silent lets the new clip rise to volume × busVolume over fadeTime; the
			// assignment after the loop snaps it to the exact target.
			audioPlayer_Footstep_Asset.volume = 0.0f;
			audioPlayer_Footstep_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioPlayer_Footstep_Asset.Play();
			float startTime = Time.realtimeSinceStartup;     
			while (audioPlayer_Footstep_Asset.volume < targetVolume) {   
	            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioPlayer_Footstep_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t); 
	            yield return null; 
			}
			audioPlayer_Footstep_Asset.volume = targetVolume;
		}
		else {
			// With no clip, volume is zeroed too, so later bus changes keep the source silent.
			audioPlayer_Footstep_Asset.volume = 0.0f;
			volume = 0;
		}
	}
}
