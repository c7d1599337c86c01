/*
 * Plays an eating sound on one AudioSource created and configured in Awake, which then starts it
 * through PlayEvent. Bus events rescale the source from the stored clip volume and pitch, and the
 * last bus values apply to clips started later. When the asset reports a state group, a matching
 * state change fades a copy of the current source out while a freshly loaded clip fades in on the
 * original. OnDestroy removes the handlers.
 */
using UnityEngine;
using System.Collections;

public class Slug_StartEating : AudioEvent {
	public static Slug_StartEating instance;
	public bool init;
	AudioSource audioSlug_Eat_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	/// <summary>
	/// The clip values are kept so bus updates can multiply them again; for example, clip pitch 1.2
	/// under bus pitch 0.5 plays at 0.6.
	/// </summary>
	float volume = 1f;
	float busVolume = 1f;
	float pitch = 1f;
	float busPitch = 1f;
	
	public void Awake()
	{
		instance = this;
		audioSlug_Eat_Asset = gameObject.AddComponent<AudioSource>();
		audioSlug_Eat_Asset.maxDistance = Slug_Eat_Asset.ReturnAttenuation();
		audioSlug_Eat_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioSlug_Eat_Asset.spread = 20f;
		audioSlug_Eat_Asset.playOnAwake = false;
		var bus = Slug_Eat_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;
		stateGroupName = Slug_Eat_Asset.ReturnStateGroupName();
		// A reported group name becomes this event's own name, and StateUpdated only answers
		// changes for that group; PlayEvent afterwards sets loop from the clip info when a clip
		// exists.
		if(stateGroupName != string.Empty){
			stateGroupName = "Slug_StartEating"; 
			audioSlug_Eat_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		// The ready flag is raised only after the source and the subscriptions exist, and
		// PlayEvent needs it.
		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		var bus = Slug_Eat_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		// This unsubscribe also runs when nothing was subscribed, which C# events treat as a
		// no-op.
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	
	public override void PlayEvent () {
		if(init){
			var info = Slug_Eat_Asset.ReturnClip();
			// With the clip name "NULL", nothing is loaded or played.
			if(info.clipName != "NULL"){ 
				lastSavedState = info.initialStateName;
				audioSlug_Eat_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
				audioSlug_Eat_Asset.volume = info.volume * busVolume;
				volume = info.volume;
				audioSlug_Eat_Asset.pitch = info.pitch * busPitch;
				pitch = info.pitch;
				audioSlug_Eat_Asset.loop = info.loop;
				audioSlug_Eat_Asset.Play();
			}
		}
	}
	
	
	public void audioSlug_Eat_Asset_Stop()
	{
     // no fade
         if(audioSlug_Eat_Asset != null) {
         audioSlug_Eat_Asset.Stop();
         }
	}
	public IEnumerator _audioSlug_Eat_Asset_Stop(float speed)
	{    
    	// Each frame lowers the volume by deltaTime / speed; with speed 0.5 a full-volume source
    	// is silent after 0.5 seconds, then stopped.
    	float startVol = audioSlug_Eat_Asset.volume;
        while (audioSlug_Eat_Asset.volume != 0)
        {
            startVol = Mathf.MoveTowards (startVol, 0f, Time.deltaTime*(1/speed));
            audioSlug_Eat_Asset.volume = startVol;
            yield return null;
        }
        audioSlug_Eat_Asset.Stop();
	}
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioSlug_Eat_Asset != null) {
		audioSlug_Eat_Asset.pitch = newPitch*pitch;

		}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioSlug_Eat_Asset != null) {
		audioSlug_Eat_Asset.volume = newVolume*volume;
		
		}
		busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state) {
		// An unchanged state or another group's change is ignored, so one state starts at most one
		// crossfade.
		if(this.stateGroupName == group && lastSavedState != state){
			// The fade-out runs first so it copies the current clip, time and volume before the
			// fade-in mutes the source and swaps its clip.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		var fadeTime = Slug_Eat_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioSlug_Eat_Asset.clip;
		source2.Play();
		// Setting the time after Play lines the copy up with the original's current position.
		source2.time = audioSlug_Eat_Asset.time;
		source2.volume = audioSlug_Eat_Asset.volume;
		source2.pitch = audioSlug_Eat_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		// fade out
		while (source2.volume > 0) {
			
			// With fadeTime 1.5 and a start of 0.9, the volume is 0.6 after 0.5 seconds and 0
			// after 1.5 seconds, when the loop ends.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			
			yield return null;
		}
		Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = Slug_Eat_Asset.ReturnClip();
		if(info.clipName != "NULL"){ // if want to have state fade to silence or lack of sound
			volume = info.volume;
			var fadeTime = Slug_Eat_Asset.ReturnFadeInTime();
			// The fade target is the new clip volume scaled by the last bus volume received.
			float targetVolume = volume * busVolume;
			audioSlug_Eat_Asset.volume = 0;
			audioSlug_Eat_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
			audioSlug_Eat_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			while(audioSlug_Eat_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioSlug_Eat_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			audioSlug_Eat_Asset.volume = targetVolume;
		} else{
			// Without a clip, zeroing both the source and the stored volume keeps later bus
			// updates silent.
			audioSlug_Eat_Asset.volume = 0;
			volume = 0;
		}
	}
}
