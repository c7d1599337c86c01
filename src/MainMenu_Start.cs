using UnityEngine;
using System.Collections;

/// <summary>
/// One sound event that owns two sources, a start clip and an ambient loop, and starts both from
/// Awake; the last instance to wake replaces the static reference.
/// </summary>
public class MainMenu_Start : AudioEvent {
	
	//Here we create a static instance of our class so that we can easily access it from scripts
	
	public static MainMenu_Start instance;
	
	//----------------------------------------------------------------------------------
	public bool init = false;
	private AudioSource audioMainMenu_Start_Asset;
	private AudioSource audioMainMenu_AmbientLoop_Asset;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	
	float volume = 1f;
	float ambientLoopVolume = 1f;
	float busVolume = 1f;//for busses, setting intial values to 1 as this is mutliplicative
	float pitch = 1f;
	float busPitch = 1f;//for busses, setting intial values to 1 as this is mutliplicative
	
	public void Awake() {
		instance = this;		
		
		//----------------------------------------------------------------------------------
		//Audio Source (audioMainMenu_Start_Asset)
		audioMainMenu_Start_Asset = gameObject.AddComponent<AudioSource>();
		// The max distance comes from the asset's attenuation value, and Custom rolloff means the
		// source's own curve sets falloff up to that distance.
		audioMainMenu_Start_Asset.maxDistance = MainMenu_Start_Asset.ReturnAttenuation();
		audioMainMenu_Start_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioMainMenu_Start_Asset.spread = 20f;
		// Play is called only by PlayEvent or the fade coroutines, so the source must not start
		// itself when added.
		audioMainMenu_Start_Asset.playOnAwake = false;
		
		//Audio Source (audioMainMenu_AmbientLoop_Asset)
		audioMainMenu_AmbientLoop_Asset = gameObject.AddComponent<AudioSource>();
		audioMainMenu_AmbientLoop_Asset.maxDistance = MainMenu_AmbientLoop_Asset.ReturnAttenuation();
		audioMainMenu_AmbientLoop_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioMainMenu_AmbientLoop_Asset.spread = 20f;
		audioMainMenu_AmbientLoop_Asset.playOnAwake = false;
		
		//----------------------------------------------------------------------------------
		
		//time to subscribe to the bus events!
		AudioBus busBusInstance;
		// Both sources take their bus changes from the start asset's bus, so the ambient loop
		// follows the same bus.
		busBusInstance = MainMenu_Start_Asset.ReturnBusInstance();
		busBusInstance.OnVolumeAdjustment += AdjustVolumeFromBus;
		busBusInstance.OnPitchAdjustment += AdjustPitchFromBus;
		
		//----------------------------------------------------------------------------------
		//Setting up SwitchGroup
		
		stateGroupName = MainMenu_Start_Asset.ReturnStateGroupName();
		// A non-empty group name from the asset marks this event as a switch group; the group name
		// is then replaced with the event's own name, and StateUpdated compares incoming groups
		// against that.
		if(stateGroupName != string.Empty) {
			stateGroupName = "MainMenu_Start";
			//For switch groups the SwitchEvent will always control the loop Booleans, we will override them right here, and only if the
			//event is a switch group
			audioMainMenu_Start_Asset.loop = true;
			// This subscription and the bus ones are removed in OnDestroy.
			AudioWrapper.OnStateChange += StateUpdated;//subscribing to the event
		}
		
		//----------------------------------------------------------------------------------
		init = true;
		// init is set just before this call because PlayEvent does nothing while init is false.
		PlayEvent();
		
		//End of Awake()
	}
	
