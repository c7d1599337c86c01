/*
 * Plays a boss sound from an AudioSource that it creates, configured from the static
 * E2_Boss_GeneratorWarmUp_Asset, and starts it once Awake has finished setup. Clip values and bus
 * factors are stored apart, and the source receives their product. When a state group is named,
 * each AudioWrapper change to a different state in that group starts a two-coroutine crossfade
 * between the current and the newly chosen clip.
 */
using UnityEngine;
using System.Collections;

public class E2_Boss_GeneratorWarmUp :AudioEvent {

	public static E2_Boss_GeneratorWarmUp instance;
	public bool init = false;
	AudioSource audioE2_Boss_GeneratorWarmUp_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	float volume = 1.00f;
	float busVolume = 1.00f;
	float pitch = 1.00f;
	float busPitch = 1.00f;

	public void Awake(){
		instance = this;
		audioE2_Boss_GeneratorWarmUp_Asset = this.gameObject.AddComponent<AudioSource>();
		audioE2_Boss_GeneratorWarmUp_Asset.maxDistance = E2_Boss_GeneratorWarmUp_Asset.ReturnAttenuation();
		audioE2_Boss_GeneratorWarmUp_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_Boss_GeneratorWarmUp_Asset.spread = 20;
		audioE2_Boss_GeneratorWarmUp_Asset.playOnAwake = false;
		
		AudioBus bus = E2_Boss_GeneratorWarmUp_Asset.ReturnBusInstance();
		{
			bus.OnVolumeAdjustment += AdjustVolumeFromBus;
			bus.OnPitchAdjustment += AdjustPitchFromBus;
		}
		
		stateGroupName = E2_Boss_GeneratorWarmUp_Asset.ReturnStateGroupName();
		
		if(stateGroupName != string.Empty) {
			stateGroupName = "E2_Boss_GeneratorWarmUp";
			audioE2_Boss_GeneratorWarmUp_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		init = true;
		// PlayEvent checks init, so this call only plays because init was set on the line before.
		PlayEvent();
	}

	public void OnDestroy(){
		AudioBus bus = E2_Boss_GeneratorWarmUp_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent(){
		if(init){
			WwiseClipInfo clipInfo = E2_Boss_GeneratorWarmUp_Asset.ReturnClip();
			if(clipInfo.clipName != "NULL"){
				// Recording the initial state makes a later StateUpdated carrying the same state a
				// no-op instead of a crossfade.
				lastSavedState = clipInfo.initialStateName;
				audioE2_Boss_GeneratorWarmUp_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				audioE2_Boss_GeneratorWarmUp_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioE2_Boss_GeneratorWarmUp_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioE2_Boss_GeneratorWarmUp_Asset.loop = clipInfo.loop;
				audioE2_Boss_GeneratorWarmUp_Asset.Play();
			}
		}
	}
	
	public void audioE2_Boss_GeneratorWarmUp_Asset_Stop() {
		if(audioE2_Boss_GeneratorWarmUp_Asset != null) {
			audioE2_Boss_GeneratorWarmUp_Asset.Stop();
		}
		
	}
	/// <summary>
	/// speed is seconds per unit of volume. Starting at 0.6 with speed 1, the volume drops 0.6 over
	/// 0.6 seconds before Stop is called.
	/// </summary>
	public IEnumerator _audioE2_Boss_GeneratorWarmUp_Asset_Stop(float speed) 
	{
		float startVol = audioE2_Boss_GeneratorWarmUp_Asset.volume;
		while(audioE2_Boss_GeneratorWarmUp_Asset.volume != 0) {
			
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));		
			audioE2_Boss_GeneratorWarmUp_Asset.volume = startVol;
			yield return null;	
		}
		audioE2_Boss_GeneratorWarmUp_Asset.Stop();
	}
	
	//PlayOnDelay
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) 
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch){
		if(audioE2_Boss_GeneratorWarmUp_Asset != null) {
			audioE2_Boss_GeneratorWarmUp_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume){
		if(audioE2_Boss_GeneratorWarmUp_Asset != null) {
			audioE2_Boss_GeneratorWarmUp_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state) {
		// Both a matching group and a new state are required, and the state is saved right after,
		// so a repeated broadcast of the same state does not start a second crossfade.
		if(stateGroupName == group && lastSavedState != state) {
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut() 
	{
		float fadeTime = E2_Boss_GeneratorWarmUp_Asset.ReturnFadeInTime();
		
		// Each crossfade adds its own temporary source, so overlapping state changes can leave
		// several copies fading at once.
		AudioSource source2 = this.gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_Boss_GeneratorWarmUp_Asset.clip;
		source2.Play();
		source2.time = audioE2_Boss_GeneratorWarmUp_Asset.time; //start playing at same time as original source is at
		source2.volume = audioE2_Boss_GeneratorWarmUp_Asset.volume;
		source2.pitch = audioE2_Boss_GeneratorWarmUp_Asset.pitch;
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while(source2.volume > 0) 
		{
			//set up smoothing
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			
			//set volume
			source2.volume = Mathf.Lerp(startVolume, 0.00f, t);

			yield return null;
		}
		// Only the temporary copy is removed; the main source keeps playing the new clip.
		Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn() 
	{
		WwiseClipInfo info = E2_Boss_GeneratorWarmUp_Asset.ReturnClip();
		if(info.clipName != "NULL") {
			volume = info.volume;
			float fadeTime = E2_Boss_GeneratorWarmUp_Asset.ReturnFadeInTime();
			// For example, clip volume 0.5 and bus 0.8 give a target of 0.4, which Lerp reaches
			// once fadeTime real seconds have passed.
			float targetVolume = volume * busVolume;
			
			audioE2_Boss_GeneratorWarmUp_Asset.volume = 0.00f;
			audioE2_Boss_GeneratorWarmUp_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioE2_Boss_GeneratorWarmUp_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			while(audioE2_Boss_GeneratorWarmUp_Asset.volume < targetVolume) 
			{
				//set up smoothing
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				
				//set volume
				audioE2_Boss_GeneratorWarmUp_Asset.volume = Mathf.Lerp(0.00f, targetVolume, t);
				
				yield return null;
			}
			audioE2_Boss_GeneratorWarmUp_Asset.volume = targetVolume;
		}
		else
		{
			audioE2_Boss_GeneratorWarmUp_Asset.volume = 0f;
			volume = 0f;
		}	
	}

}
