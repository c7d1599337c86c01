using UnityEngine;
using System.Collections;
/// <summary>
/// Same pattern as the other area events, bound to the Area1_BloodDrip_Asset data.
/// </summary>
public class Area1_BloodDrip : AudioEvent {

	public static Area1_BloodDrip instance;
	public bool init = false;
	private AudioSource audioArea1_BloodDrip_Asset;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
		
	private float volume = 1.0f;
	private float busVolume= 1.0f;
	private float pitch = 1.0f;
	private float busPitch = 1.0f;
	private AudioBus subscribedBus;
	
	
	public void Awake() {
		instance = this;
	
		//Add just the generic desired Audio Source to the game object
		audioArea1_BloodDrip_Asset = gameObject.AddComponent<AudioSource>();	
		
		//Set the range that the audio can be heard at
		audioArea1_BloodDrip_Asset.maxDistance = Area1_BloodDrip_Asset.ReturnAttenuation();
		//Set the audio fall
		audioArea1_BloodDrip_Asset.rolloffMode = AudioRolloffMode.Custom;
		//Set the spread angle of the sound in speaker space
		audioArea1_BloodDrip_Asset.spread = 20.0f;
		//Set the audio to not be played on awake
		audioArea1_BloodDrip_Asset.playOnAwake = false;
		
		
		//Add a bus instance to this object, that is the same as the original one
		AudioBus bus  = Area1_BloodDrip_Asset.ReturnBusInstance ();		
		//Add those functions as listeners for this bus
		bus.OnVolumeAdjustment += this.AdjustVolumeFromBus;
		bus.OnPitchAdjustment += this.AdjustPitchFromBus;
		subscribedBus = bus;

		//If we need to listen for state changes
		stateGroupName = Area1_BloodDrip_Asset.ReturnStateGroupName()	;
		if(stateGroupName != string.Empty)
		{
			//Loop the event if it is stateful (so the audio doesnt stop when state is updated)
			stateGroupName = "Area1_BloodDrip";
			audioArea1_BloodDrip_Asset.loop=true;
			
			//Add the state change function as a listener for the audiowrapper
			AudioWrapper.OnStateChange += this.StateUpdated;
		}
		
		
		//Start the audio for the first time.
		init = true;
		PlayEvent();	
	}
	
	
	//Remove the listeners added in Awake
	public void OnDestroy() {
		if (subscribedBus != null) {
			subscribedBus.OnVolumeAdjustment -= this.AdjustVolumeFromBus;
			subscribedBus.OnPitchAdjustment -= this.AdjustPitchFromBus;
		}
		AudioWrapper.OnStateChange -= this.StateUpdated;
	}
	
	//When this game event is called, play is called on the underlying audio source
	//If the object is a loop, loop is set to true to help combat against repeating code.
	public override void PlayEvent()
	{
		if(init)
		{
			//First we grab the clip id for the audio source we want to play
			WwiseClipInfo info = Area1_BloodDrip_Asset.ReturnClip();
			
			
			if(info.clipName != "NULL")
			{
				lastSavedState = info.initialStateName;	
				
				audioArea1_BloodDrip_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
				
				audioArea1_BloodDrip_Asset.volume = info.volume * busVolume;
				this.volume = info.volume;
				
				audioArea1_BloodDrip_Asset.pitch = info.pitch * busPitch;
				this.pitch = info.pitch;
							
				audioArea1_BloodDrip_Asset.loop = info.loop;
				
				audioArea1_BloodDrip_Asset.Play();
			}
			
		
							
		}	
	}
	
	//Functions meant to stop this audio event in some manner 
	public void audioArea1_BloodDrip_Asset_Stop() {
		if (audioArea1_BloodDrip_Asset != null) {
			audioArea1_BloodDrip_Asset.Stop();
		}
	}
	
	public IEnumerator _audioArea1_BloodDrip_Asset_Stop(float speed) {
		float startVol = audioArea1_BloodDrip_Asset.volume;
		// Ends only when the volume is exactly 0, which MoveTowards reaches. With start 0.5 and
		// speed 1 this takes half a second.
		while (audioArea1_BloodDrip_Asset.volume != 0) {
			startVol = Mathf.MoveTowards(startVol,0,Time.deltaTime * (1.0f/speed));
			audioArea1_BloodDrip_Asset.volume = startVol;
			yield return null;
		}
		audioArea1_BloodDrip_Asset.Stop();
	}
	
	
	public IEnumerator PlaySourceOnDelay(AudioSource s , float delay){
		yield return new WaitForSeconds(delay);	
		s.Play();
	}
	
	//The pitch has been adjusted via AudioWrapper. 
	//We use this event to move the code inside the PitchAdjust loop
	public void AdjustPitchFromBus(float newPitch) {
		if (audioArea1_BloodDrip_Asset != null) {
			audioArea1_BloodDrip_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	//The volume has been adjusted via the AudioWrapper
	//We use this event to move the code inside the VolumeAdjust loop
	public void AdjustVolumeFromBus(float newVolume) {
		if (audioArea1_BloodDrip_Asset != null) {
			// The final volume is bus times asset volume; with bus 0.5 and asset 0.8 it is 0.4.
			audioArea1_BloodDrip_Asset.volume = newVolume * volume;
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
				// The fade-out copy has to read the old clip before the fade-in coroutine replaces
				// it. Both start this frame and the copy runs first.
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());			
				lastSavedState = state;
			}
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		
		//Save the current fade time
		float fadeTime = Area1_BloodDrip_Asset.ReturnFadeInTime();
		
		//Add a new audiosource module
		AudioSource source2 = gameObject.AddComponent<AudioSource>();  

		//And set it to be the sequence of the previous audio 2
		source2.clip = this.audioArea1_BloodDrip_Asset.clip;
		source2.Play();
		source2.time = this.audioArea1_BloodDrip_Asset.time;
		source2.volume = this.audioArea1_BloodDrip_Asset.volume;
		source2.pitch = this.audioArea1_BloodDrip_Asset.pitch;
		
        // Linearly interpolate audio mixer from current value to target value.
        float startTime = Time.realtimeSinceStartup;
        float startVolume = source2.volume;
        // Lerp clamps t, so the copy reaches 0 after fadeTime real seconds and is then destroyed.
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
		WwiseClipInfo info = Area1_BloodDrip_Asset.ReturnClip();
		
		if(info.clipName != "NULL")
		{
			
			this.volume = info.volume;
			
			float fadeTime = Area1_BloodDrip_Asset.ReturnFadeInTime();
			// Uses the busVolume stored last, so the bus level still applies during the fade.
			float targetVolume = this.volume * this.busVolume;
			
			this.audioArea1_BloodDrip_Asset.volume = 0.0f;
			this.audioArea1_BloodDrip_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			this.audioArea1_BloodDrip_Asset.Play();
							
			// Linearly interpolate audio mixer from current value to target value.
			float startTime = Time.realtimeSinceStartup;
			
			while (this.audioArea1_BloodDrip_Asset.volume< targetVolume) {
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				this.audioArea1_BloodDrip_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
				yield return null;
			}			
			this.audioArea1_BloodDrip_Asset.volume= targetVolume;					
		}
		else
		{
			// With no clip for the new state, the main source is silenced. volume is set to 0 so
			// bus changes keep it silent.
			this.audioArea1_BloodDrip_Asset.volume = 0.0f;
			this.volume = 0.0f;
		}
		
		
	}
	
}
