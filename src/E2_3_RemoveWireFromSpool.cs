/*
 * Sets up an AudioSource on its GameObject in Awake and immediately plays the clip that the
 * event's asset supplies. The clip's volume and pitch are stored apart from the latest bus values,
 * and the source is set to their product whenever either side changes. When the asset names a
 * state group, state changes for this event crossfade from the old clip, moved to a temporary
 * source, to the newly supplied clip on the main source.
 */
using UnityEngine;
using System.Collections;

public class E2_3_RemoveWireFromSpool : AudioEvent {

	public static E2_3_RemoveWireFromSpool instance;

	public bool init = false;

	AudioSource audioE2_3_RemoveWireFromSpool_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;

	/// <summary>
	/// Clip values come from the clip info and bus values from the bus handlers. All start at 1, so
	/// the first PlayEvent uses the clip values alone if the bus has not reported yet.
	/// </summary>
	private float volume = 1;
	private float busVolume = 1;
	private float pitch = 1;
	private float busPitch = 1;

    public void Awake()
    {
		instance = this;

		audioE2_3_RemoveWireFromSpool_Asset                          = gameObject.AddComponent<AudioSource>();
		// Attenuation distance comes from the asset; a custom rolloff uses the source's custom
		// curve instead of a built-in falloff.
		audioE2_3_RemoveWireFromSpool_Asset.maxDistance              = E2_3_RemoveWireFromSpool_Asset.ReturnAttenuation();
		audioE2_3_RemoveWireFromSpool_Asset.rolloffMode              = AudioRolloffMode.Custom;
		audioE2_3_RemoveWireFromSpool_Asset.spread                   = (float)20;
		audioE2_3_RemoveWireFromSpool_Asset.playOnAwake              = false;

		AudioBus ABus = E2_3_RemoveWireFromSpool_Asset.ReturnBusInstance();
		ABus.OnVolumeAdjustment += AdjustVolumeFromBus;
		ABus.OnPitchAdjustment += AdjustPitchFromBus;

		stateGroupName = E2_3_RemoveWireFromSpool_Asset.ReturnStateGroupName();
		// A nonempty name from the asset enables state handling, and the stored name is replaced
		// with this event's own name for matching in StateUpdated.
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "E2_3_RemoveWireFromSpool";
			audioE2_3_RemoveWireFromSpool_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus ABus = E2_3_RemoveWireFromSpool_Asset.ReturnBusInstance();
		ABus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		ABus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	public override void PlayEvent()
	{
		if(init)
        {
			WwiseClipInfo clipInfo = E2_3_RemoveWireFromSpool_Asset.ReturnClip();
			if(clipInfo.clipName != "NULL")
			{
				lastSavedState = clipInfo.initialStateName;
				audioE2_3_RemoveWireFromSpool_Asset.clip = Resources.Load("SFX/" + clipInfo.clipName) as AudioClip;
				// Example: a clip volume of 0.8 with an earlier bus volume of 0.5 plays at 0.4.
				audioE2_3_RemoveWireFromSpool_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioE2_3_RemoveWireFromSpool_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioE2_3_RemoveWireFromSpool_Asset.loop = clipInfo.loop;
				audioE2_3_RemoveWireFromSpool_Asset.Play();
			}
		}
	}

	public void audioE2_3_RemoveWireFromSpool_Asset_Stop()
	{
		if(audioE2_3_RemoveWireFromSpool_Asset!=null)
		{
			audioE2_3_RemoveWireFromSpool_Asset.Stop();
		}
	}

	//Fade Out this source to off
	public IEnumerator _audioE2_3_RemoveWireFromSpool_Asset_Stop( float speed ){
		
		float startVol = audioE2_3_RemoveWireFromSpool_Asset.volume;
		while ( audioE2_3_RemoveWireFromSpool_Asset.volume != 0f ) {
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed) );
			audioE2_3_RemoveWireFromSpool_Asset.volume = startVol;
			yield return null;
		}

		audioE2_3_RemoveWireFromSpool_Asset.Stop();
	}

	/// <summary>
	/// Waits in scaled game time, so the delay stretches when Time.timeScale is below 1.
	/// </summary>
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds( delay );
		
		s.Play();
	}

	public void AdjustPitchFromBus (float newPitch)
	{
		if(audioE2_3_RemoveWireFromSpool_Asset != null)
		{
			// Pitch works like volume: clip pitch 1.2 under bus pitch 0.5 plays at 0.6, and the
			// bus value is kept for the next PlayEvent.
			audioE2_3_RemoveWireFromSpool_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}

	public void AdjustVolumeFromBus (float newVolume)
	{
		if(audioE2_3_RemoveWireFromSpool_Asset != null)
		{
			audioE2_3_RemoveWireFromSpool_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state)
	{
		if(stateGroupName == group)
		{
			if(lastSavedState != state)
			{
				// Order matters: the fade-out coroutine runs up to its first yield inside
				// StartCoroutine, so it copies the old clip and settings before the fade-in
				// replaces the clip.
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());
				lastSavedState = state;
			}
		}
		return;
	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = E2_3_RemoveWireFromSpool_Asset.ReturnFadeInTime();

		//New AudioSource created to play the old AudioClip
		var source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_3_RemoveWireFromSpool_Asset.clip;
		source2.Play();
		source2.time = audioE2_3_RemoveWireFromSpool_Asset.time;
		source2.volume = audioE2_3_RemoveWireFromSpool_Asset.volume;
		source2.pitch = audioE2_3_RemoveWireFromSpool_Asset.pitch;

		//Fade Out New Audio Source
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		// The loop ends once t reaches 1, because Lerp clamps t and then returns exactly 0; the
		// extra source is then destroyed.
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
		WwiseClipInfo audioInfo = E2_3_RemoveWireFromSpool_Asset.ReturnClip();
		if(audioInfo.clipName != "NULL")
		{
			volume = audioInfo.volume;
			float fadeTime = E2_3_RemoveWireFromSpool_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			// Volume is zeroed before Play so that the new clip starts silent and rises from 0 to
			// the target.
			audioE2_3_RemoveWireFromSpool_Asset.volume = 0;
			audioE2_3_RemoveWireFromSpool_Asset.clip = Resources.Load("SFX/" + audioInfo.clipName) as AudioClip;
			audioE2_3_RemoveWireFromSpool_Asset.Play();

			float startTime = Time.realtimeSinceStartup;
			while (audioE2_3_RemoveWireFromSpool_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_3_RemoveWireFromSpool_Asset.volume = Mathf.Lerp(0,targetVolume, t);

				yield return null;
			}
			audioE2_3_RemoveWireFromSpool_Asset.volume = targetVolume;
		}
		else
		{
			audioE2_3_RemoveWireFromSpool_Asset.volume = 0;
			volume = 0;
		}
	}
}
