using UnityEngine;
using System.Collections;

/// <summary>
/// Sound event whose clip starts half a second after the event fires.
/// </summary>
public class Mushroom_Agrivate : AudioEvent {
	
	//Here we create a static instance of our class so that we can easily access it from scripts
	
	public static Mushroom_Agrivate instance;
	
	//----------------------------------------------------------------------------------
	public bool init = false;
	private AudioSource audioMushroom_Agrivate_Asset;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	
	float volume = 1f;
	float busVolume = 1f;//for busses, setting intial values to 1 as this is mutliplicative
	float pitch = 1f;
	float busPitch = 1f;//for busses, setting intial values to 1 as this is mutliplicative
	
	public void Awake() {
		instance = this;		
		
		//----------------------------------------------------------------------------------
		//Audio Source (audioMushroom_Agrivate_Asset)
		audioMushroom_Agrivate_Asset = gameObject.AddComponent<AudioSource>();
		// The attenuation value becomes the max distance for the Custom rolloff curve.
		audioMushroom_Agrivate_Asset.maxDistance = Mushroom_Agrivate_Asset.ReturnAttenuation();
		audioMushroom_Agrivate_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioMushroom_Agrivate_Asset.spread = 20f;
		audioMushroom_Agrivate_Asset.playOnAwake = false;
		
		//----------------------------------------------------------------------------------
		
		//time to subscribe to the Mushroom_Agrivate_BusBusInstance Event!
		AudioBus busBusInstance;
		busBusInstance = Mushroom_Agrivate_Asset.ReturnBusInstance();
		busBusInstance.OnVolumeAdjustment += AdjustVolumeFromBus;
		busBusInstance.OnPitchAdjustment += AdjustPitchFromBus;
		
		//----------------------------------------------------------------------------------
		//Setting up SwitchGroup
		
		stateGroupName = Mushroom_Agrivate_Asset.ReturnStateGroupName();
		// A non-empty group name from the asset marks a switch group, which then loops and listens
		// for state changes under the event's own name.
		if(stateGroupName != string.Empty) {
			stateGroupName = "Mushroom_Agrivate";
			//For switch groups the SwitchEvent will always control the loop Booleans, we will override them right here, and only if the
			//event is a switch group
			audioMushroom_Agrivate_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;//subscribing to the event
		}
		
		//----------------------------------------------------------------------------------
		init = true;
		// PlayEvent checks init, so it must already be true here.
		PlayEvent();
		
		//End of Awake()
	}

	public void OnDestroy() {
		AudioBus busBusInstance = Mushroom_Agrivate_Asset.ReturnBusInstance();
		busBusInstance.OnVolumeAdjustment -= AdjustVolumeFromBus;
		busBusInstance.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	//----------------------------------------------------------------------------------
	public override void PlayEvent() {
		if(init) {
			//Dynamic Naming Convention: So if we had a sound event named “Play_MusicEvent,” 
			//we would naturally look for a file at “/Resources/SFX/MusicEvent.” 
			
			/*clip info for audioMushroom_Agrivate_Asset*/
			WwiseClipInfo myClipInfoForaudioMushroom_Agrivate_Asset = Mushroom_Agrivate_Asset.ReturnClip();
			
			// The text "NULL" means no clip, and then nothing is scheduled.
			if(myClipInfoForaudioMushroom_Agrivate_Asset.clipName != "NULL") {
			
				lastSavedState = myClipInfoForaudioMushroom_Agrivate_Asset.initialStateName;
			
				audioMushroom_Agrivate_Asset.clip = Resources.Load("SFX/" + myClipInfoForaudioMushroom_Agrivate_Asset.clipName) as AudioClip;
				// The clip volume is stored on its own so bus changes can rescale it, for example
				// 0.8 by 0.5 gives 0.4.
				audioMushroom_Agrivate_Asset.volume = (myClipInfoForaudioMushroom_Agrivate_Asset.volume * busVolume);
				volume = myClipInfoForaudioMushroom_Agrivate_Asset.volume;
				audioMushroom_Agrivate_Asset.pitch = (myClipInfoForaudioMushroom_Agrivate_Asset.pitch * busPitch);
				pitch = myClipInfoForaudioMushroom_Agrivate_Asset.pitch;
				audioMushroom_Agrivate_Asset.loop = myClipInfoForaudioMushroom_Agrivate_Asset.loop;
				// The delay runs on scaled time, and each call schedules another Play, so two
				// calls within half a second start the source twice.
				StartCoroutine(PlaySourceOnDelay(audioMushroom_Agrivate_Asset, 0.5f));
			}
			//-------	
		//end of if(init)
		}
	//end of PlayEvent
	}
	
	/*-------------------------------------------------------------------------------------------------------*/
	/*clip Stop functions - audioMushroom_Agrivate_Asset*/
	public void audioMushroom_Agrivate_Asset_Stop() {
		if(audioMushroom_Agrivate_Asset != null) {//just in case it is already dead
			audioMushroom_Agrivate_Asset.Stop();	
		}
	}
	
	//Special Stop Coroutine, with fade speed option
	public IEnumerator _audioMushroom_Agrivate_Asset_Stop(float speed) {
		
		float startVol = audioMushroom_Agrivate_Asset.volume;
		
		// MoveTowards clamps to exactly zero, which ends the loop; speed is seconds from full
		// volume, so 0.5 removes 2 volume per second.
		while(audioMushroom_Agrivate_Asset.volume != 0.0f) {
			startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1/speed));
			audioMushroom_Agrivate_Asset.volume = startVol;
			yield return null;
		}//while
		
