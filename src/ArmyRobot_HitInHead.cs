/*
 * Plays a robot body-hit sound and a generic metal weapon-hit sound together. Each sound has its
 * own AudioSource added to this GameObject, set up from ArmyRobot_HitInBody_Asset and
 * Generic_WeaponHitMetal_Asset respectively. Awake configures both sources and subscribes to the
 * body asset's bus. If that asset names a state group, Awake also subscribes to AudioWrapper state
 * changes under the name ArmyRobot_HitInHead, then starts both sounds. Bus changes rescale each
 * source from stored clip values: each source has its own volume, but they share one pitch. On a
 * state change only the body source is crossfaded to a new clip, and the metal source keeps
 * playing unchanged.
 */
using UnityEngine;
using System.Collections;

public class ArmyRobot_HitInHead : AudioEvent
{
	/// <summary>
	/// Awake sets this, so it refers to the component that woke last.
	/// </summary>
	public static ArmyRobot_HitInHead instance;
	/// <summary>
	/// PlayEvent ignores calls until Awake has set both sources up.
	/// </summary>
	public bool   init;
	AudioSource   audioArmyRobot_HitInBody_Asset;
	AudioSource   audioGeneric_WeaponHitMetal_Asset;
    public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;
    /// <summary>
    /// This is the body clip's volume without bus scaling. It is also the value that the state
    /// crossfade replaces.
    /// </summary>
    float         volume         = 1f;
    /// <summary>
    /// The metal clip's own volume, kept apart so a bus change scales each source from its own
    /// level, for example body 0.6 and metal 0.9 with bus 0.5 give 0.3 and 0.45.
    /// </summary>
    float         metalVolume    = 1f;
    float         busVolume      = 1f;
    /// <summary>
    /// A single pitch value used for both sources by AdjustPitchFromBus.
    /// </summary>
    float         pitch          = 1f;
    float         busPitch       = 1f;
	
