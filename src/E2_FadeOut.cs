using UnityEngine;
using System.Collections;
/// <summary>
/// Plays the clip of its data class on an audio source of its own, follows its bus and crossfades
/// when its state group changes.
/// </summary>
public class E2_FadeOut : AudioEvent {

	public static E2_FadeOut instance;
	public bool init = false;
	private AudioSource audioE2_FadeOut_Asset;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
		
	private float volume = 1.0f;
	private float busVolume= 1.0f;
	private float pitch = 1.0f;
	private float busPitch = 1.0f;
	
	
	public void Awake() {
		instance = this;
	
		//Add just the generic desired Audio Source to the game object
		audioE2_FadeOut_Asset = gameObject.AddComponent<AudioSource>();	
		
		//Set the range that the audio can be heard at
		audioE2_FadeOut_Asset.maxDistance = E2_FadeOut_Asset.ReturnAttenuation();
		//Set the audio fall
		audioE2_FadeOut_Asset.rolloffMode = AudioRolloffMode.Custom;
		//Set the spread angle of the sound in speaker space
		audioE2_FadeOut_Asset.spread = 20.0f;
		//Set the audio to not be played on awake
		audioE2_FadeOut_Asset.playOnAwake = false;
		
		
		//Add a bus instance to this object, that is the same as the original one
		AudioBus bus  = E2_FadeOut_Asset.ReturnBusInstance ();		
		//Add those functions as listeners for this bus
		bus.OnVolumeAdjustment += this.AdjustVolumeFromBus;
		bus.OnPitchAdjustment += this.AdjustPitchFromBus;

		//If we need to listen for state changes
		stateGroupName = E2_FadeOut_Asset.ReturnStateGroupName()	;
		if(stateGroupName != string.Empty)
		{
			//Loop the event if it is stateful (so the audio doesnt stop when state is updated)
			stateGroupName = "E2_FadeOut";
			audioE2_FadeOut_Asset.loop=true;
			
			//Add the state change function as a listener for the audiowrapper
			AudioWrapper.OnStateChange += this.StateUpdated;
		}
		
		
		//Start the audio for the first time.
		init = true;
		PlayEvent();	
	}

	public void OnDestroy() {
		AudioBus bus  = E2_FadeOut_Asset.ReturnBusInstance ();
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
			WwiseClipInfo info = E2_FadeOut_Asset.ReturnClip();
			
			
			if(info.clipName != "NULL")
			{
				lastSavedState = info.initialStateName;	
				
				audioE2_FadeOut_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
				
				audioE2_FadeOut_Asset.volume = info.volume * busVolume;
				this.volume = info.volume;
				
				audioE2_FadeOut_Asset.pitch = info.pitch * busPitch;
				this.pitch = info.pitch;
							
				audioE2_FadeOut_Asset.loop = info.loop;
				
				audioE2_FadeOut_Asset.Play();
			}
			
		
							
		}	
	}
	
	//Functions meant to stop this audio event in some manner 
	public void audioE2_FadeOut_Asset_Stop() {
		if (audioE2_FadeOut_Asset != null) {
			audioE2_FadeOut_Asset.Stop();
		}
	}
	
	public IEnumerator _audioE2_FadeOut_Asset_Stop(float speed) {
		float startVol = audioE2_FadeOut_Asset.volume;
		while (audioE2_FadeOut_Asset.volume != 0) {
			startVol = Mathf.MoveTowards(startVol,0,Time.deltaTime * (1.0f/speed));
			audioE2_FadeOut_Asset.volume = startVol;
			yield return null;
		}
		audioE2_FadeOut_Asset.Stop();
	}
	
	
	public IEnumerator PlaySourceOnDelay(AudioSource s , float delay){
		yield return new WaitForSeconds(delay);	
		s.Play();
	}
	
	//The pitch has been adjusted via AudioWrapper. 
	//We use this event to move the code inside the PitchAdjust loop
	public void AdjustPitchFromBus(float newPitch) {
		if (audioE2_FadeOut_Asset != null) {
			audioE2_FadeOut_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	//The volume has been adjusted via the AudioWrapper
	//We use this event to move the code inside the VolumeAdjust loop
	public void AdjustVolumeFromBus(float newVolume) {
		if (audioE2_FadeOut_Asset != null) {
			audioE2_FadeOut_Asset.volume = newVolume * volume;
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
		float fadeTime = E2_FadeOut_Asset.ReturnFadeInTime();
		
		//Add a new audiosource module
		AudioSource source2 = gameObject.AddComponent<AudioSource>();  

		//And set it to be the sequence of the previous audio 2
		source2.clip = this.audioE2_FadeOut_Asset.clip;
		source2.Play();
		source2.time = this.audioE2_FadeOut_Asset.time;
		source2.volume = this.audioE2_FadeOut_Asset.volume;
		source2.pitch = this.audioE2_FadeOut_Asset.pitch;
		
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
		WwiseClipInfo info = E2_FadeOut_Asset.ReturnClip();
		
		if(info.clipName != "NULL")
		{
			
			this.volume = info.volume;
			
			float fadeTime = E2_FadeOut_Asset.ReturnFadeInTime();
			float targetVolume = this.volume * this.busVolume;
			
			this.audioE2_FadeOut_Asset.volume = 0.0f;
			this.audioE2_FadeOut_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			this.audioE2_FadeOut_Asset.Play();
							
			// Linearly interpolate audio mixer from current value to target value.
			float startTime = Time.realtimeSinceStartup;
			
			while (this.audioE2_FadeOut_Asset.volume< targetVolume) {
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				this.audioE2_FadeOut_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
				yield return null;
			}			
			this.audioE2_FadeOut_Asset.volume= targetVolume;					
		}
		else
		{
			this.audioE2_FadeOut_Asset.volume = 0.0f;
			this.volume = 0.0f;
		}
		
		
	}
	
}
