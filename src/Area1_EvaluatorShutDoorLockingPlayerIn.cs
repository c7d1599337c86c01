using UnityEngine;
using System.Collections;

/// <summary>
/// One sound cue: one AudioSource, tied to its bus's volume and pitch, played on wake, crossfaded
/// when its state group changes.
/// </summary>
public class Area1_EvaluatorShutDoorLockingPlayerIn : AudioEvent {
	public static Area1_EvaluatorShutDoorLockingPlayerIn instance;
	public bool init = false; //used by the bus manager to see that everything has been init
	
	AudioSource audioArea1_EvaluatorShutDoorLockingPlayerIn_Asset;
	public string stateGroupName = string.Empty; //used to find the state groupname when one of the states is called
	public string lastSavedState = string.Empty; //used to store the last state so the audio may change when there are consequtive calls to the same state
	float volume = 1.0f;
	float busVolume = 1.0f;
	float pitch = 1.0f;
	float busPitch = 1.0f;

	public void Awake()
	{
		instance = this;

		 //Instantiate the object
		audioArea1_EvaluatorShutDoorLockingPlayerIn_Asset = gameObject.AddComponent<AudioSource>();
		audioArea1_EvaluatorShutDoorLockingPlayerIn_Asset.maxDistance = Area1_EvaluatorShutDoorLockingPlayerIn_Asset.ReturnAttenuation();
		audioArea1_EvaluatorShutDoorLockingPlayerIn_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioArea1_EvaluatorShutDoorLockingPlayerIn_Asset.spread = 20.0f;
		audioArea1_EvaluatorShutDoorLockingPlayerIn_Asset.playOnAwake = false;

		AudioBus bus = Area1_EvaluatorShutDoorLockingPlayerIn_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;

		stateGroupName = Area1_EvaluatorShutDoorLockingPlayerIn_Asset.ReturnStateGroupName();
		// A non-empty stored name turns on state listening, but the name used for matching becomes
		// this class's name.
		if(stateGroupName != string.Empty){ //if a state group name was stored, that means the audio is supposed to listen for events and change clipsc
			stateGroupName = "Area1_EvaluatorShutDoorLockingPlayerIn"; //default assignment to the event script name
			// Looping is set here, but PlayEvent then overwrites loop from the clip info.
			audioArea1_EvaluatorShutDoorLockingPlayerIn_Asset.loop = true; //defaults to loop
			AudioWrapper.OnStateChange += StateUpdated;
		}
		init = true;
		// After init = true, because PlayEvent checks it.
		PlayEvent();
	}
	public void OnDestroy()
	{
		AudioBus bus = Area1_EvaluatorShutDoorLockingPlayerIn_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	public override void PlayEvent()
	{
		if(init){
			WwiseClipInfo nextClip = Area1_EvaluatorShutDoorLockingPlayerIn_Asset.ReturnClip();
			// "NULL" means there is no clip; the source is left unplayed.
			if(nextClip.clipName != "NULL"){
				lastSavedState = nextClip.initialStateName; //store the current state of the audio.
				audioArea1_EvaluatorShutDoorLockingPlayerIn_Asset.clip = Resources.Load("SFX/"+nextClip.clipName) as AudioClip;
				// Volume = clip volume * bus volume, e.g. 1.0 * 0.6 = 0.6; the clip part is stored
				// for later bus changes.
				audioArea1_EvaluatorShutDoorLockingPlayerIn_Asset.volume = nextClip.volume*busVolume;
				volume = nextClip.volume;
				audioArea1_EvaluatorShutDoorLockingPlayerIn_Asset.pitch = nextClip.pitch*busPitch;
				pitch = nextClip.pitch;
				audioArea1_EvaluatorShutDoorLockingPlayerIn_Asset.loop = nextClip.loop;
				audioArea1_EvaluatorShutDoorLockingPlayerIn_Asset.Play();
			}
		}
	}
	public void audioArea1_EvaluatorShutDoorLockingPlayerIn_Asset_Stop(){
		if(audioArea1_EvaluatorShutDoorLockingPlayerIn_Asset != null){	
			audioArea1_EvaluatorShutDoorLockingPlayerIn_Asset.Stop();
		}
	}
	public IEnumerator _audioArea1_EvaluatorShutDoorLockingPlayerIn_Asset_Stop(float speed){
		float startVol = audioArea1_EvaluatorShutDoorLockingPlayerIn_Asset.volume;
		// MoveTowards hits 0 exactly, so the loop ends; speed is the seconds to fall from 1.0 to
		// 0.
		while(audioArea1_EvaluatorShutDoorLockingPlayerIn_Asset.volume != 0){
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
			audioArea1_EvaluatorShutDoorLockingPlayerIn_Asset.volume = startVol;
			yield return null;
		}
		audioArea1_EvaluatorShutDoorLockingPlayerIn_Asset.Stop();
	}
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay){
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	public void AdjustPitchFromBus(float newPitch){
		if(audioArea1_EvaluatorShutDoorLockingPlayerIn_Asset != null){	
			audioArea1_EvaluatorShutDoorLockingPlayerIn_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	public void AdjustVolumeFromBus(float newVolume){
		if(audioArea1_EvaluatorShutDoorLockingPlayerIn_Asset != null){	
			// Rescales the stored clip volume by the new bus volume, e.g. 0.5 * 0.8 = 0.4.
			audioArea1_EvaluatorShutDoorLockingPlayerIn_Asset.volume = newVolume*volume;
		}
		busVolume = newVolume;
	}
	public void StateUpdated(string group, string state){ //our callback from audio wrapper
		//we only start the state change coroutines if it's our state group being addressed, and if it's not the same state we're addressing
		if(stateGroupName == group && lastSavedState != state){
			// Order matters within the frame: the fade-out copies the old clip before the fade-in
			// loads the new one onto the main source.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			// Repeated calls with the current state are ignored after this.
			lastSavedState = state;
		}
	}
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut(){
		float fadeTime = Area1_EvaluatorShutDoorLockingPlayerIn_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioArea1_EvaluatorShutDoorLockingPlayerIn_Asset.clip;
		source2.Play();
		source2.time = audioArea1_EvaluatorShutDoorLockingPlayerIn_Asset.time; //keep playhead in line
		source2.volume = audioArea1_EvaluatorShutDoorLockingPlayerIn_Asset.volume; //keep volume in line initially
		source2.pitch = audioArea1_EvaluatorShutDoorLockingPlayerIn_Asset.pitch; //keep pitch in line initially
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while(source2.volume > 0){
			// Real time, so the fade runs regardless of Time.timeScale.
			var t = (Time.realtimeSinceStartup - startTime)/fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		// Each state change adds one source; this removes it when faded out.
		MonoBehaviour.Destroy(source2); //delete the second source when we are done.
	}
	IEnumerator CreateNewStateAtSource1AndFadeIn(){ //get next positive clipname, and fade it in, lerping over time
		WwiseClipInfo info = Area1_EvaluatorShutDoorLockingPlayerIn_Asset.ReturnClip();
		if(info.clipName != "NULL"){
			volume = info.volume;
			float fadeTime = Area1_EvaluatorShutDoorLockingPlayerIn_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			audioArea1_EvaluatorShutDoorLockingPlayerIn_Asset.volume = 0;
			audioArea1_EvaluatorShutDoorLockingPlayerIn_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
			audioArea1_EvaluatorShutDoorLockingPlayerIn_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			// Stops once Lerp reaches targetVolume.
			while(audioArea1_EvaluatorShutDoorLockingPlayerIn_Asset.volume < targetVolume){
				var t = (Time.realtimeSinceStartup - startTime)/fadeTime;
				audioArea1_EvaluatorShutDoorLockingPlayerIn_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			// Sets the exact target after the fade loop.
			audioArea1_EvaluatorShutDoorLockingPlayerIn_Asset.volume = targetVolume; //match the value with the busvolume so our target volume's odd tails do not mess with our sound.
		}else{
			// A state with no clip mutes the source and zeroes its clip part.
			audioArea1_EvaluatorShutDoorLockingPlayerIn_Asset.volume = 0.0f;
			volume = 0.0f;
		}
	}
}