	public void Awake ()
	{
		instance                     = this;
		audioArmyRobot_HitInBody_Asset      = gameObject.AddComponent<AudioSource> ();
		audioArmyRobot_HitInBody_Asset.maxDistance = ArmyRobot_HitInBody_Asset.ReturnAttenuation();
		audioArmyRobot_HitInBody_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioArmyRobot_HitInBody_Asset.spread = 20f;
		audioArmyRobot_HitInBody_Asset.playOnAwake = false;
		audioGeneric_WeaponHitMetal_Asset      = gameObject.AddComponent<AudioSource> ();
		audioGeneric_WeaponHitMetal_Asset.maxDistance = Generic_WeaponHitMetal_Asset.ReturnAttenuation();
		audioGeneric_WeaponHitMetal_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioGeneric_WeaponHitMetal_Asset.spread = 20f;
		audioGeneric_WeaponHitMetal_Asset.playOnAwake = false;
		
		// A single bus drives both sources, so they share one bus volume and one pitch scale.
		AudioBus bus = ArmyRobot_HitInBody_Asset.ReturnBusInstance ();
		bus.OnVolumeAdjustment   += AdjustVolumeFromBus;
		bus.OnPitchAdjustment    += AdjustPitchFromBus;
		
		stateGroupName = ArmyRobot_HitInBody_Asset.ReturnStateGroupName();
		// The group name and the looping flag come from the body asset. The group is renamed to
		// this class's name, which StateUpdated matches against.
		if (stateGroupName != string.Empty)
        {
            stateGroupName = "ArmyRobot_HitInHead";
			// Only the body source is set to loop here. PlayEvent later sets each source's loop
			// from its own clip info.
			audioArmyRobot_HitInBody_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		// Must be true before PlayEvent, which otherwise plays neither sound.
		init = true;
		PlayEvent ();	
	}

	public void OnDestroy ()
	{
		AudioBus bus = ArmyRobot_HitInBody_Asset.ReturnBusInstance ();
		bus.OnVolumeAdjustment   -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment    -= AdjustPitchFromBus;
		// Removing a handler that was never added is a no-op for C# events.
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent ()
	{
		if(init)
		{
			WwiseClipInfo clipInfo = ArmyRobot_HitInBody_Asset.ReturnClip ();
			// A clip name of "NULL" means no body clip, and that source is left unchanged. The
			// metal clip is checked on its own below, so either sound can play without the other.
			if (clipInfo.clipName != "NULL") 
			{
                lastSavedState = clipInfo.initialStateName;
				audioArmyRobot_HitInBody_Asset.clip = Resources.Load ("SFX/"+clipInfo.clipName) as AudioClip;
				audioArmyRobot_HitInBody_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audioArmyRobot_HitInBody_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audioArmyRobot_HitInBody_Asset.loop = clipInfo.loop;
				audioArmyRobot_HitInBody_Asset.Play ();
			}
			WwiseClipInfo metalHitClipInfo = Generic_WeaponHitMetal_Asset.ReturnClip ();
			if (metalHitClipInfo.clipName != "NULL") 
			{
                // When the metal clip exists, its state name replaces the one stored from the body
                // clip, because both sources share that field.
                lastSavedState = metalHitClipInfo.initialStateName;
				audioGeneric_WeaponHitMetal_Asset.clip = Resources.Load ("SFX/"+metalHitClipInfo.clipName) as AudioClip;
				audioGeneric_WeaponHitMetal_Asset.volume = metalHitClipInfo.volume * busVolume;
				metalVolume = metalHitClipInfo.volume;
				audioGeneric_WeaponHitMetal_Asset.pitch = metalHitClipInfo.pitch * busPitch;
				// This overwrites the pitch stored from the body clip, so later bus pitch changes
				// scale both sources from the metal clip's pitch. For example, metal pitch 1.5
				// with bus pitch 0.8 sets both sources to 1.2.
				pitch = metalHitClipInfo.pitch;
				audioGeneric_WeaponHitMetal_Asset.loop = metalHitClipInfo.loop;
				audioGeneric_WeaponHitMetal_Asset.Play ();
			}
		}
	}

	public void audioArmyRobot_HitInBody_Asset_Stop ()
	{
		// The null check also covers a source that Unity has already destroyed.
		if (audioArmyRobot_HitInBody_Asset != null) 
		{
			audioArmyRobot_HitInBody_Asset.Stop ();
		}
	}

    /// <summary>
    /// Fades only the body source, lowering it by deltaTime / speed per frame. From 0.6 with speed
    /// 5 that takes 3 s of scaled time. MoveTowards stops exactly at 0, so the loop ends and Stop
    /// runs.
    /// </summary>
    public IEnumerator _audioArmyRobot_HitInBody_Asset_Stop(float speed)
	{
		float startVol = audioArmyRobot_HitInBody_Asset.volume;
			
		while (audioArmyRobot_HitInBody_Asset.volume != 0) 
		{
			startVol = Mathf.MoveTowards (startVol, 0f, Time.deltaTime * (1f / speed));
			audioArmyRobot_HitInBody_Asset.volume = startVol;
				
			yield return null;
		}
		audioArmyRobot_HitInBody_Asset.Stop ();
		yield break;
	}

	/// <summary>
	/// Stops only the metal source, and the body source keeps playing.
	/// </summary>
	public void audioGeneric_WeaponHitMetal_Asset_Stop ()
	{
		if (audioGeneric_WeaponHitMetal_Asset != null) 
		{
			audioGeneric_WeaponHitMetal_Asset.Stop ();
		}
	}

    /// <summary>
    /// Same fade as for the body source, applied to the metal source alone, so the two can be faded
    /// at different speeds.
    /// </summary>
    public IEnumerator _audioGeneric_WeaponHitMetal_Asset_Stop(float speed)
	{
		float startVol = audioGeneric_WeaponHitMetal_Asset.volume;
			
		while (audioGeneric_WeaponHitMetal_Asset.volume != 0) 
		{
			startVol = Mathf.MoveTowards (startVol, 0f, Time.deltaTime * (1f / speed));
			audioGeneric_WeaponHitMetal_Asset.volume = startVol;
				
			yield return null;
		}
		audioGeneric_WeaponHitMetal_Asset.Stop ();
		yield break;
	}

    public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		// The delay is in scaled game time, and the method plays whatever source it is given.
		yield return new WaitForSeconds (delay);
		s.Play ();
		yield break;
	}

    /// <summary>
    /// Both sources get newPitch times the shared pitch, and busPitch is stored for the next
    /// PlayEvent.
    /// </summary>
    public void AdjustPitchFromBus(float newPitch)
    {
        if (audioArmyRobot_HitInBody_Asset != null)
        {
            audioArmyRobot_HitInBody_Asset.pitch = newPitch * pitch;
        }
        if (audioGeneric_WeaponHitMetal_Asset != null)
        {
            audioGeneric_WeaponHitMetal_Asset.pitch = newPitch * pitch;
        }
        busPitch = newPitch;
    }

    /// <summary>
    /// Each source is rescaled from its own stored clip volume. busVolume is kept so the next
    /// PlayEvent and crossfade use it.
    /// </summary>
    public void AdjustVolumeFromBus(float newVolume)
    {
        if (audioArmyRobot_HitInBody_Asset != null)
        {
            audioArmyRobot_HitInBody_Asset.volume = newVolume * volume;
        }
        if (audioGeneric_WeaponHitMetal_Asset != null)
        {
            audioGeneric_WeaponHitMetal_Asset.volume = newVolume * metalVolume;
        }
        busVolume = newVolume;
    }

    public void StateUpdated(string group, string state)
    {
        // Needs both the matching group name and a new state, so repeats of the current state are
        // ignored.
        if (stateGroupName == group && lastSavedState != state)
        {
            // StartCoroutine runs each coroutine until its first yield. The fade-out therefore
            // copies the body source's old clip and time before the fade-in replaces that clip.
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());
            lastSavedState = state;
        }
    }

