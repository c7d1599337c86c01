/*
 * Creates one AudioSource for the close security bay event in Awake, subscribes it to its bus and,
 * if the asset reports a state group, to global state changes, then starts the configured clip.
 * Volume and pitch on the source are the clip values times the latest bus values. On a state
 * change the old sound moves to a throwaway source that fades out and is destroyed, while the main
 * source fades in the clip returned for the new state.
 */
using UnityEngine;
using System.Collections;

public class E2_5_CloseSecurityBay : AudioEvent
{

	/// <summary>
	/// Each Awake overwrites this static field, so with several instances it refers to the last one
	/// woken.
	/// </summary>
	public static E2_5_CloseSecurityBay instance;
	public bool init;
	AudioSource audioE2_5_CloseSecurityBay_Asset;
	public string stateGroupName;
	public string lastSavedState;

	private float volume;
	private float busVolume;
	private float pitch;
	private float busPitch;

	public E2_5_CloseSecurityBay()
	{
		stateGroupName = string.Empty;
		lastSavedState = string.Empty;
		volume = 1;
		busVolume = 1;
		pitch = 1;
		busPitch = 1;
	}

	public void Awake()
	{
		instance = this;

		audioE2_5_CloseSecurityBay_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_5_CloseSecurityBay_Asset.maxDistance = E2_5_CloseSecurityBay_Asset.ReturnAttenuation();
		audioE2_5_CloseSecurityBay_Asset.rolloffMode = AudioRolloffMode.Custom;
						        audioE2_5_CloseSecurityBay_Asset.spread = 20;
			audioE2_5_CloseSecurityBay_Asset.playOnAwake = false;
		
		AudioBus bus;
		bus = E2_5_CloseSecurityBay_Asset.ReturnBusInstance();
		// These subscriptions are made once and removed in OnDestroy, so bus changes reach this
		// object for as long as it exists.
		bus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		bus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);

		stateGroupName = E2_5_CloseSecurityBay_Asset.ReturnStateGroupName();
				// Only the presence of a group name matters; it is replaced by this class-name
				// literal, which incoming group names must equal.
				if (stateGroupName != string.Empty)
				{
					stateGroupName = "E2_5_CloseSecurityBay";
			audioE2_5_CloseSecurityBay_Asset.loop = true;
			AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);
		}

		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = E2_5_CloseSecurityBay_Asset.ReturnBusInstance();
		// Removing with a new delegate works because delegates for the same method on the same
		// object compare equal.
		bus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		bus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
	}


	public override void PlayEvent()
	{
		if (init)
		{
			WwiseClipInfo ACInfo_E2_5_CloseSecurityBay_Asset;
						ACInfo_E2_5_CloseSecurityBay_Asset = E2_5_CloseSecurityBay_Asset.ReturnClip();
			if (ACInfo_E2_5_CloseSecurityBay_Asset.clipName != "NULL")
			{
				lastSavedState = ACInfo_E2_5_CloseSecurityBay_Asset.initialStateName;
				audioE2_5_CloseSecurityBay_Asset.clip = Resources.Load("SFX/" + ACInfo_E2_5_CloseSecurityBay_Asset.clipName) as AudioClip;
				audioE2_5_CloseSecurityBay_Asset.volume = ACInfo_E2_5_CloseSecurityBay_Asset.volume*busVolume;
				volume = ACInfo_E2_5_CloseSecurityBay_Asset.volume;
				// Example: clip pitch 1.2 on a bus at 0.5 gives 0.6, while 1.2 is stored for later
				// bus changes.
				audioE2_5_CloseSecurityBay_Asset.pitch = ACInfo_E2_5_CloseSecurityBay_Asset.pitch*busPitch;
				pitch = ACInfo_E2_5_CloseSecurityBay_Asset.pitch;
								audioE2_5_CloseSecurityBay_Asset.loop = ACInfo_E2_5_CloseSecurityBay_Asset.loop;
								audioE2_5_CloseSecurityBay_Asset.Play();
			}
		}
	}

	public void audioE2_5_CloseSecurityBay_Asset_Stop()
	{
		if (audioE2_5_CloseSecurityBay_Asset != null)
		{
			audioE2_5_CloseSecurityBay_Asset.Stop();
		}
	}

	/// <summary>
	/// Steps the volume toward 0 by deltaTime/speed per frame: from 1.0 with speed 0.5 it takes 0.5
	/// s; speed 0 makes the step infinite, so 0 is reached in one step.
	/// </summary>
	public IEnumerator _audioE2_5_CloseSecurityBay_Asset_Stop(float speed)
	{
		float startVol = audioE2_5_CloseSecurityBay_Asset.volume;
		while (audioE2_5_CloseSecurityBay_Asset.volume != 0)
		{    
			startVol = Mathf.MoveTowards(startVol, 0.0f, Time.deltaTime * (1.0f/speed));
			audioE2_5_CloseSecurityBay_Asset.volume = startVol;

			yield return null;
		}    
		audioE2_5_CloseSecurityBay_Asset.Stop();
	}

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds (delay);
		s.Play ();
	}

	public void AdjustPitchFromBus(float newPitch)
	{
		if (audioE2_5_CloseSecurityBay_Asset != null)
		{
			audioE2_5_CloseSecurityBay_Asset.pitch = newPitch*pitch;
																}
		busPitch = newPitch;
	}

	public void AdjustVolumeFromBus(float newVolume)
	{
		if (audioE2_5_CloseSecurityBay_Asset != null)
		{
			audioE2_5_CloseSecurityBay_Asset.volume = newVolume*volume;
																}
		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state)
	{
		// Both checks must pass: the group must be this event's and the state new, so duplicate
		// notifications do nothing.
		if (stateGroupName == group && lastSavedState != state)
		{
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			// This must follow the fade-out start: the fade-out copies clip, time and volume
			// synchronously before its first yield, and this coroutine then replaces them.
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());

			lastSavedState = state;
		}
	}

	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		// The fade-in time from the asset is used for the fade-out as well, so both halves of the
		// crossfade last equally long.
		float fadeTime = E2_5_CloseSecurityBay_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_5_CloseSecurityBay_Asset.clip;
		source2.Play();
		source2.time = audioE2_5_CloseSecurityBay_Asset.time;
		source2.volume = audioE2_5_CloseSecurityBay_Asset.volume;
		source2.pitch = audioE2_5_CloseSecurityBay_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		// If the copied volume is already 0 the loop is skipped and the copy is destroyed at once.
		while (source2.volume > 0)
		{
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		
		Destroy(source2);
	}
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = E2_5_CloseSecurityBay_Asset.ReturnClip();
		if (info.clipName != "NULL")
		{
			// volume takes the new clip's value so later bus changes scale the new clip rather
			// than the old one.
			volume = info.volume;
			float fadeTime = E2_5_CloseSecurityBay_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			audioE2_5_CloseSecurityBay_Asset.volume = 0;
			audioE2_5_CloseSecurityBay_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioE2_5_CloseSecurityBay_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			
			// Loops until the Lerp reaches the target; a target of 0 skips the loop and leaves the
			// source silent.
			while (audioE2_5_CloseSecurityBay_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_5_CloseSecurityBay_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			
			audioE2_5_CloseSecurityBay_Asset.volume = targetVolume;
		}
		else
		{
			// A "NULL" clip for the new state mutes the main source, while the copy fades the old
			// sound out.
			audioE2_5_CloseSecurityBay_Asset.volume = 0;
			volume = 0;
		}
	}
}
