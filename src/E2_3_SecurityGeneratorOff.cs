/*
 * Turns this sound event into playback on a single AudioSource that Awake creates and configures
 * before it starts the asset's clip. Awake hooks the event up to the bus, whose volume and pitch
 * updates are multiplied with the clip's stored values. When the asset gives a state group, Awake
 * also hooks it to state changes, and OnDestroy undoes these hooks. A state change for this event
 * hands the old clip to a temporary source that fades out and is destroyed, while the main source
 * fades the new clip in.
 */
using UnityEngine;
using System.Collections;

public class E2_3_SecurityGeneratorOff : AudioEvent {

	public static E2_3_SecurityGeneratorOff instance;

	public bool init = false;

	/// <summary>
	/// The main source; the crossfade briefly adds a second one beside it.
	/// </summary>
	AudioSource audioE2_3_SecurityGeneratorOff_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;

	private float volume = 1;
	private float busVolume = 1;
	private float pitch = 1;
	private float busPitch = 1;

    public void Awake()
    {
		instance = this;

		audioE2_3_SecurityGeneratorOff_Asset                          = gameObject.AddComponent<AudioSource>();
		audioE2_3_SecurityGeneratorOff_Asset.maxDistance              = E2_3_SecurityGeneratorOff_Asset.ReturnAttenuation();
		audioE2_3_SecurityGeneratorOff_Asset.rolloffMode              = AudioRolloffMode.Custom;
		audioE2_3_SecurityGeneratorOff_Asset.spread                   = (float)20;
		audioE2_3_SecurityGeneratorOff_Asset.playOnAwake              = false;

		AudioBus ABus = E2_3_SecurityGeneratorOff_Asset.ReturnBusInstance();
		ABus.OnVolumeAdjustment += AdjustVolumeFromBus;
		ABus.OnPitchAdjustment += AdjustPitchFromBus;

		stateGroupName = E2_3_SecurityGeneratorOff_Asset.ReturnStateGroupName();
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "E2_3_SecurityGeneratorOff";
			// Set here, but PlayEvent below then sets loop from the clip info for the first clip.
			audioE2_3_SecurityGeneratorOff_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus ABus = E2_3_SecurityGeneratorOff_Asset.ReturnBusInstance();
		ABus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		ABus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	public override void PlayEvent()
	{
		if(init)
        {
			WwiseClipInfo clipInfo = E2_3_SecurityGeneratorOff_Asset.ReturnClip();
			if(clipInfo.clipName != "NULL")
			{
				lastSavedState = clipInfo.initialStateName;
				audioE2_3_SecurityGeneratorOff_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				audioE2_3_SecurityGeneratorOff_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioE2_3_SecurityGeneratorOff_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioE2_3_SecurityGeneratorOff_Asset.loop = clipInfo.loop;
				audioE2_3_SecurityGeneratorOff_Asset.Play();
			}
		}
	}

	public void audioE2_3_SecurityGeneratorOff_Asset_Stop()
	{
		if(audioE2_3_SecurityGeneratorOff_Asset!=null)
		{
			audioE2_3_SecurityGeneratorOff_Asset.Stop();
		}
	}

	//Fade Out this source to off
	public IEnumerator _audioE2_3_SecurityGeneratorOff_Asset_Stop( float speed ){
		
		float startVol = audioE2_3_SecurityGeneratorOff_Asset.volume;
		// The loop stops when the volume reaches exactly 0, which MoveTowards reaches without
		// overshooting; for example, speed 2 lowers volume by 0.5 per second, so 1.0 fades out in
		// 2 seconds.
		while ( audioE2_3_SecurityGeneratorOff_Asset.volume != 0f ) {
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed) );
			audioE2_3_SecurityGeneratorOff_Asset.volume = startVol;
			yield return null;
		}

		audioE2_3_SecurityGeneratorOff_Asset.Stop();
	}

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		// The delay uses scaled game time, so Time.timeScale stretches or shortens it.
		yield return new WaitForSeconds( delay );
		
		s.Play();
	}

	public void AdjustPitchFromBus (float newPitch)
	{
		if(audioE2_3_SecurityGeneratorOff_Asset != null)
		{
			audioE2_3_SecurityGeneratorOff_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}

	public void AdjustVolumeFromBus (float newVolume)
	{
		if(audioE2_3_SecurityGeneratorOff_Asset != null)
		{
			// The product uses the stored clip volume, so bus 0.25 on clip 0.8 gives 0.2
			// regardless of earlier bus changes.
			audioE2_3_SecurityGeneratorOff_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state)
	{
		if(stateGroupName == group)
		{
			if(lastSavedState != state)
			{
				// Must start before the fade-in: StartCoroutine runs it to its first yield, so the
				// old clip and its settings are copied before the main source changes clip.
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());
				lastSavedState = state;
			}
		}
		return;
	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = E2_3_SecurityGeneratorOff_Asset.ReturnFadeInTime();

		//New AudioSource created to play the old AudioClip
		var source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_3_SecurityGeneratorOff_Asset.clip;
		source2.Play();
		// Copying time keeps the old clip going from its current position rather than from the
		// start.
		source2.time = audioE2_3_SecurityGeneratorOff_Asset.time;
		source2.volume = audioE2_3_SecurityGeneratorOff_Asset.volume;
		source2.pitch = audioE2_3_SecurityGeneratorOff_Asset.pitch;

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
		WwiseClipInfo audioInfo = E2_3_SecurityGeneratorOff_Asset.ReturnClip();
		if(audioInfo.clipName != "NULL")
		{
			volume = audioInfo.volume;
			float fadeTime = E2_3_SecurityGeneratorOff_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			audioE2_3_SecurityGeneratorOff_Asset.volume = 0;
			audioE2_3_SecurityGeneratorOff_Asset.clip = Resources.Load("SFX/" + audioInfo.clipName) as AudioClip;
			audioE2_3_SecurityGeneratorOff_Asset.Play();

			float startTime = Time.realtimeSinceStartup;
			while (audioE2_3_SecurityGeneratorOff_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				// Real time drives t, so the fade ignores Time.timeScale; fadeTime 1 with target
				// 0.6 reaches 0.3 after half a second.
				audioE2_3_SecurityGeneratorOff_Asset.volume = Mathf.Lerp(0,targetVolume, t);

				yield return null;
			}
			audioE2_3_SecurityGeneratorOff_Asset.volume = targetVolume;
		}
		else
		{
			// No clip: the main source goes silent, and the stored volume of 0 keeps later bus
			// adjustments silent too.
			audioE2_3_SecurityGeneratorOff_Asset.volume = 0;
			volume = 0;
		}
	}
}
