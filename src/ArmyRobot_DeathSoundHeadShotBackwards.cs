using UnityEngine;
using System.Collections;
	
	
	
/// <summary>
/// This is the same pattern as the head-shot cue, driven by its own asset class. One source is
/// added in Awake and playback starts at once.
/// </summary>
public class ArmyRobot_DeathSoundHeadShotBackwards : AudioEvent {

	/// <summary>
	/// Each Awake overwrites this, so it refers to the most recently woken copy.
	/// </summary>
	public static ArmyRobot_DeathSoundHeadShotBackwards instance;
	public bool init;//this is to make sure everything is ready to go before we start playing
	
	private AudioSource audioArmyRobot_DeathSoundHeadShotBackwards_Asset;//this is the source that will play the event
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	
	private float volume = 1f;
	private float busVolume = 1f;
	
	private float pitch = 1f;
	private float busPitch = 1f;
	
	public void Awake(){
		
		instance = this;
		
		audioArmyRobot_DeathSoundHeadShotBackwards_Asset = gameObject.AddComponent<AudioSource>();//add an audio source component
    	audioArmyRobot_DeathSoundHeadShotBackwards_Asset.maxDistance = ArmyRobot_DeathSoundHeadShotBackwards_Asset.ReturnAttenuation();
        audioArmyRobot_DeathSoundHeadShotBackwards_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioArmyRobot_DeathSoundHeadShotBackwards_Asset.spread = 20;
        audioArmyRobot_DeathSoundHeadShotBackwards_Asset.playOnAwake = false;//never let an audio source play on awake, when using online asset bundles, Unity instantly tries to play the AudioSource with the out-of-date clip

        AudioBus busToCheck = ArmyRobot_DeathSoundHeadShotBackwards_Asset.ReturnBusInstance();
		busToCheck.OnVolumeAdjustment += AdjustVolumeFromBus;
		busToCheck.OnPitchAdjustment += AdjustPitchFromBus;
		
		stateGroupName = ArmyRobot_DeathSoundHeadShotBackwards_Asset.ReturnStateGroupName();//Check to see if this is a music event
		if(stateGroupName != string.Empty){
			// The group is renamed to the class name, and StateUpdated matches against that name
			// only.
			stateGroupName = "ArmyRobot_DeathSoundHeadShotBackwards";
			audioArmyRobot_DeathSoundHeadShotBackwards_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}

		init = true;
		
		PlayEvent();
	}

	public void OnDestroy(){
		AudioBus busToCheck = ArmyRobot_DeathSoundHeadShotBackwards_Asset.ReturnBusInstance();
		busToCheck.OnVolumeAdjustment -= AdjustVolumeFromBus;
		busToCheck.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	public override void PlayEvent(){//the main event, plays all audio sources linked to this gameObject
		if(init){		
			WwiseClipInfo info = ArmyRobot_DeathSoundHeadShotBackwards_Asset.ReturnClip();
			
			// "NULL" as the clip name means nothing is played and the source keeps its previous
			// settings.
			if(info.clipName != "NULL"){
	
				lastSavedState = info.initialStateName;
				
				audioArmyRobot_DeathSoundHeadShotBackwards_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;//load the channel's clip
				
				// The source volume is the clip volume times the bus volume. With 1.0 and 0.25 the
				// result is 0.25.
				audioArmyRobot_DeathSoundHeadShotBackwards_Asset.volume = info.volume * busVolume;//calculate the channel's volume by multiplying the desired volume multiplier by the bus volume multiplier
				volume = info.volume;//we need to save the volume multiplier so that we can change the volume later on without disrupting this difference between the internal multiplier and the global multiplier
				
				audioArmyRobot_DeathSoundHeadShotBackwards_Asset.pitch = info.pitch * busPitch;//calculate the channel's pitch by multiplying the desired pitch by the bus pitch
				pitch = info.pitch;//we need to save the pitch multiplier so that we can change the pitch later on without disrupting this difference between the internal multiplier and the global multiplier
				
				// This replaces the loop flag that Awake forces on for music events.
				audioArmyRobot_DeathSoundHeadShotBackwards_Asset.loop = info.loop;
				
				audioArmyRobot_DeathSoundHeadShotBackwards_Asset.Play();//play the object
			}
		}
	}
	
	public void audioArmyRobot_DeathSoundHeadShotBackwards_Asset_Stop(){
		if(audioArmyRobot_DeathSoundHeadShotBackwards_Asset != null){
			audioArmyRobot_DeathSoundHeadShotBackwards_Asset.Stop();
		}
	}
	
	/// <summary>
	/// A step of deltaTime/speed per frame gives about speed seconds from volume 1 down to 0. Lower
	/// start volumes finish sooner.
	/// </summary>
	public IEnumerator _audioArmyRobot_DeathSoundHeadShotBackwards_Asset_Stop(float speed){
		
		float startVol = audioArmyRobot_DeathSoundHeadShotBackwards_Asset.volume;
		
		// MoveTowards clamps to exactly 0, so this comparison terminates.
		while(audioArmyRobot_DeathSoundHeadShotBackwards_Asset.volume != 0f){
			startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1/speed));
			audioArmyRobot_DeathSoundHeadShotBackwards_Asset.volume = startVol;
			yield return null;
		}
		
