/*
 * Plays a die clip and a puff clip together on one object, each on its own AudioSource created in
 * Awake. Awake configures both sources, subscribes to the die asset's bus and, when that asset
 * reports a state group, to the global state-change event, then sets init and starts playback
 * through PlayEvent. Bus callbacks rescale both sources from the stored clip volume and pitch, and
 * later clip loads multiply by the stored bus values. A state change crossfades only the die
 * source: a temporary copy fades out while the main source reloads its clip and fades in.
 */
using UnityEngine;
using System.Collections;

public class Mushroom_DiePuff : AudioEvent  {
    /// <summary>
    /// Each Awake overwrites this, so it refers to the most recently woken instance.
    /// </summary>
    public static Mushroom_DiePuff instance;
	/// <summary>
	/// PlayEvent does nothing while this is false, so an early call cannot touch unconfigured
	/// sources.
	/// </summary>
	public bool init = false;	

	//---Audio Source Members---
	AudioSource audioMushroom_DieNoPuff_Asset;
	AudioSource audioMushroom_Puff_Asset;
	

	//---WwiseSoundEmitter members, from the Wwise Bank Parser---
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	
	/// <summary>
	/// Clip factors are kept apart from bus factors so either can change and the product be
	/// rebuilt; clip volume 0.8 with bus volume 0.5 gives a source volume of 0.4.
	/// </summary>
	float volume = 1.0f;
	float puffVolume = 1.0f;
	float busVolume = 1.0f;
	float pitch = 1.0f;
	float busPitch = 1.0f;

