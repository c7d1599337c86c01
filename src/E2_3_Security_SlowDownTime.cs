using UnityEngine;
using System.Collections;
using System.Collections.Generic;
 
/// <summary>
/// Plays the slow-down clip through its bus and follows the bus volume and pitch. Each time it
/// plays, it also starts ramping the environmental and music bus pitches.
/// </summary>
public class E2_3_Security_SlowDownTime : AudioEvent {
		public static E2_3_Security_SlowDownTime instance = null;
		public bool init = false;
				private AudioSource audioSlowDownTime_Asset;
				
		public string stateGroupName = string.Empty;
		public string lastSavedState = string.Empty;
		
		float volume = 1.0f;
		float busVolume = 1.0f;
		float pitch = 1.0f;
		float busPitch = 1.0f;
		
		public void Awake(){
			instance = this;
			
			// The source is created here rather than set in the editor, so every setting below has
			// to be applied in Awake before PlayEvent runs.
			audioSlowDownTime_Asset = (AudioSource)this.gameObject.AddComponent("AudioSource");
			audioSlowDownTime_Asset.maxDistance = SlowDownTime_Asset.ReturnAttenuation();
			audioSlowDownTime_Asset.rolloffMode = AudioRolloffMode.Custom;
			audioSlowDownTime_Asset.spread = 20.0f;
			audioSlowDownTime_Asset.playOnAwake = false;
			
			AudioBus audioBus = SlowDownTime_Asset.ReturnBusInstance();
			// Bus changes are multiplied by the clip's own volume and pitch. The scene keeps the
			// last bus values, so a clip loaded later starts at the right level.
			audioBus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
			audioBus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
			
			//Retrieve the Switch/State group name if set. If set to none the string should be empty
			stateGroupName = SlowDownTime_Asset.ReturnStateGroupName(); 
			// An empty group name means the event is not state driven. Only otherwise is
			// StateUpdated hooked up, and the group name it compares against is replaced by the
			// class name.
			if(stateGroupName != string.Empty){
				stateGroupName = "E2_3_Security_SlowDownTime";
				audioSlowDownTime_Asset.loop = true;
				AudioWrapper.OnStateChange += StateUpdated;
			}
			
			// PlayEvent does nothing until init is set, so this flag has to be raised before the
			// call below.
			init = true;
			PlayEvent();
		}

		public void OnDestroy(){
			AudioBus audioBus = SlowDownTime_Asset.ReturnBusInstance();
			audioBus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
			audioBus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
			AudioWrapper.OnStateChange -= StateUpdated;
		}
		
		public override void PlayEvent(){		
		
			if(init){
				WwiseClipInfo newClip = SlowDownTime_Asset.ReturnClip();
				// A clip named "NULL" means no clip. The source is left alone in that case, but
				// the bus slow-down below still runs.
				if(newClip.clipName != "NULL"){
					
					lastSavedState = newClip.initialStateName;
					audioSlowDownTime_Asset.clip = Resources.Load("SFX/" + newClip.clipName) as AudioClip;
					// The stored base volume and pitch are what the bus handlers multiply by. For
					// example, clip volume 0.5 on bus volume 0.8 gives a source volume of 0.4.
					audioSlowDownTime_Asset.volume = newClip.volume * busVolume;
					volume = newClip.volume;
					
					audioSlowDownTime_Asset.pitch = newClip.pitch * busPitch;
					pitch = newClip.pitch;
					
					audioSlowDownTime_Asset.loop = newClip.loop;
					audioSlowDownTime_Asset.Play();
				}
				
				// This runs on every PlayEvent call, including the automatic one from Awake, so
				// both buses begin slowing as soon as the component wakes.
				Environmental_Bus.instance.SetPitch(0.0f, 3.0f, 0.5f);
				Music_Bus.instance.SetPitch(0.0f, 3.0f, 0.5f);
			}
		}
		
		public void audioSlowDownTime_Asset_Stop(){
			if(audioSlowDownTime_Asset != null){
				audioSlowDownTime_Asset.Stop();
			}
		}
		