		audioMushroom_Agrivate_Asset.Stop();	
	
	}//stop
	
	
	
	
	//----------------------------------------------------------------------------------
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {	
		// WaitForSeconds follows timeScale, so this waits forever while the game is paused at 0.
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	//----------------------------------------------------------------------------------
	//Time to create our bus subsscriber events
	public void AdjustPitchFromBus(float newPitch) {
		if(audioMushroom_Agrivate_Asset != null) {//just in case the bus was modified after the sources were killed already
			audioMushroom_Agrivate_Asset.pitch = (newPitch * pitch);
		}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume) {
		if(audioMushroom_Agrivate_Asset != null) {//just in case the bus was modified after the sources were killed already
			audioMushroom_Agrivate_Asset.volume = (newVolume * volume);
		}
		busVolume = newVolume;
	}
	
	//----------------------------------------------------------------------------------
	//State Change Event Going AudioSource to AudioSource
	public void StateUpdated(string group, string state) {
		if(stateGroupName == group && lastSavedState != state) {//only respond if this SwitchGroup was updated, and to a different state
			// The copy for the fade-out must exist before the fade-in changes the clip; both
			// coroutines run their first part here in this order.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}//Switch event change
	
	//------------
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {	
		float fadeTime = Mushroom_Agrivate_Asset.ReturnFadeInTime();
		
		//-----
		//AddComponent AudioSource to our Parent object
		AudioSource source2;
		source2 = gameObject.AddComponent<AudioSource>();
		
		source2.clip = audioMushroom_Agrivate_Asset.clip;
		source2.Play();
		// Play comes first, then the main source's position is copied so the fading copy continues
		// seamlessly.
		source2.time = audioMushroom_Agrivate_Asset.time;
		source2.volume = audioMushroom_Agrivate_Asset.volume;
		source2.pitch = audioMushroom_Agrivate_Asset.pitch;
		//------
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while(source2.volume > 0f) {
			// Real time is used and Lerp clamps t at 1, so a fade time of 0 finishes in one frame.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0f, t);
			yield return null;
		}
		
		Destroy(source2);//garbage collection
	
	}//fade m
	//------------
	IEnumerator CreateNewStateAtSource1AndFadeIn() {
		WwiseClipInfo myClipInfo = Mushroom_Agrivate_Asset.ReturnClip();//must make sure we use the same target state fade in time as did fade out
		if(myClipInfo.clipName != "NULL") {         //shouldn't really NULL if switch group
			volume = myClipInfo.volume;
			float fadeTime = Mushroom_Agrivate_Asset.ReturnFadeInTime();
			// The current bus level is applied to the new clip volume to give the fade-in target.
			float targetVolume = (volume * busVolume);
			
			//next we have to initialize the new information of the AttachToAudioSource
			audioMushroom_Agrivate_Asset.volume = 0f;
			audioMushroom_Agrivate_Asset.clip = Resources.Load("SFX/" + myClipInfo.clipName) as AudioClip;
			audioMushroom_Agrivate_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			
			// Bus changes made during the fade are overwritten until the loop ends at the target.
			while(audioMushroom_Agrivate_Asset.volume < targetVolume) {
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioMushroom_Agrivate_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
				yield return null;
			}
			
			audioMushroom_Agrivate_Asset.volume = targetVolume;
			
		} else {
			// With no clip the source is muted, and volume 0 keeps it silent under later bus
			// changes.
			audioMushroom_Agrivate_Asset.volume = 0f;
			volume = 0f;
		}
	}//fade m

//end of Mushroom_Agrivate
}
