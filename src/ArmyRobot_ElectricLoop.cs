using UnityEngine;
using System.Collections;
	
	
	
/// <summary>
/// This is the looping hum cue. ArmyRobot_ElectricLoopStop stops it through the public Stop method
/// by name, so renaming that method breaks the stop cue.
/// </summary>
public class ArmyRobot_ElectricLoop : AudioEvent {

	/// <summary>
	/// The last instance to wake wins this static reference.
	/// </summary>
	public static ArmyRobot_ElectricLoop instance;
	public bool init;//this is to make sure everything is ready to go before we start playing
	
	private AudioSource audioArmyRobot_ElectricLoop_Asset;//this is the source that will play the event
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	
	private float volume = 1f;
	private float busVolume = 1f;
	
	private float pitch = 1f;
	private float busPitch = 1f;
	
	public void Awake(){
		
		instance = this;
		
		audioArmyRobot_ElectricLoop_Asset = gameObject.AddComponent<AudioSource>();//add an audio source component
    	audioArmyRobot_ElectricLoop_Asset.maxDistance = ArmyRobot_ElectricLoop_Asset.ReturnAttenuation();
        audioArmyRobot_ElectricLoop_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioArmyRobot_ElectricLoop_Asset.spread = 20;
        audioArmyRobot_ElectricLoop_Asset.playOnAwake = false;//never let an audio source play on awake, when using online asset bundles, Unity instantly tries to play the AudioSource with the out-of-date clip

        AudioBus busToCheck = ArmyRobot_ElectricLoop_Asset.ReturnBusInstance();
		busToCheck.OnVolumeAdjustment += AdjustVolumeFromBus;
		busToCheck.OnPitchAdjustment += AdjustPitchFromBus;
		
		stateGroupName = ArmyRobot_ElectricLoop_Asset.ReturnStateGroupName();//Check to see if this is a music event
		if(stateGroupName != string.Empty){
			// The group becomes the class name, and state changes for any other group are ignored.
			stateGroupName = "ArmyRobot_ElectricLoop";
			audioArmyRobot_ElectricLoop_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}

		init = true;
		
		PlayEvent();
	}

	private void OnDestroy(){
		AudioBus busToCheck = ArmyRobot_ElectricLoop_Asset.ReturnBusInstance();
		busToCheck.OnVolumeAdjustment -= AdjustVolumeFromBus;
		busToCheck.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	public override void PlayEvent(){//the main event, plays all audio sources linked to this gameObject
		if(init){		
			WwiseClipInfo info = ArmyRobot_ElectricLoop_Asset.ReturnClip();
			
			if(info.clipName != "NULL"){
	
				lastSavedState = info.initialStateName;
				
				audioArmyRobot_ElectricLoop_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;//load the channel's clip
				
				audioArmyRobot_ElectricLoop_Asset.volume = info.volume * busVolume;//calculate the channel's volume by multiplying the desired volume multiplier by the bus volume multiplier
				volume = info.volume;//we need to save the volume multiplier so that we can change the volume later on without disrupting this difference between the internal multiplier and the global multiplier
				
				audioArmyRobot_ElectricLoop_Asset.pitch = info.pitch * busPitch;//calculate the channel's pitch by multiplying the desired pitch by the bus pitch
				pitch = info.pitch;//we need to save the pitch multiplier so that we can change the pitch later on without disrupting this difference between the internal multiplier and the global multiplier
				
				// The loop setting comes from the clip info and overrides the forced loop for
				// music events.
				audioArmyRobot_ElectricLoop_Asset.loop = info.loop;
				
				audioArmyRobot_ElectricLoop_Asset.Play();//play the object
			}
		}
	}
	
	/// <summary>
	/// ArmyRobot_ElectricLoopStop calls this by its string name through SendMessage, so the name
	/// must stay exactly as it is.
	/// </summary>
	public void audioArmyRobot_ElectricLoop_Asset_Stop(){
		if(audioArmyRobot_ElectricLoop_Asset != null){
			audioArmyRobot_ElectricLoop_Asset.Stop();
		}
	}
	
	public IEnumerator _audioArmyRobot_ElectricLoop_Asset_Stop(float speed){
		
		float startVol = audioArmyRobot_ElectricLoop_Asset.volume;
		
		// This ends because MoveTowards reaches exactly 0. With a speed of 0 the fade finishes in
		// a single frame.
		while(audioArmyRobot_ElectricLoop_Asset.volume != 0f){
			startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1/speed));
			audioArmyRobot_ElectricLoop_Asset.volume = startVol;
			yield return null;
		}
		
		audioArmyRobot_ElectricLoop_Asset.Stop();
	}
	
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay){
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch){
		if(audioArmyRobot_ElectricLoop_Asset != null){
			audioArmyRobot_ElectricLoop_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	
	public void AdjustVolumeFromBus(float newVolume){
		if(audioArmyRobot_ElectricLoop_Asset != null){
			audioArmyRobot_ElectricLoop_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	
	
	public void StateUpdated(string group, string state){
		if(stateGroupName == group && lastSavedState != state){
			// The old clip is copied into a fading source before the fade-in swaps in the new
			// clip. Each coroutine runs to its first yield in call order, which keeps this
			// sequence.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut(){
		
		float fadeTime = ArmyRobot_ElectricLoop_Asset.ReturnFadeInTime();
		
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioArmyRobot_ElectricLoop_Asset.clip;
		source2.Play();
		source2.time = audioArmyRobot_ElectricLoop_Asset.time;
		source2.volume = audioArmyRobot_ElectricLoop_Asset.volume;
		source2.pitch = audioArmyRobot_ElectricLoop_Asset.pitch;
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;

		while(source2.volume > 0f){
			// Real time keeps the cross-fade going even when timeScale is 0.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0f, t);
			yield return null;
		}
		
		Destroy(source2);
	}
	
	
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn(){
		WwiseClipInfo info = ArmyRobot_ElectricLoop_Asset.ReturnClip();
		
		if(info.clipName != "NULL"){
	
			//set up the new state for the Music wrapper to use
	
			//calculate the volume driven by the wrapper
			volume = info.volume;//save the desired volume
					
			float fadeTime = ArmyRobot_ElectricLoop_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			
			audioArmyRobot_ElectricLoop_Asset.volume = 0f;

			//set up the source that will play
			audioArmyRobot_ElectricLoop_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
			
			audioArmyRobot_ElectricLoop_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			
			while(audioArmyRobot_ElectricLoop_Asset.volume < targetVolume){
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioArmyRobot_ElectricLoop_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
				yield return null;
			}
			
			audioArmyRobot_ElectricLoop_Asset.volume = targetVolume;			
		}else{
			audioArmyRobot_ElectricLoop_Asset.volume = 0f;
			volume = 0f;
		}
	}
}
