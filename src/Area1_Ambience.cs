/*
 * Plays one ambience clip through an AudioSource that Awake adds to this GameObject, and scales it
 * by a bus's volume and pitch. The clip's own volume and pitch are stored apart from the last bus
 * factors, and whichever side changes multiplies them together again. When AudioWrapper reports a
 * new state for this group, the sound playing now is copied onto a temporary second source that
 * fades out, while the main source loads the clip for the state and fades it in.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Area1 ambience.
/// </summary>
public class Area1_Ambience : AudioEvent
{
	/// <summary>
	/// Gates PlayEvent, so nothing plays before Awake has built and set up the source.
	/// </summary>
	public bool init;
	public static Area1_Ambience instance;
	private AudioSource audioArea1_Ambience_Asset;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	
	/// <summary>
	/// The clip's own volume before bus scaling. AdjustVolumeFromBus multiplies it by each new bus
	/// factor.
	/// </summary>
	private float volume = 1;
	/// <summary>
	/// The last factor the bus sent, starting at 1. PlayEvent applies it when it sets up a clip.
	/// </summary>
	private float busVolume = 1;
	
	private float pitch = 1;
	private float busPitch = 1;
	
	public void Awake()
	{
		instance = this;
		audioArea1_Ambience_Asset = gameObject.AddComponent<AudioSource>();
		audioArea1_Ambience_Asset.maxDistance = Area1_Ambience_Asset.ReturnAttenuation();
		audioArea1_Ambience_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioArea1_Ambience_Asset.spread = 20;
		audioArea1_Ambience_Asset.playOnAwake = false;
		AudioBus bus = Area1_Ambience_Asset.ReturnBusInstance();
		
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;
		
		stateGroupName = Area1_Ambience_Asset.ReturnStateGroupName();
		// Only a non-empty group name subscribes to state changes. The name is then replaced by
		// the fixed string that StateUpdated compares against.
		if (stateGroupName != string.Empty)
		{
			stateGroupName = "Area1_Ambience";
            // PlayEvent, which runs at the end of Awake, sets loop again from the clip info.
            audioArea1_Ambience_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		init = true;
		PlayEvent();
	}
	public void OnDestroy()
	{
		AudioBus bus = Area1_Ambience_Asset.ReturnBusInstance();
		if (bus != null)
		{
			bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
			bus.OnPitchAdjustment -= AdjustPitchFromBus;
		}
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	public override void PlayEvent()
	{
		if (init)
		{
			WwiseClipInfo clipInfo = Area1_Ambience_Asset.ReturnClip();
			// A clipName of "NULL" means there is nothing to play, so the source is left as it is.
			if (clipInfo.clipName != "NULL")
			{
				lastSavedState = clipInfo.initialStateName;
				audioArea1_Ambience_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				// For example, a clip volume of 0.8 with a bus volume of 0.5 plays at 0.4.
				audioArea1_Ambience_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume; 
				
				audioArea1_Ambience_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				
				audioArea1_Ambience_Asset.loop = clipInfo.loop;
				audioArea1_Ambience_Asset.Play();
			}
		}
	}
    public void audioArea1_Ambience_Asset_Stop()
	{
		if (audioArea1_Ambience_Asset != null)
		{
		audioArea1_Ambience_Asset.Stop();
		}
	}
	public IEnumerator _audioArea1_Ambience_Asset_Stop(float speed)
    {
        float startVol = audioArea1_Ambience_Asset.volume;
        while (audioArea1_Ambience_Asset.volume != 0)
        {
            // Each frame moves the volume toward 0 by deltaTime/speed, so fading from full volume
            // takes speed seconds. MoveTowards lands exactly on 0, which ends the loop.
            startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
            audioArea1_Ambience_Asset.volume = startVol;
            yield return null;
        }
		audioArea1_Ambience_Asset.Stop();
	}
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play ();
	}
	public void AdjustPitchFromBus(float newPitch)
	{
		// busPitch is stored even when there is no source, so PlayEvent can apply it later.
		if (audioArea1_Ambience_Asset != null)
		{
			audioArea1_Ambience_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if (audioArea1_Ambience_Asset != null)
		{
			audioArea1_Ambience_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	public void StateUpdated(string group, string state)
	{
		// A repeated report of the current state is ignored.
		if (stateGroupName == group && lastSavedState != state)
		{
			// The order matters. StartCoroutine runs each coroutine up to its first yield at once,
			// so the copy takes the old clip, position and volume before the fade-in swaps the
			// clip and sets the volume to zero.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = Area1_Ambience_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioArea1_Ambience_Asset.clip;
		source2.Play ();
		source2.time = audioArea1_Ambience_Asset.time;
		source2.volume = audioArea1_Ambience_Asset.volume;
		source2.pitch = audioArea1_Ambience_Asset.pitch;

		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		// The fade follows real time, so timeScale does not affect it. Mathf.Lerp clamps t at 1,
		// so the volume reaches 0 and the loop ends.
		while (source2.volume > 0)
		{
			float t = (Time.realtimeSinceStartup - startTime)/ fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		Destroy (source2);
	}
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = Area1_Ambience_Asset.ReturnClip();
		if (info.clipName != "NULL")
		{
			volume = info.volume;
			float fadeTime = Area1_Ambience_Asset.ReturnFadeInTime();
			// For example, an info volume of 0.6 with a bus volume of 0.5 gives a target of 0.3.
			// With a fade time of 2 s, the volume is 0.15 after 1 s.
			float targetVolume = volume * busVolume;
			audioArea1_Ambience_Asset.volume = 0;
			audioArea1_Ambience_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioArea1_Ambience_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			while (audioArea1_Ambience_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime)/ fadeTime;
				audioArea1_Ambience_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			audioArea1_Ambience_Asset.volume = targetVolume;
		}
		else //there is no WwiseClipInfo with that name
		{
			// Setting the stored volume to zero as well means later bus changes also leave this
			// source at zero.
			audioArea1_Ambience_Asset.volume = 0;
			volume = 0;
		}
	}
} //end of class
