/*
 * Plays one footstep sound through an AudioSource that Awake adds to this GameObject, configured
 * from the ArmyRobot_Footstep_Asset settings. Awake sets up the source and subscribes to the
 * asset's bus. If the asset names a state group, Awake also subscribes to AudioWrapper state
 * changes. It then plays the sound straight away. The clip's own volume and pitch are stored apart
 * from the bus factors, so when either side changes the source can be set to their product. A
 * state change crossfades: a temporary source carries on with the old clip and fades out while the
 * main source loads the new clip and fades in.
 */
using UnityEngine;
using System.Collections;

public class ArmyRobot_Footstep : AudioEvent
{
	/// <summary>
	/// Awake sets this to the component that woke most recently, so with several in a scene it
	/// refers to the last one.
	/// </summary>
	public static ArmyRobot_Footstep instance;
	/// <summary>
	/// PlayEvent does nothing until Awake has created the source and made its subscriptions.
	/// </summary>
	public bool   init;
	AudioSource   audioArmyRobot_Footstep_Asset;
    public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;
    /// <summary>
    /// These are clip values without the bus factor. The source is set to clip value times bus
    /// value, for example clip volume 0.5 with bus volume 0.8 gives 0.4.
    /// </summary>
    float         volume         = 1f;
    float         busVolume      = 1f;
    float         pitch          = 1f;
    float         busPitch       = 1f;
	
	public void Awake ()
	{
		instance                     = this;
		audioArmyRobot_Footstep_Asset      = gameObject.AddComponent<AudioSource> ();
		audioArmyRobot_Footstep_Asset.maxDistance = ArmyRobot_Footstep_Asset.ReturnAttenuation();
		audioArmyRobot_Footstep_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioArmyRobot_Footstep_Asset.spread = 20f;
		audioArmyRobot_Footstep_Asset.playOnAwake = false;
		
		AudioBus bus = ArmyRobot_Footstep_Asset.ReturnBusInstance ();
		bus.OnVolumeAdjustment   += AdjustVolumeFromBus;
		bus.OnPitchAdjustment    += AdjustPitchFromBus;
		
		stateGroupName = ArmyRobot_Footstep_Asset.ReturnStateGroupName();
		// A non-empty group name from the asset is replaced with this class's own name, which
		// StateUpdated compares against. With an empty name nothing subscribes, so no crossfades
		// happen.
		if (stateGroupName != string.Empty)
        {
            stateGroupName = "ArmyRobot_Footstep";
			// When PlayEvent finds a clip it sets loop from the clip info, replacing this value.
			audioArmyRobot_Footstep_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		// This flag must be set before PlayEvent runs, because PlayEvent returns without playing
		// while it is false.
		init = true;
		PlayEvent ();	
	}

	public void OnDestroy ()
	{
		AudioBus bus = ArmyRobot_Footstep_Asset.ReturnBusInstance ();
		bus.OnVolumeAdjustment   -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment    -= AdjustPitchFromBus;
		// Removing a handler that was never added is a no-op for C# events, so this is also done
		// when there is no state group.
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent ()
	{
		if(init)
		{
			WwiseClipInfo clipInfo = ArmyRobot_Footstep_Asset.ReturnClip ();
			// The name "NULL" means no clip, and the source is then left as it was. Otherwise the
			// clip is loaded by name from the Resources SFX folder.
			if (clipInfo.clipName != "NULL") 
			{
                // Records the starting state so StateUpdated can ignore a change to the state that
                // is already playing.
                lastSavedState = clipInfo.initialStateName;
				audioArmyRobot_Footstep_Asset.clip = Resources.Load ("SFX/"+clipInfo.clipName) as AudioClip;
				audioArmyRobot_Footstep_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioArmyRobot_Footstep_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioArmyRobot_Footstep_Asset.loop = clipInfo.loop;
				audioArmyRobot_Footstep_Asset.Play ();
			}
		}
	}

	public void audioArmyRobot_Footstep_Asset_Stop ()
	{
		if (audioArmyRobot_Footstep_Asset != null) 
		{
			audioArmyRobot_Footstep_Asset.Stop ();
		}
	}

    /// <summary>
    /// Each frame the volume moves towards zero by deltaTime / speed, so fading from volume v takes
    /// v * speed seconds of scaled time. From 0.8 with speed 2 that is 1.6 s. MoveTowards lands
    /// exactly on 0, which ends the loop before Stop is called.
    /// </summary>
    public IEnumerator _audioArmyRobot_Footstep_Asset_Stop(float speed)
	{
		float startVol = audioArmyRobot_Footstep_Asset.volume;
			
		while (audioArmyRobot_Footstep_Asset.volume != 0) 
		{
			startVol = Mathf.MoveTowards (startVol, 0f, Time.deltaTime * (1f / speed));
			audioArmyRobot_Footstep_Asset.volume = startVol;
				
			yield return null;
		}
		audioArmyRobot_Footstep_Asset.Stop ();
		yield break;
	}

    public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		// WaitForSeconds counts scaled game time. The source to play is given by the caller and
		// can be any AudioSource.
		yield return new WaitForSeconds (delay);
		s.Play ();
		yield break;
	}

    public void AdjustPitchFromBus(float newPitch)
    {
        if (audioArmyRobot_Footstep_Asset != null)
        {
            audioArmyRobot_Footstep_Asset.pitch = newPitch * pitch;
        }
        // The bus factor is kept so the next PlayEvent applies it. For example, clip pitch 1.2
        // with bus pitch 0.5 plays at 0.6.
        busPitch = newPitch;
    }

    public void AdjustVolumeFromBus(float newVolume)
    {
        if (audioArmyRobot_Footstep_Asset != null)
        {
            audioArmyRobot_Footstep_Asset.volume = newVolume * volume;
        }
        busVolume = newVolume;
    }

    public void StateUpdated(string group, string state)
    {
        // Only this component's group counts, and only a state different from the recorded one, so
        // repeated notices of the same state start no crossfade.
        if (stateGroupName == group && lastSavedState != state)
        {
            // StartCoroutine runs each coroutine up to its first yield immediately. That way the
            // fade-out copies the old clip, time and volume before the fade-in replaces the clip.
            // Swapping these two calls would copy the new clip instead.
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());
            lastSavedState = state;
        }
    }