    /// <summary>
    /// Copies the body sound onto a temporary source at the same time, volume and pitch, fades it
    /// out over the body asset's fade-in time, then destroys it. The metal source takes no part.
    /// </summary>
    IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
    {
        float fadeTime = ArmyRobot_HitInBody_Asset.ReturnFadeInTime();
        AudioSource source2 = gameObject.AddComponent<AudioSource>();
        source2.clip = audioArmyRobot_HitInBody_Asset.clip;
        source2.Play();
        source2.time = audioArmyRobot_HitInBody_Asset.time;
        source2.volume = audioArmyRobot_HitInBody_Asset.volume;
        source2.pitch = audioArmyRobot_HitInBody_Asset.pitch;
        // Real time keeps the fade going at normal speed whatever Time.timeScale is.
        float startTime = Time.realtimeSinceStartup;
        float startVolume = source2.volume;

        while (source2.volume > 0)
        {
            // Clamped Lerp: once fadeTime has passed the volume is exactly 0 and the loop exits.
            // For example, from 0.4 over 1 s it is 0.2 at half a second.
            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
            source2.volume = Mathf.Lerp(startVolume, 0, t);
            yield return null;
        }
        Destroy(source2);
        yield break;
 
    }

    IEnumerator CreateNewStateAtSource1AndFadeIn()
    {
        WwiseClipInfo info = ArmyRobot_HitInBody_Asset.ReturnClip();
        if (info.clipName != "NULL")
        {
            volume = info.volume;
            float fadeTime = ArmyRobot_HitInBody_Asset.ReturnFadeInTime();
            // This target uses the new body clip's volume.
            float targetVolume = volume * busVolume;
            // The body source restarts silently with the new clip, and only its volume ramps.
            // Pitch and loop keep their earlier values.
            audioArmyRobot_HitInBody_Asset.volume = 0;
            audioArmyRobot_HitInBody_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
            audioArmyRobot_HitInBody_Asset.Play();
            float startTime = Time.realtimeSinceStartup;
            // The clamped Lerp hits the target exactly, ending the loop. A zero target skips it.
            while (audioArmyRobot_HitInBody_Asset.volume < targetVolume)
            {
                float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                audioArmyRobot_HitInBody_Asset.volume = Mathf.Lerp(0, targetVolume, t);
                yield return null;
            }
            audioArmyRobot_HitInBody_Asset.volume = targetVolume;
        }
        else
        {
            audioArmyRobot_HitInBody_Asset.volume = 0;
            // With no clip for the new state, the body source is muted and stays so on bus changes.
            volume = 0f;
        }
        yield break;
    }
}
