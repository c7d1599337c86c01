using UnityEngine;
using System.Collections;

/// <summary>
/// Sound event that plays its clip once from Awake and cross-fades when its state group changes.
/// </summary>
public class Mushroom_DieNoPuff : AudioEvent {
	
	//Here we create a static instance of our class so that we can easily access it from scripts
	
	public static Mushroom_DieNoPuff instance;
	
	//----------------------------------------------------------------------------------
	public bool init = false;
	private AudioSource audioMushroom_DieNoPuff_Asset;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	
	float volume = 1f;
	float busVolume = 1f;//for busses, setting intial values to 1 as this is mutliplicative
	float pitch = 1f;
	float busPitch = 1f;//for busses, setting intial values to 1 as this is mutliplicative
	
	public void Awake() {
		instance = this;		
		
		//----------------------------------------------------------------------------------
		//Audio Source (audioMushroom_DieNoPuff_Asset)
		audioMushroom_DieNoPuff_Asset = gameObject.AddComponent<AudioSource>();
		// The attenuation value becomes the max distance for the Custom rolloff curve.
		audioMushroom_DieNoPuff_Asset.maxDistance = Mushroom_DieNoPuff_Asset.ReturnAttenuation();
		audioMushroom_DieNoPuff_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioMushroom_DieNoPuff_Asset.spread = 20f;
		audioMushroom_DieNoPuff_Asset.playOnAwake = false;
		
		//----------------------------------------------------------------------------------
		
		//time to subscribe to the Mushroom_DieNoPuff_BusBusInstance Event!
		AudioBus busBusInstance;
		busBusInstance = Mushroom_DieNoPuff_Asset.ReturnBusInstance();
		busBusInstance.OnVolumeAdjustment += AdjustVolumeFromBus;
		busBusInstance.OnPitchAdjustment += AdjustPitchFromBus;
		
		//----------------------------------------------------------------------------------
		//Setting up SwitchGroup
		
		stateGroupName = Mushroom_DieNoPuff_Asset.ReturnStateGroupName();
		// A non-empty group name from the asset marks a switch group, which then loops and listens
		// for state changes under the event's own name.
		if(stateGroupName != string.Empty) {
			stateGroupName = "Mushroom_DieNoPuff";
			//For switch groups the SwitchEvent will always control the loop Booleans, we will override them right here, and only if the
			//event is a switch group
			audioMushroom_DieNoPuff_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;//subscribing to the event
		}
		
		//----------------------------------------------------------------------------------
		init = true;
		// PlayEvent checks init, so it must already be true here.
		PlayEvent();
		
		//End of Awake()
	}
	
	public void OnDestroy() {
		AudioBus busBusInstance = Mushroom_DieNoPuff_Asset.ReturnBusInstance();
		busBusInstance.OnVolumeAdjustment -= AdjustVolumeFromBus;
		busBusInstance.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	//----------------------------------------------------------------------------------
	public override void PlayEvent() {
		if(init) {
			//Dynamic Naming Convention: So if we had a sound event named “Play_MusicEvent,” 
			//we would naturally look for a file at “/Resources/SFX/MusicEvent.” 
			
			/*clip info for audioMushroom_DieNoPuff_Asset*/
			WwiseClipInfo myClipInfoForaudioMushroom_DieNoPuff_Asset = Mushroom_DieNoPuff_Asset.ReturnClip();
			
			// The text "NULL" means no clip, and the source is left as it was.
			if(myClipInfoForaudioMushroom_DieNoPuff_Asset.clipName != "NULL") {
			
				lastSavedState = myClipInfoForaudioMushroom_DieNoPuff_Asset.initialStateName;
			
				audioMushroom_DieNoPuff_Asset.clip = Resources.Load("SFX/" + myClipInfoForaudioMushroom_DieNoPuff_Asset.clipName) as AudioClip;
				// The clip volume is kept apart from the bus level so a bus change rescales it
				// without compounding, for example 0.8 clip by 0.5 bus gives 0.4.
				audioMushroom_DieNoPuff_Asset.volume = (myClipInfoForaudioMushroom_DieNoPuff_Asset.volume * busVolume);
				volume = myClipInfoForaudioMushroom_DieNoPuff_Asset.volume;
				audioMushroom_DieNoPuff_Asset.pitch = (myClipInfoForaudioMushroom_DieNoPuff_Asset.pitch * busPitch);
				pitch = myClipInfoForaudioMushroom_DieNoPuff_Asset.pitch;
				// The clip's loop flag applies, except that switch groups always loop as set in Awake.
				audioMushroom_DieNoPuff_Asset.loop = myClipInfoForaudioMushroom_DieNoPuff_Asset.loop || stateGroupName != string.Empty;
				audioMushroom_DieNoPuff_Asset.Play();
			}
			//-------	
		//end of if(init)
		}
	//end of PlayEvent
	}
	
	/*-------------------------------------------------------------------------------------------------------*/
	/*clip Stop functions - audioMushroom_DieNoPuff_Asset*/
	public void audioMushroom_DieNoPuff_Asset_Stop() {
		if(audioMushroom_DieNoPuff_Asset != null) {//just in case it is already dead
			audioMushroom_DieNoPuff_Asset.Stop();	
		}
	}
	
	//Special Stop Coroutine, with fade speed option
	public IEnumerator _audioMushroom_DieNoPuff_Asset_Stop(float speed) {
		
		float startVol = audioMushroom_DieNoPuff_Asset.volume;
		
		// MoveTowards lands exactly on zero, which ends the loop; speed is the seconds needed to
		// fall from full volume.
		while(audioMushroom_DieNoPuff_Asset.volume != 0.0f) {
			startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1/speed));
			audioMushroom_DieNoPuff_Asset.volume = startVol;
			yield return null;
		}//while
		
