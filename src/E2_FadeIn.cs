/*
 * Plays one configured clip on an AudioSource that Awake adds to this object, with volume and
 * pitch scaled by an audio bus, and cross-fades to a newly loaded clip when a matching state
 * change arrives. Awake configures the source and subscribes to the bus. When a state group is
 * set, it also subscribes to AudioWrapper.OnStateChange, and then it plays at once. The clip's own
 * levels and the bus levels are stored apart, so either can change and their product is reapplied.
 */
using UnityEngine;
using System.Collections;

public class E2_FadeIn : AudioEvent
{

	public static E2_FadeIn instance;
	[HideInInspector]
	public bool init = false;

	AudioSource audioE2_FadeIn_Asset;	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	float volume = 1;
	float busVolume = 1;
	float pitch = 1;
	float busPitch = 1;

	public void Awake()
	{
		instance = this;
		audioE2_FadeIn_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_FadeIn_Asset.maxDistance = E2_FadeIn_Asset.ReturnAttenuation();
		audioE2_FadeIn_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_FadeIn_Asset.spread = 20;
		audioE2_FadeIn_Asset.playOnAwake = false;
		AudioBus bus = E2_FadeIn_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;		bus.OnPitchAdjustment += AdjustPitchFromBus;
		this.stateGroupName = E2_FadeIn_Asset.ReturnStateGroupName();
		// A non-empty group from the asset turns on state handling. The field is then replaced by
		// the class name, which is the value StateUpdated compares against. The forced loop is
		// replaced by info.loop in PlayEvent whenever a clip is found.
		if(this.stateGroupName != string.Empty)
		{
		    this.stateGroupName = "E2_FadeIn";
		    this.audioE2_FadeIn_Asset.loop = true;
		    // The handler is added here and removed in OnDestroy.
		    AudioWrapper.OnStateChange += this.StateUpdated;
		}
		this.init = true;
		this.PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = E2_FadeIn_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= this.StateUpdated;
	}

	public override void PlayEvent()
	{
		if(this.init)
		{
			WwiseClipInfo info = E2_FadeIn_Asset.ReturnClip();
			// A clip name of "NULL" means there is nothing to play, and the source is left silent
			// and unchanged.
			if(info.clipName != "NULL")
			{
				this.lastSavedState = info.initialStateName;
				this.audioE2_FadeIn_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
				// Bus level times clip level: a 0.8 clip on a bus at 0.5 plays at 0.4.
				this.audioE2_FadeIn_Asset.volume = info.volume * busVolume;
				this.volume = info.volume;
				this.audioE2_FadeIn_Asset.pitch = info.pitch * busPitch;
				this.pitch = info.pitch;
				this.audioE2_FadeIn_Asset.loop = info.loop;
				audioE2_FadeIn_Asset.Play();
			}
		}
	}

	public void audioE2_FadeIn_Asset_Stop()
	{
		if(audioE2_FadeIn_Asset != null)
		{
			audioE2_FadeIn_Asset.Stop();
		}
	}
	public IEnumerator _audioE2_FadeIn_Asset_Stop(float speed)
	{
		var startVol = audioE2_FadeIn_Asset.volume;
		while (audioE2_FadeIn_Asset.volume != 0)
		{
			// Each frame lowers the volume by deltaTime/speed, so speed is seconds per unit of
			// volume: from 1 with speed 2, it takes two seconds. The loop ends only when 0 is
			// reached exactly.
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
			audioE2_FadeIn_Asset.volume = startVol;
			yield return null;
		}
		audioE2_FadeIn_Asset.Stop();
	}
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}

	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioE2_FadeIn_Asset != null)
		{
		    audioE2_FadeIn_Asset.pitch = newPitch * pitch;
		}
		this.busPitch = newPitch;
	}
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioE2_FadeIn_Asset != null)
		{
		    this.audioE2_FadeIn_Asset.volume = newVolume * this.volume;
		}
		this.busVolume = newVolume;
	}

	public void StateUpdated(string group, string state) 
	{
	    if(this.stateGroupName == group && this.lastSavedState != state)
	    {
	        // StartCoroutine runs each routine to its first yield at once. The copy therefore
	        // takes the old clip and position before the second routine loads the new clip.
	        this.StartCoroutine(this.ShiftAudioSource1ToSource2AndFadeOut());
	        this.StartCoroutine(this.CreateNewStateAtSource1AndFadeIn());
	        this.lastSavedState = state;
	    }
	} 
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
	    float fadeTime = E2_FadeIn_Asset.ReturnFadeInTime();
	    AudioSource source2 = this.gameObject.AddComponent<AudioSource>();
	    source2.clip = this.audioE2_FadeIn_Asset.clip;
	    source2.Play();
	    source2.time = this.audioE2_FadeIn_Asset.time;
	    source2.volume = this.audioE2_FadeIn_Asset.volume;
	    source2.pitch = this.audioE2_FadeIn_Asset.pitch;
	    float startTime = Time.realtimeSinceStartup;
	    float startVolume = source2.volume;
	    while(source2.volume > 0)
	    {
	        // Real time ignores timeScale, so fades run while paused. With fadeTime 2 and start
	        // volume 0.6, after 0.5 s t is 0.25 and the volume is 0.45. Lerp clamps t, so at 2 s
	        // the volume hits 0 and the loop ends.
	        float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
	        source2.volume = Mathf.Lerp(startVolume, 0, t);
	        yield return null;
	    }
	    Destroy(source2);
	}
	private IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
	    WwiseClipInfo info = E2_FadeIn_Asset.ReturnClip();
	    if(info.clipName != "NULL")
	    {
	        this.volume = info.volume;
	        float fadeTime = E2_FadeIn_Asset.ReturnFadeInTime();
	        float targetVolume = this.volume * this.busVolume;
	        this.audioE2_FadeIn_Asset.volume = 0;
	        this.audioE2_FadeIn_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
	        this.audioE2_FadeIn_Asset.Play();
	        float startTime = Time.realtimeSinceStartup;
	        while(this.audioE2_FadeIn_Asset.volume < targetVolume)
	        {
	            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
	            this.audioE2_FadeIn_Asset.volume = Mathf.Lerp(0, targetVolume, t);
	            yield return null;
	        }  
	        this.audioE2_FadeIn_Asset.volume = targetVolume;
	    }
	    else
	    {
	        this.audioE2_FadeIn_Asset.volume = 0;
	        this.volume = 0;
	    }
	}
}
