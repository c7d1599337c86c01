/*
 * Owns a single AudioSource that plays the clip from E2_HeavyElevatorDoorsOpen_Asset as soon as
 * the component awakes, scaled by its audio bus. Volume and pitch on the source are set as the
 * stored clip level times the stored bus level. When AudioWrapper reports a new state for this
 * component's group, the current sound is copied to a temporary source and faded out. Meanwhile,
 * the main source fades in the clip read again from the asset.
 */
using UnityEngine;
using System.Collections;

public class E2_HeavyElevatorDoorsOpen : AudioEvent
{

	public static E2_HeavyElevatorDoorsOpen instance;
	[HideInInspector]
	public bool init = false;

	AudioSource audioE2_HeavyElevatorDoorsOpen_Asset;	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	float volume = 1;
	float busVolume = 1;
	float pitch = 1;
	float busPitch = 1;

	public void Awake()
	{
		instance = this;
		audioE2_HeavyElevatorDoorsOpen_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_HeavyElevatorDoorsOpen_Asset.maxDistance = E2_HeavyElevatorDoorsOpen_Asset.ReturnAttenuation();
		audioE2_HeavyElevatorDoorsOpen_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_HeavyElevatorDoorsOpen_Asset.spread = 20;
		audioE2_HeavyElevatorDoorsOpen_Asset.playOnAwake = false;
		AudioBus bus = E2_HeavyElevatorDoorsOpen_Asset.ReturnBusInstance();
		// The bus handlers fire for every later bus change and are removed in OnDestroy.
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;		bus.OnPitchAdjustment += AdjustPitchFromBus;
		this.stateGroupName = E2_HeavyElevatorDoorsOpen_Asset.ReturnStateGroupName();
		if(this.stateGroupName != string.Empty)
		{
		    this.stateGroupName = "E2_HeavyElevatorDoorsOpen";
		    this.audioE2_HeavyElevatorDoorsOpen_Asset.loop = true;
		    // The static subscription is removed in OnDestroy.
		    AudioWrapper.OnStateChange += this.StateUpdated;
		}
		this.init = true;
		this.PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = E2_HeavyElevatorDoorsOpen_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= this.StateUpdated;
	}

	public override void PlayEvent()
	{
		if(this.init)
		{
			WwiseClipInfo info = E2_HeavyElevatorDoorsOpen_Asset.ReturnClip();
			if(info.clipName != "NULL")
			{
				// The clip's initial state becomes the current one, so StateUpdated ignores a
				// change to that same state.
				this.lastSavedState = info.initialStateName;
				this.audioE2_HeavyElevatorDoorsOpen_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
				this.audioE2_HeavyElevatorDoorsOpen_Asset.volume = info.volume * busVolume;
				this.volume = info.volume;
				// Pitch follows the same rule: clip pitch 1.2 on a bus pitch of 0.5 plays at 0.6.
				this.audioE2_HeavyElevatorDoorsOpen_Asset.pitch = info.pitch * busPitch;
				this.pitch = info.pitch;
				this.audioE2_HeavyElevatorDoorsOpen_Asset.loop = info.loop;
				audioE2_HeavyElevatorDoorsOpen_Asset.Play();
			}
		}
	}

