/*
 * Plays one sound event through an AudioSource that Awake adds to the GameObject, and starts the
 * clip right away. Volume and pitch are the clip's own values times the latest bus values, which
 * the bus pushes in through handlers that Awake subscribes and OnDestroy removes. On a state
 * change for this event, a temporary source fades the old clip out while the main source fades the
 * new clip in.
 */
using UnityEngine;
using System.Collections;

public class E2_3_PowerUp : AudioEvent {

	public static E2_3_PowerUp instance;

	/// <summary>
	/// Guards PlayEvent; Awake sets it just before its own PlayEvent call.
	/// </summary>
	public bool init = false;

	AudioSource audioE2_3_PowerUp_str_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;

	/// <summary>
	/// The clip's own volume and pitch, kept apart from the last bus values so that each can change
	/// on its own.
	/// </summary>
	private float volume = 1;
	private float busVolume = 1;
	private float pitch = 1;
	private float busPitch = 1;

    public void Awake()
    {
		instance = this;

		audioE2_3_PowerUp_str_Asset                          = gameObject.AddComponent<AudioSource>();
		audioE2_3_PowerUp_str_Asset.maxDistance              = E2_3_PowerUp_str_Asset.ReturnAttenuation();
		audioE2_3_PowerUp_str_Asset.rolloffMode              = AudioRolloffMode.Custom;
		audioE2_3_PowerUp_str_Asset.spread                   = (float)20;
		audioE2_3_PowerUp_str_Asset.playOnAwake              = false;

		AudioBus ABus = E2_3_PowerUp_str_Asset.ReturnBusInstance();
		ABus.OnVolumeAdjustment += AdjustVolumeFromBus;
		ABus.OnPitchAdjustment += AdjustPitchFromBus;

		stateGroupName = E2_3_PowerUp_str_Asset.ReturnStateGroupName();
		// A nonempty group name from the asset only turns state handling on; the stored name then
		// becomes this event's own name, which StateUpdated compares against.
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "E2_3_PowerUp";
			audioE2_3_PowerUp_str_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus ABus = E2_3_PowerUp_str_Asset.ReturnBusInstance();
		ABus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		ABus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	public override void PlayEvent()
	{
		if(init)
        {
			WwiseClipInfo clipInfo = E2_3_PowerUp_str_Asset.ReturnClip();
			// A clip name of "NULL" means there is nothing to play, so the source is left as it
			// was.
			if(clipInfo.clipName != "NULL")
			{
				lastSavedState = clipInfo.initialStateName;
				audioE2_3_PowerUp_str_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				audioE2_3_PowerUp_str_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioE2_3_PowerUp_str_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioE2_3_PowerUp_str_Asset.loop = clipInfo.loop;
				audioE2_3_PowerUp_str_Asset.Play();
			}
		}
	}

	public void audioE2_3_PowerUp_str_Asset_Stop()
	{
		if(audioE2_3_PowerUp_str_Asset!=null)
		{
			audioE2_3_PowerUp_str_Asset.Stop();
		}
	}

	//Fade Out this source to off
	public IEnumerator _audioE2_3_PowerUp_str_Asset_Stop( float speed ){
		
		float startVol = audioE2_3_PowerUp_str_Asset.volume;
		while ( audioE2_3_PowerUp_str_Asset.volume != 0f ) {
			// Steps toward silence at 1/speed volume per second, so speed 0.5 takes a full-volume
			// source to zero in half a second; the loop then ends and stops the source.
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed) );
			audioE2_3_PowerUp_str_Asset.volume = startVol;
			yield return null;
		}

		audioE2_3_PowerUp_str_Asset.Stop();
	}

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds( delay );
		
		s.Play();
	}

	public void AdjustPitchFromBus (float newPitch)
	{
		if(audioE2_3_PowerUp_str_Asset != null)
		{
			audioE2_3_PowerUp_str_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}

	public void AdjustVolumeFromBus (float newVolume)
	{
		if(audioE2_3_PowerUp_str_Asset != null)
		{
			// Using the stored clip volume rather than the source's current volume keeps bus
			// changes from compounding: clip 0.8 with bus 0.5 gives 0.4, and a later bus 1.0 gives
			// 0.8 again.
			audioE2_3_PowerUp_str_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state)
	{
		if(stateGroupName == group)
		{
			if(lastSavedState != state)
			{
				// This must start first: StartCoroutine runs it up to its first yield, so it
				// copies the old clip, position and volume before the fade-in swaps the clip and
				// zeroes the volume.
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());
				lastSavedState = state;
			}
		}
		return;
	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = E2_3_PowerUp_str_Asset.ReturnFadeInTime();

		//New AudioSource created to play the old AudioClip
		var source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_3_PowerUp_str_Asset.clip;
		source2.Play();
		source2.time = audioE2_3_PowerUp_str_Asset.time;
		source2.volume = audioE2_3_PowerUp_str_Asset.volume;
		source2.pitch = audioE2_3_PowerUp_str_Asset.pitch;

		//Fade Out New Audio Source
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while (source2.volume > 0)
		{
			var t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);

			yield return null;
		}

		//Delete this AudioSource: no longer needed
		Destroy(source2);
	}

	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo audioInfo = E2_3_PowerUp_str_Asset.ReturnClip();
		if(audioInfo.clipName != "NULL")
		{
			volume = audioInfo.volume;
			float fadeTime = E2_3_PowerUp_str_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			audioE2_3_PowerUp_str_Asset.volume = 0;
			audioE2_3_PowerUp_str_Asset.clip = Resources.Load("SFX/" + audioInfo.clipName) as AudioClip;
			audioE2_3_PowerUp_str_Asset.Play();

			float startTime = Time.realtimeSinceStartup;
			while (audioE2_3_PowerUp_str_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_3_PowerUp_str_Asset.volume = Mathf.Lerp(0,targetVolume, t);

				yield return null;
			}
			audioE2_3_PowerUp_str_Asset.volume = targetVolume;
		}
		else
		{
			audioE2_3_PowerUp_str_Asset.volume = 0;
			volume = 0;
		}
	}
}