	public void OnDestroy() {
		AudioBus busBusInstance = MainMenu_Start_Asset.ReturnBusInstance();
		if(busBusInstance != null) {
			busBusInstance.OnVolumeAdjustment -= AdjustVolumeFromBus;
			busBusInstance.OnPitchAdjustment -= AdjustPitchFromBus;
		}
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	//----------------------------------------------------------------------------------
	public override void PlayEvent() {
		if(init) {
			//Dynamic Naming Convention: So if we had a sound event named “Play_MusicEvent,” 
			//we would naturally look for a file at “/Resources/SFX/MusicEvent.” 
			
			/*clip info for audioMainMenu_Start_Asset*/
			WwiseClipInfo myClipInfoForaudioMainMenu_Start_Asset = MainMenu_Start_Asset.ReturnClip();
			
			// The text "NULL" is the marker for no clip, and in that case the source keeps
			// whatever it held before.
			if(myClipInfoForaudioMainMenu_Start_Asset.clipName != "NULL") {
			
				// When both clips are valid the ambient loop's state name overwrites this one, so
				// lastSavedState ends up holding the second clip's state.
				lastSavedState = myClipInfoForaudioMainMenu_Start_Asset.initialStateName;
			
				audioMainMenu_Start_Asset.clip = Resources.Load("SFX/" + myClipInfoForaudioMainMenu_Start_Asset.clipName) as AudioClip;
				// The source gets clip volume times bus volume, while the field keeps the clip
				// value alone so a later bus change can be multiplied back in, for example 0.8
				// clip by 0.5 bus gives 0.4.
				audioMainMenu_Start_Asset.volume = (myClipInfoForaudioMainMenu_Start_Asset.volume * busVolume);
				volume = myClipInfoForaudioMainMenu_Start_Asset.volume;
				audioMainMenu_Start_Asset.pitch = (myClipInfoForaudioMainMenu_Start_Asset.pitch * busPitch);
				pitch = myClipInfoForaudioMainMenu_Start_Asset.pitch;
				// This takes the clip's loop flag and so overrides the loop = true set in Awake
				// for switch groups.
				audioMainMenu_Start_Asset.loop = myClipInfoForaudioMainMenu_Start_Asset.loop;
				audioMainMenu_Start_Asset.Play();
			}
			
			/*clip info for audioMainMenu_AmbientLoop_Asset*/
			WwiseClipInfo myClipInfoForaudioMainMenu_AmbientLoop_Asset = MainMenu_AmbientLoop_Asset.ReturnClip();
			
			if(myClipInfoForaudioMainMenu_AmbientLoop_Asset.clipName != "NULL") {
			
				lastSavedState = myClipInfoForaudioMainMenu_AmbientLoop_Asset.initialStateName;
			
				audioMainMenu_AmbientLoop_Asset.clip = Resources.Load("SFX/" + myClipInfoForaudioMainMenu_AmbientLoop_Asset.clipName) as AudioClip;
				audioMainMenu_AmbientLoop_Asset.volume = (myClipInfoForaudioMainMenu_AmbientLoop_Asset.volume * busVolume);
				// The shared pitch field is overwritten by the second clip, so later bus changes
				// scale both sources by the ambient loop's pitch; its volume is kept apart.
				ambientLoopVolume = myClipInfoForaudioMainMenu_AmbientLoop_Asset.volume;
				audioMainMenu_AmbientLoop_Asset.pitch = (myClipInfoForaudioMainMenu_AmbientLoop_Asset.pitch * busPitch);
				pitch = myClipInfoForaudioMainMenu_AmbientLoop_Asset.pitch;
				audioMainMenu_AmbientLoop_Asset.loop = myClipInfoForaudioMainMenu_AmbientLoop_Asset.loop;
				audioMainMenu_AmbientLoop_Asset.Play();
			}
			//-------	
		//end of if(init)
		}
	//end of PlayEvent
	}
	
	/*-------------------------------------------------------------------------------------------------------*/
	/*clip Stop functions - audioMainMenu_Start_Asset*/
	public void audioMainMenu_Start_Asset_Stop() {
		// The null test also covers a destroyed component, because Unity's overloaded equality
		// treats it as null.
		if(audioMainMenu_Start_Asset != null) {//just in case it is already dead
			audioMainMenu_Start_Asset.Stop();	
		}
	}
	
	//Special Stop Coroutine, with fade speed option
	public IEnumerator _audioMainMenu_Start_Asset_Stop(float speed) {
		
		float startVol = audioMainMenu_Start_Asset.volume;
		
		// MoveTowards lands exactly on 0, which is why the exact comparison ends the loop; speed
		// is the fade length in seconds from full volume, so 2 means 0.5 volume per second, and a
		// speed of 0 gives an infinite step that silences the source in one frame.
		while(audioMainMenu_Start_Asset.volume != 0.0f) {
			startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1/speed));
			audioMainMenu_Start_Asset.volume = startVol;
			yield return null;
		}//while
		
