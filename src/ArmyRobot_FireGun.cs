using UnityEngine;
using System.Collections;
	
	
	
/// <summary>
/// This is the gunshot cue, with the same pattern as the others. A source is added in Awake and the
/// cue plays at once.
/// </summary>
public class ArmyRobot_FireGun : AudioEvent {

	/// <summary>
	/// Each Awake replaces this, so it holds the last copy to wake.
	/// </summary>
	public static ArmyRobot_FireGun instance;
	public bool init;//this is to make sure everything is ready to go before we start playing
	
	private AudioSource audioArmyRobot_FireGun_Asset;//this is the source that will play the event
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	
	private float volume = 1f;
	private float busVolume = 1f;
	
	private float pitch = 1f;
	private float busPitch = 1f;
	
	public void Awake(){
		
		instance = this;
		
		audioArmyRobot_FireGun_Asset = gameObject.AddComponent<AudioSource>();//add an audio source component
    	audioArmyRobot_FireGun_Asset.maxDistance = ArmyRobot_FireGun_Asset.ReturnAttenuation();
        audioArmyRobot_FireGun_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioArmyRobot_FireGun_Asset.spread = 20;
        audioArmyRobot_FireGun_Asset.playOnAwake = false;//never let an audio source play on awake, when using online asset bundles, Unity instantly tries to play the AudioSource with the out-of-date clip

        AudioBus busToCheck = ArmyRobot_FireGun_Asset.ReturnBusInstance();
		busToCheck.OnVolumeAdjustment += AdjustVolumeFromBus;
		busToCheck.OnPitchAdjustment += AdjustPitchFromBus;
		
		stateGroupName = ArmyRobot_FireGun_Asset.ReturnStateGroupName();//Check to see if this is a music event
		if(stateGroupName != string.Empty){
			// The group is set to the class name, and only a state change for that name
			// cross-fades.
			stateGroupName = "ArmyRobot_FireGun";
			audioArmyRobot_FireGun_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}

		init = true;
		
		PlayEvent();
	}

	public void OnDestroy(){
		AudioBus busToCheck = ArmyRobot_FireGun_Asset.ReturnBusInstance();
		busToCheck.OnVolumeAdjustment -= AdjustVolumeFromBus;
		busToCheck.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	public override void PlayEvent(){//the main event, plays all audio sources linked to this gameObject
		if(init){		
			WwiseClipInfo info = ArmyRobot_FireGun_Asset.ReturnClip();
			
			if(info.clipName != "NULL"){
	
				lastSavedState = info.initialStateName;
				
				audioArmyRobot_FireGun_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;//load the channel's clip
				
				// The volume is the clip volume times the bus volume, for example 1.0 * 0.6 = 0.6.
				audioArmyRobot_FireGun_Asset.volume = info.volume * busVolume;//calculate the channel's volume by multiplying the desired volume multiplier by the bus volume multiplier
				volume = info.volume;//we need to save the volume multiplier so that we can change the volume later on without disrupting this difference between the internal multiplier and the global multiplier
				
				audioArmyRobot_FireGun_Asset.pitch = info.pitch * busPitch;//calculate the channel's pitch by multiplying the desired pitch by the bus pitch
				pitch = info.pitch;//we need to save the pitch multiplier so that we can change the pitch later on without disrupting this difference between the internal multiplier and the global multiplier
				
				audioArmyRobot_FireGun_Asset.loop = info.loop;
				
				audioArmyRobot_FireGun_Asset.Play();//play the object
			}
		}
	}
	
	public void audioArmyRobot_FireGun_Asset_Stop(){
		if(audioArmyRobot_FireGun_Asset != null){
			audioArmyRobot_FireGun_Asset.Stop();
		}
	}
	
	public IEnumerator _audioArmyRobot_FireGun_Asset_Stop(float speed){
		
		float startVol = audioArmyRobot_FireGun_Asset.volume;
		
		// MoveTowards ends on exactly 0, so the loop exits.
		while(audioArmyRobot_FireGun_Asset.volume != 0f){
			startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1/speed));
			audioArmyRobot_FireGun_Asset.volume = startVol;
			yield return null;
		}
		
		audioArmyRobot_FireGun_Asset.Stop();
	}
	
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay){
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch){
		if(audioArmyRobot_FireGun_Asset != null){
			audioArmyRobot_FireGun_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	
	public void AdjustVolumeFromBus(float newVolume){
		if(audioArmyRobot_FireGun_Asset != null){
			audioArmyRobot_FireGun_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	
	
	public void StateUpdated(string group, string state){
		if(stateGroupName == group && lastSavedState != state){
			// The fade-out copy takes the current clip before the fade-in coroutine replaces it,
			// since the first coroutine runs to its first yield before the second starts.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut(){
		
		float fadeTime = ArmyRobot_FireGun_Asset.ReturnFadeInTime();
		
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioArmyRobot_FireGun_Asset.clip;
		source2.Play();
		source2.time = audioArmyRobot_FireGun_Asset.time;
		source2.volume = audioArmyRobot_FireGun_Asset.volume;
		source2.pitch = audioArmyRobot_FireGun_Asset.pitch;
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;

		while(source2.volume > 0f){
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0f, t);
			yield return null;
		}
		
		Destroy(source2);
	}
	
	
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn(){
		WwiseClipInfo info = ArmyRobot_FireGun_Asset.ReturnClip();
		
		if(info.clipName != "NULL"){
	
			//set up the new state for the Music wrapper to use
	
			//calculate the volume driven by the wrapper
			volume = info.volume;//save the desired volume
					
			float fadeTime = ArmyRobot_FireGun_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			
			audioArmyRobot_FireGun_Asset.volume = 0f;

			//set up the source that will play
			audioArmyRobot_FireGun_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
			
			audioArmyRobot_FireGun_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			
			// A zero target skips the loop, and the assignment after it settles the final value.
			while(audioArmyRobot_FireGun_Asset.volume < targetVolume){
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioArmyRobot_FireGun_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
				yield return null;
			}
			
			audioArmyRobot_FireGun_Asset.volume = targetVolume;			
		}else{
			audioArmyRobot_FireGun_Asset.volume = 0f;
			volume = 0f;
		}
	}
}
