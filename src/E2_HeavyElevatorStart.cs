/*
 * Plays two clips together, one from E2_HeavyElevatorStart_Asset and one from
 * E2_HeavyElevatorLoop_Asset, each on its own AudioSource created in Awake, scaled by the start
 * asset's bus. Only one pair of stored clip levels exists. After PlayEvent they hold the loop
 * clip's values when that clip is found, and bus changes apply them to both sources. State changes
 * for this group cross-fade only the start source to a clip read again from its asset.
 */
using UnityEngine;
using System.Collections;

public class E2_HeavyElevatorStart : AudioEvent
{

	public static E2_HeavyElevatorStart instance;
	[HideInInspector]
	public bool init = false;

	/// <summary>
	/// Two sources on the same object, one per asset. Both are played by PlayEvent and stopped by
	/// their own methods.
	/// </summary>
	AudioSource audioE2_HeavyElevatorStart_Asset;	AudioSource audioE2_HeavyElevatorLoop_Asset;	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	float volume = 1;
	float busVolume = 1;
	float pitch = 1;
	float busPitch = 1;

	public void Awake()
	{
		instance = this;
		audioE2_HeavyElevatorStart_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_HeavyElevatorStart_Asset.maxDistance = E2_HeavyElevatorStart_Asset.ReturnAttenuation();
		audioE2_HeavyElevatorStart_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_HeavyElevatorStart_Asset.spread = 20;
		audioE2_HeavyElevatorStart_Asset.playOnAwake = false;
		audioE2_HeavyElevatorLoop_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_HeavyElevatorLoop_Asset.maxDistance = E2_HeavyElevatorLoop_Asset.ReturnAttenuation();
		audioE2_HeavyElevatorLoop_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_HeavyElevatorLoop_Asset.spread = 20;
		audioE2_HeavyElevatorLoop_Asset.playOnAwake = false;
		// Only the start asset's bus is subscribed, and its callbacks drive both sources.
		AudioBus bus = E2_HeavyElevatorStart_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;		bus.OnPitchAdjustment += AdjustPitchFromBus;
		this.stateGroupName = E2_HeavyElevatorStart_Asset.ReturnStateGroupName();
		if(this.stateGroupName != string.Empty)
		{
		    this.stateGroupName = "E2_HeavyElevatorStart";
		    // Only the start source is set to loop here. PlayEvent then replaces this with the
		    // clip's own loop flag when its clip is found.
		    this.audioE2_HeavyElevatorStart_Asset.loop = true;
		    AudioWrapper.OnStateChange += this.StateUpdated;
		}
		this.init = true;
		this.PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = E2_HeavyElevatorStart_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= this.StateUpdated;
	}

	public override void PlayEvent()
	{
		if(this.init)
		{
			WwiseClipInfo info = E2_HeavyElevatorStart_Asset.ReturnClip();
			if(info.clipName != "NULL")
			{
				// When both clips are found, the loop block below runs second and overwrites
				// lastSavedState, volume and pitch with its clip's values.
				this.lastSavedState = info.initialStateName;
				this.audioE2_HeavyElevatorStart_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
				this.audioE2_HeavyElevatorStart_Asset.volume = info.volume * busVolume;
				this.volume = info.volume;
				this.audioE2_HeavyElevatorStart_Asset.pitch = info.pitch * busPitch;
				this.pitch = info.pitch;
				this.audioE2_HeavyElevatorStart_Asset.loop = info.loop;
				audioE2_HeavyElevatorStart_Asset.Play();
			}
			WwiseClipInfo info1 = E2_HeavyElevatorLoop_Asset.ReturnClip();
			if(info1.clipName != "NULL")
			{
				this.lastSavedState = info1.initialStateName;
				this.audioE2_HeavyElevatorLoop_Asset.clip = Resources.Load("SFX/" + info1.clipName) as AudioClip;
				this.audioE2_HeavyElevatorLoop_Asset.volume = info1.volume * busVolume;
				this.volume = info1.volume;
				this.audioE2_HeavyElevatorLoop_Asset.pitch = info1.pitch * busPitch;
				this.pitch = info1.pitch;
				this.audioE2_HeavyElevatorLoop_Asset.loop = info1.loop;
				audioE2_HeavyElevatorLoop_Asset.Play();
			}
		}
	}

