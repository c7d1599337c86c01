using UnityEngine;
using System.Collections;
using System.Collections.Generic;
 
/// <summary>
/// Plays the tire-removal clip through its bus, follows bus volume and pitch, and cross-fades when
/// its state group changes.
/// </summary>
public class E2_3_TireRemoval : AudioEvent {
		public static E2_3_TireRemoval instance = null;
		public bool init = false;
				private AudioSource audioE2_3_TireRemoval_Asset;
				
		public string stateGroupName = string.Empty;
		public string lastSavedState = string.Empty;
		
		float volume = 1.0f;
		float busVolume = 1.0f;
		float pitch = 1.0f;
		float busPitch = 1.0f;
		
		public void Awake(){
			instance = this;
			
			// The source is added in code, so its range, rolloff, spread and playOnAwake must all
			// be set here before PlayEvent uses it.
			audioE2_3_TireRemoval_Asset = (AudioSource)this.gameObject.AddComponent("AudioSource");
			audioE2_3_TireRemoval_Asset.maxDistance = E2_3_TireRemoval_Asset.ReturnAttenuation();
			audioE2_3_TireRemoval_Asset.rolloffMode = AudioRolloffMode.Custom;
			audioE2_3_TireRemoval_Asset.spread = 20.0f;
			audioE2_3_TireRemoval_Asset.playOnAwake = false;
			
			AudioBus audioBus = E2_3_TireRemoval_Asset.ReturnBusInstance();
			// Both handlers multiply the bus value by the clip's base value. They also store the
			// bus value so clips loaded later can apply it.
			audioBus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
			audioBus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
			
			//Retrieve the Switch/State group name if set. If set to none the string should be empty
			stateGroupName = E2_3_TireRemoval_Asset.ReturnStateGroupName(); 
			// Only a non-empty group subscribes to state changes. The group compared in
			// StateUpdated then becomes the class name, not the returned name.
			if(stateGroupName != string.Empty){
				stateGroupName = "E2_3_TireRemoval";
				audioE2_3_TireRemoval_Asset.loop = true;
				AudioWrapper.OnStateChange += StateUpdated;
			}
			
			// Because PlayEvent checks init, raising it first lets the call below actually start
			// the clip.
			init = true;
			PlayEvent();
		}

		public void OnDestroy(){
			AudioBus audioBus = E2_3_TireRemoval_Asset.ReturnBusInstance();
			audioBus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
			audioBus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
			AudioWrapper.OnStateChange -= StateUpdated;
		}
		
		public override void PlayEvent(){		
		
			if(init){
				WwiseClipInfo newClip = E2_3_TireRemoval_Asset.ReturnClip();
				// A "NULL" clip name means there is nothing to play, so the source keeps its
				// earlier clip, volume and pitch.
				if(newClip.clipName != "NULL"){
					
					lastSavedState = newClip.initialStateName;
					audioE2_3_TireRemoval_Asset.clip = Resources.Load("SFX/" + newClip.clipName) as AudioClip;
					// Clip volume 0.5 on bus volume 0.8 gives 0.4. The base values are stored so
					// bus changes can rescale them later.
					audioE2_3_TireRemoval_Asset.volume = newClip.volume * busVolume;
					volume = newClip.volume;
					
					audioE2_3_TireRemoval_Asset.pitch = newClip.pitch * busPitch;
					pitch = newClip.pitch;
					
					audioE2_3_TireRemoval_Asset.loop = newClip.loop;
					audioE2_3_TireRemoval_Asset.Play();
				}
			}
		}
		
		public void audioE2_3_TireRemoval_Asset_Stop(){
			if(audioE2_3_TireRemoval_Asset != null){
				audioE2_3_TireRemoval_Asset.Stop();
			}
		}
		