	public void Awake() {
		instance = this;
		
				
		audioMushroom_DieNoPuff_Asset = gameObject.AddComponent<AudioSource>();	
		audioMushroom_DieNoPuff_Asset.maxDistance = Mushroom_DieNoPuff_Asset.ReturnAttenuation();
		// Linear rolloff brings the volume steadily down to zero at maxDistance, so the asset's
		// attenuation value sets the audible range.
		audioMushroom_DieNoPuff_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioMushroom_DieNoPuff_Asset.spread = 20;
					
		audioMushroom_DieNoPuff_Asset.playOnAwake = false;
		
				
		audioMushroom_Puff_Asset = gameObject.AddComponent<AudioSource>();	
		audioMushroom_Puff_Asset.maxDistance = Mushroom_Puff_Asset.ReturnAttenuation();
		audioMushroom_Puff_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioMushroom_Puff_Asset.spread = 20;
					
		audioMushroom_Puff_Asset.playOnAwake = false;
		
								
		// Only the die asset's bus is subscribed, and its callbacks adjust both sources.
		AudioBus bus = Mushroom_DieNoPuff_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;
		
		
		stateGroupName = Mushroom_DieNoPuff_Asset.ReturnStateGroupName();
		if(stateGroupName != string.Empty) {
			// The reported group name is replaced by this fixed name, and StateUpdated reacts only
			// to events that carry it. PlayEvent overwrites this loop flag with the clip's own
			// when it finds a clip.
			stateGroupName = "Mushroom_DiePuff";
			audioMushroom_DieNoPuff_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		
		// Must be set before PlayEvent, which is guarded on it.
		init = true;
		
		PlayEvent();
	}

	public void OnDestroy() {
		// Removes exactly the handlers Awake added, so the bus and the state event stop calling a
		// destroyed component.
		AudioBus bus = Mushroom_DieNoPuff_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	public override void PlayEvent() {
		if(init == true) {
			WwiseClipInfo currentClip;
			
			currentClip = Mushroom_DieNoPuff_Asset.ReturnClip();		
			// A clip name of "NULL" means there is nothing to play, and this source is left
			// untouched and silent.
			if(currentClip.clipName != "NULL") {
				lastSavedState = currentClip.initialStateName;
				// Loads from an SFX folder under Resources; the cast yields null if the asset
				// there is not an AudioClip.
				audioMushroom_DieNoPuff_Asset.clip = Resources.Load("SFX/" + currentClip.clipName) as AudioClip;	
				// The source gets clip volume times the last bus volume, but only the clip part is
				// stored, for later bus rescaling.
				audioMushroom_DieNoPuff_Asset.volume = currentClip.volume * busVolume;
				volume = currentClip.volume;
				
				audioMushroom_DieNoPuff_Asset.pitch = currentClip.pitch * busPitch;
				pitch = currentClip.pitch;
				
				
				audioMushroom_DieNoPuff_Asset.loop = currentClip.loop;
				
				audioMushroom_DieNoPuff_Asset.Play();
			}
			
			// This block runs after the DieNoPuff block and writes the same fields. When both
			// clips exist, lastSavedState ends up holding the Puff value.
			currentClip = Mushroom_Puff_Asset.ReturnClip();		
			if(currentClip.clipName != "NULL") {
				lastSavedState = currentClip.initialStateName;
				audioMushroom_Puff_Asset.clip = Resources.Load("SFX/" + currentClip.clipName) as AudioClip;	
				audioMushroom_Puff_Asset.volume = currentClip.volume * busVolume;
				// Stored separately so a bus volume change scales the puff source by its own clip
				// volume.
				puffVolume = currentClip.volume;
				
				audioMushroom_Puff_Asset.pitch = currentClip.pitch * busPitch;
				pitch = currentClip.pitch;
				
				
				audioMushroom_Puff_Asset.loop = currentClip.loop;
				
				audioMushroom_Puff_Asset.Play();
			}
			
			}
	}

		public void audioMushroom_DieNoPuff_Asset_Stop() {
		if(audioMushroom_DieNoPuff_Asset != null) {
			audioMushroom_DieNoPuff_Asset.Stop();	
		}
	}
	public IEnumerator _audioMushroom_DieNoPuff_Asset_Stop(float speed) {
		float startVol = audioMushroom_DieNoPuff_Asset.volume;
		
		// With speed 2 and a 0.02 s frame each step is 0.01, so a volume of 1.0 reaches 0 in 100
		// frames, about 2 seconds. MoveTowards lands exactly on 0, which ends the loop.
		while(audioMushroom_DieNoPuff_Asset.volume != 0) {
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
			
			audioMushroom_DieNoPuff_Asset.volume = startVol;
			
			yield return null;			
		}
		
		audioMushroom_DieNoPuff_Asset.Stop();
	}
		public void audioMushroom_Puff_Asset_Stop() {
		if(audioMushroom_Puff_Asset != null) {
			audioMushroom_Puff_Asset.Stop();	
		}
	}
	public IEnumerator _audioMushroom_Puff_Asset_Stop(float speed) {
		float startVol = audioMushroom_Puff_Asset.volume;
		
		while(audioMushroom_Puff_Asset.volume != 0) {
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
			
			audioMushroom_Puff_Asset.volume = startVol;
			
			yield return null;			
		}
		
		audioMushroom_Puff_Asset.Stop();
	}
	
		/// <summary>
		/// Waits in scaled game time and then starts the given source; it has an effect only when
		/// run through StartCoroutine.
		/// </summary>
		public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	/// <summary>
	/// The bus value is multiplied by this emitter's own pitch factor.
	/// </summary>
	public void AdjustPitchFromBus(float newPitch) {	
		if(audioMushroom_DieNoPuff_Asset != null) {
			audioMushroom_DieNoPuff_Asset.pitch = (newPitch * pitch);
		}
		if(audioMushroom_Puff_Asset != null) {
			audioMushroom_Puff_Asset.pitch = (newPitch * pitch);
		}
				
		busPitch = newPitch;
	}
	
	
	
	public void AdjustVolumeFromBus(float newVolume) {	
		if(audioMushroom_DieNoPuff_Asset != null) {
			audioMushroom_DieNoPuff_Asset.volume = (newVolume * volume);
		}
		if(audioMushroom_Puff_Asset != null) {
			// Uses puffVolume, not volume, so each source keeps its own clip level under the
			// shared bus.
			audioMushroom_Puff_Asset.volume = (newVolume * puffVolume);
		}
				
		busVolume = newVolume;
	}
	
	
	public void StateUpdated(string group, string state) {
		if(stateGroupName == group) {
			if(lastSavedState != state) {
				// Both coroutines start in the same frame, so the outgoing copy takes the source's
				// clip before the fade-in replaces it.
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());	
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());
				
				// Recording the new state turns a repeat of the same state into a no-op.
				lastSavedState = state;
			}
		}
	}
	
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {	
		float fadeTime = Mushroom_DieNoPuff_Asset.ReturnFadeInTime();
		
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioMushroom_DieNoPuff_Asset.clip;
		source2.Play();
		// Playback position is set after Play so the copy continues from where the main source
		// was.
		source2.time = audioMushroom_DieNoPuff_Asset.time;
		source2.volume = audioMushroom_DieNoPuff_Asset.volume;
		
		source2.pitch = audioMushroom_DieNoPuff_Asset.pitch;
		
		
		// realtimeSinceStartup keeps the fade on wall-clock time whatever Time.timeScale is.
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		while(source2.volume > 0.0f) {
			// Lerp clamps t to [0,1]; with fadeTime 2 and start volume 0.8 the copy is at 0.6
			// after 0.5 s and at 0 after 2 s, which ends the loop and removes the copy.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
			yield return null;
		}
		
		Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn() {
		WwiseClipInfo info = Mushroom_DieNoPuff_Asset.ReturnClip();
		
		if(info.clipName != "NULL") {
			volume = info.volume;
			
			float fadeTime = Mushroom_DieNoPuff_Asset.ReturnFadeInTime();
			// Clip volume 0.8 with bus volume 0.5 fades in to 0.4.
			float targetVolume = volume * busVolume;
			
			audioMushroom_DieNoPuff_Asset.volume = 0.0f;
			audioMushroom_DieNoPuff_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioMushroom_DieNoPuff_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			// A target of 0 skips the loop entirely.
			while(audioMushroom_DieNoPuff_Asset.volume < targetVolume) {
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioMushroom_DieNoPuff_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
				yield return null;
			}
			
			audioMushroom_DieNoPuff_Asset.volume = targetVolume;
		}
		else {
			// Zeroing the stored clip volume keeps the source silent through later bus volume
			// changes.
			audioMushroom_DieNoPuff_Asset.volume = 0.0f;
			volume = 0.0f;
		}
	}
	
}
