using UnityEngine;
using System.Collections;
/// <summary>
/// Event bound to Area1_CrossARIDDecloak_Asset. Each PlayEvent while init is set also asks this
/// game object to stop the cloaked loop.
/// </summary>
public class Area1_CrossARIDDecloak : AudioEvent {

	public static Area1_CrossARIDDecloak instance;
	public bool init = false;
	private AudioSource audioArea1_CrossARIDDecloak_Asset;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
		
	private float volume = 1.0f;
	private float busVolume= 1.0f;
	private float pitch = 1.0f;
	private float busPitch = 1.0f;
	
	
	public void Awake() {
		instance = this;
	
		//Add just the generic desired Audio Source to the game object
		audioArea1_CrossARIDDecloak_Asset = gameObject.AddComponent<AudioSource>();	
		
		//Set the range that the audio can be heard at
		audioArea1_CrossARIDDecloak_Asset.maxDistance = Area1_CrossARIDDecloak_Asset.ReturnAttenuation();
		//Set the audio fall
		audioArea1_CrossARIDDecloak_Asset.rolloffMode = AudioRolloffMode.Custom;
		//Set the spread angle of the sound in speaker space
		audioArea1_CrossARIDDecloak_Asset.spread = 20.0f;
		//Set the audio to not be played on awake
		audioArea1_CrossARIDDecloak_Asset.playOnAwake = false;
		
		
		//Add a bus instance to this object, that is the same as the original one
		AudioBus bus  = Area1_CrossARIDDecloak_Asset.ReturnBusInstance ();		
		//Add those functions as listeners for this bus
		bus.OnVolumeAdjustment += this.AdjustVolumeFromBus;
		bus.OnPitchAdjustment += this.AdjustPitchFromBus;

		//If we need to listen for state changes
		stateGroupName = Area1_CrossARIDDecloak_Asset.ReturnStateGroupName()	;
		if(stateGroupName != string.Empty)
		{
			//Loop the event if it is stateful (so the audio doesnt stop when state is updated)
			stateGroupName = "Area1_CrossARIDDecloak";
			audioArea1_CrossARIDDecloak_Asset.loop=true;
			
			//Add the state change function as a listener for the audiowrapper
			AudioWrapper.OnStateChange += this.StateUpdated;
		}
		
		
		//Start the audio for the first time.
		init = true;
		PlayEvent();	
	}

	public void OnDestroy() {
		AudioBus bus  = Area1_CrossARIDDecloak_Asset.ReturnBusInstance ();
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
			WwiseClipInfo info = Area1_CrossARIDDecloak_Asset.ReturnClip();
			
			
			if(info.clipName != "NULL")
			{
				lastSavedState = info.initialStateName;	
				
				audioArea1_CrossARIDDecloak_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
				
				audioArea1_CrossARIDDecloak_Asset.volume = info.volume * busVolume;
				this.volume = info.volume;
				
				audioArea1_CrossARIDDecloak_Asset.pitch = info.pitch * busPitch;
				this.pitch = info.pitch;
							
				audioArea1_CrossARIDDecloak_Asset.loop = info.loop;
				
				// The source is not a loop unless the data says so, even if Awake set loop for a
				// stateful event.
				audioArea1_CrossARIDDecloak_Asset.Play();
			}
			
		
			
			//And stop all loops of the area if they are still playing.        
			gameObject.SendMessage("audioArea1_CloakedARIDloop_Asset_Stop", SendMessageOptions.DontRequireReceiver);
							
		}	
	}
	
	//Functions meant to stop this audio event in some manner 
	public void audioArea1_CrossARIDDecloak_Asset_Stop() {
		if (audioArea1_CrossARIDDecloak_Asset != null) {
			audioArea1_CrossARIDDecloak_Asset.Stop();
		}
	}
	
	public IEnumerator _audioArea1_CrossARIDDecloak_Asset_Stop(float speed) {
		float startVol = audioArea1_CrossARIDDecloak_Asset.volume;
		// Stops only at exact zero, which MoveTowards reaches. A start of 1.0 with speed 3 fades
		// in about three seconds.
		while (audioArea1_CrossARIDDecloak_Asset.volume != 0) {
			startVol = Mathf.MoveTowards(startVol,0,Time.deltaTime * (1.0f/speed));
			audioArea1_CrossARIDDecloak_Asset.volume = startVol;
			yield return null;
		}
		audioArea1_CrossARIDDecloak_Asset.Stop();
	}
	
	
	public IEnumerator PlaySourceOnDelay(AudioSource s , float delay){
		yield return new WaitForSeconds(delay);	
		s.Play();
	}
	
	//The pitch has been adjusted via AudioWrapper. 
	//We use this event to move the code inside the PitchAdjust loop
	public void AdjustPitchFromBus(float newPitch) {
		if (audioArea1_CrossARIDDecloak_Asset != null) {
			audioArea1_CrossARIDDecloak_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	//The volume has been adjusted via the AudioWrapper
	//We use this event to move the code inside the VolumeAdjust loop
	public void AdjustVolumeFromBus(float newVolume) {
		if (audioArea1_CrossARIDDecloak_Asset != null) {
			audioArea1_CrossARIDDecloak_Asset.volume = newVolume * volume;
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
				// Ordering matters: the fade-out copy must read the current clip and time before
				// the fade-in replaces the clip.
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());			
				lastSavedState = state;
			}
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		
		//Save the current fade time
		float fadeTime = Area1_CrossARIDDecloak_Asset.ReturnFadeInTime();
		
		//Add a new audiosource module
		AudioSource source2 = gameObject.AddComponent<AudioSource>();  

		//And set it to be the sequence of the previous audio 2
		source2.clip = this.audioArea1_CrossARIDDecloak_Asset.clip;
		source2.Play();
		// Applied after Play so the copy continues from the same position on the clip.
		source2.time = this.audioArea1_CrossARIDDecloak_Asset.time;
		source2.volume = this.audioArea1_CrossARIDDecloak_Asset.volume;
		source2.pitch = this.audioArea1_CrossARIDDecloak_Asset.pitch;
		
        // Linearly interpolate audio mixer from current value to target value.
        float startTime = Time.realtimeSinceStartup;
        float startVolume = source2.volume;
        // Lerp clamps t to 1, so after fadeTime real seconds the volume is 0 and the loop exits.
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
		WwiseClipInfo info = Area1_CrossARIDDecloak_Asset.ReturnClip();
		
		if(info.clipName != "NULL")
		{
			
			this.volume = info.volume;
			
			float fadeTime = Area1_CrossARIDDecloak_Asset.ReturnFadeInTime();
			// Uses the stored bus volume so the faded-in level matches what AdjustVolumeFromBus
			// would set.
			float targetVolume = this.volume * this.busVolume;
			
			this.audioArea1_CrossARIDDecloak_Asset.volume = 0.0f;
			this.audioArea1_CrossARIDDecloak_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			this.audioArea1_CrossARIDDecloak_Asset.Play();
							
			// Linearly interpolate audio mixer from current value to target value.
			float startTime = Time.realtimeSinceStartup;
			
			while (this.audioArea1_CrossARIDDecloak_Asset.volume< targetVolume) {
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				this.audioArea1_CrossARIDDecloak_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
				yield return null;
			}			
			this.audioArea1_CrossARIDDecloak_Asset.volume= targetVolume;					
		}
		else
		{
			// Silenced instead of stopped when the new state has no clip. Zeroing volume keeps
			// later bus changes at 0.
			this.audioArea1_CrossARIDDecloak_Asset.volume = 0.0f;
			this.volume = 0.0f;
		}
		
		
	}
	
}
