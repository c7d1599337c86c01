using UnityEngine;
using System.Collections;

/* 
AudioEventScript 
The purpose of this script is to playback a related event and play a wwise controlled clip relative to its assigned position within our game hierarchy
*/
public class E2_4_CircutboardInsert : AudioEvent {

	public static E2_4_CircutboardInsert instance;
	public bool init;
	AudioSource audioE2_4_CircutboardInsert_Asset;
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
		audioE2_4_CircutboardInsert_Asset = gameObject.AddComponent<AudioSource>();
		// The range comes from the asset's attenuation setting, with a custom rolloff curve.
		audioE2_4_CircutboardInsert_Asset.maxDistance = E2_4_CircutboardInsert_Asset.ReturnAttenuation();
		audioE2_4_CircutboardInsert_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_4_CircutboardInsert_Asset.spread = 20f;
		audioE2_4_CircutboardInsert_Asset.playOnAwake = false;

		//We get the instance of our AudioBus, and add the two delegate interuptions so we can adjust effects on our bus from addition to our events ones.
		AudioBus bus =  E2_4_CircutboardInsert_Asset.ReturnBusInstance();
		// Hooked up before PlayEvent, and the bus factors are 1 until the bus first fires.
		bus.OnVolumeAdjustment +=  AdjustVolumeFromBus;
		bus.OnPitchAdjustment +=  AdjustPitchFromBus;

		//By default, the statgroup name is blank. If the event uses a state, we name the state group after the event, loop the event and listen for state changes.
		stateGroupName = E2_4_CircutboardInsert_Asset.ReturnStateGroupName();
		if(stateGroupName != string.Empty){
			// The asset's group name only switches state handling on. The group that is matched is
			// this event's own name.
			stateGroupName = "E2_4_CircutboardInsert";
			audioE2_4_CircutboardInsert_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		

		//Init and play
		init = true;
		PlayEvent();
	}

	public void OnDestroy () {
		AudioBus bus =  E2_4_CircutboardInsert_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -=  AdjustVolumeFromBus;
		bus.OnPitchAdjustment -=  AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	//Each instance object base class has an overwritten PlayEvent function, that can be called from other classes.
	public override void PlayEvent () {
		if(init){
			//Get the wWiseClipInfo provided by the instance script - if its clip name comes back as NULL, we assume no sound has been entered
			WwiseClipInfo w = E2_4_CircutboardInsert_Asset.ReturnClip();
			// The sentinel string "NULL" means there is no sound, so nothing is loaded or played.
			if(w.clipName != "NULL"){
				//If we arent null, we can dip in for extra info. No sound assigned will return a NULL for this.
				lastSavedState = w.initialStateName;

				//Resources.Load of a SFX folder for the clip - the info doesnt actually contain sounds for the project itself, just calls to the resource folder. This is intentional.
				audioE2_4_CircutboardInsert_Asset.clip = Resources.Load("SFX/" + w.clipName) as AudioClip;
				// The played volume is the clip volume times the bus volume: 0.9 × 0.5 = 0.45.
				audioE2_4_CircutboardInsert_Asset.volume = w.volume * busVolume;
				volume = w.volume;
				audioE2_4_CircutboardInsert_Asset.pitch = w.pitch * busPitch;
				pitch = w.pitch;

				//Loop and play
				audioE2_4_CircutboardInsert_Asset.loop = w.loop;
				audioE2_4_CircutboardInsert_Asset.Play();
			}
		}
		

	}

	//This function is called whenever the state is updated - crossfades from the current clip to the clip for the new state
	public void StateUpdated(string group, string state){
		// A state already playing, or one from another group, is ignored.
		if(stateGroupName == group && lastSavedState != state){
			// Must start before the fade-in, because it copies the main source's clip and volume
			// before they are replaced.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
		
	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut(){
		float fadeTime = E2_4_CircutboardInsert_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_4_CircutboardInsert_Asset.clip;
		source2.Play();
		// Setting time after Play lines the copy up with the main source.
		source2.time = audioE2_4_CircutboardInsert_Asset.time;
		source2.volume = audioE2_4_CircutboardInsert_Asset.volume;
		source2.pitch = audioE2_4_CircutboardInsert_Asset.pitch;

		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while (source2.volume > 0) {
			// Real-time fade, unaffected by timeScale. With a fade time of 3 and a start volume of
			// 0.9, 1.5 seconds in gives 0.45.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		// Removes only the temporary copy.
		Destroy(source2);
	}

	IEnumerator CreateNewStateAtSource1AndFadeIn(){
		WwiseClipInfo w = E2_4_CircutboardInsert_Asset.ReturnClip();
		if(w.clipName != "NULL"){
			volume = w.volume;
			float fadeTime = E2_4_CircutboardInsert_Asset.ReturnFadeInTime();
			// The fade target includes the bus level read at this moment.
			float targetVolume = volume * busVolume;
			audioE2_4_CircutboardInsert_Asset.volume = 0;
			audioE2_4_CircutboardInsert_Asset.clip = Resources.Load("SFX/" + w.clipName) as AudioClip;
			audioE2_4_CircutboardInsert_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			while (audioE2_4_CircutboardInsert_Asset.volume < targetVolume) {
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_4_CircutboardInsert_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			// Sets the target exactly once the loop ends.
			audioE2_4_CircutboardInsert_Asset.volume = targetVolume;
		}
		else{
			// No clip means the source is silenced and the stored volume is zeroed.
			audioE2_4_CircutboardInsert_Asset.volume = 0;
			volume = 0;
		}
	}

	//Stop function for the event, sometimes useful if one shots need persistant looping audio
	public void audioE2_4_CircutboardInsert_Asset_Stop() {
		if (audioE2_4_CircutboardInsert_Asset != null) {
			audioE2_4_CircutboardInsert_Asset.Stop();
		}
	}

	//Fadeout on the stop function, both can be merged with a bool to activate the fadeout - just for my own organization and definition i currently have it split up
	public IEnumerator _audioE2_4_CircutboardInsert_Asset_Stop(float speed) {
		float startVol = audioE2_4_CircutboardInsert_Asset.volume;
		while(audioE2_4_CircutboardInsert_Asset.volume != 0){
			// The volume falls by deltaTime / speed per frame. A volume of 0.3 with a speed of 1
			// takes about 0.3 scaled seconds.
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
			audioE2_4_CircutboardInsert_Asset.volume = startVol;
			yield return null;
		}
		audioE2_4_CircutboardInsert_Asset.Stop();
	}

	//Plays a source after a delay
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		// Counted in scaled seconds.
		yield return new WaitForSeconds (delay);
		s.Play();
	}

	//Bus callbacks - scale the event's own pitch and volume by the values of the bus
	public void AdjustPitchFromBus(float newPitch){
		if(audioE2_4_CircutboardInsert_Asset != null)
			audioE2_4_CircutboardInsert_Asset.pitch = newPitch * pitch;
		// Recorded even without a source, for use by later plays.
		busPitch = newPitch;
	}

	public void AdjustVolumeFromBus(float newVolume){
		if(audioE2_4_CircutboardInsert_Asset != null)
			audioE2_4_CircutboardInsert_Asset.volume = newVolume * volume;
		// Recorded so the next play or fade-in uses this bus level.
		busVolume = newVolume;
	}
}
