using UnityEngine;
using System.Collections;
using System.Collections.Generic;
 
/// <summary>
/// Plays the button clip and the tour clip through one bus, chosen from the button asset. Only the
/// button source cross-fades on state changes.
/// </summary>
public class E2_3_TourBegins : AudioEvent {
		public static E2_3_TourBegins instance = null;
		public bool init = false;
				private AudioSource audioE2_3_TourBegins_Button_Asset;
				private AudioSource audioE2_3_TourBegins_Asset;
				
		public string stateGroupName = string.Empty;
		public string lastSavedState = string.Empty;
		
		float volume = 1.0f;
		float assetVolume = 1.0f;
		float busVolume = 1.0f;
		float pitch = 1.0f;
		float busPitch = 1.0f;
		
		public void Awake(){
			instance = this;
			
			// Both sources are created and set up before PlayEvent runs. The bus and the state
			// group both come from the button asset alone.
			audioE2_3_TourBegins_Button_Asset = (AudioSource)this.gameObject.AddComponent("AudioSource");
			audioE2_3_TourBegins_Button_Asset.maxDistance = E2_3_TourBegins_Button_Asset.ReturnAttenuation();
			audioE2_3_TourBegins_Button_Asset.rolloffMode = AudioRolloffMode.Custom;
			audioE2_3_TourBegins_Button_Asset.spread = 20.0f;
			audioE2_3_TourBegins_Button_Asset.playOnAwake = false;
			audioE2_3_TourBegins_Asset = (AudioSource)this.gameObject.AddComponent("AudioSource");
			audioE2_3_TourBegins_Asset.maxDistance = E2_3_TourBegins_Asset.ReturnAttenuation();
			audioE2_3_TourBegins_Asset.rolloffMode = AudioRolloffMode.Custom;
			audioE2_3_TourBegins_Asset.spread = 20.0f;
			audioE2_3_TourBegins_Asset.playOnAwake = false;
			
			AudioBus audioBus = E2_3_TourBegins_Button_Asset.ReturnBusInstance();
			audioBus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
			audioBus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
			
			//Retrieve the Switch/State group name if set. If set to none the string should be empty
			stateGroupName = E2_3_TourBegins_Button_Asset.ReturnStateGroupName(); 
			if(stateGroupName != string.Empty){
				stateGroupName = "E2_3_TourBegins";
				// Only the button source is forced to loop here, and only when a state group is
				// set.
				audioE2_3_TourBegins_Button_Asset.loop = true;
				AudioWrapper.OnStateChange += StateUpdated;
			}
			
			init = true;
			PlayEvent();
		}
		
		public void OnDestroy(){
			AudioBus audioBus = E2_3_TourBegins_Button_Asset.ReturnBusInstance();
			audioBus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
			audioBus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
			AudioWrapper.OnStateChange -= StateUpdated;
		}
		
		public override void PlayEvent(){		
		
			if(init){
				WwiseClipInfo newClip = E2_3_TourBegins_Button_Asset.ReturnClip();
				if(newClip.clipName != "NULL"){
					
					lastSavedState = newClip.initialStateName;
					audioE2_3_TourBegins_Button_Asset.clip = Resources.Load("SFX/" + newClip.clipName) as AudioClip;
					audioE2_3_TourBegins_Button_Asset.volume = newClip.volume * busVolume;
					volume = newClip.volume;
					
					audioE2_3_TourBegins_Button_Asset.pitch = newClip.pitch * busPitch;
					pitch = newClip.pitch;
					
					audioE2_3_TourBegins_Button_Asset.loop = newClip.loop;
					audioE2_3_TourBegins_Button_Asset.Play();
				}
				// The second clip overwrites pitch after the first, so bus pitch scaling for both
				// sources uses the tour clip's value.
				WwiseClipInfo newAssetClip = E2_3_TourBegins_Asset.ReturnClip();
				if(newAssetClip.clipName != "NULL"){
					
					audioE2_3_TourBegins_Asset.clip = Resources.Load("SFX/" + newAssetClip.clipName) as AudioClip;
					audioE2_3_TourBegins_Asset.volume = newAssetClip.volume * busVolume;
					assetVolume = newAssetClip.volume;
					
					audioE2_3_TourBegins_Asset.pitch = newAssetClip.pitch * busPitch;
					pitch = newAssetClip.pitch;
					
					audioE2_3_TourBegins_Asset.loop = newAssetClip.loop;
					audioE2_3_TourBegins_Asset.Play();
				}
			}
		}
		
		public void audioE2_3_TourBegins_Button_Asset_Stop(){
			if(audioE2_3_TourBegins_Button_Asset != null){
				audioE2_3_TourBegins_Button_Asset.Stop();
			}
		}
		
		public IEnumerator _audioE2_3_TourBegins_Button_Asset_Stop(float speed){
			float startVol;
			startVol = audioE2_3_TourBegins_Button_Asset.volume;
			while (audioE2_3_TourBegins_Button_Asset.volume != 0){
				startVol = Mathf.MoveTowards(startVol, 0.00f, Time.deltaTime * (1.0f / speed));
				audioE2_3_TourBegins_Button_Asset.volume = startVol;
				yield return null;
			
			}audioE2_3_TourBegins_Button_Asset.Stop();
			
			
		}
		
		public void audioE2_3_TourBegins_Asset_Stop(){
			if(audioE2_3_TourBegins_Asset != null){
				audioE2_3_TourBegins_Asset.Stop();
			}
		}
		
