using UnityEngine;
using System.Collections;

/* 
AudioEventScript 
The purpose of this script is to playback a related event and play a wwise controlled clip relative to its assigned position within our game hierarchy
*/
public class E2_3_TruckRev : AudioEvent {

	public static E2_3_TruckRev instance;
	public bool init;
	AudioSource audioE2_3_TruckRev_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	float volume = 1f;
	float busVolume = 1f;
	float pitch = 1f;
	float busPitch = 1f;

	//Awake() runs once play mode is activated / when the object the script is attached to is created

	public void Awake () {
		//Similar to a singleton, we set the instance of our class here - this way we can reference the events functions from anywhere in code
		instance = this;

		//Each AudioInstance object is created as an AudioSource, with our presets assigned here
		audioE2_3_TruckRev_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_3_TruckRev_Asset.maxDistance = E2_3_TruckRev_Asset.ReturnAttenuation();
		audioE2_3_TruckRev_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_3_TruckRev_Asset.spread = 20f;
		audioE2_3_TruckRev_Asset.playOnAwake = false;

		//We get the instance of our AudioBus, and add the two delegate interuptions so we can adjust effects on our bus from addition to our events ones.
		AudioBus bus =  E2_3_TruckRev_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment +=  AdjustVolumeFromBus;
		bus.OnPitchAdjustment +=  AdjustPitchFromBus;

		//By default, the statgroup name is blank. If the event uses a state, we name the state group after the event, loop the event and listen for state changes.
		stateGroupName = E2_3_TruckRev_Asset.ReturnStateGroupName();
		if(stateGroupName != string.Empty){
			stateGroupName = "E2_3_TruckRev";
			audioE2_3_TruckRev_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		

		//Init and play
		init = true;
		PlayEvent();
	}

	//Removes the bus and state listeners when the object is destroyed
	void OnDestroy () {
		AudioBus bus =  E2_3_TruckRev_Asset.ReturnBusInstance();
		if(bus != null){
			bus.OnVolumeAdjustment -=  AdjustVolumeFromBus;
			bus.OnPitchAdjustment -=  AdjustPitchFromBus;
		}
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	//Each instance object base class has an overwritten PlayEvent function, that can be called from other classes.
	public override void PlayEvent () {
		if(init){
			//Get the wWiseClipInfo provided by the instance script - if its clip name comes back as NULL, we assume no sound has been entered
			WwiseClipInfo w = E2_3_TruckRev_Asset.ReturnClip();
			if(w.clipName != "NULL"){
				//If we arent null, we can dip in for extra info. No sound assigned will return a NULL for this.
				lastSavedState = w.initialStateName;

				//Resources.Load of a SFX folder for the clip - the info doesnt actually contain sounds for the project itself, just calls to the resource folder. This is intentional.
				audioE2_3_TruckRev_Asset.clip = Resources.Load("SFX/" + w.clipName) as AudioClip;
				audioE2_3_TruckRev_Asset.volume = w.volume * busVolume;
				volume = w.volume;
				audioE2_3_TruckRev_Asset.pitch = w.pitch * busPitch;
				pitch = w.pitch;

				//Loop and play
				audioE2_3_TruckRev_Asset.loop = w.loop;
				audioE2_3_TruckRev_Asset.Play();
			}
		}
		

	}

	//This function is called whenever the state is updated - crossfades from the current clip to the clip for the new state
	public void StateUpdated(string group, string state){
		if(stateGroupName == group && lastSavedState != state){
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
		
	}

	/// <summary>
	/// Runs as a coroutine started before the fade-in, so everything up to the first yield copies
	/// the old clip, position, volume and pitch before the fade-in swaps the clip and zeroes the
	/// volume.
	/// </summary>
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut(){
		float fadeTime = E2_3_TruckRev_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_3_TruckRev_Asset.clip;
		source2.Play();
		// The position is set after Play so the copy resumes where the main source was, and the
		// old sound carries on without a jump while it fades.
		source2.time = audioE2_3_TruckRev_Asset.time;
		source2.volume = audioE2_3_TruckRev_Asset.volume;
		source2.pitch = audioE2_3_TruckRev_Asset.pitch;

		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while (source2.volume > 0) {
			// Uses real time, so the fade ignores Time.timeScale. Lerp clamps t to 0..1: with a
			// fade time of 2 and a start volume of 0.6, one second in gives 0.3, and from two
			// seconds on it gives 0.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		// Only the temporary copy is removed. The main source stays and keeps the new clip.
		Destroy(source2);
	}

	IEnumerator CreateNewStateAtSource1AndFadeIn(){
		WwiseClipInfo w = E2_3_TruckRev_Asset.ReturnClip();
		if(w.clipName != "NULL"){
			// The clip's own volume is stored apart from the bus volume, so a later bus change can
			// rescale it: a clip volume of 0.8 on a bus at 0.5 plays at 0.4.
			volume = w.volume;
			float fadeTime = E2_3_TruckRev_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			audioE2_3_TruckRev_Asset.volume = 0;
			audioE2_3_TruckRev_Asset.clip = Resources.Load("SFX/" + w.clipName) as AudioClip;
			audioE2_3_TruckRev_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			while (audioE2_3_TruckRev_Asset.volume < targetVolume) {
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_3_TruckRev_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			// Lerp can step past the target within a frame, so the end value is set exactly.
			audioE2_3_TruckRev_Asset.volume = targetVolume;
		}
		else{
			// With no clip, the main source is silenced and the stored volume is zeroed, so bus
			// changes also keep it silent.
			audioE2_3_TruckRev_Asset.volume = 0;
			volume = 0;
		}
	}

	//Stop function for the event, sometimes useful if one shots need persistant looping audio
	public void audioE2_3_TruckRev_Asset_Stop() {
		if (audioE2_3_TruckRev_Asset != null) {
			audioE2_3_TruckRev_Asset.Stop();
		}
	}

	//Fadeout on the stop function, both can be merged with a bool to activate the fadeout - just for my own organization and definition i currently have it split up
	public IEnumerator _audioE2_3_TruckRev_Asset_Stop(float speed) {
		float startVol = audioE2_3_TruckRev_Asset.volume;
		while(audioE2_3_TruckRev_Asset.volume != 0){
			// Each frame moves the volume by deltaTime / speed, so speed is the seconds a fade
			// from full volume takes. A volume of 0.5 with a speed of 2 stops after about one
			// second of scaled time.
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
			audioE2_3_TruckRev_Asset.volume = startVol;
			yield return null;
		}
		audioE2_3_TruckRev_Asset.Stop();
	}

	//Plays a source after a delay
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		// WaitForSeconds counts scaled time, so a time scale of zero holds the call back.
		yield return new WaitForSeconds (delay);
		s.Play();
	}

	//Bus callbacks - scale the event's own pitch and volume by the values of the bus
	public void AdjustPitchFromBus(float newPitch){
		if(audioE2_3_TruckRev_Asset != null)
			audioE2_3_TruckRev_Asset.pitch = newPitch * pitch;
		// The bus value is kept even without a source, so PlayEvent can apply it later.
		busPitch = newPitch;
	}

	public void AdjustVolumeFromBus(float newVolume){
		if(audioE2_3_TruckRev_Asset != null)
			audioE2_3_TruckRev_Asset.volume = newVolume * volume;
		// Stored so that PlayEvent and the fade-in multiply new clip volumes by the current bus
		// level.
		busVolume = newVolume;
	}
}