	public void audioE2_HeavyElevatorStart_Asset_Stop()
	{
		if(audioE2_HeavyElevatorStart_Asset != null)
		{
			audioE2_HeavyElevatorStart_Asset.Stop();
		}
	}
	public IEnumerator _audioE2_HeavyElevatorStart_Asset_Stop(float speed)
	{
		var startVol = audioE2_HeavyElevatorStart_Asset.volume;
		while (audioE2_HeavyElevatorStart_Asset.volume != 0)
		{
			// Volume falls by deltaTime/speed per frame: from 0.5 with speed 1, it reaches 0 in
			// half a second, and then the source stops.
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
			audioE2_HeavyElevatorStart_Asset.volume = startVol;
			yield return null;
		}
		audioE2_HeavyElevatorStart_Asset.Stop();
	}
	public void audioE2_HeavyElevatorLoop_Asset_Stop()
	{
		if(audioE2_HeavyElevatorLoop_Asset != null)
		{
			audioE2_HeavyElevatorLoop_Asset.Stop();
		}
	}
	public IEnumerator _audioE2_HeavyElevatorLoop_Asset_Stop(float speed)
	{
		var startVol = audioE2_HeavyElevatorLoop_Asset.volume;
		while (audioE2_HeavyElevatorLoop_Asset.volume != 0)
		{
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
			audioE2_HeavyElevatorLoop_Asset.volume = startVol;
			yield return null;
		}
		audioE2_HeavyElevatorLoop_Asset.Stop();
	}
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}

	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioE2_HeavyElevatorStart_Asset != null)
		{
		    audioE2_HeavyElevatorStart_Asset.pitch = newPitch * pitch;
		}
		if(audioE2_HeavyElevatorLoop_Asset != null)
		{
		    // Both sources get bus pitch times the one stored clip pitch, e.g. 0.9 x 1.1 = 0.99.
		    audioE2_HeavyElevatorLoop_Asset.pitch = newPitch * pitch;
		}
		this.busPitch = newPitch;
	}
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioE2_HeavyElevatorStart_Asset != null)
		{
		    this.audioE2_HeavyElevatorStart_Asset.volume = newVolume * this.volume;
		}
		if(audioE2_HeavyElevatorLoop_Asset != null)
		{
		    // Likewise, both volumes use the one stored clip level. busVolume is stored even if
		    // neither source exists.
		    this.audioE2_HeavyElevatorLoop_Asset.volume = newVolume * this.volume;
		}
		this.busVolume = newVolume;
	}

	public void StateUpdated(string group, string state) 
	{
	    if(this.stateGroupName == group && this.lastSavedState != state)
	    {
	        // The fade-out copies the start source first. The fade-in routine, run to its first
	        // yield just after, then swaps that source's clip.
	        this.StartCoroutine(this.ShiftAudioSource1ToSource2AndFadeOut());
	        this.StartCoroutine(this.CreateNewStateAtSource1AndFadeIn());
	        this.lastSavedState = state;
	    }
	} 
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
	    // Only the start source is copied and faded; the loop source is not part of the state
	    // cross-fade.
	    float fadeTime = E2_HeavyElevatorStart_Asset.ReturnFadeInTime();
	    AudioSource source2 = this.gameObject.AddComponent<AudioSource>();
	    source2.clip = this.audioE2_HeavyElevatorStart_Asset.clip;
	    source2.Play();
	    source2.time = this.audioE2_HeavyElevatorStart_Asset.time;
	    source2.volume = this.audioE2_HeavyElevatorStart_Asset.volume;
	    source2.pitch = this.audioE2_HeavyElevatorStart_Asset.pitch;
	    float startTime = Time.realtimeSinceStartup;
	    float startVolume = source2.volume;
	    while(source2.volume > 0)
	    {
	        float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
	        // Real time is used, so timeScale has no effect: with fadeTime 3, the copy is at two
	        // thirds of its start volume after one second.
	        source2.volume = Mathf.Lerp(startVolume, 0, t);
	        yield return null;
	    }
	    Destroy(source2);
	}
	private IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
	    WwiseClipInfo info = E2_HeavyElevatorStart_Asset.ReturnClip();
	    if(info.clipName != "NULL")
	    {
	        // The stored clip level becomes the start clip's level, which later bus changes apply
	        // to both sources.
	        this.volume = info.volume;
	        float fadeTime = E2_HeavyElevatorStart_Asset.ReturnFadeInTime();
	        float targetVolume = this.volume * this.busVolume;
	        this.audioE2_HeavyElevatorStart_Asset.volume = 0;
	        this.audioE2_HeavyElevatorStart_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
	        this.audioE2_HeavyElevatorStart_Asset.Play();
	        float startTime = Time.realtimeSinceStartup;
	        // Ends when Lerp reaches the target at t of 1; a target of 0 skips the loop.
	        while(this.audioE2_HeavyElevatorStart_Asset.volume < targetVolume)
	        {
	            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
	            this.audioE2_HeavyElevatorStart_Asset.volume = Mathf.Lerp(0, targetVolume, t);
	            yield return null;
	        }  
	        this.audioE2_HeavyElevatorStart_Asset.volume = targetVolume;
	    }
	    else
	    {
	        // Without a clip, the start source is silenced. The zeroed clip level also makes later
	        // bus changes silence the loop source.
	        this.audioE2_HeavyElevatorStart_Asset.volume = 0;
	        this.volume = 0;
	    }
	}
}