	public void audioE2_HeavyElevatorDoorsOpen_Asset_Stop()
	{
		if(audioE2_HeavyElevatorDoorsOpen_Asset != null)
		{
			audioE2_HeavyElevatorDoorsOpen_Asset.Stop();
		}
	}
	/// <summary>
	/// Only runs when passed to StartCoroutine; calling it directly just creates the iterator.
	/// </summary>
	public IEnumerator _audioE2_HeavyElevatorDoorsOpen_Asset_Stop(float speed)
	{
		// startVol is tracked locally, so a bus volume change during the fade is overwritten on
		// the next frame.
		var startVol = audioE2_HeavyElevatorDoorsOpen_Asset.volume;
		while (audioE2_HeavyElevatorDoorsOpen_Asset.volume != 0)
		{
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
			audioE2_HeavyElevatorDoorsOpen_Asset.volume = startVol;
			yield return null;
		}
		audioE2_HeavyElevatorDoorsOpen_Asset.Stop();
	}
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}

	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioE2_HeavyElevatorDoorsOpen_Asset != null)
		{
		    // Bus pitch times clip pitch; busPitch is kept for the next PlayEvent.
		    audioE2_HeavyElevatorDoorsOpen_Asset.pitch = newPitch * pitch;
		}
		this.busPitch = newPitch;
	}
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioE2_HeavyElevatorDoorsOpen_Asset != null)
		{
		    this.audioE2_HeavyElevatorDoorsOpen_Asset.volume = newVolume * this.volume;
		}
		this.busVolume = newVolume;
	}

	public void StateUpdated(string group, string state) 
	{
	    if(this.stateGroupName == group && this.lastSavedState != state)
	    {
	        // The fade-out must start first, because it copies the playing clip. The fade-in
	        // routine, which runs up to its first yield right after, then replaces that clip.
	        this.StartCoroutine(this.ShiftAudioSource1ToSource2AndFadeOut());
	        this.StartCoroutine(this.CreateNewStateAtSource1AndFadeIn());
	        this.lastSavedState = state;
	    }
	} 
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
	    // The same fade time drives both halves, so the old sound reaches 0 as the new one reaches
	    // its target.
	    float fadeTime = E2_HeavyElevatorDoorsOpen_Asset.ReturnFadeInTime();
	    AudioSource source2 = this.gameObject.AddComponent<AudioSource>();
	    source2.clip = this.audioE2_HeavyElevatorDoorsOpen_Asset.clip;
	    source2.Play();
	    source2.time = this.audioE2_HeavyElevatorDoorsOpen_Asset.time;
	    source2.volume = this.audioE2_HeavyElevatorDoorsOpen_Asset.volume;
	    source2.pitch = this.audioE2_HeavyElevatorDoorsOpen_Asset.pitch;
	    float startTime = Time.realtimeSinceStartup;
	    float startVolume = source2.volume;
	    while(source2.volume > 0)
	    {
	        float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
	        // Lerp clamps t to 0..1: with start volume 1 and fadeTime 4, one second in gives 0.75.
	        source2.volume = Mathf.Lerp(startVolume, 0, t);
	        yield return null;
	    }
	    Destroy(source2);
	}
	private IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
	    WwiseClipInfo info = E2_HeavyElevatorDoorsOpen_Asset.ReturnClip();
	    if(info.clipName != "NULL")
	    {
	        this.volume = info.volume;
	        float fadeTime = E2_HeavyElevatorDoorsOpen_Asset.ReturnFadeInTime();
	        // The target is fixed from the levels current as the fade begins.
	        float targetVolume = this.volume * this.busVolume;
	        this.audioE2_HeavyElevatorDoorsOpen_Asset.volume = 0;
	        this.audioE2_HeavyElevatorDoorsOpen_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
	        this.audioE2_HeavyElevatorDoorsOpen_Asset.Play();
	        float startTime = Time.realtimeSinceStartup;
	        while(this.audioE2_HeavyElevatorDoorsOpen_Asset.volume < targetVolume)
	        {
	            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
	            this.audioE2_HeavyElevatorDoorsOpen_Asset.volume = Mathf.Lerp(0, targetVolume, t);
	            yield return null;
	        }  
	        this.audioE2_HeavyElevatorDoorsOpen_Asset.volume = targetVolume;
	    }
	    else
	    {
	        // With no clip, the source goes silent and the clip level is 0, so later bus changes
	        // keep it silent.
	        this.audioE2_HeavyElevatorDoorsOpen_Asset.volume = 0;
	        this.volume = 0;
	    }
	}
}
