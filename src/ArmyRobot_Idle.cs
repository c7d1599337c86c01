/*
 * Plays a robot idle sound through an AudioSource created in Awake on this GameObject, using the
 * ArmyRobot_Idle_Asset settings. Awake configures the source and registers with the asset's bus.
 * When the asset gives a state group, Awake also registers for AudioWrapper state changes, then
 * plays immediately. Bus callbacks multiply the stored clip volume or pitch by the new bus factor.
 * A state change hands the current sound to a temporary source that fades out, while the main
 * source fades in the clip for the new state.
 */
using UnityEngine;
using System.Collections;

public class ArmyRobot_Idle : AudioEvent
{
	/// <summary>
	/// Each Awake overwrites this, leaving the last woken component.
	/// </summary>
	public static ArmyRobot_Idle instance;
	/// <summary>
	/// Blocks PlayEvent until Awake has finished setup.
	/// </summary>
	public bool   init;
	AudioSource   audioArmyRobot_Idle_Asset;
    public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;
    /// <summary>
    /// These are clip values without the bus factor, for example a clip volume of 0.9 with bus
    /// volume 0.5 sets the source to 0.45.
    /// </summary>
    float         volume         = 1f;
    float         busVolume      = 1f;
    float         pitch          = 1f;
    float         busPitch       = 1f;
	
	public void Awake ()
	{
		instance                     = this;
		audioArmyRobot_Idle_Asset      = gameObject.AddComponent<AudioSource> ();
		audioArmyRobot_Idle_Asset.maxDistance = ArmyRobot_Idle_Asset.ReturnAttenuation();
		audioArmyRobot_Idle_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioArmyRobot_Idle_Asset.spread = 20f;
		audioArmyRobot_Idle_Asset.playOnAwake = false;
		
		AudioBus bus = ArmyRobot_Idle_Asset.ReturnBusInstance ();
		bus.OnVolumeAdjustment   += AdjustVolumeFromBus;
		bus.OnPitchAdjustment    += AdjustPitchFromBus;
		
		stateGroupName = ArmyRobot_Idle_Asset.ReturnStateGroupName();
		// A non-empty group from the asset becomes this class's name, the name StateUpdated
		// checks. With no group there is no subscription and no crossfade.
		if (stateGroupName != string.Empty)
        {
            stateGroupName = "ArmyRobot_Idle";
			audioArmyRobot_Idle_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		// Set first, since PlayEvent plays nothing while this is false.
		init = true;
		PlayEvent ();	
	}

	public void OnDestroy ()
	{
		AudioBus bus = ArmyRobot_Idle_Asset.ReturnBusInstance ();
		bus.OnVolumeAdjustment   -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment    -= AdjustPitchFromBus;
		// Unsubscribing a handler that was never added does nothing for a C# event.
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent ()
	{
		if(init)
		{
			WwiseClipInfo clipInfo = ArmyRobot_Idle_Asset.ReturnClip ();
			// The clip name "NULL" means no clip and leaves the source alone. Any other name is
			// loaded from Resources under SFX, with loop taken from the clip info.
			if (clipInfo.clipName != "NULL") 
			{
                // Keeps the starting state so a later notice of the same state causes no
                // crossfade.
                lastSavedState = clipInfo.initialStateName;
				audioArmyRobot_Idle_Asset.clip = Resources.Load ("SFX/"+clipInfo.clipName) as AudioClip;
				audioArmyRobot_Idle_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioArmyRobot_Idle_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioArmyRobot_Idle_Asset.loop = clipInfo.loop;
				audioArmyRobot_Idle_Asset.Play ();
			}
		}
	}

	public void audioArmyRobot_Idle_Asset_Stop ()
	{
		if (audioArmyRobot_Idle_Asset != null) 
		{
			audioArmyRobot_Idle_Asset.Stop ();
		}
	}

    /// <summary>
    /// Lowers the volume by deltaTime / speed each frame. From 1.0 with speed 3 the fade lasts 3 s
    /// of scaled time. MoveTowards reaches exactly 0, ending the loop before Stop.
    /// </summary>
    public IEnumerator _audioArmyRobot_Idle_Asset_Stop(float speed)
	{
		float startVol = audioArmyRobot_Idle_Asset.volume;
			
		while (audioArmyRobot_Idle_Asset.volume != 0) 
		{
			startVol = Mathf.MoveTowards (startVol, 0f, Time.deltaTime * (1f / speed));
			audioArmyRobot_Idle_Asset.volume = startVol;
				
			yield return null;
		}
		audioArmyRobot_Idle_Asset.Stop ();
		yield break;
	}

    public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		// Waits in scaled game time, then plays whichever source is passed in.
		yield return new WaitForSeconds (delay);
		s.Play ();
		yield break;
	}

    public void AdjustPitchFromBus(float newPitch)
    {
        if (audioArmyRobot_Idle_Asset != null)
        {
            audioArmyRobot_Idle_Asset.pitch = newPitch * pitch;
        }
        // Kept for the next PlayEvent, for example a clip pitch of 0.8 with bus pitch 1.25 gives
        // 1.0.
        busPitch = newPitch;
    }

    public void AdjustVolumeFromBus(float newVolume)
    {
        if (audioArmyRobot_Idle_Asset != null)
        {
            audioArmyRobot_Idle_Asset.volume = newVolume * volume;
        }
        busVolume = newVolume;
    }

    public void StateUpdated(string group, string state)
    {
        // Acts only on this class's group and only when the state actually changes.
        if (stateGroupName == group && lastSavedState != state)
        {
            // Each coroutine runs to its first yield when started, so the old clip and position
            // are copied before the fade-in loads the new clip. Reversing the two calls would
            // break that.
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());
            lastSavedState = state;
        }
    }

