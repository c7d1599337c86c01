using UnityEngine;
using System.Collections;
/// <summary>
/// One audio event bound to the amb_point_spark_loop_Asset data; it owns one AudioSource created in
/// Awake, plus a temporary second source during each state crossfade.
/// </summary>
public class Area1_BGSmallPileOfRobots : AudioEvent {

	public static Area1_BGSmallPileOfRobots instance;
	public bool init = false;
	private AudioSource audioamb_point_spark_loop_Asset;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
		
	private float volume = 1.0f;
	private float busVolume= 1.0f;
	private float pitch = 1.0f;
	private float busPitch = 1.0f;
	
	
	public void Awake() {
		instance = this;
	
		//Add just the generic desired Audio Source to the game object
		audioamb_point_spark_loop_Asset = gameObject.AddComponent<AudioSource>();	
		
		//Set the range that the audio can be heard at
		audioamb_point_spark_loop_Asset.maxDistance = amb_point_spark_loop_Asset.ReturnAttenuation();
		//Set the audio fall
		audioamb_point_spark_loop_Asset.rolloffMode = AudioRolloffMode.Custom;
		//Set the spread angle of the sound in speaker space
		audioamb_point_spark_loop_Asset.spread = 20.0f;
		//Set the audio to not be played on awake
		audioamb_point_spark_loop_Asset.playOnAwake = false;
		
		
		//Add a bus instance to this object, that is the same as the original one
		AudioBus bus  = amb_point_spark_loop_Asset.ReturnBusInstance ();		
		//Add those functions as listeners for this bus
		bus.OnVolumeAdjustment += this.AdjustVolumeFromBus;
		bus.OnPitchAdjustment += this.AdjustPitchFromBus;

		//If we need to listen for state changes
		stateGroupName = amb_point_spark_loop_Asset.ReturnStateGroupName()	;
		if(stateGroupName != string.Empty)
		{
			//Loop the event if it is stateful (so the audio doesnt stop when state is updated)
			stateGroupName = "Area1_BGSmallPileOfRobots";
			audioamb_point_spark_loop_Asset.loop=true;
			
			//Add the state change function as a listener for the audiowrapper
			AudioWrapper.OnStateChange += this.StateUpdated;
		}
		
		
		//Start the audio for the first time.
		init = true;
		PlayEvent();	
	}

	public void OnDestroy() {
		AudioBus bus  = amb_point_spark_loop_Asset.ReturnBusInstance ();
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
			WwiseClipInfo info = amb_point_spark_loop_Asset.ReturnClip();
			
			
			if(info.clipName != "NULL")
			{
				lastSavedState = info.initialStateName;	
				
				audioamb_point_spark_loop_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
				
				audioamb_point_spark_loop_Asset.volume = info.volume * busVolume;
				this.volume = info.volume;
				
				audioamb_point_spark_loop_Asset.pitch = info.pitch * busPitch;
				this.pitch = info.pitch;
							
				audioamb_point_spark_loop_Asset.loop = info.loop;
				
				audioamb_point_spark_loop_Asset.Play();
			}
			
		
							
		}	
	}
	
	//Functions meant to stop this audio event in some manner 
	public void audioamb_point_spark_loop_Asset_Stop() {
		if (audioamb_point_spark_loop_Asset != null) {
			audioamb_point_spark_loop_Asset.Stop();
		}
	}
	
	public IEnumerator _audioamb_point_spark_loop_Asset_Stop(float speed) {
		float startVol = audioamb_point_spark_loop_Asset.volume;
		// Loops until the volume is exactly 0; MoveTowards lands on 0 exactly, so this ends after
		// about speed seconds from full volume (speed 2 with start 1.0 takes 2 seconds). A speed
		// of 0 makes the step infinite and drops volume to 0 in one frame.
		while (audioamb_point_spark_loop_Asset.volume != 0) {
			startVol = Mathf.MoveTowards(startVol,0,Time.deltaTime * (1.0f/speed));
			audioamb_point_spark_loop_Asset.volume = startVol;
			yield return null;
		}
		audioamb_point_spark_loop_Asset.Stop();
	}
	
	
	public IEnumerator PlaySourceOnDelay(AudioSource s , float delay){
		yield return new WaitForSeconds(delay);	
		s.Play();
	}
	
	//The pitch has been adjusted via AudioWrapper. 
	//We use this event to move the code inside the PitchAdjust loop
	public void AdjustPitchFromBus(float newPitch) {
		if (audioamb_point_spark_loop_Asset != null) {
			// The asset's own pitch times the bus pitch; with pitch 0.8 and bus 1.5 the source
			// plays at 1.2.
			audioamb_point_spark_loop_Asset.pitch = newPitch * pitch;
		}
		// Stored even when the source is missing, so a later PlayEvent applies the latest bus
		// value.
		busPitch = newPitch;
	}
	
	//The volume has been adjusted via the AudioWrapper
	//We use this event to move the code inside the VolumeAdjust loop
	public void AdjustVolumeFromBus(float newVolume) {
		if (audioamb_point_spark_loop_Asset != null) {
			audioamb_point_spark_loop_Asset.volume = newVolume * volume;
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
				// Both coroutines start in the same frame. The fade-out copies the current clip,
				// time and volume before the fade-in swaps the clip, which makes a crossfade.
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());			
				lastSavedState = state;
			}
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		
		//Save the current fade time
		float fadeTime = amb_point_spark_loop_Asset.ReturnFadeInTime();
		
		//Add a new audiosource module
		AudioSource source2 = gameObject.AddComponent<AudioSource>();  

		//And set it to be the sequence of the previous audio 2
		source2.clip = this.audioamb_point_spark_loop_Asset.clip;
		source2.Play();
		// time is set after Play so the copy resumes at the same playback position as the main
		// source.
		source2.time = this.audioamb_point_spark_loop_Asset.time;
		source2.volume = this.audioamb_point_spark_loop_Asset.volume;
		source2.pitch = this.audioamb_point_spark_loop_Asset.pitch;
		
        // Linearly interpolate audio mixer from current value to target value.
        float startTime = Time.realtimeSinceStartup;
        float startVolume = source2.volume;
        // Lerp clamps t to 1, so the volume reaches exactly 0 once fadeTime has passed and the
        // loop ends. Real time is used, so the fade still runs while Time.timeScale is 0.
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
		WwiseClipInfo info = amb_point_spark_loop_Asset.ReturnClip();
		
		if(info.clipName != "NULL")
		{
			
			this.volume = info.volume;
			
			float fadeTime = amb_point_spark_loop_Asset.ReturnFadeInTime();
			float targetVolume = this.volume * this.busVolume;
			
			this.audioamb_point_spark_loop_Asset.volume = 0.0f;
			this.audioamb_point_spark_loop_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			this.audioamb_point_spark_loop_Asset.Play();
							
			// Linearly interpolate audio mixer from current value to target value.
			float startTime = Time.realtimeSinceStartup;
			
			// Lerp clamps t at 1, so the loop stops once the fade time has passed. If targetVolume
			// is 0, the loop is skipped.
			while (this.audioamb_point_spark_loop_Asset.volume< targetVolume) {
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				this.audioamb_point_spark_loop_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
				yield return null;
			}			
			this.audioamb_point_spark_loop_Asset.volume= targetVolume;					
		}
		else
		{
			this.audioamb_point_spark_loop_Asset.volume = 0.0f;
			this.volume = 0.0f;
		}
		
		
	}
	
}