		public IEnumerator _audioSlowDownTime_Asset_Stop(float speed){
			float startVol;
			startVol = audioSlowDownTime_Asset.volume;
			while (audioSlowDownTime_Asset.volume != 0){
				// MoveTowards steps the volume by deltaTime / speed each frame, so a source at
				// volume 0.8 with speed 2 reaches zero after 1.6 seconds of scaled time. It ends
				// exactly on 0, which lets the != 0 loop test finish.
				startVol = Mathf.MoveTowards(startVol, 0.00f, Time.deltaTime * (1.0f / speed));
				audioSlowDownTime_Asset.volume = startVol;
				yield return null;
			
			}audioSlowDownTime_Asset.Stop();
			
			
		}
	
		public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) 
		{
			yield return new WaitForSeconds(delay);
		    s.Play();
		}
		
		public void AdjustPitchFromBus(float newPitch){
			if(audioSlowDownTime_Asset != null){
				// The bus value scales the clip's base pitch and never replaces it. With bus 0.5
				// and clip pitch 1.2, the source plays at 0.6.
				audioSlowDownTime_Asset.pitch = newPitch * pitch;
			}
			
			busPitch = newPitch;
		}
		
		public void AdjustVolumeFromBus(float newVolume){
			if(audioSlowDownTime_Asset != null){
				audioSlowDownTime_Asset.volume = newVolume * volume;
			}
		
			busVolume = newVolume;
		}
		
		public void StateUpdated(string group, string state){
	    	// A repeat of the current state is ignored, so the cross-fade only starts on a real
	    	// change within this event's own group.
	    	if(stateGroupName == group && lastSavedState != state){
	        	// Both coroutines run side by side: the copy fades out the old clip while the main
	        	// source fades in the new one.
	        	StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());
				lastSavedState = state;
			}
	    }
	    
	     IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	    {
	      		//Get the new fade in length based on the new state
				float fadeTime = SlowDownTime_Asset.ReturnFadeInTime();
	      		
			  //Create a new audio source and make it play the clip that is currently playing within the first audio source. This will emmulate a mixer which will allow the cross-fade between the clips
			    AudioSource source2 = this.gameObject.AddComponent("AudioSource") as AudioSource;
			 	source2.clip = audioSlowDownTime_Asset.clip;
			  	source2.Play();
			  	// The playback time is copied after Play so the copy continues from the same
			  	// position instead of restarting the clip.
			  	source2.time = audioSlowDownTime_Asset.time;
				source2.volume = audioSlowDownTime_Asset.volume;
				source2.pitch = audioSlowDownTime_Asset.pitch;
			  
			    float startTime = Time.realtimeSinceStartup;
			    float startVolume = source2.volume;
			    
			    while (source2.volume > 0)
			    {
			      // Real time is used, so the fade is not affected by timeScale. With a 2 second
			      // fade, t reaches 0.5 after one real second and the volume is halved.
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
 			WwiseClipInfo newClip = SlowDownTime_Asset.ReturnClip();
 			if(newClip.clipName != "NULL"){
		      	//Update the local and newly targetVolume to reflect the clip that has come from the state.
				volume = newClip.volume;
				float fadeTime = SlowDownTime_Asset.ReturnFadeInTime();
				float targetVolume = volume * busVolume;
			  	
			  	//Set the volume to 0.00f so we can build it up from zero
			  	audioSlowDownTime_Asset.volume = 0.00f;
			  	
			  	//Update the AudioClip
			  	audioSlowDownTime_Asset.clip = Resources.Load("SFX/" + newClip.clipName) as AudioClip;
				
				//Play the clip
				audioSlowDownTime_Asset.Play();
		  
		    	float startTime = Time.realtimeSinceStartup;
		    	
				// Lerp clamps t at 1, so the volume reaches targetVolume and the loop ends. The
				// volume is then set to the target exactly.
				while (audioSlowDownTime_Asset.volume < targetVolume)
		   		{
		     		float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
		      		audioSlowDownTime_Asset.volume = Mathf.Lerp(0.00f, targetVolume, t);
		      		yield return null;
		   		}
		    
		   		audioSlowDownTime_Asset.volume = targetVolume;
		   	} else {
		   		//Empty state, so just set the volume to 0 and record it.
		   		audioSlowDownTime_Asset.volume = 0.00f;
		   		// Setting volume to zero keeps later bus volume changes from making this source
		   		// audible again.
		   		volume = 0f;	
		   	}
	  	}
}
