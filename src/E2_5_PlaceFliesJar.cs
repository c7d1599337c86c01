/*
 * Plays one event sound on an AudioSource that Awake adds and sets up from
 * E2_5_PlaceFliesJar_Asset, which also provides the bus, the state group name, the clip info and
 * the fade time. Awake subscribes to bus volume and pitch changes, and to global state changes
 * when a group name exists, then calls PlayEvent immediately. Clip values and bus factors are
 * stored separately and multiplied onto the source. On a new state, one coroutine fades a
 * temporary copy of the old clip out while another fades the newly chosen clip in on the main
 * source.
 */
using UnityEngine;
using System.Collections;

public class E2_5_PlaceFliesJar : AudioEvent
{
	public static E2_5_PlaceFliesJar instance;
	/// <summary>
	/// PlayEvent does nothing until Awake sets this.
	/// </summary>
	public bool init = false;	
	private AudioSource audioE2_5_PlaceFliesJar_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	/// <summary>
	/// E.g. clip pitch 1.2 with bus pitch 0.5 plays at 0.6, and a later bus change rescales from
	/// the stored 1.2.
	/// </summary>
	private float volume = 1f;
	private float busVolume = 1f;
	private float pitch = 1f;
	private float busPitch = 1f;
	public void Awake()
	{	
		instance = this;
		audioE2_5_PlaceFliesJar_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_5_PlaceFliesJar_Asset.maxDistance = E2_5_PlaceFliesJar_Asset.ReturnAttenuation();
		audioE2_5_PlaceFliesJar_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_5_PlaceFliesJar_Asset.spread = 20f;
		audioE2_5_PlaceFliesJar_Asset.playOnAwake = false;
		AudioBus currentAudioBus = E2_5_PlaceFliesJar_Asset.ReturnBusInstance();
		// Handlers stay attached for the component's lifetime; OnDestroy removes them.
		currentAudioBus.OnVolumeAdjustment += AdjustVolumeFromBus;
		currentAudioBus.OnPitchAdjustment += AdjustPitchFromBus;
		stateGroupName = E2_5_PlaceFliesJar_Asset.ReturnStateGroupName();
		if(stateGroupName!=string.Empty)
		{
			stateGroupName = "E2_5_PlaceFliesJar";
			// This holds only while PlayEvent finds no clip; otherwise PlayEvent replaces it with
			// the clip's own loop flag.
			audioE2_5_PlaceFliesJar_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		init = true;
		PlayEvent();
	}
	
	public void OnDestroy()
	{
		AudioBus currentAudioBus = E2_5_PlaceFliesJar_Asset.ReturnBusInstance();
		currentAudioBus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		currentAudioBus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent()
	{
		if(init)
		{
			WwiseClipInfo clipInfo = E2_5_PlaceFliesJar_Asset.ReturnClip();
			if(clipInfo.clipName!="NULL")
			{
				lastSavedState = clipInfo.initialStateName;
				// Loads from an SFX folder under Resources; the as cast leaves the clip null if
				// the asset is not an AudioClip.
				audioE2_5_PlaceFliesJar_Asset.clip = Resources.Load("SFX/"+clipInfo.clipName) as AudioClip;
				audioE2_5_PlaceFliesJar_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioE2_5_PlaceFliesJar_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioE2_5_PlaceFliesJar_Asset.loop = clipInfo.loop;
				audioE2_5_PlaceFliesJar_Asset.Play();
			}
		}
	}
	
	public void audioE2_5_PlaceFliesJar_Asset_Stop()
	{
		if(audioE2_5_PlaceFliesJar_Asset!=null)
		{
			audioE2_5_PlaceFliesJar_Asset.Stop();	
		}
	}
	
	public IEnumerator _audioE2_5_PlaceFliesJar_Asset_Stop(float speed)
	{
		float startVol = audioE2_5_PlaceFliesJar_Asset.volume;
		while(audioE2_5_PlaceFliesJar_Asset.volume!=0f)
		{
			startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1 / speed));
			audioE2_5_PlaceFliesJar_Asset.volume = startVol;
			yield return null;
		}
		audioE2_5_PlaceFliesJar_Asset.Stop();
		yield break;
	}
		
	/// <summary>
	/// WaitForSeconds counts scaled game time, unlike the real-time clock used by the cross-fade
	/// coroutines.
	/// </summary>
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
		yield break;
	}
	
	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioE2_5_PlaceFliesJar_Asset!=null)
		{
			audioE2_5_PlaceFliesJar_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioE2_5_PlaceFliesJar_Asset!=null)
		{
			audioE2_5_PlaceFliesJar_Asset.volume = newVolume * volume;
		}
		// Saved even without a source, so the next PlayEvent or fade-in scales by it.
		busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state)
	{
		if(stateGroupName == group && lastSavedState!=state)
		{		
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		// The fade-in time also paces this fade-out, so both halves of the cross-fade last the
		// same.
		float fadeTime = E2_5_PlaceFliesJar_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_5_PlaceFliesJar_Asset.clip;
		source2.Play();
		source2.time = audioE2_5_PlaceFliesJar_Asset.time;
		source2.volume = audioE2_5_PlaceFliesJar_Asset.volume;
		source2.pitch = audioE2_5_PlaceFliesJar_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while(source2.volume>0f)
		{
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0f, t);
			yield return null;
		}
		// The temporary source is removed once silent; each state change adds its own.
		Destroy(source2);
		yield break;
	}
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = E2_5_PlaceFliesJar_Asset.ReturnClip();
		if(info.clipName!="NULL")
		{
			volume = info.volume;		
			float fadeTime = E2_5_PlaceFliesJar_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			audioE2_5_PlaceFliesJar_Asset.volume = 0f;
			audioE2_5_PlaceFliesJar_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
			audioE2_5_PlaceFliesJar_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			// Lerp reaches targetVolume exactly once t hits 1, ending the loop; a target of 0
			// skips it entirely.
			while(audioE2_5_PlaceFliesJar_Asset.volume<targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_5_PlaceFliesJar_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
				yield return null;
			}
			audioE2_5_PlaceFliesJar_Asset.volume = targetVolume;
		}
		else
		{
			audioE2_5_PlaceFliesJar_Asset.volume = 0f;
			volume = 0f;
		}
		yield break;
	}
}
