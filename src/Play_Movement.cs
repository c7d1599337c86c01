/*
 * Plays a movement sound on an AudioSource created in Awake, keeping the bus instance in a field
 * so OnDestroy can unsubscribe without asking the asset again. Awake configures range and rolloff,
 * subscribes to the bus and, if the asset reports a state group, to the global state event, then
 * sets init and calls PlayEvent. Source volume and pitch are always a stored clip factor times a
 * stored bus factor. A change to a new state crossfades between a temporary copy fading out and
 * the main source fading in the asset's current clip.
 */
using UnityEngine;
using System.Collections;

public class Play_Movement : AudioEvent  {
    public static Play_Movement instance;
	public bool init = false;	

	//---Audio Source Members---
	AudioSource audioMovement_Asset;
	

	//---WwiseSoundEmitter members, from the Wwise Bank Parser---
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	
	float volume = 1.0f;
	float busVolume = 1.0f;
	float pitch = 1.0f;
	float busPitch = 1.0f;
	/// <summary>
	/// Kept so OnDestroy unsubscribes from the same bus instance Awake subscribed to.
	/// </summary>
	AudioBus bus;

	public void Awake() {
		instance = this;
		
				
		audioMovement_Asset = gameObject.AddComponent<AudioSource>();	
		// With the linear rolloff set next, the sound reaches zero at this distance.
		audioMovement_Asset.maxDistance = Movement_Asset.ReturnAttenuation();
		audioMovement_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioMovement_Asset.spread = 20;
					
		audioMovement_Asset.playOnAwake = false;
		
								
		bus = Movement_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;
		
		
		stateGroupName = Movement_Asset.ReturnStateGroupName();
		if(stateGroupName != string.Empty) {
			// Events must name this group for StateUpdated to respond.
			stateGroupName = "Play_Movement";
			audioMovement_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		
		// Set before PlayEvent, which is guarded on it.
		init = true;
		
		PlayEvent();
	}

	void OnDestroy() {
		// Checked because bus is assigned in Awake, and OnDestroy otherwise reads an unassigned
		// field.
		if(bus != null) {
			bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
			bus.OnPitchAdjustment -= AdjustPitchFromBus;
		}
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	public override void PlayEvent() {
		if(init == true) {
			WwiseClipInfo currentClip;
			
			currentClip = Movement_Asset.ReturnClip();		
			// "NULL" marks an asset with nothing to play.
			if(currentClip.clipName != "NULL") {
				lastSavedState = currentClip.initialStateName;
				audioMovement_Asset.clip = Resources.Load("SFX/" + currentClip.clipName) as AudioClip;	
				// Clip volume 0.8 and bus 0.5 give 0.4 on the source, while 0.8 is stored.
				audioMovement_Asset.volume = currentClip.volume * busVolume;
				volume = currentClip.volume;
				
				audioMovement_Asset.pitch = currentClip.pitch * busPitch;
				pitch = currentClip.pitch;
				
				
				audioMovement_Asset.loop = currentClip.loop;
				
				audioMovement_Asset.Play();
			}
			
			}
	}

			public void audioMovement_Asset_Stop() {
		if(audioMovement_Asset != null) {
			audioMovement_Asset.Stop();	
		}
	}
	public IEnumerator _audioMovement_Asset_Stop(float speed) {
		float startVol = audioMovement_Asset.volume;
		
		// MoveTowards stops exactly at 0; speed 2 with 0.02 s frames removes 0.01 per frame.
		while(audioMovement_Asset.volume != 0) {
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
			
			audioMovement_Asset.volume = startVol;
			
			yield return null;			
		}
		
		audioMovement_Asset.Stop();
	}
	
		public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch) {	
		if(audioMovement_Asset != null) {
			audioMovement_Asset.pitch = (newPitch * pitch);
		}
				
		busPitch = newPitch;
	}
	
	
	
	public void AdjustVolumeFromBus(float newVolume) {	
		if(audioMovement_Asset != null) {
			// The product is rebuilt from the stored clip volume, so bus changes never compound.
			audioMovement_Asset.volume = (newVolume * volume);
		}
				
		busVolume = newVolume;
	}
	
	
	public void StateUpdated(string group, string state) {
		if(stateGroupName == group) {
			if(lastSavedState != state) {
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());	
				// Both coroutines start in the same frame, so the copy keeps the old clip.
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());
				
				lastSavedState = state;
			}
		}
	}
	
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {	
		float fadeTime = Movement_Asset.ReturnFadeInTime();
		
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioMovement_Asset.clip;
		source2.Play();
		// Set after Play so the copy resumes at the main source's position.
		source2.time = audioMovement_Asset.time;
		source2.volume = audioMovement_Asset.volume;
		
		source2.pitch = audioMovement_Asset.pitch;
		
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		while(source2.volume > 0.0f) {
			// Lerp clamps t, so after fadeTime real seconds the copy is at 0 and gets destroyed.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
			yield return null;
		}
		
		Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn() {
		WwiseClipInfo info = Movement_Asset.ReturnClip();
		
		if(info.clipName != "NULL") {
			volume = info.volume;
			
			float fadeTime = Movement_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			
			audioMovement_Asset.volume = 0.0f;
			audioMovement_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioMovement_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			// The loop is skipped when the target is 0.
			while(audioMovement_Asset.volume < targetVolume) {
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioMovement_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
				yield return null;
			}
			
			audioMovement_Asset.volume = targetVolume;
		}
		else {
			// Zeroing the stored volume keeps the source silent through bus changes.
			audioMovement_Asset.volume = 0.0f;
			volume = 0.0f;
		}
	}
	
}