    /// <summary>
    /// Copies the current sound onto a temporary AudioSource at the same position, volume and
    /// pitch. It fades that copy out over the asset's fade-in time and then removes it.
    /// </summary>
    IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
    {
        float fadeTime = ArmyRobot_Footstep_Asset.ReturnFadeInTime();
        AudioSource source2 = gameObject.AddComponent<AudioSource>();
        source2.clip = audioArmyRobot_Footstep_Asset.clip;
        source2.Play();
        source2.time = audioArmyRobot_Footstep_Asset.time;
        source2.volume = audioArmyRobot_Footstep_Asset.volume;
        source2.pitch = audioArmyRobot_Footstep_Asset.pitch;
        // Real time since startup keeps the fade at normal speed when Time.timeScale is changed or
        // zero.
        float startTime = Time.realtimeSinceStartup;
        float startVolume = source2.volume;

        while (source2.volume > 0)
        {
            // Lerp clamps t to 1, so after fadeTime the volume is exactly 0 and the loop ends. For
            // example, a fade from 0.6 over 2 s reaches 0.3 after 1 s.
            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
            source2.volume = Mathf.Lerp(startVolume, 0, t);
            yield return null;
        }
        Destroy(source2);
        yield break;
 
    }

    IEnumerator CreateNewStateAtSource1AndFadeIn()
    {
        WwiseClipInfo info = ArmyRobot_Footstep_Asset.ReturnClip();
        if (info.clipName != "NULL")
        {
            volume = info.volume;
            float fadeTime = ArmyRobot_Footstep_Asset.ReturnFadeInTime();
            // The target is the new clip's volume times the current bus volume, for example 0.5 ×
            // 0.8 = 0.4.
            float targetVolume = volume * busVolume;
            audioArmyRobot_Footstep_Asset.volume = 0;
            audioArmyRobot_Footstep_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
            audioArmyRobot_Footstep_Asset.Play();
            float startTime = Time.realtimeSinceStartup;
            // A target of 0 skips the loop. Otherwise the clamped Lerp reaches the target exactly
            // and the loop exits.
            while (audioArmyRobot_Footstep_Asset.volume < targetVolume)
            {
                float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                audioArmyRobot_Footstep_Asset.volume = Mathf.Lerp(0, targetVolume, t);
                yield return null;
            }
            audioArmyRobot_Footstep_Asset.volume = targetVolume;
        }
        else
        {
            // With no clip for the new state the source is silenced. Zeroing volume keeps it
            // silent after later bus volume changes.
            audioArmyRobot_Footstep_Asset.volume = 0;
            volume = 0f;
        }
        yield break;
    }
}
