/*
 * Plays the water drain sound through one AudioSource that Awake creates and configures. Awake
 * also hooks bus callbacks and, when the asset names a state group, state-change notifications,
 * and then calls PlayEvent. Bus callbacks multiply the stored clip volume and pitch by the bus
 * values. A state change crossfades: a temporary copy of the old sound fades out while the main
 * source fades in the newly returned clip over the same real-time span.
 */
using UnityEngine;
using System.Collections;

public class E2_4_WaterDrain : AudioEvent
{

	public static E2_4_WaterDrain instance;
	public bool init;
	AudioSource audioE2_4_WaterDrain_Str_Asset;
	public string stateGroupName;
	public string lastSavedState;

	/// <summary>
	/// Clip volume and pitch before bus scaling, kept beside the last bus values so either can be
	/// reapplied when the other changes.
	/// </summary>
	private float volume;
	private float busVolume;
	private float pitch;
	private float busPitch;

	public E2_4_WaterDrain()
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

		audioE2_4_WaterDrain_Str_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_4_WaterDrain_Str_Asset.maxDistance = E2_4_WaterDrain_Str_Asset.ReturnAttenuation();
		audioE2_4_WaterDrain_Str_Asset.rolloffMode = AudioRolloffMode.Custom;
						        audioE2_4_WaterDrain_Str_Asset.spread = 20;
			audioE2_4_WaterDrain_Str_Asset.playOnAwake = false;
		
		AudioBus bus;
		bus = E2_4_WaterDrain_Str_Asset.ReturnBusInstance();
		// Bus handlers are added in Awake and removed in OnDestroy.
		bus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		bus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);

		stateGroupName = E2_4_WaterDrain_Str_Asset.ReturnStateGroupName();
				// A non-empty group name from the asset only switches state tracking on;
				// StateUpdated then matches against the fixed class-name literal below.
				if (stateGroupName != string.Empty)
				{
					stateGroupName = "E2_4_WaterDrain";
			audioE2_4_WaterDrain_Str_Asset.loop = true;
			AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);
		}

		init = true;
		PlayEvent();
	}

	private void OnDestroy()
	{
		AudioBus bus = E2_4_WaterDrain_Str_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		bus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
	}


	public override void PlayEvent()
	{
		if (init)
		{
			WwiseClipInfo ACInfo_E2_4_WaterDrain_Str_Asset;
						ACInfo_E2_4_WaterDrain_Str_Asset = E2_4_WaterDrain_Str_Asset.ReturnClip();
			// "NULL" marks a missing clip; the source then stays silent and lastSavedState keeps
			// its old value.
			if (ACInfo_E2_4_WaterDrain_Str_Asset.clipName != "NULL")
			{
				lastSavedState = ACInfo_E2_4_WaterDrain_Str_Asset.initialStateName;
				audioE2_4_WaterDrain_Str_Asset.clip = Resources.Load("SFX/" + ACInfo_E2_4_WaterDrain_Str_Asset.clipName) as AudioClip;
				// Example: clip volume 0.8 on a bus at 0.5 gives 0.4 here, and keeping 0.8 lets a
				// later bus value of 1 restore 0.8.
				audioE2_4_WaterDrain_Str_Asset.volume = ACInfo_E2_4_WaterDrain_Str_Asset.volume*busVolume;
				volume = ACInfo_E2_4_WaterDrain_Str_Asset.volume;
				audioE2_4_WaterDrain_Str_Asset.pitch = ACInfo_E2_4_WaterDrain_Str_Asset.pitch*busPitch;
				pitch = ACInfo_E2_4_WaterDrain_Str_Asset.pitch;
								audioE2_4_WaterDrain_Str_Asset.loop = ACInfo_E2_4_WaterDrain_Str_Asset.loop;
								audioE2_4_WaterDrain_Str_Asset.Play();
			}
		}
	}

	public void audioE2_4_WaterDrain_Str_Asset_Stop()
	{
		if (audioE2_4_WaterDrain_Str_Asset != null)
		{
			audioE2_4_WaterDrain_Str_Asset.Stop();
		}
	}

	/// <summary>
	/// Lowers the volume by deltaTime/speed each frame, so full volume takes speed seconds to reach
	/// 0; from 0.6 with speed 2 it takes 1.2 seconds, then the source stops.
	/// </summary>
	public IEnumerator _audioE2_4_WaterDrain_Str_Asset_Stop(float speed)
	{
		float startVol = audioE2_4_WaterDrain_Str_Asset.volume;
		while (audioE2_4_WaterDrain_Str_Asset.volume != 0)
		{    
			startVol = Mathf.MoveTowards(startVol, 0.0f, Time.deltaTime * (1.0f/speed));
			audioE2_4_WaterDrain_Str_Asset.volume = startVol;

			yield return null;
		}    
		audioE2_4_WaterDrain_Str_Asset.Stop();
	}

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds (delay);
		s.Play ();
	}

	public void AdjustPitchFromBus(float newPitch)
	{
		if (audioE2_4_WaterDrain_Str_Asset != null)
		{
			audioE2_4_WaterDrain_Str_Asset.pitch = newPitch*pitch;
																}
		busPitch = newPitch;
	}

	public void AdjustVolumeFromBus(float newVolume)
	{
		if (audioE2_4_WaterDrain_Str_Asset != null)
		{
			audioE2_4_WaterDrain_Str_Asset.volume = newVolume*volume;
																}
		busVolume = newVolume;
	}

	/// <summary>
	/// Repeated notifications for the current state are ignored, so only a real change in this
	/// event's group starts a crossfade.
	/// </summary>
	public void StateUpdated(string group, string state)
	{
		if (stateGroupName == group && lastSavedState != state)
		{
			// StartCoroutine runs each coroutine up to its first yield at once, so the copy below
			// captures the old clip, position and volume before the fade-in coroutine swaps the
			// clip and zeroes the volume.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());

			lastSavedState = state;
		}
	}

	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = E2_4_WaterDrain_Str_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_4_WaterDrain_Str_Asset.clip;
		source2.Play();
		source2.time = audioE2_4_WaterDrain_Str_Asset.time;
		source2.volume = audioE2_4_WaterDrain_Str_Asset.volume;
		source2.pitch = audioE2_4_WaterDrain_Str_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		while (source2.volume > 0)
		{
			// Real time keeps the fade independent of timeScale; with a 2 s fade from 0.8 the
			// volume is 0.6 at 0.5 s, and Lerp clamps t at 1 so it reaches 0 and the loop ends.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		
		Destroy(source2);
	}
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = E2_4_WaterDrain_Str_Asset.ReturnClip();
		if (info.clipName != "NULL")
		{
			volume = info.volume;
			float fadeTime = E2_4_WaterDrain_Str_Asset.ReturnFadeInTime();
			// Bus volume is read once here; a bus change during the fade is overwritten next frame
			// by the Lerp toward this target.
			float targetVolume = volume * busVolume;
			audioE2_4_WaterDrain_Str_Asset.volume = 0;
			audioE2_4_WaterDrain_Str_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioE2_4_WaterDrain_Str_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			
			while (audioE2_4_WaterDrain_Str_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_4_WaterDrain_Str_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			
			audioE2_4_WaterDrain_Str_Asset.volume = targetVolume;
		}
		else
		{
			// With no clip for the new state the main source goes silent, and zeroing volume keeps
			// later bus changes from raising it.
			audioE2_4_WaterDrain_Str_Asset.volume = 0;
			volume = 0;
		}
	}
}
