using UnityEngine;
using System.Collections;
/// <summary>
/// Plays the clip of its data class on an audio source of its own, follows its bus and crossfades
/// when its state group changes.
/// </summary>
public class Player_Use : AudioEvent {

	public static Player_Use instance;
	public bool init = false;
	private AudioSource audioPlayer_Use_Asset;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
		
	private float volume = 1.0f;
	private float busVolume= 1.0f;
	private float pitch = 1.0f;
	private float busPitch = 1.0f;
	
	
	public void Awake() {
		instance = this;
	
		//Add just the generic desired Audio Source to the game object
		audioPlayer_Use_Asset = gameObject.AddComponent<AudioSource>();	
		
		//Set the range that the audio can be heard at
		audioPlayer_Use_Asset.maxDistance = Player_Use_Asset.ReturnAttenuation();
		//Set the audio fall
		audioPlayer_Use_Asset.rolloffMode = AudioRolloffMode.Custom;
		//Set the spread angle of the sound in speaker space
		audioPlayer_Use_Asset.spread = 20.0f;
		//Set the audio to not be played on awake
		audioPlayer_Use_Asset.playOnAwake = false;
		
		
		//Add a bus instance to this object, that is the same as the original one
		AudioBus bus  = Player_Use_Asset.ReturnBusInstance ();		
		//Add those functions as listeners for this bus
		bus.OnVolumeAdjustment += this.AdjustVolumeFromBus;
		bus.OnPitchAdjustment += this.AdjustPitchFromBus;

		//If we need to listen for state changes
		stateGroupName = Player_Use_Asset.ReturnStateGroupName()	;
		if(stateGroupName != string.Empty)
		{
			//Loop the event if it is stateful (so the audio doesnt stop when state is updated)
			stateGroupName = "Player_Use";
			audioPlayer_Use_Asset.loop=true;
			
			//Add the state change function as a listener for the audiowrapper
			AudioWrapper.OnStateChange += this.StateUpdated;
		}
		
		
		//Start the audio for the first time.
		init = true;
		PlayEvent();	
	}

	public void OnDestroy() {
		AudioBus bus  = Player_Use_Asset.ReturnBusInstance ();
		bus.OnVolumeAdjustment -= this.AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= this.AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= this.StateUpdated;
	}
	
	
	//When this game event is called, play is called on the underlying audio source
	//If the object is a loop, loop is set to true to help combat against repeating code.
	public override void PlayEvent()
	{
		if(init)
		{
			//First we grab the clip id for the audio source we want to play
			WwiseClipInfo info = Player_Use_Asset.ReturnClip();
			
			
			if(info.clipName != "NULL")
			{
				lastSavedState = info.initialStateName;	
				
				audioPlayer_Use_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
				
				audioPlayer_Use_Asset.volume = info.volume * busVolume;
				this.volume = info.volume;
				
				audioPlayer_Use_Asset.pitch = info.pitch * busPitch;
				this.pitch = info.pitch;
							
				audioPlayer_Use_Asset.loop = info.loop;
				
				audioPlayer_Use_Asset.Play();
			}
			
		
							
		}	
	}
	
	//Functions meant to stop this audio event in some manner 
	public void audioPlayer_Use_Asset_Stop() {
		if (audioPlayer_Use_Asset != null) {
			audioPlayer_Use_Asset.Stop();
		}
	}
	
	public IEnumerator _audioPlayer_Use_Asset_Stop(float speed) {
		float startVol = audioPlayer_Use_Asset.volume;
		while (audioPlayer_Use_Asset.volume != 0) {
			startVol = Mathf.MoveTowards(startVol,0,Time.deltaTime * (1.0f/speed));
			audioPlayer_Use_Asset.volume = startVol;
			yield return null;
		}
		audioPlayer_Use_Asset.Stop();
	}
	
	
	public IEnumerator PlaySourceOnDelay(AudioSource s , float delay){
		yield return new WaitForSeconds(delay);	
		s.Play();
	}
	
	//The pitch has been adjusted via AudioWrapper. 
	//We use this event to move the code inside the PitchAdjust loop
	public void AdjustPitchFromBus(float newPitch) {
		if (audioPlayer_Use_Asset != null) {
			audioPlayer_Use_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	//The volume has been adjusted via the AudioWrapper
	//We use this event to move the code inside the VolumeAdjust loop
	public void AdjustVolumeFromBus(float newVolume) {
		if (audioPlayer_Use_Asset != null) {
			audioPlayer_Use_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	
	
	//Called when a state is updated.
	public void StateUpdated(string group, string state)
	{	
		//The audiowrapper will call this for everyone, and thus the state must be checked for if it is the same
		if(stateGroupName == group)
		{
			//If it has been updated
			if(lastSavedState != state)
			{
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());			
				lastSavedState = state;
			}
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		
		//Save the current fade time
		float fadeTime = Player_Use_Asset.ReturnFadeInTime();
		
		//Add a new audiosource module
		AudioSource source2 = gameObject.AddComponent<AudioSource>();  

		//And set it to be the sequence of the previous audio 2
		source2.clip = this.audioPlayer_Use_Asset.clip;
		source2.Play();
		source2.time = this.audioPlayer_Use_Asset.time;
		source2.volume = this.audioPlayer_Use_Asset.volume;
		source2.pitch = this.audioPlayer_Use_Asset.pitch;
		
        // Linearly interpolate audio mixer from current value to target value.
        float startTime = Time.realtimeSinceStartup;
        float startVolume = source2.volume;
        while (source2.volume > 0.0f) {
            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
            source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
            yield return null;
        }
				
		//Delete it 
		Destroy(source2);
	}
	

	
	
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = Player_Use_Asset.ReturnClip();
		
		if(info.clipName != "NULL")
		{
			
			this.volume = info.volume;
			
			float fadeTime = Player_Use_Asset.ReturnFadeInTime();
			float targetVolume = this.volume * this.busVolume;
			
			this.audioPlayer_Use_Asset.volume = 0.0f;
			this.audioPlayer_Use_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			this.audioPlayer_Use_Asset.Play();
							
			// Linearly interpolate audio mixer from current value to target value.
			float startTime = Time.realtimeSinceStartup;
			
			while (this.audioPlayer_Use_Asset.volume< targetVolume) {
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				this.audioPlayer_Use_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
				yield return null;
			}			
			this.audioPlayer_Use_Asset.volume= targetVolume;					
		}
		else
		{
			this.audioPlayer_Use_Asset.volume = 0.0f;
			this.volume = 0.0f;
		}
		
		
	}
	
}
