using UnityEngine;
using System.Collections;

/// <summary>
/// One-shot explosion event that plays on Awake and also tells a sibling idle sound on the same
/// object to stop.
/// </summary>
public class Mbot_Explode : AudioEvent {
	
	//Here we create a static instance of our class so that we can easily access it from scripts
	
	public static Mbot_Explode instance;
	
	//----------------------------------------------------------------------------------
	public bool init = false;
	/// <summary>
	/// This is the only source the bus and state handlers touch, apart from the temporary copy made
	/// during a cross-fade.
	/// </summary>
	private AudioSource audioMbot_Explode_Asset;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	
	float volume = 1f;
	float busVolume = 1f;//for busses, setting intial values to 1 as this is mutliplicative
	float pitch = 1f;
	float busPitch = 1f;//for busses, setting intial values to 1 as this is mutliplicative
	
	public void Awake() {
		instance = this;		
		
		//----------------------------------------------------------------------------------
		//Audio Source (audioMbot_Explode_Asset)
		audioMbot_Explode_Asset = gameObject.AddComponent<AudioSource>();
		// The max distance comes from the asset's attenuation value, with Custom rolloff between.
		audioMbot_Explode_Asset.maxDistance = Mbot_Explode_Asset.ReturnAttenuation();
		audioMbot_Explode_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioMbot_Explode_Asset.spread = 20f;
		audioMbot_Explode_Asset.playOnAwake = false;
		
		//----------------------------------------------------------------------------------
		
		//time to subscribe to the Mbot_Explode_BusBusInstance Event!
		AudioBus busBusInstance;
		busBusInstance = Mbot_Explode_Asset.ReturnBusInstance();
		busBusInstance.OnVolumeAdjustment += AdjustVolumeFromBus;
		busBusInstance.OnPitchAdjustment += AdjustPitchFromBus;
		
		//----------------------------------------------------------------------------------
		//Setting up SwitchGroup
		
		stateGroupName = Mbot_Explode_Asset.ReturnStateGroupName();
		// A non-empty group name from the asset marks a switch group, which then loops and listens
		// for state changes under the event's own name.
		if(stateGroupName != string.Empty) {
			stateGroupName = "Mbot_Explode";
			//For switch groups the SwitchEvent will always control the loop Booleans, we will override them right here, and only if the
			//event is a switch group
			audioMbot_Explode_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;//subscribing to the event
		}
		
		//----------------------------------------------------------------------------------
		init = true;
		// init must be true before this call or nothing plays.
		PlayEvent();
		
		//End of Awake()
	}

	public void OnDestroy() {
		AudioBus busBusInstance = Mbot_Explode_Asset.ReturnBusInstance();
		busBusInstance.OnVolumeAdjustment -= AdjustVolumeFromBus;
		busBusInstance.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	//----------------------------------------------------------------------------------
	public override void PlayEvent() {
		if(init) {
			//Dynamic Naming Convention: So if we had a sound event named “Play_MusicEvent,” 
			//we would naturally look for a file at “/Resources/SFX/MusicEvent.” 
			
			/*clip info for audioMbot_Explode_Asset*/
			WwiseClipInfo myClipInfoForaudioMbot_Explode_Asset = Mbot_Explode_Asset.ReturnClip();
			
			// The text "NULL" means no clip; the source then keeps its previous state and stays
			// silent.
			if(myClipInfoForaudioMbot_Explode_Asset.clipName != "NULL") {
			
				lastSavedState = myClipInfoForaudioMbot_Explode_Asset.initialStateName;
			
				audioMbot_Explode_Asset.clip = Resources.Load("SFX/" + myClipInfoForaudioMbot_Explode_Asset.clipName) as AudioClip;
				// The source gets clip volume times bus volume, while the field keeps the clip
				// value alone for later bus changes.
				audioMbot_Explode_Asset.volume = (myClipInfoForaudioMbot_Explode_Asset.volume * busVolume);
				volume = myClipInfoForaudioMbot_Explode_Asset.volume;
				audioMbot_Explode_Asset.pitch = (myClipInfoForaudioMbot_Explode_Asset.pitch * busPitch);
				pitch = myClipInfoForaudioMbot_Explode_Asset.pitch;
				// This takes the clip's loop flag and overrides the loop forced on for switch
				// groups.
				audioMbot_Explode_Asset.loop = myClipInfoForaudioMbot_Explode_Asset.loop;
				audioMbot_Explode_Asset.Play();
			}
			//-------	
			this.gameObject.SendMessage("audioMBot_Idle_Asset_Stop", SendMessageOptions.DontRequireReceiver);	
		//end of if(init)
		}
	//end of PlayEvent
	}
	
	/*-------------------------------------------------------------------------------------------------------*/
	/*clip Stop functions - audioMbot_Explode_Asset*/
	public void audioMbot_Explode_Asset_Stop() {
		if(audioMbot_Explode_Asset != null) {//just in case it is already dead
			audioMbot_Explode_Asset.Stop();	
		}
	}
	
	//Special Stop Coroutine, with fade speed option
	public IEnumerator _audioMbot_Explode_Asset_Stop(float speed) {
		
		float startVol = audioMbot_Explode_Asset.volume;
		
		// Exact zero is reachable because MoveTowards clamps; speed is seconds to fall from full
		// volume.
		while(audioMbot_Explode_Asset.volume != 0.0f) {
			startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1/speed));
			audioMbot_Explode_Asset.volume = startVol;
			yield return null;
		}//while
		
