using UnityEngine;
using System.Collections;

/* 
AudioEventScript 
The purpose of this script is to playback a related event and play a wwise controlled clip relative to its assigned position within our game hierarchy
*/
public class E2_3_WireSpoolCollapse : AudioEvent {

	public static E2_3_WireSpoolCollapse instance;
	public bool init;
	AudioSource audioE2_3_WireSpoolCollapse_Asset;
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
		audioE2_3_WireSpoolCollapse_Asset = gameObject.AddComponent<AudioSource>();
		// The audible range comes from the asset's attenuation value and falls off along the
		// custom rolloff curve.
		audioE2_3_WireSpoolCollapse_Asset.maxDistance = E2_3_WireSpoolCollapse_Asset.ReturnAttenuation();
		audioE2_3_WireSpoolCollapse_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_3_WireSpoolCollapse_Asset.spread = 20f;
		audioE2_3_WireSpoolCollapse_Asset.playOnAwake = false;

		//We get the instance of our AudioBus, and add the two delegate interuptions so we can adjust effects on our bus from addition to our events ones.
		AudioBus bus =  E2_3_WireSpoolCollapse_Asset.ReturnBusInstance();
		// The bus handlers are subscribed before PlayEvent runs, and busVolume and busPitch stay
		// at 1 until the bus first reports a value.
		bus.OnVolumeAdjustment +=  AdjustVolumeFromBus;
		bus.OnPitchAdjustment +=  AdjustPitchFromBus;

		//By default, the statgroup name is blank. If the event uses a state, we name the state group after the event, loop the event and listen for state changes.
		stateGroupName = E2_3_WireSpoolCollapse_Asset.ReturnStateGroupName();
		if(stateGroupName != string.Empty){
			// Any non-empty name from the asset is replaced with the event's own name, so only
			// state changes sent for this group name reach the crossfade.
			stateGroupName = "E2_3_WireSpoolCollapse";
			audioE2_3_WireSpoolCollapse_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		

		//Init and play
		init = true;
		PlayEvent();
	}

