/*
 * Plays one sound effect on an AudioSource added to its own GameObject, configured from
 * E2_2_GroceryShootLight_Asset's clip, volume, pitch and loop data. Awake sets up the source,
 * subscribes to the asset's AudioBus and, when a state group is reported, to AudioWrapper state
 * changes, then calls PlayEvent. Source volume and pitch are the stored clip value times the
 * latest bus value. On a state change, a temporary copy of the current sound fades out while the
 * main source fades in the newly returned clip.
 */
using UnityEngine;
using System.Collections;

public class E2_2_GroceryShootLight : AudioEvent {
	/// <summary>
	/// Overwritten by each Awake, so it holds the most recently woken component of this type.
	/// </summary>
	public static E2_2_GroceryShootLight instance;
	public bool init = false;
	private AudioSource audioE2_2_GroceryShootLight_Asset;

	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	
	private float volume = 1.0f;
	private float busVolume = 1.0f;
	
	private float pitch = 1.0f;
	private float busPitch = 1.0f;
	
	public void Awake(){
		instance = this;
		
		audioE2_2_GroceryShootLight_Asset = gameObject.AddComponent<AudioSource>();
		
		audioE2_2_GroceryShootLight_Asset.maxDistance = E2_2_GroceryShootLight_Asset.ReturnAttenuation();
		audioE2_2_GroceryShootLight_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_2_GroceryShootLight_Asset.spread = 20.0f;
			audioE2_2_GroceryShootLight_Asset.playOnAwake = false;
				AudioBus BUS = E2_2_GroceryShootLight_Asset.ReturnBusInstance();
			BUS.OnVolumeAdjustment += AdjustVolumeFromBus;
			BUS.OnPitchAdjustment += AdjustPitchFromBus;
			
			stateGroupName = E2_2_GroceryShootLight_Asset.ReturnStateGroupName();
			if(stateGroupName != string.Empty){
				stateGroupName = "E2_2_GroceryShootLight";
				// The reported group name is swapped for the class name, which StateUpdated
				// matches; PlayEvent replaces this loop flag with INFO.loop when it finds a clip.
				audioE2_2_GroceryShootLight_Asset.loop = true;
				AudioWrapper.OnStateChange += this.StateUpdated;
			}
		
		init = true;
		
		PlayEvent();
	}

	/// <summary>
	/// Unity calls this when the component is destroyed; it removes the bus and AudioWrapper
	/// handlers Awake added, fetching the bus from the asset again.
	/// </summary>
	public void OnDestroy(){
		AudioBus BUS = E2_2_GroceryShootLight_Asset.ReturnBusInstance();
		BUS.OnVolumeAdjustment -= AdjustVolumeFromBus;
		BUS.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= this.StateUpdated;
	}
	
	public override void PlayEvent(){
		if(init){
			WwiseClipInfo INFO = E2_2_GroceryShootLight_Asset.ReturnClip();
			if(INFO.clipName != "NULL"){
				
				lastSavedState = INFO.initialStateName;
				audioE2_2_GroceryShootLight_Asset.clip = Resources.Load("SFX/"+INFO.clipName) as AudioClip;
				
				// Source volume is clip volume times bus volume, e.g. 0.5 × 0.8 = 0.4; both
				// factors are kept so each can change alone.
				audioE2_2_GroceryShootLight_Asset.volume = INFO.volume * busVolume;
				volume = INFO.volume;
				
				audioE2_2_GroceryShootLight_Asset.pitch = INFO.pitch * busPitch;
				pitch = INFO.pitch;
				
				audioE2_2_GroceryShootLight_Asset.loop = INFO.loop;
				audioE2_2_GroceryShootLight_Asset.Play();
			}
		}
	}
	
	public void audioE2_2_GroceryShootLight_Asset_Stop(){
		if (audioE2_2_GroceryShootLight_Asset != null){ audioE2_2_GroceryShootLight_Asset.Stop();	}
	}
	
	public IEnumerator _audioE2_2_GroceryShootLight_Asset_Stop(float speed){
		float startVol = audioE2_2_GroceryShootLight_Asset.volume;
		while(audioE2_2_GroceryShootLight_Asset.volume != 0){
			startVol = Mathf.MoveTowards(startVol,0, Time.deltaTime * (1/speed));
			audioE2_2_GroceryShootLight_Asset.volume = startVol;
			yield return null;
		}
		audioE2_2_GroceryShootLight_Asset.Stop();
	}
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay){ yield return new WaitForSeconds(delay); 	s.Play(); }
	
	public void AdjustPitchFromBus(float newPitch){
		// busPitch is stored even without a source, so the next PlayEvent applies it.
		if (audioE2_2_GroceryShootLight_Asset != null){ audioE2_2_GroceryShootLight_Asset.pitch = (newPitch*pitch);	}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume){
		if (audioE2_2_GroceryShootLight_Asset != null){ audioE2_2_GroceryShootLight_Asset.volume = (newVolume*volume);	}
		busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state){
		if(stateGroupName == group){
			if(lastSavedState != state){
				// The fade-out coroutine starts first and runs to its first yield, capturing the
				// old clip before the fade-in coroutine loads the new one.
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());
				lastSavedState = state;
			}
		}
	}
	
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut(){
		float fadeTime = E2_2_GroceryShootLight_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		
		source2.clip = audioE2_2_GroceryShootLight_Asset.clip;
		source2.Play();
		// Copies the current playback position so the old sound continues from the same point
		// while it fades.
		source2.time = audioE2_2_GroceryShootLight_Asset.time;
		
		source2.volume = audioE2_2_GroceryShootLight_Asset.volume;
		source2.pitch = audioE2_2_GroceryShootLight_Asset.pitch;
		float startTime =  Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while(source2.volume > 0)
		{
			// Real time ignores Time.timeScale; Lerp clamps t to 1, so with fadeTime 0.4 the copy
			// is at half volume after 0.2 s and silent at 0.4 s.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp( startVolume, 0, t);
			yield return null;
		}
		Destroy(source2);
	}
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn(){

		WwiseClipInfo INFO = E2_2_GroceryShootLight_Asset.ReturnClip();
		if(INFO.clipName != "NULL"){
			volume = INFO.volume;
			float fadeTime = E2_2_GroceryShootLight_Asset.ReturnFadeInTime();
			float targetVolume = (volume*busVolume);
			audioE2_2_GroceryShootLight_Asset.volume = 0f;
			audioE2_2_GroceryShootLight_Asset.clip = Resources.Load("SFX/"+INFO.clipName) as AudioClip;
			audioE2_2_GroceryShootLight_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			// Ends once the lerp reaches targetVolume; with a target of 0 it never runs.
			while(audioE2_2_GroceryShootLight_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_2_GroceryShootLight_Asset.volume = Mathf.Lerp( 0, targetVolume, t);
				yield return null;
			}
			audioE2_2_GroceryShootLight_Asset.volume = targetVolume;
		} else {
			// No clip for the new state: the source is silenced and volume set to 0, so bus
			// changes (newVolume × 0) keep it quiet.
			audioE2_2_GroceryShootLight_Asset.volume = 0f;
			volume = 0f;
		}
	}
}