		audioMbot_Explode_Asset.Stop();	
	
	}//stop
	
	
	
	
	
	
	
	//----------------------------------------------------------------------------------
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {	
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	//----------------------------------------------------------------------------------
	//Time to create our bus subsscriber events
	public void AdjustPitchFromBus(float newPitch) {
		if(audioMbot_Explode_Asset != null) {//just in case the bus was modified after the sources were killed already
			audioMbot_Explode_Asset.pitch = (newPitch * pitch);
		}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume) {
		if(audioMbot_Explode_Asset != null) {//just in case the bus was modified after the sources were killed already
			audioMbot_Explode_Asset.volume = (newVolume * volume);
		}
		busVolume = newVolume;
	}
	
	//----------------------------------------------------------------------------------
	//State Change Event Going AudioSource to AudioSource
	public void StateUpdated(string group, string state) {
		if(stateGroupName == group && lastSavedState != state) {//only respond if this SwitchGroup was updated, and to a different state
			// The fade-out copy is taken before the fade-in swaps the clip, because both
			// coroutines run up to their first yield right here.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}//Switch event change
	
	//------------
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {	
		float fadeTime = Mbot_Explode_Asset.ReturnFadeInTime();
		
		//-----
		//AddComponent AudioSource to our Parent object
		AudioSource source2;
		source2 = gameObject.AddComponent<AudioSource>();
		
		source2.clip = audioMbot_Explode_Asset.clip;
		source2.Play();
		// The time is copied after Play so the copy continues from the main source's position.
		source2.time = audioMbot_Explode_Asset.time;
		source2.volume = audioMbot_Explode_Asset.volume;
		source2.pitch = audioMbot_Explode_Asset.pitch;
		//------
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while(source2.volume > 0f) {
			// Real time keeps the fade going while the game is paused, and Lerp clamps t so the
			// loop always reaches zero.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0f, t);
			yield return null;
		}
		
		Destroy(source2);//garbage collection
	
	}//fade m
	//------------
	IEnumerator CreateNewStateAtSource1AndFadeIn() {
		WwiseClipInfo myClipInfo = Mbot_Explode_Asset.ReturnClip();//must make sure we use the same target state fade in time as did fade out
		if(myClipInfo.clipName != "NULL") {         //shouldn't really NULL if switch group
			volume = myClipInfo.volume;
			float fadeTime = Mbot_Explode_Asset.ReturnFadeInTime();
			// For example a 0.8 clip on a 0.5 bus fades up to 0.4.
			float targetVolume = (volume * busVolume);
			
			//next we have to initialize the new information of the AttachToAudioSource
			audioMbot_Explode_Asset.volume = 0f;
			audioMbot_Explode_Asset.clip = Resources.Load("SFX/" + myClipInfo.clipName) as AudioClip;
			audioMbot_Explode_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			
			// A target of zero skips the loop, and the last line sets the exact target after
			// clamping.
			while(audioMbot_Explode_Asset.volume < targetVolume) {
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioMbot_Explode_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
				yield return null;
			}
			
			audioMbot_Explode_Asset.volume = targetVolume;
			
		} else {
			// With no clip for the new state the source is muted, not stopped.
			audioMbot_Explode_Asset.volume = 0f;
			volume = 0f;
		}
	}//fade m

//end of Mbot_Explode
}
