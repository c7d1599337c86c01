using UnityEngine;
using System.Collections;
using System.Collections.Generic;
 
/// <summary>
/// Plays the truck-fix clip through its bus, scales it by the bus volume and pitch, and cross-fades
/// on state changes.
/// </summary>
public class E2_3_TruckFix : AudioEvent {
		public static E2_3_TruckFix instance = null;
		public bool init = false;
				private AudioSource audioE2_3_TruckFix_Asset;
				
		public string stateGroupName = string.Empty;
		public string lastSavedState = string.Empty;
		
		float volume = 1.0f;
		float busVolume = 1.0f;
		float pitch = 1.0f;
		float busPitch = 1.0f;
		
		public void Awake(){
			instance = this;
			
			// The source is made in code, so every setting it needs is applied here before the
			// first PlayEvent.
			audioE2_3_TruckFix_Asset = (AudioSource)this.gameObject.AddComponent("AudioSource");
			audioE2_3_TruckFix_Asset.maxDistance = E2_3_TruckFix_Asset.ReturnAttenuation();
			audioE2_3_TruckFix_Asset.rolloffMode = AudioRolloffMode.Custom;
			audioE2_3_TruckFix_Asset.spread = 20.0f;
			audioE2_3_TruckFix_Asset.playOnAwake = false;
			
			AudioBus audioBus = E2_3_TruckFix_Asset.ReturnBusInstance();
			audioBus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
			audioBus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
			
			//Retrieve the Switch/State group name if set. If set to none the string should be empty
			stateGroupName = E2_3_TruckFix_Asset.ReturnStateGroupName(); 
			// The subscription happens only when a group is returned. The compared name then
			// becomes the class name.
			if(stateGroupName != string.Empty){
				stateGroupName = "E2_3_TruckFix";
				audioE2_3_TruckFix_Asset.loop = true;
				AudioWrapper.OnStateChange += StateUpdated;
			}
			
			// init must be true before the call below, or PlayEvent returns without playing.
			init = true;
			PlayEvent();
		}

		public void OnDestroy(){
			AudioBus audioBus = E2_3_TruckFix_Asset.ReturnBusInstance();
			audioBus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
			audioBus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
			AudioWrapper.OnStateChange -= StateUpdated;
		}
		
		public override void PlayEvent(){		
		
			if(init){
				WwiseClipInfo newClip = E2_3_TruckFix_Asset.ReturnClip();
				// The "NULL" name marks an absent clip, so nothing is loaded or played.
				if(newClip.clipName != "NULL"){
					
					lastSavedState = newClip.initialStateName;
					audioE2_3_TruckFix_Asset.clip = Resources.Load("SFX/" + newClip.clipName) as AudioClip;
					// Bus volume 0.8 times clip volume 0.5 gives 0.4. The base values are kept so
					// bus changes can rescale them later.
					audioE2_3_TruckFix_Asset.volume = newClip.volume * busVolume;
					volume = newClip.volume;
					
					audioE2_3_TruckFix_Asset.pitch = newClip.pitch * busPitch;
					pitch = newClip.pitch;
					
					audioE2_3_TruckFix_Asset.loop = newClip.loop;
					audioE2_3_TruckFix_Asset.Play();
				}
			}
		}
		
		public void audioE2_3_TruckFix_Asset_Stop(){
			if(audioE2_3_TruckFix_Asset != null){
				audioE2_3_TruckFix_Asset.Stop();
			}
		}
		
		public IEnumerator _audioE2_3_TruckFix_Asset_Stop(float speed){
			float startVol;
			startVol = audioE2_3_TruckFix_Asset.volume;
			while (audioE2_3_TruckFix_Asset.volume != 0){
				// Each frame lowers the volume by deltaTime / speed in scaled time. At exactly 0
				// the loop exits and the source stops.
				startVol = Mathf.MoveTowards(startVol, 0.00f, Time.deltaTime * (1.0f / speed));
				audioE2_3_TruckFix_Asset.volume = startVol;
				yield return null;
			
			}audioE2_3_TruckFix_Asset.Stop();
			
			
		}
	
