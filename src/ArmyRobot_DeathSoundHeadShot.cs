using UnityEngine;
using System.Collections;
	
	
	
/// <summary>
/// Plays one sound cue on a source it adds to this game object in Awake, and keeps that source
/// following its bus's volume and pitch. If a state group is set, it cross-fades when the music
/// state changes.
/// </summary>
public class ArmyRobot_DeathSoundHeadShot : AudioEvent {

	/// <summary>
	/// Each Awake overwrites this, so with several copies it points at the last one to wake.
	/// </summary>
	public static ArmyRobot_DeathSoundHeadShot instance;
	public bool init;//this is to make sure everything is ready to go before we start playing
	
	private AudioSource audioArmyRobot_DeathSoundHeadShot_Asset;//this is the source that will play the event
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	
	private float volume = 1f;
	private float busVolume = 1f;
	
	private float pitch = 1f;
	private float busPitch = 1f;
	
	public void Awake(){
		
		instance = this;
		
		audioArmyRobot_DeathSoundHeadShot_Asset = gameObject.AddComponent<AudioSource>();//add an audio source component
    	audioArmyRobot_DeathSoundHeadShot_Asset.maxDistance = ArmyRobot_DeathSoundHeadShot_Asset.ReturnAttenuation();
        audioArmyRobot_DeathSoundHeadShot_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioArmyRobot_DeathSoundHeadShot_Asset.spread = 20;
        audioArmyRobot_DeathSoundHeadShot_Asset.playOnAwake = false;//never let an audio source play on awake, when using online asset bundles, Unity instantly tries to play the AudioSource with the out-of-date clip

        AudioBus busToCheck = ArmyRobot_DeathSoundHeadShot_Asset.ReturnBusInstance();
		busToCheck.OnVolumeAdjustment += AdjustVolumeFromBus;
		busToCheck.OnPitchAdjustment += AdjustPitchFromBus;
		
		stateGroupName = ArmyRobot_DeathSoundHeadShot_Asset.ReturnStateGroupName();//Check to see if this is a music event
		if(stateGroupName != string.Empty){
			// This replaces the looked-up group name with the class name, so StateUpdated only
			// reacts when the group passed in equals that name.
			stateGroupName = "ArmyRobot_DeathSoundHeadShot";
			audioArmyRobot_DeathSoundHeadShot_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}

		init = true;
		
		// Playback starts straight from Awake, so adding the component plays the cue at once.
		PlayEvent();
	}

	private void OnDestroy(){
		AudioBus busToCheck = ArmyRobot_DeathSoundHeadShot_Asset.ReturnBusInstance();
		if(busToCheck != null){
			busToCheck.OnVolumeAdjustment -= AdjustVolumeFromBus;
			busToCheck.OnPitchAdjustment -= AdjustPitchFromBus;
		}
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	public override void PlayEvent(){//the main event, plays all audio sources linked to this gameObject
		if(init){		
			WwiseClipInfo info = ArmyRobot_DeathSoundHeadShot_Asset.ReturnClip();
			
			// The literal "NULL" clip name means there is nothing to play, and the source is left
			// untouched.
			if(info.clipName != "NULL"){
	
				lastSavedState = info.initialStateName;
				
				audioArmyRobot_DeathSoundHeadShot_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;//load the channel's clip
				
				// The effective volume is the clip volume times the bus volume, for example 0.8 *
				// 0.5 = 0.4 on the source.
				audioArmyRobot_DeathSoundHeadShot_Asset.volume = info.volume * busVolume;//calculate the channel's volume by multiplying the desired volume multiplier by the bus volume multiplier
				volume = info.volume;//we need to save the volume multiplier so that we can change the volume later on without disrupting this difference between the internal multiplier and the global multiplier
				
				audioArmyRobot_DeathSoundHeadShot_Asset.pitch = info.pitch * busPitch;//calculate the channel's pitch by multiplying the desired pitch by the bus pitch
				pitch = info.pitch;//we need to save the pitch multiplier so that we can change the pitch later on without disrupting this difference between the internal multiplier and the global multiplier
				
				// This overrides the loop flag set in Awake for music events.
				audioArmyRobot_DeathSoundHeadShot_Asset.loop = info.loop;
				
				audioArmyRobot_DeathSoundHeadShot_Asset.Play();//play the object
			}
		}
	}
	
	public void audioArmyRobot_DeathSoundHeadShot_Asset_Stop(){
		if(audioArmyRobot_DeathSoundHeadShot_Asset != null){
			audioArmyRobot_DeathSoundHeadShot_Asset.Stop();
		}
	}
	
	/// <summary>
	/// Fades to silence over about speed seconds from full volume before stopping. A speed of zero
	/// makes the step infinite, so it reaches zero on the first frame.
	/// </summary>
	public IEnumerator _audioArmyRobot_DeathSoundHeadShot_Asset_Stop(float speed){
		
		float startVol = audioArmyRobot_DeathSoundHeadShot_Asset.volume;
		
		// MoveTowards lands on exactly 0, so this exact comparison does end the loop.
		while(audioArmyRobot_DeathSoundHeadShot_Asset.volume != 0f){
			startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1/speed));
			audioArmyRobot_DeathSoundHeadShot_Asset.volume = startVol;
			yield return null;
		}
		
