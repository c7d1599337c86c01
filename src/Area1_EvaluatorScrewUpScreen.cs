using UnityEngine;
using System.Collections;

/// <summary>
/// One sound cue: builds its own AudioSource on wake, follows its bus's volume and pitch, plays at
/// once, and crossfades when its state group changes.
/// </summary>
public class Area1_EvaluatorScrewUpScreen : AudioEvent {
	public static Area1_EvaluatorScrewUpScreen instance;
	public bool init = false; //used by the bus manager to see that everything has been init
	
	AudioSource audioArea1_EvaluatorScrewUpScreen_Asset;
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
		audioArea1_EvaluatorScrewUpScreen_Asset = gameObject.AddComponent<AudioSource>();
		audioArea1_EvaluatorScrewUpScreen_Asset.maxDistance = Area1_EvaluatorScrewUpScreen_Asset.ReturnAttenuation();
		audioArea1_EvaluatorScrewUpScreen_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioArea1_EvaluatorScrewUpScreen_Asset.spread = 20.0f;
		audioArea1_EvaluatorScrewUpScreen_Asset.playOnAwake = false;

		AudioBus bus = Area1_EvaluatorScrewUpScreen_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;

		stateGroupName = Area1_EvaluatorScrewUpScreen_Asset.ReturnStateGroupName();
		// Only the presence of a stored name matters; it is then replaced by this class's name,
		// which is what StateUpdated compares against.
		if(stateGroupName != string.Empty){ //if a state group name was stored, that means the audio is supposed to listen for events and change clipsc
			stateGroupName = "Area1_EvaluatorScrewUpScreen"; //default assignment to the event script name
			audioArea1_EvaluatorScrewUpScreen_Asset.loop = true; //defaults to loop
			AudioWrapper.OnStateChange += StateUpdated;
		}
		init = true;
		// Must follow init = true, as PlayEvent does nothing before that.
		PlayEvent();
	}
	public void OnDestroy()
	{
		AudioBus bus = Area1_EvaluatorScrewUpScreen_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	public override void PlayEvent()
	{
		if(init){
			WwiseClipInfo nextClip = Area1_EvaluatorScrewUpScreen_Asset.ReturnClip();
			// "NULL" marks no clip; nothing is loaded or played.
			if(nextClip.clipName != "NULL"){
				lastSavedState = nextClip.initialStateName; //store the current state of the audio.
				audioArea1_EvaluatorScrewUpScreen_Asset.clip = Resources.Load("SFX/"+nextClip.clipName) as AudioClip;
				// Clip volume times bus volume, e.g. 0.8 * 0.5 = 0.4; the clip part is kept for
				// rescaling on bus changes.
				audioArea1_EvaluatorScrewUpScreen_Asset.volume = nextClip.volume*busVolume;
				volume = nextClip.volume;
				audioArea1_EvaluatorScrewUpScreen_Asset.pitch = nextClip.pitch*busPitch;
				pitch = nextClip.pitch;
				audioArea1_EvaluatorScrewUpScreen_Asset.loop = nextClip.loop;
				audioArea1_EvaluatorScrewUpScreen_Asset.Play();
			}
		}
	}
	public void audioArea1_EvaluatorScrewUpScreen_Asset_Stop(){
		if(audioArea1_EvaluatorScrewUpScreen_Asset != null){	
			audioArea1_EvaluatorScrewUpScreen_Asset.Stop();
		}
	}
	public IEnumerator _audioArea1_EvaluatorScrewUpScreen_Asset_Stop(float speed){
		float startVol = audioArea1_EvaluatorScrewUpScreen_Asset.volume;
		// MoveTowards reaches exactly 0, which ends the loop; from 1.0 with speed 2 the fade lasts
		// 2 seconds.
		while(audioArea1_EvaluatorScrewUpScreen_Asset.volume != 0){
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
			audioArea1_EvaluatorScrewUpScreen_Asset.volume = startVol;
			yield return null;
		}
		audioArea1_EvaluatorScrewUpScreen_Asset.Stop();
	}
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay){
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	public void AdjustPitchFromBus(float newPitch){
		if(audioArea1_EvaluatorScrewUpScreen_Asset != null){	
			audioArea1_EvaluatorScrewUpScreen_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	public void AdjustVolumeFromBus(float newVolume){
		if(audioArea1_EvaluatorScrewUpScreen_Asset != null){	
			audioArea1_EvaluatorScrewUpScreen_Asset.volume = newVolume*volume;
		}
		busVolume = newVolume;
	}
	public void StateUpdated(string group, string state){ //our callback from audio wrapper
		//we only start the state change coroutines if it's our state group being addressed, and if it's not the same state we're addressing
		if(stateGroupName == group && lastSavedState != state){
			// Started together: the fade-out copies the current clip and playhead before the
			// fade-in replaces the clip.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			// Updated only on a real change, so repeating the current state does nothing.
			lastSavedState = state;
		}
	}
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut(){
		float fadeTime = Area1_EvaluatorScrewUpScreen_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioArea1_EvaluatorScrewUpScreen_Asset.clip;
		source2.Play();
		source2.time = audioArea1_EvaluatorScrewUpScreen_Asset.time; //keep playhead in line
		source2.volume = audioArea1_EvaluatorScrewUpScreen_Asset.volume; //keep volume in line initially
		source2.pitch = audioArea1_EvaluatorScrewUpScreen_Asset.pitch; //keep pitch in line initially
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while(source2.volume > 0){
			// Uses real time, so a paused or scaled Time.timeScale does not stall the fade; t =
			// elapsed / fadeTime.
			var t = (Time.realtimeSinceStartup - startTime)/fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		// Removes the temporary source added for this crossfade.
		MonoBehaviour.Destroy(source2); //delete the second source when we are done.
	}
	IEnumerator CreateNewStateAtSource1AndFadeIn(){ //get next positive clipname, and fade it in, lerping over time
		WwiseClipInfo info = Area1_EvaluatorScrewUpScreen_Asset.ReturnClip();
		if(info.clipName != "NULL"){
			volume = info.volume;
			float fadeTime = Area1_EvaluatorScrewUpScreen_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			audioArea1_EvaluatorScrewUpScreen_Asset.volume = 0;
			audioArea1_EvaluatorScrewUpScreen_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
			audioArea1_EvaluatorScrewUpScreen_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			// Ends when Lerp reaches the target at t >= 1.
			while(audioArea1_EvaluatorScrewUpScreen_Asset.volume < targetVolume){
				var t = (Time.realtimeSinceStartup - startTime)/fadeTime;
				audioArea1_EvaluatorScrewUpScreen_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			// Pins the last value to the exact target.
			audioArea1_EvaluatorScrewUpScreen_Asset.volume = targetVolume; //match the value with the busvolume so our target volume's odd tails do not mess with our sound.
		}else{
			// No clip for this state: mute the source and zero the clip part so bus changes keep
			// it silent.
			audioArea1_EvaluatorScrewUpScreen_Asset.volume = 0.0f;
			volume = 0.0f;
		}
	}
}
