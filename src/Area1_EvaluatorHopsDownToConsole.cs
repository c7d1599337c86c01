using UnityEngine;
using System.Collections;

/// <summary>
/// One sound cue: builds its own AudioSource on wake, follows its bus's volume and pitch, plays at
/// once, and crossfades to a new clip when its state group changes.
/// </summary>
public class Area1_EvaluatorHopsDownToConsole : AudioEvent {
	public static Area1_EvaluatorHopsDownToConsole instance;
	public bool init = false; //used by the bus manager to see that everything has been init
	
	AudioSource audioArea1_EvaluatorHopsDownToConsole_Asset;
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
		audioArea1_EvaluatorHopsDownToConsole_Asset = gameObject.AddComponent<AudioSource>();
		audioArea1_EvaluatorHopsDownToConsole_Asset.maxDistance = Area1_EvaluatorHopsDownToConsole_Asset.ReturnAttenuation();
		audioArea1_EvaluatorHopsDownToConsole_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioArea1_EvaluatorHopsDownToConsole_Asset.spread = 20.0f;
		audioArea1_EvaluatorHopsDownToConsole_Asset.playOnAwake = false;

		AudioBus bus = Area1_EvaluatorHopsDownToConsole_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;

		stateGroupName = Area1_EvaluatorHopsDownToConsole_Asset.ReturnStateGroupName();
		// Only the presence of a stored name matters; it is then replaced by this class's name, so
		// StateUpdated matches on "Area1_EvaluatorHopsDownToConsole", not on the stored name.
		if(stateGroupName != string.Empty){ //if a state group name was stored, that means the audio is supposed to listen for events and change clipsc
			stateGroupName = "Area1_EvaluatorHopsDownToConsole"; //default assignment to the event script name
			audioArea1_EvaluatorHopsDownToConsole_Asset.loop = true; //defaults to loop
			AudioWrapper.OnStateChange += StateUpdated;
		}
		init = true;
		// Runs after init is set, since PlayEvent does nothing while init is false.
		PlayEvent();
	}
	public void OnDestroy()
	{
		AudioBus bus = Area1_EvaluatorHopsDownToConsole_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	public override void PlayEvent()
	{
		if(init){
			WwiseClipInfo nextClip = Area1_EvaluatorHopsDownToConsole_Asset.ReturnClip();
			// "NULL" as the clip name means no clip, so the source keeps no clip and stays silent.
			if(nextClip.clipName != "NULL"){
				lastSavedState = nextClip.initialStateName; //store the current state of the audio.
				audioArea1_EvaluatorHopsDownToConsole_Asset.clip = Resources.Load("SFX/"+nextClip.clipName) as AudioClip;
				// Effective volume is clip volume times bus volume, e.g. 0.8 * 0.5 = 0.4; the clip
				// part is kept in volume so later bus changes can rescale it.
				audioArea1_EvaluatorHopsDownToConsole_Asset.volume = nextClip.volume*busVolume;
				volume = nextClip.volume;
				audioArea1_EvaluatorHopsDownToConsole_Asset.pitch = nextClip.pitch*busPitch;
				pitch = nextClip.pitch;
				audioArea1_EvaluatorHopsDownToConsole_Asset.loop = nextClip.loop;
				audioArea1_EvaluatorHopsDownToConsole_Asset.Play();
			}
		}
	}
	public void audioArea1_EvaluatorHopsDownToConsole_Asset_Stop(){
		if(audioArea1_EvaluatorHopsDownToConsole_Asset != null){	
			audioArea1_EvaluatorHopsDownToConsole_Asset.Stop();
		}
	}
	public IEnumerator _audioArea1_EvaluatorHopsDownToConsole_Asset_Stop(float speed){
		float startVol = audioArea1_EvaluatorHopsDownToConsole_Asset.volume;
		// MoveTowards lands exactly on 0, so the exact comparison ends the loop; a fade from 1.0
		// with speed 2 takes 2 seconds.
		while(audioArea1_EvaluatorHopsDownToConsole_Asset.volume != 0){
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
			audioArea1_EvaluatorHopsDownToConsole_Asset.volume = startVol;
			yield return null;
		}
		audioArea1_EvaluatorHopsDownToConsole_Asset.Stop();
	}
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay){
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	public void AdjustPitchFromBus(float newPitch){
		if(audioArea1_EvaluatorHopsDownToConsole_Asset != null){	
			audioArea1_EvaluatorHopsDownToConsole_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	public void AdjustVolumeFromBus(float newVolume){
		if(audioArea1_EvaluatorHopsDownToConsole_Asset != null){	
			audioArea1_EvaluatorHopsDownToConsole_Asset.volume = newVolume*volume;
		}
		busVolume = newVolume;
	}
	public void StateUpdated(string group, string state){ //our callback from audio wrapper
		//we only start the state change coroutines if it's our state group being addressed, and if it's not the same state we're addressing
		if(stateGroupName == group && lastSavedState != state){
			// Both coroutines start in the same frame: the fade-out copies the old clip, playhead
			// and volume before the fade-in swaps the clip on the main source.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			// Set after the coroutines start; a repeat of the same state is then ignored until a
			// different one arrives.
			lastSavedState = state;
		}
	}
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut(){
		float fadeTime = Area1_EvaluatorHopsDownToConsole_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioArea1_EvaluatorHopsDownToConsole_Asset.clip;
		source2.Play();
		source2.time = audioArea1_EvaluatorHopsDownToConsole_Asset.time; //keep playhead in line
		source2.volume = audioArea1_EvaluatorHopsDownToConsole_Asset.volume; //keep volume in line initially
		source2.pitch = audioArea1_EvaluatorHopsDownToConsole_Asset.pitch; //keep pitch in line initially
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while(source2.volume > 0){
			// Real time is used, so the fade ignores Time.timeScale; with a fade time of 2, t
			// reaches 0.5 after one second.
			var t = (Time.realtimeSinceStartup - startTime)/fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		// The extra source is added per state change and removed here once silent.
		MonoBehaviour.Destroy(source2); //delete the second source when we are done.
	}
	IEnumerator CreateNewStateAtSource1AndFadeIn(){ //get next positive clipname, and fade it in, lerping over time
		WwiseClipInfo info = Area1_EvaluatorHopsDownToConsole_Asset.ReturnClip();
		if(info.clipName != "NULL"){
			volume = info.volume;
			float fadeTime = Area1_EvaluatorHopsDownToConsole_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			audioArea1_EvaluatorHopsDownToConsole_Asset.volume = 0;
			audioArea1_EvaluatorHopsDownToConsole_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
			audioArea1_EvaluatorHopsDownToConsole_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			// The loop ends once Lerp reaches targetVolume at t >= 1.
			while(audioArea1_EvaluatorHopsDownToConsole_Asset.volume < targetVolume){
				var t = (Time.realtimeSinceStartup - startTime)/fadeTime;
				audioArea1_EvaluatorHopsDownToConsole_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			// Lerp may stop just short of or on the target; this pins the final value.
			audioArea1_EvaluatorHopsDownToConsole_Asset.volume = targetVolume; //match the value with the busvolume so our target volume's odd tails do not mess with our sound.
		}else{
			// With no clip for the new state, the main source is muted and its clip part set to 0,
			// so later bus changes keep it silent.
			audioArea1_EvaluatorHopsDownToConsole_Asset.volume = 0.0f;
			volume = 0.0f;
		}
	}
}