		audioMainMenu_Start_Asset.Stop();	
	
	}//stop
	
	
	/*clip Stop functions - audioMainMenu_AmbientLoop_Asset*/
	public void audioMainMenu_AmbientLoop_Asset_Stop() {
		if(audioMainMenu_AmbientLoop_Asset != null) {//just in case it is already dead
			audioMainMenu_AmbientLoop_Asset.Stop();	
		}
	}
	
	//Special Stop Coroutine, with fade speed option
	public IEnumerator _audioMainMenu_AmbientLoop_Asset_Stop(float speed) {
		
		float startVol = audioMainMenu_AmbientLoop_Asset.volume;
		
		while(audioMainMenu_AmbientLoop_Asset.volume != 0.0f) {
			startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1/speed));
			audioMainMenu_AmbientLoop_Asset.volume = startVol;
			yield return null;
		}//while
		
		audioMainMenu_AmbientLoop_Asset.Stop();	
	
	}//stop
	
	
	
	
	//----------------------------------------------------------------------------------
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {	
		yield return new WaitForSeconds(delay);
		// The delay uses scaled time, so while timeScale is 0 the source never starts.
		s.Play();
	}
	
	//----------------------------------------------------------------------------------
	//Time to create our bus subsscriber events
	public void AdjustPitchFromBus(float newPitch) {
		if(audioMainMenu_Start_Asset != null) {//just in case the bus was modified after the sources were killed already
			// The bus value is multiplied by the stored clip pitch, not by the current source
			// pitch, so repeated bus calls do not compound.
			audioMainMenu_Start_Asset.pitch = (newPitch * pitch);
		}
		if(audioMainMenu_AmbientLoop_Asset != null) {//just in case the bus was modified after the sources were killed already
			audioMainMenu_AmbientLoop_Asset.pitch = (newPitch * pitch);
		}
		// It is stored so that later PlayEvent calls apply the latest bus value.
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume) {
		if(audioMainMenu_Start_Asset != null) {//just in case the bus was modified after the sources were killed already
			audioMainMenu_Start_Asset.volume = (newVolume * volume);
		}
		if(audioMainMenu_AmbientLoop_Asset != null) {//just in case the bus was modified after the sources were killed already
			audioMainMenu_AmbientLoop_Asset.volume = (newVolume * ambientLoopVolume);
		}
		busVolume = newVolume;
	}
	
	//----------------------------------------------------------------------------------
	//State Change Event Going AudioSource to AudioSource
	public void StateUpdated(string group, string state) {
		// The new state is recorded at once, while both coroutines run over the following frames;
		// a second change before they finish starts another pair.
		if(stateGroupName == group && lastSavedState != state) {//only respond if this SwitchGroup was updated, and to a different state
			// The fade-out copy has to be made before the fade-in coroutine swaps the clip, and
			// both coroutines run their first part right here in order, so that copy already
			// exists when the swap happens.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}//Switch event change
	
	//------------
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {	
		// The fade-out uses the fade-in time so the two halves of the cross-fade take the same
		// length.
		float fadeTime = MainMenu_Start_Asset.ReturnFadeInTime();
		
		//-----
		//AddComponent AudioSource to our Parent object
		AudioSource source2;
		source2 = gameObject.AddComponent<AudioSource>();
		
		source2.clip = audioMainMenu_Start_Asset.clip;
		// Play comes before the time is copied, so the copy resumes where the main source was
		// rather than at the clip's start.
		source2.Play();
		source2.time = audioMainMenu_Start_Asset.time;
		source2.volume = audioMainMenu_Start_Asset.volume;
		source2.pitch = audioMainMenu_Start_Asset.pitch;
		//------
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while(source2.volume > 0f) {
			// Real time keeps the fade going while timeScale is 0; Lerp clamps t to 1, so volume
			// reaches 0 and the loop ends; a fade time of 0 gives an infinite t, which clamps to 1
			// and finishes in one frame.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0f, t);
			yield return null;
		}
		
		// The temporary source is removed only after it reaches silence.
		Destroy(source2);//garbage collection
	
	}//fade m
	//------------
	IEnumerator CreateNewStateAtSource1AndFadeIn() {
		// The clip is requested again here after the state change, so it is expected to describe
		// the new state.
		WwiseClipInfo myClipInfo = MainMenu_Start_Asset.ReturnClip();//must make sure we use the same target state fade in time as did fade out
		if(myClipInfo.clipName != "NULL") {         //shouldn't really NULL if switch group
			volume = myClipInfo.volume;
			float fadeTime = MainMenu_Start_Asset.ReturnFadeInTime();
			// The target keeps the current bus volume, for example a 0.6 clip on a 0.5 bus fades
			// up to 0.3.
			float targetVolume = (volume * busVolume);
			
			//next we have to initialize the new information of the AttachToAudioSource
			audioMainMenu_Start_Asset.volume = 0f;
			audioMainMenu_Start_Asset.clip = Resources.Load("SFX/" + myClipInfo.clipName) as AudioClip;
			audioMainMenu_Start_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			
			// With a target of 0 the loop never runs, and a bus change during the fade is
			// overwritten by the next step.
			while(audioMainMenu_Start_Asset.volume < targetVolume) {
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioMainMenu_Start_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
				yield return null;
			}
			
			audioMainMenu_Start_Asset.volume = targetVolume;
			
		} else {
			// With no clip for the new state the source is muted rather than stopped, and volume 0
			// keeps later bus changes silent.
			audioMainMenu_Start_Asset.volume = 0f;
			volume = 0f;
		}
	}//fade m

//end of MainMenu_Start
}