		audioArmyRobot_DeathSoundHeadShotBackwards_Asset.Stop();
	}
	
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay){
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch){
		if(audioArmyRobot_DeathSoundHeadShotBackwards_Asset != null){
			audioArmyRobot_DeathSoundHeadShotBackwards_Asset.pitch = newPitch * pitch;
		}
		// The bus pitch is saved even when there is no source yet, so the next PlayEvent
		// multiplies it in.
		busPitch = newPitch;
	}
	
	
	public void AdjustVolumeFromBus(float newVolume){
		if(audioArmyRobot_DeathSoundHeadShotBackwards_Asset != null){
			audioArmyRobot_DeathSoundHeadShotBackwards_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	
	
	public void StateUpdated(string group, string state){
		if(stateGroupName == group && lastSavedState != state){
			// The fade-out copy is made in the first coroutine before the second one changes the
			// clip, because each coroutine runs synchronously up to its first yield.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut(){
		
		float fadeTime = ArmyRobot_DeathSoundHeadShotBackwards_Asset.ReturnFadeInTime();
		
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioArmyRobot_DeathSoundHeadShotBackwards_Asset.clip;
		// The copy's playback position is set after Play, so it continues from the old point.
		source2.Play();
		source2.time = audioArmyRobot_DeathSoundHeadShotBackwards_Asset.time;
		source2.volume = audioArmyRobot_DeathSoundHeadShotBackwards_Asset.volume;
		source2.pitch = audioArmyRobot_DeathSoundHeadShotBackwards_Asset.pitch;
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;

		while(source2.volume > 0f){
			// The fade uses unscaled real time, so pausing through timeScale does not stop it.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0f, t);
			yield return null;
		}
		
		Destroy(source2);
	}
	
	
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn(){
		WwiseClipInfo info = ArmyRobot_DeathSoundHeadShotBackwards_Asset.ReturnClip();
		
		if(info.clipName != "NULL"){
	
			//set up the new state for the Music wrapper to use
	
			//calculate the volume driven by the wrapper
			volume = info.volume;//save the desired volume
					
			float fadeTime = ArmyRobot_DeathSoundHeadShotBackwards_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			
			audioArmyRobot_DeathSoundHeadShotBackwards_Asset.volume = 0f;

			//set up the source that will play
			audioArmyRobot_DeathSoundHeadShotBackwards_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
			
			audioArmyRobot_DeathSoundHeadShotBackwards_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			
			// When the target is 0 the loop is skipped and the volume is set directly below.
			while(audioArmyRobot_DeathSoundHeadShotBackwards_Asset.volume < targetVolume){
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioArmyRobot_DeathSoundHeadShotBackwards_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
				yield return null;
			}
			
			audioArmyRobot_DeathSoundHeadShotBackwards_Asset.volume = targetVolume;			
		}else{
			audioArmyRobot_DeathSoundHeadShotBackwards_Asset.volume = 0f;
			volume = 0f;
		}
	}
}