	//OnDestroy() removes the bus and state listeners added in Awake so no callbacks reach this object once it is gone
	void OnDestroy () {
		AudioBus bus = E2_3_WireSpoolCollapse_Asset.ReturnBusInstance();
		if(bus != null){
			bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
			bus.OnPitchAdjustment -= AdjustPitchFromBus;
		}
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	//Each instance object base class has an overwritten PlayEvent function, that can be called from other classes.
	public override void PlayEvent () {
		if(init){
			//Get the wWiseClipInfo provided by the instance script - if its clip name comes back as NULL, we assume no sound has been entered
			WwiseClipInfo w = E2_3_WireSpoolCollapse_Asset.ReturnClip();
			// The string "NULL" marks an event with no sound. Nothing is loaded or played, and the
			// last saved state is left unchanged.
			if(w.clipName != "NULL"){
				//If we arent null, we can dip in for extra info. No sound assigned will return a NULL for this.
				lastSavedState = w.initialStateName;

				//Resources.Load of a SFX folder for the clip - the info doesnt actually contain sounds for the project itself, just calls to the resource folder. This is intentional.
				audioE2_3_WireSpoolCollapse_Asset.clip = Resources.Load("SFX/" + w.clipName) as AudioClip;
				// The bus factor is applied at play time too, not only when the bus changes.
				audioE2_3_WireSpoolCollapse_Asset.volume = w.volume * busVolume;
				volume = w.volume;
				audioE2_3_WireSpoolCollapse_Asset.pitch = w.pitch * busPitch;
				pitch = w.pitch;

				//Loop and play
				audioE2_3_WireSpoolCollapse_Asset.loop = w.loop;
				audioE2_3_WireSpoolCollapse_Asset.Play();
			}
		}
		

	}

	//This function is called whenever the state is updated - crossfades from the current clip to the clip for the new state
	public void StateUpdated(string group, string state){
		// The update is ignored for other groups and for a repeat of the current state, so sending
		// the same state twice does not start a second crossfade.
		if(stateGroupName == group && lastSavedState != state){
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			// Saved after both fades are started, so the comparison above is made against the
			// state that was playing before this change.
			lastSavedState = state;
		}
		
	}

	/// <summary>
	/// Starts before the fade-in within the same call, so this part copies the outgoing sound
	/// before the main source gets the new clip.
	/// </summary>
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut(){
		float fadeTime = E2_3_WireSpoolCollapse_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_3_WireSpoolCollapse_Asset.clip;
		source2.Play();
		// Setting the time after Play picks the copy up at the main source's position.
		source2.time = audioE2_3_WireSpoolCollapse_Asset.time;
		source2.volume = audioE2_3_WireSpoolCollapse_Asset.volume;
		source2.pitch = audioE2_3_WireSpoolCollapse_Asset.pitch;

		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while (source2.volume > 0) {
			// Real time keeps the fade running when the game is paused. Once elapsed time reaches
			// the fade time, t is clamped at 1 and the volume reaches 0, which ends the loop.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		Destroy(source2);
	}

	IEnumerator CreateNewStateAtSource1AndFadeIn(){
		WwiseClipInfo w = E2_3_WireSpoolCollapse_Asset.ReturnClip();
		// With no clip, both the source and the stored volume go to 0, and bus changes then
		// multiply 0.
		if(w.clipName != "NULL"){
			volume = w.volume;
			float fadeTime = E2_3_WireSpoolCollapse_Asset.ReturnFadeInTime();
			// Target = clip volume × bus volume. For example, 1.0 × 0.7 gives 0.7.
			float targetVolume = volume * busVolume;
			audioE2_3_WireSpoolCollapse_Asset.volume = 0;
			audioE2_3_WireSpoolCollapse_Asset.clip = Resources.Load("SFX/" + w.clipName) as AudioClip;
			audioE2_3_WireSpoolCollapse_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			while (audioE2_3_WireSpoolCollapse_Asset.volume < targetVolume) {
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_3_WireSpoolCollapse_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			// Sets the exact target after the last Lerp step.
			audioE2_3_WireSpoolCollapse_Asset.volume = targetVolume;
		}
		else{
			audioE2_3_WireSpoolCollapse_Asset.volume = 0;
			volume = 0;
		}
	}

	//Stop function for the event, sometimes useful if one shots need persistant looping audio
	public void audioE2_3_WireSpoolCollapse_Asset_Stop() {
		if (audioE2_3_WireSpoolCollapse_Asset != null) {
			audioE2_3_WireSpoolCollapse_Asset.Stop();
		}
	}

	//Fadeout on the stop function, both can be merged with a bool to activate the fadeout - just for my own organization and definition i currently have it split up
	public IEnumerator _audioE2_3_WireSpoolCollapse_Asset_Stop(float speed) {
		float startVol = audioE2_3_WireSpoolCollapse_Asset.volume;
		while(audioE2_3_WireSpoolCollapse_Asset.volume != 0){
			// Each frame takes deltaTime / speed off the volume. A speed of 4 clears a full volume
			// of 1 in about four seconds of scaled time.
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
			audioE2_3_WireSpoolCollapse_Asset.volume = startVol;
			yield return null;
		}
		audioE2_3_WireSpoolCollapse_Asset.Stop();
	}

	//Plays a source after a delay
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		// The delay is in scaled seconds.
		yield return new WaitForSeconds (delay);
		s.Play();
	}

	//Bus callbacks - scale the event's own pitch and volume by the values of the bus
	public void AdjustPitchFromBus(float newPitch){
		if(audioE2_3_WireSpoolCollapse_Asset != null)
			audioE2_3_WireSpoolCollapse_Asset.pitch = newPitch * pitch;
		// The bus pitch is recorded even if the source is gone, so later plays multiply it into
		// the clip pitch.
		busPitch = newPitch;
	}

	public void AdjustVolumeFromBus(float newVolume){
		if(audioE2_3_WireSpoolCollapse_Asset != null)
			audioE2_3_WireSpoolCollapse_Asset.volume = newVolume * volume;
		// The event volume and the bus volume are kept separately and only multiplied here, so
		// neither overwrites the other.
		busVolume = newVolume;
	}
}
