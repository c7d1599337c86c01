/*
 * Drives one AudioSource created in Awake, which plays the clip described by
 * E2_HeavyElevatorDoorsClose_Asset and keeps the source's volume and pitch at clip level times bus
 * level. On state changes it swaps clips with a cross-fade. The bus callbacks can arrive at any
 * time after Awake, so each stores its level as well as updating the source, and later plays and
 * fades read those stored levels. Subscriptions made in Awake are undone in OnDestroy.
 */
using UnityEngine;
using System.Collections;

public class E2_HeavyElevatorDoorsClose : AudioEvent
{

	/// <summary>
	/// Holds the most recently awakened component; a second instance's Awake replaces it.
	/// </summary>
	public static E2_HeavyElevatorDoorsClose instance;
	[HideInInspector]
	public bool init = false;

	AudioSource audioE2_HeavyElevatorDoorsClose_Asset;	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	/// <summary>
	/// Clip-side and bus-side levels are kept apart. The defaults of 1 let a clip started before
	/// any bus callback play at its own level.
	/// </summary>
	float volume = 1;
	float busVolume = 1;
	float pitch = 1;
	float busPitch = 1;

	public void Awake()
	{
		instance = this;
		audioE2_HeavyElevatorDoorsClose_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_HeavyElevatorDoorsClose_Asset.maxDistance = E2_HeavyElevatorDoorsClose_Asset.ReturnAttenuation();
		audioE2_HeavyElevatorDoorsClose_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_HeavyElevatorDoorsClose_Asset.spread = 20;
		audioE2_HeavyElevatorDoorsClose_Asset.playOnAwake = false;
		AudioBus bus = E2_HeavyElevatorDoorsClose_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;		bus.OnPitchAdjustment += AdjustPitchFromBus;
		this.stateGroupName = E2_HeavyElevatorDoorsClose_Asset.ReturnStateGroupName();
		if(this.stateGroupName != string.Empty)
		{
		    this.stateGroupName = "E2_HeavyElevatorDoorsClose";
		    this.audioE2_HeavyElevatorDoorsClose_Asset.loop = true;
		    // Subscribed to a static event; OnDestroy removes it.
		    AudioWrapper.OnStateChange += this.StateUpdated;
		}
		// Set before PlayEvent, which does nothing while init is false.
		this.init = true;
		this.PlayEvent();
	}

	public void OnDestroy()
	{
		// Removing a handler that was never added, as when no state group was set, leaves a C#
		// event unchanged.
		AudioBus bus = E2_HeavyElevatorDoorsClose_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= this.StateUpdated;
	}

	public override void PlayEvent()
	{
		if(this.init)
		{
			WwiseClipInfo info = E2_HeavyElevatorDoorsClose_Asset.ReturnClip();
			if(info.clipName != "NULL")
			{
				this.lastSavedState = info.initialStateName;
				this.audioE2_HeavyElevatorDoorsClose_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
				this.audioE2_HeavyElevatorDoorsClose_Asset.volume = info.volume * busVolume;
				this.volume = info.volume;
				this.audioE2_HeavyElevatorDoorsClose_Asset.pitch = info.pitch * busPitch;
				this.pitch = info.pitch;
				this.audioE2_HeavyElevatorDoorsClose_Asset.loop = info.loop;
				audioE2_HeavyElevatorDoorsClose_Asset.Play();
			}
		}
	}