		public IEnumerator _audioE2_3_TireRemoval_Asset_Stop(float speed){
			float startVol;
			startVol = audioE2_3_TireRemoval_Asset.volume;
			while (audioE2_3_TireRemoval_Asset.volume != 0){
				// Each frame lowers the volume by deltaTime / speed. From 1.0 with speed 0.5,
				// silence comes after 0.5 seconds of scaled time, and then the source stops.
				startVol = Mathf.MoveTowards(startVol, 0.00f, Time.deltaTime * (1.0f / speed));
				audioE2_3_TireRemoval_Asset.volume = startVol;
				yield return null;
			
			}audioE2_3_TireRemoval_Asset.Stop();
			
			
		}
	
		public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) 
		{
			yield return new WaitForSeconds(delay);
		    s.Play();
		}
		
		public void AdjustPitchFromBus(float newPitch){
			if(audioE2_3_TireRemoval_Asset != null){
				audioE2_3_TireRemoval_Asset.pitch = newPitch * pitch;
			}
			
			busPitch = newPitch;
		}
		
		public void AdjustVolumeFromBus(float newVolume){
			if(audioE2_3_TireRemoval_Asset != null){
				audioE2_3_TireRemoval_Asset.volume = newVolume * volume;
			}
		
			busVolume = newVolume;
		}
		
		public void StateUpdated(string group, string state){
	    	// An unchanged state is ignored. Only a new state in this event's own group starts the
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
				float fadeTime = E2_3_TireRemoval_Asset.ReturnFadeInTime();
	      		
			  //Create a new audio source and make it play the clip that is currently playing within the first audio source. This will emmulate a mixer which will allow the cross-fade between the clips
			    AudioSource source2 = this.gameObject.AddComponent("AudioSource") as AudioSource;
			 	source2.clip = audioE2_3_TireRemoval_Asset.clip;
			  	source2.Play();
			  	// The time is copied after Play so the temporary source continues the old clip
			  	// from the same point.
			  	source2.time = audioE2_3_TireRemoval_Asset.time;
				source2.volume = audioE2_3_TireRemoval_Asset.volume;
				source2.pitch = audioE2_3_TireRemoval_Asset.pitch;
			  
			    float startTime = Time.realtimeSinceStartup;
			    float startVolume = source2.volume;
			    
			    while (source2.volume > 0)
			    {
			      // The fade uses realtimeSinceStartup, so it runs at the same speed whatever the
			      // timeScale. Lerp clamps t, so the volume does reach zero.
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
 			WwiseClipInfo newClip = E2_3_TireRemoval_Asset.ReturnClip();
 			if(newClip.clipName != "NULL"){
		      	//Update the local and newly targetVolume to reflect the clip that has come from the state.
				volume = newClip.volume;
				float fadeTime = E2_3_TireRemoval_Asset.ReturnFadeInTime();
				float targetVolume = volume * busVolume;
			  	
			  	//Set the volume to 0.00f so we can build it up from zero
			  	audioE2_3_TireRemoval_Asset.volume = 0.00f;
			  	
			  	//Update the AudioClip
			  	audioE2_3_TireRemoval_Asset.clip = Resources.Load("SFX/" + newClip.clipName) as AudioClip;
				
				//Play the clip
				audioE2_3_TireRemoval_Asset.Play();
		  
		    	float startTime = Time.realtimeSinceStartup;
		    	
				// The target is clip volume times the current bus volume. The loop ends once the
				// clamped Lerp reaches it, and the final assignment makes it exact.
				while (audioE2_3_TireRemoval_Asset.volume < targetVolume)
		   		{
		     		float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
		      		audioE2_3_TireRemoval_Asset.volume = Mathf.Lerp(0.00f, targetVolume, t);
		      		yield return null;
		   		}
		    
		   		audioE2_3_TireRemoval_Asset.volume = targetVolume;
		   	} else {
		   		//Empty state, so just set the volume to 0 and record it.
		   		audioE2_3_TireRemoval_Asset.volume = 0.00f;
		   		// A zero base volume keeps this source silent even when the bus volume later
		   		// changes.
		   		volume = 0f;	
		   	}
	  	}
}
