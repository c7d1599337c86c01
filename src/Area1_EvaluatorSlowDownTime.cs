using UnityEngine;
using System.Collections;

/// <summary>
/// Two sources: a heartbeat loop and the slow-down clip, both on the heartbeat asset's bus; it also
/// slows the environmental and music buses.
/// </summary>
public class Area1_EvaluatorSlowDownTime : AudioEvent {
	public static Area1_EvaluatorSlowDownTime instance;
	public bool init = false; //used by the bus manager to see that everything has been init
	
	AudioSource audioPlayer_HeartBeatLoop_Asset;
	AudioSource audioSlowDownTime_Asset;
	public string stateGroupName = string.Empty; //used to find the state groupname when one of the states is called
	public string lastSavedState = string.Empty; //used to store the last state so the audio may change when there are consequtive calls to the same state
	float volume = 1.0f;
	float slowDownTimeVolume = 1.0f;
	float busVolume = 1.0f;
	float pitch = 1.0f;
	float busPitch = 1.0f;

	public void Awake()
	{
		instance = this;

		 //Instantiate the object
		audioPlayer_HeartBeatLoop_Asset = gameObject.AddComponent<AudioSource>();
		audioPlayer_HeartBeatLoop_Asset.maxDistance = Player_HeartBeatLoop_Asset.ReturnAttenuation();
		audioPlayer_HeartBeatLoop_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioPlayer_HeartBeatLoop_Asset.spread = 20.0f;
		audioPlayer_HeartBeatLoop_Asset.playOnAwake = false;
		audioSlowDownTime_Asset = gameObject.AddComponent<AudioSource>();
		audioSlowDownTime_Asset.maxDistance = SlowDownTime_Asset.ReturnAttenuation();
		audioSlowDownTime_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioSlowDownTime_Asset.spread = 20.0f;
		audioSlowDownTime_Asset.playOnAwake = false;

		// Only the heartbeat asset's bus is followed; both sources take its volume and pitch.
		AudioBus bus = Player_HeartBeatLoop_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;

		// The state group comes from the heartbeat asset, and only the heartbeat source crossfades
		// on state changes.
		stateGroupName = Player_HeartBeatLoop_Asset.ReturnStateGroupName();
		if(stateGroupName != string.Empty){ //if a state group name was stored, that means the audio is supposed to listen for events and change clipsc
			stateGroupName = "Area1_EvaluatorSlowDownTime"; //default assignment to the event script name
			audioPlayer_HeartBeatLoop_Asset.loop = true; //defaults to loop
			AudioWrapper.OnStateChange += StateUpdated;
		}
		init = true;
		PlayEvent();
	}
	public void OnDestroy()
	{
		AudioBus bus = Player_HeartBeatLoop_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	public override void PlayEvent()
	{
		if(init){
			WwiseClipInfo nextClip = Player_HeartBeatLoop_Asset.ReturnClip();
			if(nextClip.clipName != "NULL"){
				lastSavedState = nextClip.initialStateName; //store the current state of the audio.
				audioPlayer_HeartBeatLoop_Asset.clip = Resources.Load("SFX/"+nextClip.clipName) as AudioClip;
				audioPlayer_HeartBeatLoop_Asset.volume = nextClip.volume*busVolume;
				volume = nextClip.volume;
				audioPlayer_HeartBeatLoop_Asset.pitch = nextClip.pitch*busPitch;
				pitch = nextClip.pitch;
				audioPlayer_HeartBeatLoop_Asset.loop = nextClip.loop;
				audioPlayer_HeartBeatLoop_Asset.Play();

			}
			WwiseClipInfo nextClip2 = SlowDownTime_Asset.ReturnClip();
			if(nextClip2.clipName != "NULL"){
				// Written after the heartbeat values, so lastSavedState ends up from the slow-down
				// clip when both clips exist.
				lastSavedState = nextClip2.initialStateName; //store the current state of the audio.
				audioSlowDownTime_Asset.clip = Resources.Load("SFX/"+nextClip2.clipName) as AudioClip;
				audioSlowDownTime_Asset.volume = nextClip2.volume*busVolume;
				slowDownTimeVolume = nextClip2.volume;
				audioSlowDownTime_Asset.pitch = nextClip2.pitch*busPitch;
				pitch = nextClip2.pitch;
				audioSlowDownTime_Asset.loop = nextClip2.loop;
				audioSlowDownTime_Asset.Play();

			}
			// Applied whenever PlayEvent runs after init, even if both clips are "NULL"; the
			// arguments' meaning lies in SetPitch.
			Environmental_Bus.instance.SetPitch(0, 3.0f, 0.5f);
			Music_Bus.instance.SetPitch(0, 3.0f, 0.5f);
		}
	}
	public void audioPlayer_HeartBeatLoop_Asset_Stop(){
		if(audioPlayer_HeartBeatLoop_Asset != null){	
			audioPlayer_HeartBeatLoop_Asset.Stop();
		}
	}
	public IEnumerator _audioPlayer_HeartBeatLoop_Asset_Stop(float speed){
		float startVol = audioPlayer_HeartBeatLoop_Asset.volume;
		while(audioPlayer_HeartBeatLoop_Asset.volume != 0){
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
			audioPlayer_HeartBeatLoop_Asset.volume = startVol;
			yield return null;
		}
		audioPlayer_HeartBeatLoop_Asset.Stop();
	}
	public void audioSlowDownTime_Asset_Stop(){
		if(audioSlowDownTime_Asset != null){	
			audioSlowDownTime_Asset.Stop();
		}
	}
	public IEnumerator _audioSlowDownTime_Asset_Stop(float speed){
		float startVol = audioSlowDownTime_Asset.volume;
		while(audioSlowDownTime_Asset.volume != 0){
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
			audioSlowDownTime_Asset.volume = startVol;
			yield return null;
		}
		audioSlowDownTime_Asset.Stop();
	}
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay){
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	public void AdjustPitchFromBus(float newPitch){
		if(audioPlayer_HeartBeatLoop_Asset != null){	
			audioPlayer_HeartBeatLoop_Asset.pitch = newPitch * pitch;
		}
		if(audioSlowDownTime_Asset != null){	
			audioSlowDownTime_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	public void AdjustVolumeFromBus(float newVolume){
		if(audioPlayer_HeartBeatLoop_Asset != null){	
			audioPlayer_HeartBeatLoop_Asset.volume = newVolume*volume;
		}
		if(audioSlowDownTime_Asset != null){	
			audioSlowDownTime_Asset.volume = newVolume*slowDownTimeVolume;
		}
		busVolume = newVolume;
	}
	public void StateUpdated(string group, string state){ //our callback from audio wrapper
		//we only start the state change coroutines if it's our state group being addressed, and if it's not the same state we're addressing
		if(stateGroupName == group && lastSavedState != state){
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	/// <summary>
	/// Crossfades only the heartbeat source; the slow-down source is left as is.
	/// </summary>
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut(){
		float fadeTime = Player_HeartBeatLoop_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioPlayer_HeartBeatLoop_Asset.clip;
		source2.Play();
		source2.time = audioPlayer_HeartBeatLoop_Asset.time; //keep playhead in line
		source2.volume = audioPlayer_HeartBeatLoop_Asset.volume; //keep volume in line initially
		source2.pitch = audioPlayer_HeartBeatLoop_Asset.pitch; //keep pitch in line initially
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while(source2.volume > 0){
			// Real time keeps the fade moving even while time is slowed.
			var t = (Time.realtimeSinceStartup - startTime)/fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		MonoBehaviour.Destroy(source2); //delete the second source when we are done.
	}
	IEnumerator CreateNewStateAtSource1AndFadeIn(){ //get next positive clipname, and fade it in, lerping over time
		// The new clip is drawn from the heartbeat asset only.
		WwiseClipInfo info = Player_HeartBeatLoop_Asset.ReturnClip();
		if(info.clipName != "NULL"){
			volume = info.volume;
			float fadeTime = Player_HeartBeatLoop_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			audioPlayer_HeartBeatLoop_Asset.volume = 0;
			audioPlayer_HeartBeatLoop_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
			audioPlayer_HeartBeatLoop_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			while(audioPlayer_HeartBeatLoop_Asset.volume < targetVolume){
				var t = (Time.realtimeSinceStartup - startTime)/fadeTime;
				audioPlayer_HeartBeatLoop_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			audioPlayer_HeartBeatLoop_Asset.volume = targetVolume; //match the value with the busvolume so our target volume's odd tails do not mess with our sound.
		}else{
			// No clip for this state: the heartbeat is muted and its clip volume becomes 0.
			audioPlayer_HeartBeatLoop_Asset.volume = 0.0f;
			volume = 0.0f;
		}
	}
}
