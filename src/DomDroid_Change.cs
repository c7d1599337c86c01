/*
 * Plays one sound on this GameObject through an AudioSource that it adds, configured from
 * DomDroid_Change_Asset. It joins the asset's audio bus, so bus volume and pitch are multiplied
 * with the clip's values. If the asset reports a state group, it listens for AudioWrapper state
 * changes under the fixed group name "DomDroid_Change". On a new state it crossfades from the old
 * clip to the one the asset now returns. Awake plays immediately, and OnDestroy removes the
 * subscriptions.
 */
using UnityEngine;
using System.Collections;

public class DomDroid_Change : AudioEvent {

	public bool init;

	private AudioSource audioDomDroid_Change_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	/// <summary>
	/// These are the clip's own values; busVolume and busPitch hold the last values sent by the
	/// bus.
	/// </summary>
	float volume = 1.0f;
	float busVolume = 1.0f;
	float pitch = 1.0f;
	float busPitch = 1.0f;
	public void Awake ()
	{
		// A later Awake of another instance replaces this reference.
		instance=this;
		audioDomDroid_Change_Asset = gameObject.AddComponent<AudioSource>();
		audioDomDroid_Change_Asset.maxDistance =  DomDroid_Change_Asset.ReturnAttenuation();
		audioDomDroid_Change_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioDomDroid_Change_Asset.spread = 20.0f;
		audioDomDroid_Change_Asset.playOnAwake = false;
		AudioBus bus = DomDroid_Change_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;
		stateGroupName = DomDroid_Change_Asset.ReturnStateGroupName();
		if(stateGroupName != string.Empty)
		{
			// StateUpdated matches incoming groups against this name, not against the one the
			// asset returned.
			stateGroupName = "DomDroid_Change";
			audioDomDroid_Change_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		init = true;
		PlayEvent();
	}

	public void OnDestroy ()
	{
		AudioBus bus = DomDroid_Change_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		// Removing a handler that was never added is a no-op in C#, so this line is harmless when
		// no state group was set.
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	public static DomDroid_Change instance;

	public override void PlayEvent()
	{

		if(init == true)
		{
			WwiseClipInfo info = DomDroid_Change_Asset.ReturnClip();
			// When the name is "NULL", the source keeps its previous clip and settings.
			if(info.clipName != "NULL")
			{
				lastSavedState = info.initialStateName;
				audioDomDroid_Change_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
				// The effective volume is the clip volume times the bus volume; for example, 0.5 ×
				// 0.8 gives 0.4.
				audioDomDroid_Change_Asset.volume = (info.volume * busVolume);
				volume = info.volume;
				audioDomDroid_Change_Asset.pitch = (info.pitch * busPitch);
				pitch = info.pitch;
				audioDomDroid_Change_Asset.loop = info.loop;
				audioDomDroid_Change_Asset.Play();
			}
		}
	}

	public void audioDomDroid_Change_Asset_Stop()
	{
		if(audioDomDroid_Change_Asset != null)
		{
			audioDomDroid_Change_Asset.Stop();
		}

	}

	public IEnumerator _audioDomDroid_Change_Asset_Stop(float speed)
	{
		float startVol = audioDomDroid_Change_Asset.volume;
		while (audioDomDroid_Change_Asset.volume != 0) {
			// speed is the number of seconds needed to fade one full unit of volume.
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1.0f / speed));
			
			audioDomDroid_Change_Asset.volume = startVol;
			yield return null;
		}
		audioDomDroid_Change_Asset.Stop();
	}
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}

	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioDomDroid_Change_Asset != null)
		{
			audioDomDroid_Change_Asset.pitch = (newPitch * pitch);
		}
		// The stored value lets PlayEvent apply the bus pitch to clips loaded later.
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioDomDroid_Change_Asset != null)
		{
			audioDomDroid_Change_Asset.volume = (newVolume * volume);
		}
		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state)
	{
		// Repeated notices of the current state are ignored, and so are other groups.
		if(stateGroupName == group && lastSavedState != state)
		{
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = DomDroid_Change_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioDomDroid_Change_Asset.clip;
		source2.Play();
		// The copy starts at the same playback position, so the old sound continues without a
		// jump.
		source2.time = audioDomDroid_Change_Asset.time;
		source2.volume = audioDomDroid_Change_Asset.volume;
		source2.pitch = audioDomDroid_Change_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while(source2.volume > 0)
		{
			// Elapsed real time divided by fadeTime gives t, which Lerp clamps at 1. The volume
			// reaches exactly 0 and the component is destroyed.
			float t = (Time.realtimeSinceStartup - startTime ) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		Destroy(source2);
	}
	
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = DomDroid_Change_Asset.ReturnClip();
		if(info.clipName != "NULL")
		{
			volume = info.volume;
			float fadeTime = DomDroid_Change_Asset.ReturnFadeInTime();
			// The target uses the current bus volume, so a bus change made during the fade shifts
			// only later fades.
			float targetVolume = (volume * busVolume);
			audioDomDroid_Change_Asset.volume = 0;
			audioDomDroid_Change_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			
			audioDomDroid_Change_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			while(audioDomDroid_Change_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime ) / fadeTime;
				audioDomDroid_Change_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			// This sets the volume exactly to the target once the loop exits.
			audioDomDroid_Change_Asset.volume = targetVolume;
		}
		else
		{
			// The stored volume is also set to 0, so bus changes cannot make the source audible
			// again.
			audioDomDroid_Change_Asset.volume = 0;
			volume = 0;
		}
	}

}
