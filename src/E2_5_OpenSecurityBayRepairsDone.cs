/*
 * Plays one event sound on an AudioSource that Awake adds and configures from
 * E2_5_OpenSecurityBay_Asset, which also supplies the bus, the state group name, the clip info and
 * the fade time. Awake hooks the bus volume and pitch events, and the global state-change event
 * when a group name is returned, then calls PlayEvent at once. Volume and pitch on the source are
 * the clip's value times the latest bus value. A state change cross-fades: a temporary copy of the
 * source fades the old clip out while the main source fades the new clip in.
 */
using UnityEngine;
using System.Collections;

public class E2_5_OpenSecurityBayRepairsDone : AudioEvent
{
	public static E2_5_OpenSecurityBayRepairsDone instance;
	public bool init = false;	
	private AudioSource audioE2_5_OpenSecurityBay_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	/// <summary>
	/// The clip's own value and the bus factor are kept apart; the source gets their product, e.g.
	/// clip volume 0.8 on a bus at 0.5 plays at 0.4.
	/// </summary>
	private float volume = 1f;
	private float busVolume = 1f;
	private float pitch = 1f;
	private float busPitch = 1f;
	public void Awake()
	{	
		instance = this;
		audioE2_5_OpenSecurityBay_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_5_OpenSecurityBay_Asset.maxDistance = E2_5_OpenSecurityBay_Asset.ReturnAttenuation();
		audioE2_5_OpenSecurityBay_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_5_OpenSecurityBay_Asset.spread = 20f;
		audioE2_5_OpenSecurityBay_Asset.playOnAwake = false;
		AudioBus currentAudioBus = E2_5_OpenSecurityBay_Asset.ReturnBusInstance();
		// Subscribed once here and removed in OnDestroy, so bus changes reach this component for
		// as long as it exists.
		currentAudioBus.OnVolumeAdjustment += AdjustVolumeFromBus;
		currentAudioBus.OnPitchAdjustment += AdjustPitchFromBus;
		stateGroupName = E2_5_OpenSecurityBay_Asset.ReturnStateGroupName();
		// Only a non-empty group name turns on state tracking; the name is then replaced by this
		// fixed string, which is what StateUpdated matches.
		if(stateGroupName!=string.Empty)
		{
			stateGroupName = "E2_5_OpenSecurityBayRepairsDone";
			// PlayEvent below overwrites loop with the clip's own flag whenever a clip is found.
			audioE2_5_OpenSecurityBay_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		init = true;
		PlayEvent();
	}
	
	private void OnDestroy()
	{
		AudioBus currentAudioBus = E2_5_OpenSecurityBay_Asset.ReturnBusInstance();
		currentAudioBus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		currentAudioBus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent()
	{
		if(init)
		{
			WwiseClipInfo clipInfo = E2_5_OpenSecurityBay_Asset.ReturnClip();
			if(clipInfo.clipName!="NULL")
			{
				// Seeds the state so an event naming the initial state starts no cross-fade.
				lastSavedState = clipInfo.initialStateName;
				audioE2_5_OpenSecurityBay_Asset.clip = Resources.Load("SFX/"+clipInfo.clipName) as AudioClip;
				audioE2_5_OpenSecurityBay_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioE2_5_OpenSecurityBay_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioE2_5_OpenSecurityBay_Asset.loop = clipInfo.loop;
				audioE2_5_OpenSecurityBay_Asset.Play();
			}
			// SendMessage calls the named method on every component of this GameObject;
			// DontRequireReceiver avoids an error when none has it. These messages go out even
			// when the clip name is "NULL".
			gameObject.SendMessage("audioE2_5_TriggerAlarm_Asset_Stop", SendMessageOptions.DontRequireReceiver);
			gameObject.SendMessage("audioE2_5_CloseSecurityBay_Repair_Asset_Stop", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void audioE2_5_OpenSecurityBay_Asset_Stop()
	{
		if(audioE2_5_OpenSecurityBay_Asset!=null)
		{
			audioE2_5_OpenSecurityBay_Asset.Stop();	
		}
	}
	
	/// <summary>
	/// Volume steps down by deltaTime/speed per frame: from 0.4 with speed 2 and 0.02 s frames it
	/// drops 0.01 a frame and is silent after 40 frames.
	/// </summary>
	public IEnumerator _audioE2_5_OpenSecurityBay_Asset_Stop(float speed)
	{
		float startVol = audioE2_5_OpenSecurityBay_Asset.volume;
		while(audioE2_5_OpenSecurityBay_Asset.volume!=0f)
		{
			startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1 / speed));
			audioE2_5_OpenSecurityBay_Asset.volume = startVol;
			yield return null;
		}
		audioE2_5_OpenSecurityBay_Asset.Stop();
		yield break;
	}
		
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
		yield break;
	}
	
	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioE2_5_OpenSecurityBay_Asset!=null)
		{
			audioE2_5_OpenSecurityBay_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioE2_5_OpenSecurityBay_Asset!=null)
		{
			audioE2_5_OpenSecurityBay_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state)
	{
		if(stateGroupName == group && lastSavedState!=state)
		{		
			// StartCoroutine runs each coroutine to its first yield at once, so the copy takes the
			// old clip and volume before the next call swaps the clip and zeroes the volume.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = E2_5_OpenSecurityBay_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_5_OpenSecurityBay_Asset.clip;
		source2.Play();
		source2.time = audioE2_5_OpenSecurityBay_Asset.time;
		source2.volume = audioE2_5_OpenSecurityBay_Asset.volume;
		source2.pitch = audioE2_5_OpenSecurityBay_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while(source2.volume>0f)
		{
			// Lerp clamps t to 0..1 on the unscaled real-time clock: with fadeTime 2 the volume is
			// halved at 1 s and reaches zero at 2 s, ending the loop.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0f, t);
			yield return null;
		}
		Destroy(source2);
		yield break;
	}
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = E2_5_OpenSecurityBay_Asset.ReturnClip();
		if(info.clipName!="NULL")
		{
			volume = info.volume;		
			float fadeTime = E2_5_OpenSecurityBay_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			audioE2_5_OpenSecurityBay_Asset.volume = 0f;
			audioE2_5_OpenSecurityBay_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
			audioE2_5_OpenSecurityBay_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			while(audioE2_5_OpenSecurityBay_Asset.volume<targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_5_OpenSecurityBay_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
				yield return null;
			}
			audioE2_5_OpenSecurityBay_Asset.volume = targetVolume;
		}
		else
		{
			// A zeroed stored volume keeps the source silent through later bus changes, since
			// AdjustVolumeFromBus multiplies by it.
			audioE2_5_OpenSecurityBay_Asset.volume = 0f;
			volume = 0f;
		}
		yield break;
	}
}
