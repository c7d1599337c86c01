/*
 * Plays a boss sound through an AudioSource that it adds and configures from the static
 * E2_Boss_LampHit_Asset, starting playback during Awake. The audio bus scales volume and pitch as
 * factors applied on top of the clip's own values. When the asset reports a state group, state
 * changes from AudioWrapper fade the old clip out on a temporary source and fade the new clip in
 * on the main one.
 */
using UnityEngine;
using System.Collections;

public class E2_Boss_LampHit :AudioEvent {

	public static E2_Boss_LampHit instance;
	public bool init = false;
	AudioSource audioE2_Boss_LampHit_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	float volume = 1.00f;
	float busVolume = 1.00f;
	float pitch = 1.00f;
	/// <summary>
	/// The bus factors start at 1, so until the bus sends an adjustment the source plays at the
	/// clip's own volume and pitch.
	/// </summary>
	float busPitch = 1.00f;

	public void Awake(){
		instance = this;
		audioE2_Boss_LampHit_Asset = this.gameObject.AddComponent<AudioSource>();
		audioE2_Boss_LampHit_Asset.maxDistance = E2_Boss_LampHit_Asset.ReturnAttenuation();
		audioE2_Boss_LampHit_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_Boss_LampHit_Asset.spread = 20;
		audioE2_Boss_LampHit_Asset.playOnAwake = false;
		
		AudioBus bus = E2_Boss_LampHit_Asset.ReturnBusInstance();
		{
			bus.OnVolumeAdjustment += AdjustVolumeFromBus;
			bus.OnPitchAdjustment += AdjustPitchFromBus;
		}
		
		stateGroupName = E2_Boss_LampHit_Asset.ReturnStateGroupName();
		
		if(stateGroupName != string.Empty) {
			stateGroupName = "E2_Boss_LampHit";
			audioE2_Boss_LampHit_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		init = true;
		PlayEvent();
	}

	public void OnDestroy(){
		AudioBus bus = E2_Boss_LampHit_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent(){
		if(init){
			WwiseClipInfo clipInfo = E2_Boss_LampHit_Asset.ReturnClip();
			if(clipInfo.clipName != "NULL"){
				// Saving the initial state lets StateUpdated ignore broadcasts that repeat the
				// state already playing.
				lastSavedState = clipInfo.initialStateName;
				audioE2_Boss_LampHit_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				audioE2_Boss_LampHit_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioE2_Boss_LampHit_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioE2_Boss_LampHit_Asset.loop = clipInfo.loop;
				audioE2_Boss_LampHit_Asset.Play();
			}
		}
	}
	
	public void audioE2_Boss_LampHit_Asset_Stop() {
		if(audioE2_Boss_LampHit_Asset != null) {
			audioE2_Boss_LampHit_Asset.Stop();
		}
		
	}
	public IEnumerator _audioE2_Boss_LampHit_Asset_Stop(float speed) 
	{
		float startVol = audioE2_Boss_LampHit_Asset.volume;
		while(audioE2_Boss_LampHit_Asset.volume != 0) {
			
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));		
			audioE2_Boss_LampHit_Asset.volume = startVol;
			yield return null;	
		}
		audioE2_Boss_LampHit_Asset.Stop();
	}
	
	//PlayOnDelay
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) 
	{
		// WaitForSeconds counts scaled game time, so the delay stretches or halts along with
		// Time.timeScale.
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch){
		if(audioE2_Boss_LampHit_Asset != null) {
			// Multiplies by the stored clip pitch rather than the current source pitch, so
			// repeated bus changes do not compound. For example, pitch 1.2 under bus 0.5 gives
			// 0.6.
			audioE2_Boss_LampHit_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume){
		if(audioE2_Boss_LampHit_Asset != null) {
			audioE2_Boss_LampHit_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state) {
		// The fade-out coroutine is started first, and it copies the current clip before the
		// fade-in coroutine replaces it on the main source.
		if(stateGroupName == group && lastSavedState != state) {
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut() 
	{
		float fadeTime = E2_Boss_LampHit_Asset.ReturnFadeInTime();
		
		AudioSource source2 = this.gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_Boss_LampHit_Asset.clip;
		source2.Play();
		source2.time = audioE2_Boss_LampHit_Asset.time; //start playing at same time as original source is at
		source2.volume = audioE2_Boss_LampHit_Asset.volume;
		source2.pitch = audioE2_Boss_LampHit_Asset.pitch;
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		// Lerp clamps t to 1, so once fadeTime real seconds have passed the volume is exactly 0
		// and the loop exits.
		while(source2.volume > 0) 
		{
			//set up smoothing
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			
			//set volume
			source2.volume = Mathf.Lerp(startVolume, 0.00f, t);

			yield return null;
		}
		Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn() 
	{
		WwiseClipInfo info = E2_Boss_LampHit_Asset.ReturnClip();
		if(info.clipName != "NULL") {
			volume = info.volume;
			float fadeTime = E2_Boss_LampHit_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			
			audioE2_Boss_LampHit_Asset.volume = 0.00f;
			audioE2_Boss_LampHit_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioE2_Boss_LampHit_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			while(audioE2_Boss_LampHit_Asset.volume < targetVolume) 
			{
				//set up smoothing
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				
				//set volume
				audioE2_Boss_LampHit_Asset.volume = Mathf.Lerp(0.00f, targetVolume, t);
				
				yield return null;
			}
			audioE2_Boss_LampHit_Asset.volume = targetVolume;
		}
		else
		{
			audioE2_Boss_LampHit_Asset.volume = 0f;
			// With no clip for the new state, the source is silenced, and the zero clip volume
			// keeps bus changes from bringing it back.
			volume = 0f;
		}	
	}

}
