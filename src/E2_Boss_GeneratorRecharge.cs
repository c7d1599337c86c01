/*
 * Drives a boss sound on an AudioSource it adds at Awake and plays it right away. It takes range,
 * bus, state group and clips from the static E2_Boss_GeneratorRecharge_Asset. Bus events rescale
 * the source by multiplying the stored clip volume or pitch by the new factor. A matching
 * AudioWrapper state change crossfades between clips over the asset's fade time. The public stop
 * method lets other components end playback by name.
 */
using UnityEngine;
using System.Collections;

public class E2_Boss_GeneratorRecharge :AudioEvent {

	public static E2_Boss_GeneratorRecharge instance;
	public bool init = false;
	AudioSource audioE2_Boss_GeneratorRecharge_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	float volume = 1.00f;
	float busVolume = 1.00f;
	float pitch = 1.00f;
	float busPitch = 1.00f;

	public void Awake(){
		instance = this;
		audioE2_Boss_GeneratorRecharge_Asset = this.gameObject.AddComponent<AudioSource>();
		audioE2_Boss_GeneratorRecharge_Asset.maxDistance = E2_Boss_GeneratorRecharge_Asset.ReturnAttenuation();
		audioE2_Boss_GeneratorRecharge_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_Boss_GeneratorRecharge_Asset.spread = 20;
		audioE2_Boss_GeneratorRecharge_Asset.playOnAwake = false;
		
		AudioBus bus = E2_Boss_GeneratorRecharge_Asset.ReturnBusInstance();
		{
			bus.OnVolumeAdjustment += AdjustVolumeFromBus;
			bus.OnPitchAdjustment += AdjustPitchFromBus;
		}
		
		stateGroupName = E2_Boss_GeneratorRecharge_Asset.ReturnStateGroupName();
		
		// A named group is swapped for the class-name string that StateUpdated matches against.
		// The loop flag set here holds only until PlayEvent finds a clip and applies
		// clipInfo.loop.
		if(stateGroupName != string.Empty) {
			stateGroupName = "E2_Boss_GeneratorRecharge";
			audioE2_Boss_GeneratorRecharge_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		init = true;
		PlayEvent();
	}

	public void OnDestroy(){
		AudioBus bus = E2_Boss_GeneratorRecharge_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		// Without these removals, the bus and the static AudioWrapper event would still call
		// handlers on this destroyed component. Removing a handler that was never added does
		// nothing.
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent(){
		if(init){
			WwiseClipInfo clipInfo = E2_Boss_GeneratorRecharge_Asset.ReturnClip();
			// "NULL" is the clip name for having no clip, and in that case the source keeps
			// whatever clip, volume and pitch it already had.
			if(clipInfo.clipName != "NULL"){
				lastSavedState = clipInfo.initialStateName;
				audioE2_Boss_GeneratorRecharge_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				audioE2_Boss_GeneratorRecharge_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioE2_Boss_GeneratorRecharge_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioE2_Boss_GeneratorRecharge_Asset.loop = clipInfo.loop;
				audioE2_Boss_GeneratorRecharge_Asset.Play();
			}
		}
	}
	
	/// <summary>
	/// Its name is the string that E2_Boss_GeneratorPowerDown.PlayEvent sends with SendMessage, so
	/// a power-down event on the same GameObject stops this sound. The null check covers calls made
	/// before Awake has added the source.
	/// </summary>
	public void audioE2_Boss_GeneratorRecharge_Asset_Stop() {
		if(audioE2_Boss_GeneratorRecharge_Asset != null) {
			audioE2_Boss_GeneratorRecharge_Asset.Stop();
		}
		
	}
	public IEnumerator _audioE2_Boss_GeneratorRecharge_Asset_Stop(float speed) 
	{
		float startVol = audioE2_Boss_GeneratorRecharge_Asset.volume;
		while(audioE2_Boss_GeneratorRecharge_Asset.volume != 0) {
			
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));		
			audioE2_Boss_GeneratorRecharge_Asset.volume = startVol;
			yield return null;	
		}
		audioE2_Boss_GeneratorRecharge_Asset.Stop();
	}
	
	//PlayOnDelay
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) 
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch){
		if(audioE2_Boss_GeneratorRecharge_Asset != null) {
			audioE2_Boss_GeneratorRecharge_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume){
		if(audioE2_Boss_GeneratorRecharge_Asset != null) {
			audioE2_Boss_GeneratorRecharge_Asset.volume = newVolume * volume;
		}
		// The bus factor is stored even with no source, so the next PlayEvent or fade-in
		// multiplies by it. For example, bus 0.5 times clip 0.6 gives 0.3.
		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state) {
		if(stateGroupName == group && lastSavedState != state) {
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut() 
	{
		float fadeTime = E2_Boss_GeneratorRecharge_Asset.ReturnFadeInTime();
		
		AudioSource source2 = this.gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_Boss_GeneratorRecharge_Asset.clip;
		source2.Play();
		source2.time = audioE2_Boss_GeneratorRecharge_Asset.time; //start playing at same time as original source is at
		source2.volume = audioE2_Boss_GeneratorRecharge_Asset.volume;
		source2.pitch = audioE2_Boss_GeneratorRecharge_Asset.pitch;
		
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
		Destroy(source2);
	}
	
	/// <summary>
	/// Reloads clip info for the state now in effect. It fades the main source from 0 up to clip
	/// volume times bus volume, using the same fade time as the outgoing copy.
	/// </summary>
	IEnumerator CreateNewStateAtSource1AndFadeIn() 
	{
		WwiseClipInfo info = E2_Boss_GeneratorRecharge_Asset.ReturnClip();
		if(info.clipName != "NULL") {
			volume = info.volume;
			float fadeTime = E2_Boss_GeneratorRecharge_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			
			audioE2_Boss_GeneratorRecharge_Asset.volume = 0.00f;
			audioE2_Boss_GeneratorRecharge_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioE2_Boss_GeneratorRecharge_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			while(audioE2_Boss_GeneratorRecharge_Asset.volume < targetVolume) 
			{
				//set up smoothing
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				
				//set volume
				audioE2_Boss_GeneratorRecharge_Asset.volume = Mathf.Lerp(0.00f, targetVolume, t);
				
				yield return null;
			}
			audioE2_Boss_GeneratorRecharge_Asset.volume = targetVolume;
		}
		else
		{
			audioE2_Boss_GeneratorRecharge_Asset.volume = 0f;
			volume = 0f;
		}	
	}

}
