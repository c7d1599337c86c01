/*
 * Owns one AudioSource, added to its GameObject in Awake, and plays this event's clip on it as
 * soon as it is configured. Bus volume and pitch reach it through handlers that Awake subscribes
 * and OnDestroy removes, and each is multiplied with the clip's own value. State changes that name
 * this event trigger a crossfade: a second, short-lived source carries the old clip down to
 * silence while the main one brings the new clip up.
 */
using UnityEngine;
using System.Collections;

public class E2_3_PowerUpUltra : AudioEvent {

	/// <summary>
	/// Assigned in each Awake, so with several instances it points at the last one to wake.
	/// </summary>
	public static E2_3_PowerUpUltra instance;

	public bool init = false;

	AudioSource audioE2_3_PowerUpUltra_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;

	private float volume = 1;
	private float busVolume = 1;
	private float pitch = 1;
	private float busPitch = 1;

    public void Awake()
    {
		instance = this;

		audioE2_3_PowerUpUltra_Asset                          = gameObject.AddComponent<AudioSource>();
		audioE2_3_PowerUpUltra_Asset.maxDistance              = E2_3_PowerUpUltra_Asset.ReturnAttenuation();
		audioE2_3_PowerUpUltra_Asset.rolloffMode              = AudioRolloffMode.Custom;
		audioE2_3_PowerUpUltra_Asset.spread                   = (float)20;
		audioE2_3_PowerUpUltra_Asset.playOnAwake              = false;

		AudioBus ABus = E2_3_PowerUpUltra_Asset.ReturnBusInstance();
		ABus.OnVolumeAdjustment += AdjustVolumeFromBus;
		ABus.OnPitchAdjustment += AdjustPitchFromBus;

		stateGroupName = E2_3_PowerUpUltra_Asset.ReturnStateGroupName();
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "E2_3_PowerUpUltra";
			audioE2_3_PowerUpUltra_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		// init must be true before this call, because PlayEvent does nothing otherwise.
		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus ABus = E2_3_PowerUpUltra_Asset.ReturnBusInstance();
		ABus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		ABus.OnPitchAdjustment -= AdjustPitchFromBus;
		// Removing a handler that was never added is a no-op for C# events, so this is harmless
		// when Awake skipped the state subscription.
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	public override void PlayEvent()
	{
		if(init)
        {
			WwiseClipInfo clipInfo = E2_3_PowerUpUltra_Asset.ReturnClip();
			if(clipInfo.clipName != "NULL")
			{
				// Recording the clip's initial state lets StateUpdated ignore a later change to
				// that same state.
				lastSavedState = clipInfo.initialStateName;
				audioE2_3_PowerUpUltra_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				audioE2_3_PowerUpUltra_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioE2_3_PowerUpUltra_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioE2_3_PowerUpUltra_Asset.loop = clipInfo.loop;
				audioE2_3_PowerUpUltra_Asset.Play();
			}
		}
	}

	public void audioE2_3_PowerUpUltra_Asset_Stop()
	{
		if(audioE2_3_PowerUpUltra_Asset!=null)
		{
			audioE2_3_PowerUpUltra_Asset.Stop();
		}
	}

	//Fade Out this source to off
	public IEnumerator _audioE2_3_PowerUpUltra_Asset_Stop( float speed ){
		
		float startVol = audioE2_3_PowerUpUltra_Asset.volume;
		while ( audioE2_3_PowerUpUltra_Asset.volume != 0f ) {
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed) );
			audioE2_3_PowerUpUltra_Asset.volume = startVol;
			yield return null;
		}

		audioE2_3_PowerUpUltra_Asset.Stop();
	}

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds( delay );
		
		s.Play();
	}

	public void AdjustPitchFromBus (float newPitch)
	{
		if(audioE2_3_PowerUpUltra_Asset != null)
		{
			audioE2_3_PowerUpUltra_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}

	public void AdjustVolumeFromBus (float newVolume)
	{
		if(audioE2_3_PowerUpUltra_Asset != null)
		{
			audioE2_3_PowerUpUltra_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state)
	{
		if(stateGroupName == group)
		{
			// Only a different state starts a crossfade, so repeating the current state has no
			// effect.
			if(lastSavedState != state)
			{
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());
				lastSavedState = state;
			}
		}
		return;
	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = E2_3_PowerUpUltra_Asset.ReturnFadeInTime();

		//New AudioSource created to play the old AudioClip
		var source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_3_PowerUpUltra_Asset.clip;
		source2.Play();
		// The position is copied so the old clip continues from where the main source was instead
		// of restarting.
		source2.time = audioE2_3_PowerUpUltra_Asset.time;
		source2.volume = audioE2_3_PowerUpUltra_Asset.volume;
		source2.pitch = audioE2_3_PowerUpUltra_Asset.pitch;

		//Fade Out New Audio Source
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while (source2.volume > 0)
		{
			// t runs on real time, so Time.timeScale does not slow the fade; with fadeTime 2 and a
			// start volume of 0.6, after 1 second t is 0.5 and the volume is 0.3.
			var t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);

			yield return null;
		}

		//Delete this AudioSource: no longer needed
		Destroy(source2);
	}

	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo audioInfo = E2_3_PowerUpUltra_Asset.ReturnClip();
		if(audioInfo.clipName != "NULL")
		{
			volume = audioInfo.volume;
			float fadeTime = E2_3_PowerUpUltra_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			audioE2_3_PowerUpUltra_Asset.volume = 0;
			audioE2_3_PowerUpUltra_Asset.clip = Resources.Load("SFX/" + audioInfo.clipName) as AudioClip;
			audioE2_3_PowerUpUltra_Asset.Play();

			float startTime = Time.realtimeSinceStartup;
			while (audioE2_3_PowerUpUltra_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_3_PowerUpUltra_Asset.volume = Mathf.Lerp(0,targetVolume, t);

				yield return null;
			}
			// When the target is 0 the loop never runs, and this line sets the final level
			// directly.
			audioE2_3_PowerUpUltra_Asset.volume = targetVolume;
		}
		else
		{
			audioE2_3_PowerUpUltra_Asset.volume = 0;
			// A stored volume of zero keeps later bus adjustments silent too, since they multiply
			// by it.
			volume = 0;
		}
	}
}
