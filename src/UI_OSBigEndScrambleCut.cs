using UnityEngine;
using System.Collections;
/// <summary>
/// Plays the clip of its data class on an audio source of its own, follows its bus and crossfades
/// when its state group changes.
/// </summary>
public class UI_OSBigEndScrambleCut : AudioEvent {

	public static UI_OSBigEndScrambleCut instance;
	public bool init = false;
	private AudioSource audioUI_OSBigEndScrambleCut_Asset;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
		
	private float volume = 1.0f;
	private float busVolume= 1.0f;
	private float pitch = 1.0f;
	private float busPitch = 1.0f;
	
	
	public void Awake() {
		instance = this;
	
		//Add just the generic desired Audio Source to the game object
		audioUI_OSBigEndScrambleCut_Asset = gameObject.AddComponent<AudioSource>();	
		
		//Set the range that the audio can be heard at
		audioUI_OSBigEndScrambleCut_Asset.maxDistance = UI_OSBigEndScrambleCut_Asset.ReturnAttenuation();
		//Set the audio fall
		audioUI_OSBigEndScrambleCut_Asset.rolloffMode = AudioRolloffMode.Custom;
		//Set the spread angle of the sound in speaker space
		audioUI_OSBigEndScrambleCut_Asset.spread = 20.0f;
		//Set the audio to not be played on awake
		audioUI_OSBigEndScrambleCut_Asset.playOnAwake = false;
		
		
		//Add a bus instance to this object, that is the same as the original one
		AudioBus bus  = UI_OSBigEndScrambleCut_Asset.ReturnBusInstance ();		
		//Add those functions as listeners for this bus
		bus.OnVolumeAdjustment += this.AdjustVolumeFromBus;
		bus.OnPitchAdjustment += this.AdjustPitchFromBus;

		//If we need to listen for state changes
		stateGroupName = UI_OSBigEndScrambleCut_Asset.ReturnStateGroupName()	;
		if(stateGroupName != string.Empty)
		{
			//Loop the event if it is stateful (so the audio doesnt stop when state is updated)
			stateGroupName = "UI_OSBigEndScrambleCut";
			audioUI_OSBigEndScrambleCut_Asset.loop=true;
			
			//Add the state change function as a listener for the audiowrapper
			AudioWrapper.OnStateChange += this.StateUpdated;
		}
		
		
		//Start the audio for the first time.
		init = true;
		PlayEvent();	
	}

	public void OnDestroy() {
		AudioBus bus  = UI_OSBigEndScrambleCut_Asset.ReturnBusInstance ();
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
			WwiseClipInfo info = UI_OSBigEndScrambleCut_Asset.ReturnClip();
			
			
			if(info.clipName != "NULL")
			{
				lastSavedState = info.initialStateName;	
				
				audioUI_OSBigEndScrambleCut_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
				
				audioUI_OSBigEndScrambleCut_Asset.volume = info.volume * busVolume;
				this.volume = info.volume;
				
				audioUI_OSBigEndScrambleCut_Asset.pitch = info.pitch * busPitch;
				this.pitch = info.pitch;
							
				audioUI_OSBigEndScrambleCut_Asset.loop = info.loop;
				
				audioUI_OSBigEndScrambleCut_Asset.Play();
			}
			
		
							
		}	
	}
	
	//Functions meant to stop this audio event in some manner 
	public void audioUI_OSBigEndScrambleCut_Asset_Stop() {
		if (audioUI_OSBigEndScrambleCut_Asset != null) {
			audioUI_OSBigEndScrambleCut_Asset.Stop();
		}
	}
	
	public IEnumerator _audioUI_OSBigEndScrambleCut_Asset_Stop(float speed) {
		float startVol = audioUI_OSBigEndScrambleCut_Asset.volume;
		while (audioUI_OSBigEndScrambleCut_Asset.volume != 0) {
			startVol = Mathf.MoveTowards(startVol,0,Time.deltaTime * (1.0f/speed));
			audioUI_OSBigEndScrambleCut_Asset.volume = startVol;
			yield return null;
		}
		audioUI_OSBigEndScrambleCut_Asset.Stop();
	}
	
	
	public IEnumerator PlaySourceOnDelay(AudioSource s , float delay){
		yield return new WaitForSeconds(delay);	
		s.Play();
	}
	
	//The pitch has been adjusted via AudioWrapper. 
	//We use this event to move the code inside the PitchAdjust loop
	public void AdjustPitchFromBus(float newPitch) {
		if (audioUI_OSBigEndScrambleCut_Asset != null) {
			audioUI_OSBigEndScrambleCut_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	//The volume has been adjusted via the AudioWrapper
	//We use this event to move the code inside the VolumeAdjust loop
	public void AdjustVolumeFromBus(float newVolume) {
		if (audioUI_OSBigEndScrambleCut_Asset != null) {
			audioUI_OSBigEndScrambleCut_Asset.volume = newVolume * volume;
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
		float fadeTime = UI_OSBigEndScrambleCut_Asset.ReturnFadeInTime();
		
		//Add a new audiosource module
		AudioSource source2 = gameObject.AddComponent<AudioSource>();  

		//And set it to be the sequence of the previous audio 2
		source2.clip = this.audioUI_OSBigEndScrambleCut_Asset.clip;
		source2.Play();
		source2.time = this.audioUI_OSBigEndScrambleCut_Asset.time;
		source2.volume = this.audioUI_OSBigEndScrambleCut_Asset.volume;
		source2.pitch = this.audioUI_OSBigEndScrambleCut_Asset.pitch;
		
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
		WwiseClipInfo info = UI_OSBigEndScrambleCut_Asset.ReturnClip();
		
		if(info.clipName != "NULL")
		{
			
			this.volume = info.volume;
			
			float fadeTime = UI_OSBigEndScrambleCut_Asset.ReturnFadeInTime();
			float targetVolume = this.volume * this.busVolume;
			
			this.audioUI_OSBigEndScrambleCut_Asset.volume = 0.0f;
			this.audioUI_OSBigEndScrambleCut_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			this.audioUI_OSBigEndScrambleCut_Asset.Play();
							
			// Linearly interpolate audio mixer from current value to target value.
			float startTime = Time.realtimeSinceStartup;
			
			while (this.audioUI_OSBigEndScrambleCut_Asset.volume< targetVolume) {
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				this.audioUI_OSBigEndScrambleCut_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
				yield return null;
			}			
			this.audioUI_OSBigEndScrambleCut_Asset.volume= targetVolume;					
		}
		else
		{
			this.audioUI_OSBigEndScrambleCut_Asset.volume = 0.0f;
			this.volume = 0.0f;
		}
		
		
	}
	
}