		public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) 
		{
			yield return new WaitForSeconds(delay);
		    s.Play();
		}
		
		public void AdjustPitchFromBus(float newPitch){
			if(audioE2_3_TruckFix_Asset != null){
				audioE2_3_TruckFix_Asset.pitch = newPitch * pitch;
			}
			
			busPitch = newPitch;
		}
		
		public void AdjustVolumeFromBus(float newVolume){
			if(audioE2_3_TruckFix_Asset != null){
				audioE2_3_TruckFix_Asset.volume = newVolume * volume;
			}
		
			busVolume = newVolume;
		}
		
		public void StateUpdated(string group, string state){
	    	// Repeats of the current state are ignored, so the fades only start on an actual
	    	// change.
	    	if(stateGroupName == group && lastSavedState != state){
	        	StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());
				lastSavedState = state;
			}
	    }
	    
	     IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	    {
	      		//Get the new fade in length based on the new state
				float fadeTime = E2_3_TruckFix_Asset.ReturnFadeInTime();
	      		
			  //Create a new audio source and make it play the clip that is currently playing within the first audio source. This will emmulate a mixer which will allow the cross-fade between the clips
			    AudioSource source2 = this.gameObject.AddComponent("AudioSource") as AudioSource;
			 	source2.clip = audioE2_3_TruckFix_Asset.clip;
			  	source2.Play();
			  	// The time is set after Play so the fading copy continues from where the old clip
			  	// was.
			  	source2.time = audioE2_3_TruckFix_Asset.time;
				source2.volume = audioE2_3_TruckFix_Asset.volume;
				source2.pitch = audioE2_3_TruckFix_Asset.pitch;
			  
			    float startTime = Time.realtimeSinceStartup;
			    float startVolume = source2.volume;
			    
			    while (source2.volume > 0)
			    {
			      // Real time keeps the fade length independent of timeScale. Lerp clamps t, so
			      // the volume ends at zero.
			      float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			      source2.volume = Mathf.Lerp(startVolume, 0.00f, t);
			      yield return null;
			    }
			    
			    //The attached audio source on to the same gameObject as this script will now fade out, it is base on the idea of two seperate tracks that cross-fade. Once one has finished playing we destroy, thus allow for this method of creating cross-fade style blends
			   Destroy(source2);
			    
	 	}
	 	
	 	IEnumerator CreateNewStateAtSource1AndFadeIn()
 		{
 			//Our attached audio source will now create an entirely new state. This involves retrieving the new clip from the state and assigning it as the AudioClip to the AudioSource. This sound will fade in from zero to the new volume.
 			WwiseClipInfo newClip = E2_3_TruckFix_Asset.ReturnClip();
 			if(newClip.clipName != "NULL"){
		      	//Update the local and newly targetVolume to reflect the clip that has come from the state.
				volume = newClip.volume;
				float fadeTime = E2_3_TruckFix_Asset.ReturnFadeInTime();
				float targetVolume = volume * busVolume;
			  	
			  	//Set the volume to 0.00f so we can build it up from zero
			  	audioE2_3_TruckFix_Asset.volume = 0.00f;
			  	
			  	//Update the AudioClip
			  	audioE2_3_TruckFix_Asset.clip = Resources.Load("SFX/" + newClip.clipName) as AudioClip;
				
				//Play the clip
				audioE2_3_TruckFix_Asset.Play();
		  
		    	float startTime = Time.realtimeSinceStartup;
		    	
				// The clamped Lerp reaches clip volume times bus volume, which ends the loop. The
				// last line then sets the target exactly.
				while (audioE2_3_TruckFix_Asset.volume < targetVolume)
		   		{
		     		float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
		      		audioE2_3_TruckFix_Asset.volume = Mathf.Lerp(0.00f, targetVolume, t);
		      		yield return null;
		   		}
		    
		   		audioE2_3_TruckFix_Asset.volume = targetVolume;
		   	} else {
		   		//Empty state, so just set the volume to 0 and record it.
		   		audioE2_3_TruckFix_Asset.volume = 0.00f;
		   		// A zero base volume keeps later bus volume changes from bringing the source back
		   		// up.
		   		volume = 0f;	
		   	}
	  	}
}