		audioArmyRobot_DeathSoundHeadShot_Asset.Stop();
	}
	
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay){
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	/// <summary>
	/// The bus value is stored even before the source exists, so the next PlayEvent applies it.
	/// </summary>
	public void AdjustPitchFromBus(float newPitch){
		if(audioArmyRobot_DeathSoundHeadShot_Asset != null){
			audioArmyRobot_DeathSoundHeadShot_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	
	public void AdjustVolumeFromBus(float newVolume){
		if(audioArmyRobot_DeathSoundHeadShot_Asset != null){
			audioArmyRobot_DeathSoundHeadShot_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	
	
	public void StateUpdated(string group, string state){
		if(stateGroupName == group && lastSavedState != state){
			// Both fades start on the same frame. The copy must grab the old clip before the
			// fade-in coroutine swaps the clip, which it does because each coroutine runs up to
			// its first yield before the next one starts.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut(){
		
		float fadeTime = ArmyRobot_DeathSoundHeadShot_Asset.ReturnFadeInTime();
		
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioArmyRobot_DeathSoundHeadShot_Asset.clip;
		// Time is set after Play so the copy carries on from where the old clip was, rather than
		// restarting.
		source2.Play();
		source2.time = audioArmyRobot_DeathSoundHeadShot_Asset.time;
		source2.volume = audioArmyRobot_DeathSoundHeadShot_Asset.volume;
		source2.pitch = audioArmyRobot_DeathSoundHeadShot_Asset.pitch;
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;

		while(source2.volume > 0f){
			// Real time is used, so the fade ignores Time.timeScale and still runs while the game
			// is paused.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0f, t);
			yield return null;
		}
		
		Destroy(source2);
	}
	
	
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn(){
		WwiseClipInfo info = ArmyRobot_DeathSoundHeadShot_Asset.ReturnClip();
		
		if(info.clipName != "NULL"){
	
			//set up the new state for the Music wrapper to use
	
			//calculate the volume driven by the wrapper
			volume = info.volume;//save the desired volume
					
			float fadeTime = ArmyRobot_DeathSoundHeadShot_Asset.ReturnFadeInTime();
			// The target uses the bus volume known at this moment. A bus change during the fade is
			// overwritten on the next frame.
			float targetVolume = volume * busVolume;
			
			audioArmyRobot_DeathSoundHeadShot_Asset.volume = 0f;

			//set up the source that will play
			audioArmyRobot_DeathSoundHeadShot_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
			
			audioArmyRobot_DeathSoundHeadShot_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			
			// If targetVolume is 0, this loop never runs and the volume is simply set to 0.
			while(audioArmyRobot_DeathSoundHeadShot_Asset.volume < targetVolume){
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioArmyRobot_DeathSoundHeadShot_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
				yield return null;
			}
			
			audioArmyRobot_DeathSoundHeadShot_Asset.volume = targetVolume;			
		}else{
			audioArmyRobot_DeathSoundHeadShot_Asset.volume = 0f;
			volume = 0f;
		}
	}
}