	public void audioE2_HeavyElevatorDoorsClose_Asset_Stop()
	{
		// A destroyed Unity component compares equal to null, so this skips a source that has
		// already been removed.
		if(audioE2_HeavyElevatorDoorsClose_Asset != null)
		{
			audioE2_HeavyElevatorDoorsClose_Asset.Stop();
		}
	}
	public IEnumerator _audioE2_HeavyElevatorDoorsClose_Asset_Stop(float speed)
	{
		var startVol = audioE2_HeavyElevatorDoorsClose_Asset.volume;
		while (audioE2_HeavyElevatorDoorsClose_Asset.volume != 0)
		{
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
			audioE2_HeavyElevatorDoorsClose_Asset.volume = startVol;
			yield return null;
		}
		audioE2_HeavyElevatorDoorsClose_Asset.Stop();
	}
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		// WaitForSeconds counts scaled time, so a timeScale of 0 holds back the Play.
		yield return new WaitForSeconds(delay);
		s.Play();
	}

	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioE2_HeavyElevatorDoorsClose_Asset != null)
		{
		    audioE2_HeavyElevatorDoorsClose_Asset.pitch = newPitch * pitch;
		}
		this.busPitch = newPitch;
	}
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioE2_HeavyElevatorDoorsClose_Asset != null)
		{
		    // Applied only while the source exists. busVolume is stored either way for the next
		    // PlayEvent or fade-in.
		    this.audioE2_HeavyElevatorDoorsClose_Asset.volume = newVolume * this.volume;
		}
		this.busVolume = newVolume;
	}

	public void StateUpdated(string group, string state) 
	{
	    // A repeat of the current state does nothing, so a clip is not cross-faded into itself.
	    if(this.stateGroupName == group && this.lastSavedState != state)
	    {
	        this.StartCoroutine(this.ShiftAudioSource1ToSource2AndFadeOut());
	        this.StartCoroutine(this.CreateNewStateAtSource1AndFadeIn());
	        this.lastSavedState = state;
	    }
	} 
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
	    float fadeTime = E2_HeavyElevatorDoorsClose_Asset.ReturnFadeInTime();
	    AudioSource source2 = this.gameObject.AddComponent<AudioSource>();
	    source2.clip = this.audioE2_HeavyElevatorDoorsClose_Asset.clip;
	    source2.Play();
	    // The copy carries on from the main source's playback position instead of restarting the
	    // clip.
	    source2.time = this.audioE2_HeavyElevatorDoorsClose_Asset.time;
	    source2.volume = this.audioE2_HeavyElevatorDoorsClose_Asset.volume;
	    source2.pitch = this.audioE2_HeavyElevatorDoorsClose_Asset.pitch;
	    float startTime = Time.realtimeSinceStartup;
	    float startVolume = source2.volume;
	    while(source2.volume > 0)
	    {
	        float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
	        source2.volume = Mathf.Lerp(startVolume, 0, t);
	        yield return null;
	    }
	    // The temporary source is removed once its fade reaches silence.
	    Destroy(source2);
	}
	private IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
	    WwiseClipInfo info = E2_HeavyElevatorDoorsClose_Asset.ReturnClip();
	    if(info.clipName != "NULL")
	    {
	        this.volume = info.volume;
	        float fadeTime = E2_HeavyElevatorDoorsClose_Asset.ReturnFadeInTime();
	        float targetVolume = this.volume * this.busVolume;
	        this.audioE2_HeavyElevatorDoorsClose_Asset.volume = 0;
	        this.audioE2_HeavyElevatorDoorsClose_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
	        this.audioE2_HeavyElevatorDoorsClose_Asset.Play();
	        float startTime = Time.realtimeSinceStartup;
	        // With a target of 0, as on a muted bus, the loop never runs. Otherwise it ends when
	        // Lerp reaches the target at t of 1.
	        while(this.audioE2_HeavyElevatorDoorsClose_Asset.volume < targetVolume)
	        {
	            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
	            this.audioE2_HeavyElevatorDoorsClose_Asset.volume = Mathf.Lerp(0, targetVolume, t);
	            yield return null;
	        }  
	        this.audioE2_HeavyElevatorDoorsClose_Asset.volume = targetVolume;
	    }
	    else
	    {
	        // With no clip, the source is silenced and the clip level is zeroed, so bus changes
	        // keep it at 0 until PlayEvent sets a new level.
	        this.audioE2_HeavyElevatorDoorsClose_Asset.volume = 0;
	        this.volume = 0;
	    }
	}
}