    /// <summary>
    /// Continues the current sound on a temporary source at the same time, volume and pitch. It
    /// fades that copy to zero over the asset's fade-in time, then destroys it.
    /// </summary>
    IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
    {
        float fadeTime = ArmyRobot_Idle_Asset.ReturnFadeInTime();
        AudioSource source2 = gameObject.AddComponent<AudioSource>();
        source2.clip = audioArmyRobot_Idle_Asset.clip;
        source2.Play();
        source2.time = audioArmyRobot_Idle_Asset.time;
        source2.volume = audioArmyRobot_Idle_Asset.volume;
        source2.pitch = audioArmyRobot_Idle_Asset.pitch;
        float startTime = Time.realtimeSinceStartup;
        float startVolume = source2.volume;

        while (source2.volume > 0)
        {
            // Lerp clamps t, so after fadeTime the volume is 0 and the loop stops. For example,
            // from 0.5 over 2 s it is 0.25 after 1 s. The time is unscaled, so pausing does not
            // stall the fade.
            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
            source2.volume = Mathf.Lerp(startVolume, 0, t);
            yield return null;
        }
        Destroy(source2);
        yield break;
 
    }

    IEnumerator CreateNewStateAtSource1AndFadeIn()
    {
        WwiseClipInfo info = ArmyRobot_Idle_Asset.ReturnClip();
        if (info.clipName != "NULL")
        {
            volume = info.volume;
            float fadeTime = ArmyRobot_Idle_Asset.ReturnFadeInTime();
            float targetVolume = volume * busVolume;
            audioArmyRobot_Idle_Asset.volume = 0;
            audioArmyRobot_Idle_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
            audioArmyRobot_Idle_Asset.Play();
            float startTime = Time.realtimeSinceStartup;
            // The clamped Lerp ends exactly on the target volume, ending the loop. A zero target
            // skips it.
            while (audioArmyRobot_Idle_Asset.volume < targetVolume)
            {
                float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                audioArmyRobot_Idle_Asset.volume = Mathf.Lerp(0, targetVolume, t);
                yield return null;
            }
            audioArmyRobot_Idle_Asset.volume = targetVolume;
        }
        else
        {
            // With no clip for the new state the source is silenced, and zeroing volume keeps bus
            // changes from raising it.
            audioArmyRobot_Idle_Asset.volume = 0;
            volume = 0f;
        }
        yield break;
    }
}
