/*
 * Plays one boss sound through an AudioSource that it adds to its own GameObject. The source is
 * set up from the static E2_Boss_GeneratorPowerDown_Asset settings and started at the end of
 * Awake. Source volume and pitch are the clip's values times the latest audio bus factors, and
 * each part is kept in its own field. When the asset names a state group, an AudioWrapper state
 * change crossfades: the old clip fades out on a temporary second source while the main source
 * fades in the new clip.
 */
using UnityEngine;
using System.Collections;

public class E2_Boss_GeneratorPowerDown :AudioEvent {

	public static E2_Boss_GeneratorPowerDown instance;
	public bool init = false;
	AudioSource audioE2_Boss_GeneratorPowerDown_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	float volume = 1.00f;
	float busVolume = 1.00f;
	float pitch = 1.00f;
	float busPitch = 1.00f;

	public void Awake(){
		instance = this;
		audioE2_Boss_GeneratorPowerDown_Asset = this.gameObject.AddComponent<AudioSource>();
		audioE2_Boss_GeneratorPowerDown_Asset.maxDistance = E2_Boss_GeneratorPowerDown_Asset.ReturnAttenuation();
		audioE2_Boss_GeneratorPowerDown_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_Boss_GeneratorPowerDown_Asset.spread = 20;
		audioE2_Boss_GeneratorPowerDown_Asset.playOnAwake = false;
		
		AudioBus bus = E2_Boss_GeneratorPowerDown_Asset.ReturnBusInstance();
		{
			bus.OnVolumeAdjustment += AdjustVolumeFromBus;
			bus.OnPitchAdjustment += AdjustPitchFromBus;
		}
		
		stateGroupName = E2_Boss_GeneratorPowerDown_Asset.ReturnStateGroupName();
		
		// A non-empty group name from the asset is replaced by this fixed string, and StateUpdated
		// compares against that string. PlayEvent later overwrites this loop flag with
		// clipInfo.loop whenever it finds a clip.
		if(stateGroupName != string.Empty) {
			stateGroupName = "E2_Boss_GeneratorPowerDown";
			audioE2_Boss_GeneratorPowerDown_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		init = true;
		PlayEvent();
	}

	public void OnDestroy(){
		AudioBus bus = E2_Boss_GeneratorPowerDown_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent(){
		if(init){
			WwiseClipInfo clipInfo = E2_Boss_GeneratorPowerDown_Asset.ReturnClip();
			if(clipInfo.clipName != "NULL"){
				lastSavedState = clipInfo.initialStateName;
				audioE2_Boss_GeneratorPowerDown_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				audioE2_Boss_GeneratorPowerDown_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioE2_Boss_GeneratorPowerDown_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioE2_Boss_GeneratorPowerDown_Asset.loop = clipInfo.loop;
				audioE2_Boss_GeneratorPowerDown_Asset.Play();
			}
			// The string matches the public stop method of E2_Boss_GeneratorRecharge, so a
			// recharge sound on this same GameObject is cut off even when the clip name was
			// "NULL". DontRequireReceiver avoids an error when no such component is attached.
			this.gameObject.SendMessage("audioE2_Boss_GeneratorRecharge_Asset_Stop", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void audioE2_Boss_GeneratorPowerDown_Asset_Stop() {
		if(audioE2_Boss_GeneratorPowerDown_Asset != null) {
			audioE2_Boss_GeneratorPowerDown_Asset.Stop();
		}
		
	}
	public IEnumerator _audioE2_Boss_GeneratorPowerDown_Asset_Stop(float speed) 
	{
		float startVol = audioE2_Boss_GeneratorPowerDown_Asset.volume;
		while(audioE2_Boss_GeneratorPowerDown_Asset.volume != 0) {
			
			// MoveTowards lowers the volume by deltaTime/speed per frame without overshooting, so
			// it lands on exactly 0. For example, from 1.0 with speed 2 it falls 0.5 per second
			// and stops after 2 seconds.
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));		
			audioE2_Boss_GeneratorPowerDown_Asset.volume = startVol;
			yield return null;	
		}
		audioE2_Boss_GeneratorPowerDown_Asset.Stop();
	}
	
	//PlayOnDelay
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) 
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch){
		if(audioE2_Boss_GeneratorPowerDown_Asset != null) {
			audioE2_Boss_GeneratorPowerDown_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume){
		if(audioE2_Boss_GeneratorPowerDown_Asset != null) {
			audioE2_Boss_GeneratorPowerDown_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state) {
		if(stateGroupName == group && lastSavedState != state) {
			// StartCoroutine runs each coroutine up to its first yield at once. The fade-out copy
			// therefore takes the old clip and play position before the second coroutine loads the
			// new clip onto the main source.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut() 
	{
		float fadeTime = E2_Boss_GeneratorPowerDown_Asset.ReturnFadeInTime();
		
		AudioSource source2 = this.gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_Boss_GeneratorPowerDown_Asset.clip;
		source2.Play();
		source2.time = audioE2_Boss_GeneratorPowerDown_Asset.time; //start playing at same time as original source is at
		source2.volume = audioE2_Boss_GeneratorPowerDown_Asset.volume;
		source2.pitch = audioE2_Boss_GeneratorPowerDown_Asset.pitch;
		
		// Real time drives the fade, so it runs even at timeScale 0. Lerp clamps t at 1, so with
		// fadeTime 2 and startVolume 0.8 the volume is 0.4 after one second and exactly 0 after
		// two, which ends the loop.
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
	
	IEnumerator CreateNewStateAtSource1AndFadeIn() 
	{
		WwiseClipInfo info = E2_Boss_GeneratorPowerDown_Asset.ReturnClip();
		if(info.clipName != "NULL") {
			volume = info.volume;
			float fadeTime = E2_Boss_GeneratorPowerDown_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			
			audioE2_Boss_GeneratorPowerDown_Asset.volume = 0.00f;
			audioE2_Boss_GeneratorPowerDown_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioE2_Boss_GeneratorPowerDown_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			while(audioE2_Boss_GeneratorPowerDown_Asset.volume < targetVolume) 
			{
				//set up smoothing
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				
				//set volume
				audioE2_Boss_GeneratorPowerDown_Asset.volume = Mathf.Lerp(0.00f, targetVolume, t);
				
				yield return null;
			}
			audioE2_Boss_GeneratorPowerDown_Asset.volume = targetVolume;
		}
		else
		{
			// Zeroing the clip volume as well keeps later bus adjustments, which multiply by it,
			// from raising the silenced source.
			audioE2_Boss_GeneratorPowerDown_Asset.volume = 0f;
			volume = 0f;
		}	
	}

}