		public IEnumerator _audioE2_3_TourBegins_Asset_Stop(float speed){
			float startVol;
			startVol = audioE2_3_TourBegins_Asset.volume;
			while (audioE2_3_TourBegins_Asset.volume != 0){
				startVol = Mathf.MoveTowards(startVol, 0.00f, Time.deltaTime * (1.0f / speed));
				audioE2_3_TourBegins_Asset.volume = startVol;
				yield return null;
			
			}audioE2_3_TourBegins_Asset.Stop();
			
			
		}
	
		public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) 
		{
			yield return new WaitForSeconds(delay);
		    s.Play();
		}
		
		public void AdjustPitchFromBus(float newPitch){
			if(audioE2_3_TourBegins_Button_Asset != null){
				// Both sources get the same stored base pitch, which is whichever clip was loaded
				// last.
				audioE2_3_TourBegins_Button_Asset.pitch = newPitch * pitch;
			}
			if(audioE2_3_TourBegins_Asset != null){
				audioE2_3_TourBegins_Asset.pitch = newPitch * pitch;
			}
			
			busPitch = newPitch;
		}
		
		public void AdjustVolumeFromBus(float newVolume){
			if(audioE2_3_TourBegins_Button_Asset != null){
				// Each source gets bus volume times its own stored base volume. With bus 0.5
				// and base 0.6, that source plays at 0.3.
				audioE2_3_TourBegins_Button_Asset.volume = newVolume * volume;
			}
			if(audioE2_3_TourBegins_Asset != null){
				audioE2_3_TourBegins_Asset.volume = newVolume * assetVolume;
			}
		
			busVolume = newVolume;
		}
		
		public void StateUpdated(string group, string state){
	    	// A repeated state is skipped, and only a change in this event's group starts a
	    	// cross-fade.
	    	if(stateGroupName == group && lastSavedState != state){
	        	StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());
				lastSavedState = state;
			}
	    }
	    
	     IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	    {
	      		//Get the new fade in length based on the new state
				float fadeTime = E2_3_TourBegins_Button_Asset.ReturnFadeInTime();
	      		
			  //Create a new audio source and make it play the clip that is currently playing within the first audio source. This will emmulate a mixer which will allow the cross-fade between the clips
			    AudioSource source2 = this.gameObject.AddComponent("AudioSource") as AudioSource;
			 	// Only the button source is copied and faded. The tour source keeps playing
			 	// through the change unaffected.
			 	source2.clip = audioE2_3_TourBegins_Button_Asset.clip;
			  	source2.Play();
			  	// The time is copied after Play so the copy picks up the button clip where it was.
			  	source2.time = audioE2_3_TourBegins_Button_Asset.time;
				source2.volume = audioE2_3_TourBegins_Button_Asset.volume;
				source2.pitch = audioE2_3_TourBegins_Button_Asset.pitch;
			  
			    float startTime = Time.realtimeSinceStartup;
			    float startVolume = source2.volume;
			    
			    while (source2.volume > 0)
			    {
			      float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			      // t uses real time, so the fade ignores timeScale. A 1 second fade halves the
			      // volume after 0.5 real seconds.
			      source2.volume = Mathf.Lerp(startVolume, 0.00f, t);
			      yield return null;
			    }
			    
			    //The attached audio source on to the same gameObject as this script will now fade out, it is base on the idea of two seperate tracks that cross-fade. Once one has finished playing we destroy, thus allow for this method of creating cross-fade style blends
			   Destroy(source2);
			    
	 	}
	 	
	 	IEnumerator CreateNewStateAtSource1AndFadeIn()
 		{
 			//Our attached audio source will now create an entirely new state. This involves retrieving the new clip from the state and assigning it as the AudioClip to the AudioSource. This sound will fade in from zero to the new volume.
 			WwiseClipInfo newClip = E2_3_TourBegins_Button_Asset.ReturnClip();
 			if(newClip.clipName != "NULL"){
		      	//Update the local and newly targetVolume to reflect the clip that has come from the state.
				volume = newClip.volume;
				float fadeTime = E2_3_TourBegins_Button_Asset.ReturnFadeInTime();
				float targetVolume = volume * busVolume;
			  	
			  	//Set the volume to 0.00f so we can build it up from zero
			  	audioE2_3_TourBegins_Button_Asset.volume = 0.00f;
			  	
			  	//Update the AudioClip
			  	audioE2_3_TourBegins_Button_Asset.clip = Resources.Load("SFX/" + newClip.clipName) as AudioClip;
				
				//Play the clip
				audioE2_3_TourBegins_Button_Asset.Play();
		  
		    	float startTime = Time.realtimeSinceStartup;
		    	
				// The clamped Lerp reaches targetVolume and ends the loop. The final assignment
				// removes any float shortfall.
				while (audioE2_3_TourBegins_Button_Asset.volume < targetVolume)
		   		{
		     		float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
		      		audioE2_3_TourBegins_Button_Asset.volume = Mathf.Lerp(0.00f, targetVolume, t);
		      		yield return null;
		   		}
		    
		   		audioE2_3_TourBegins_Button_Asset.volume = targetVolume;
		   	} else {
		   		//Empty state, so just set the volume to 0 and record it.
		   		audioE2_3_TourBegins_Button_Asset.volume = 0.00f;
		   		// A zero base volume keeps the button source silent on later bus changes.
		   		volume = 0f;	
		   	}
	  	}
}
