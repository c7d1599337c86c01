using UnityEngine;
using System.Collections;

/* 
AudioEventScript 
The purpose of this script is to playback a related event and play a wwise controlled clip relative to its assigned position within our game hierarchy
*/
public class E2_4_ButtonRaise : AudioEvent {

	public static E2_4_ButtonRaise instance;
	public bool init;
	AudioSource audioE2_4_ButtonRaise_Asset;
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
		audioE2_4_ButtonRaise_Asset = gameObject.AddComponent<AudioSource>();
		// The maximum distance is read from the asset's attenuation setting, used with a custom
		// rolloff.
		audioE2_4_ButtonRaise_Asset.maxDistance = E2_4_ButtonRaise_Asset.ReturnAttenuation();
		audioE2_4_ButtonRaise_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_4_ButtonRaise_Asset.spread = 20f;
		audioE2_4_ButtonRaise_Asset.playOnAwake = false;

		//We get the instance of our AudioBus, and add the two delegate interuptions so we can adjust effects on our bus from addition to our events ones.
		AudioBus bus =  E2_4_ButtonRaise_Asset.ReturnBusInstance();
		// Subscribing comes before the first PlayEvent, and the bus factors default to 1 until the
		// bus calls back.
		bus.OnVolumeAdjustment +=  AdjustVolumeFromBus;
		bus.OnPitchAdjustment +=  AdjustPitchFromBus;

		//By default, the statgroup name is blank. If the event uses a state, we name the state group after the event, loop the event and listen for state changes.
		stateGroupName = E2_4_ButtonRaise_Asset.ReturnStateGroupName();
		if(stateGroupName != string.Empty){
			// A non-empty group from the asset becomes this event's own name, which is the group
			// that StateUpdated matches.
			stateGroupName = "E2_4_ButtonRaise";
			audioE2_4_ButtonRaise_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		

		//Init and play
		init = true;
		PlayEvent();
	}

	//Stops listening for bus and state changes once this object is destroyed
	void OnDestroy () {
		AudioBus bus =  E2_4_ButtonRaise_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -=  AdjustVolumeFromBus;
		bus.OnPitchAdjustment -=  AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	//Each instance object base class has an overwritten PlayEvent function, that can be called from other classes.
	public override void PlayEvent () {
		if(init){
			//Get the wWiseClipInfo provided by the instance script - if its clip name comes back as NULL, we assume no sound has been entered
			WwiseClipInfo w = E2_4_ButtonRaise_Asset.ReturnClip();
			// "NULL" means no sound is assigned: no clip is loaded, nothing plays, and the saved
			// state stays as it was.
			if(w.clipName != "NULL"){
				//If we arent null, we can dip in for extra info. No sound assigned will return a NULL for this.
				lastSavedState = w.initialStateName;

				//Resources.Load of a SFX folder for the clip - the info doesnt actually contain sounds for the project itself, just calls to the resource folder. This is intentional.
				audioE2_4_ButtonRaise_Asset.clip = Resources.Load("SFX/" + w.clipName) as AudioClip;
				// The clip volume is scaled by the bus: 0.6 × 0.5 = 0.3.
				audioE2_4_ButtonRaise_Asset.volume = w.volume * busVolume;
				volume = w.volume;
				audioE2_4_ButtonRaise_Asset.pitch = w.pitch * busPitch;
				pitch = w.pitch;

				//Loop and play
				audioE2_4_ButtonRaise_Asset.loop = w.loop;
				audioE2_4_ButtonRaise_Asset.Play();
			}
		}
		

	}

	//This function is called whenever the state is updated - crossfades from the current clip to the clip for the new state
	public void StateUpdated(string group, string state){
		// Only a new state in this group triggers the crossfade. Repeats and other groups do
		// nothing.
		if(stateGroupName == group && lastSavedState != state){
			// Started first, so it copies the current clip before the second coroutine swaps it.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
		
	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut(){
		float fadeTime = E2_4_ButtonRaise_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_4_ButtonRaise_Asset.clip;
		source2.Play();
		// Time is applied after Play so the copy continues from the main source's position.
		source2.time = audioE2_4_ButtonRaise_Asset.time;
		source2.volume = audioE2_4_ButtonRaise_Asset.volume;
		source2.pitch = audioE2_4_ButtonRaise_Asset.pitch;

		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while (source2.volume > 0) {
			// Real time means a paused game still finishes the fade. With a fade time of 1 and a
			// start volume of 0.8, half a second in gives 0.4.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		// Only the temporary fade-out copy is destroyed.
		Destroy(source2);
	}

	IEnumerator CreateNewStateAtSource1AndFadeIn(){
		WwiseClipInfo w = E2_4_ButtonRaise_Asset.ReturnClip();
		if(w.clipName != "NULL"){
			volume = w.volume;
			float fadeTime = E2_4_ButtonRaise_Asset.ReturnFadeInTime();
			// The current bus level is read once, at the start of the fade-in.
			float targetVolume = volume * busVolume;
			audioE2_4_ButtonRaise_Asset.volume = 0;
			audioE2_4_ButtonRaise_Asset.clip = Resources.Load("SFX/" + w.clipName) as AudioClip;
			audioE2_4_ButtonRaise_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			while (audioE2_4_ButtonRaise_Asset.volume < targetVolume) {
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_4_ButtonRaise_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			// Sets the exact final volume, since the last Lerp step may overshoot.
			audioE2_4_ButtonRaise_Asset.volume = targetVolume;
		}
		else{
			// With no clip, the volume stays at zero through later bus changes.
			audioE2_4_ButtonRaise_Asset.volume = 0;
			volume = 0;
		}
	}

	//Stop function for the event, sometimes useful if one shots need persistant looping audio
	public void audioE2_4_ButtonRaise_Asset_Stop() {
		if (audioE2_4_ButtonRaise_Asset != null) {
			audioE2_4_ButtonRaise_Asset.Stop();
		}
	}

	//Fadeout on the stop function, both can be merged with a bool to activate the fadeout - just for my own organization and definition i currently have it split up
	public IEnumerator _audioE2_4_ButtonRaise_Asset_Stop(float speed) {
		float startVol = audioE2_4_ButtonRaise_Asset.volume;
		while(audioE2_4_ButtonRaise_Asset.volume != 0){
			// The step per frame is deltaTime / speed, so speed is the seconds needed to fade from
			// full volume.
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
			audioE2_4_ButtonRaise_Asset.volume = startVol;
			yield return null;
		}
		audioE2_4_ButtonRaise_Asset.Stop();
	}

	//Plays a source after a delay
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		// Waits in scaled time.
		yield return new WaitForSeconds (delay);
		s.Play();
	}

	//Bus callbacks - scale the event's own pitch and volume by the values of the bus
	public void AdjustPitchFromBus(float newPitch){
		if(audioE2_4_ButtonRaise_Asset != null)
			audioE2_4_ButtonRaise_Asset.pitch = newPitch * pitch;
		// Kept so later plays and fades multiply by the latest bus pitch.
		busPitch = newPitch;
	}

	public void AdjustVolumeFromBus(float newVolume){
		if(audioE2_4_ButtonRaise_Asset != null)
			audioE2_4_ButtonRaise_Asset.volume = newVolume * volume;
		// Kept so later plays and fades multiply by the latest bus volume.
		busVolume = newVolume;
	}
}