		audioMushroom_DieNoPuff_Asset.Stop();	
	
	}//stop
	
	
	
	
	//----------------------------------------------------------------------------------
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {	
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	//----------------------------------------------------------------------------------
	//Time to create our bus subsscriber events
	public void AdjustPitchFromBus(float newPitch) {
		if(audioMushroom_DieNoPuff_Asset != null) {//just in case the bus was modified after the sources were killed already
			audioMushroom_DieNoPuff_Asset.pitch = (newPitch * pitch);
		}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume) {
		if(audioMushroom_DieNoPuff_Asset != null) {//just in case the bus was modified after the sources were killed already
			audioMushroom_DieNoPuff_Asset.volume = (newVolume * volume);
		}
		busVolume = newVolume;
	}
	
	//----------------------------------------------------------------------------------
	//State Change Event Going AudioSource to AudioSource
	public void StateUpdated(string group, string state) {
		if(stateGroupName == group && lastSavedState != state) {//only respond if this SwitchGroup was updated, and to a different state
			// The fade-out copy has to be taken before the fade-in swaps the clip; both coroutines
			// run their first step here in this order.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}//Switch event change
	
	//------------
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {	
		float fadeTime = Mushroom_DieNoPuff_Asset.ReturnFadeInTime();
		
		//-----
		//AddComponent AudioSource to our Parent object
		AudioSource source2;
		source2 = gameObject.AddComponent<AudioSource>();
		
		source2.clip = audioMushroom_DieNoPuff_Asset.clip;
		source2.Play();
		// The position is copied after Play so the fading copy picks up where the main source was.
		source2.time = audioMushroom_DieNoPuff_Asset.time;
		source2.volume = audioMushroom_DieNoPuff_Asset.volume;
		source2.pitch = audioMushroom_DieNoPuff_Asset.pitch;
		//------
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while(source2.volume > 0f) {
			// Real time keeps the fade running while paused, and the clamped Lerp always reaches
			// zero.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0f, t);
			yield return null;
		}
		
		Destroy(source2);//garbage collection
	
	}//fade m
	//------------
	IEnumerator CreateNewStateAtSource1AndFadeIn() {
		WwiseClipInfo myClipInfo = Mushroom_DieNoPuff_Asset.ReturnClip();//must make sure we use the same target state fade in time as did fade out
		if(myClipInfo.clipName != "NULL") {         //shouldn't really NULL if switch group
			volume = myClipInfo.volume;
			float fadeTime = Mushroom_DieNoPuff_Asset.ReturnFadeInTime();
			// For example a 0.6 clip on a 0.5 bus gives a target of 0.3.
			float targetVolume = (volume * busVolume);
			
			//next we have to initialize the new information of the AttachToAudioSource
			audioMushroom_DieNoPuff_Asset.volume = 0f;
			audioMushroom_DieNoPuff_Asset.clip = Resources.Load("SFX/" + myClipInfo.clipName) as AudioClip;
			audioMushroom_DieNoPuff_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			
			// A target of zero skips the loop entirely; the line after the loop sets the exact
			// target.
			while(audioMushroom_DieNoPuff_Asset.volume < targetVolume) {
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioMushroom_DieNoPuff_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
				yield return null;
			}
			
			audioMushroom_DieNoPuff_Asset.volume = targetVolume;
			
		} else {
			// With no clip the source is muted rather than stopped, and later bus changes keep it
			// silent.
			audioMushroom_DieNoPuff_Asset.volume = 0f;
			volume = 0f;
		}
	}//fade m

//end of Mushroom_DieNoPuff
}
