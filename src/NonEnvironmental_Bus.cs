/*
 * Holds a level under Master_Audio_Bus_Bus in the bus tree. Music_Bus and UI_Bus subscribe to it
 * in their Start. It multiplies the master's level by its own and passes the product on, so a
 * change here reaches both. SetVolume and SetPitch change its own level at once or ramp it after a
 * delay. A counter ends older volume ramps.
 */
using UnityEngine;
using System.Collections;

public class NonEnvironmental_Bus : AudioBus
{
    public static NonEnvironmental_Bus instance;
    /// <summary>
    /// Its own level. volume is this times parentVolume.
    /// </summary>
    private float _volume = 1f;
    /// <summary>
    /// Counts volume changes, so only the newest ramp keeps writing.
    /// </summary>
    private int volumeFade;
    public float volume = 1f;
    public float parentVolume = 1f;
    public float _pitch = 1f;
    public float pitch = 1f;
    public float parentPitch = 1f;


    public NonEnvironmental_Bus()
    {
    }
    public void Awake()
    {
        instance = this;
        // The parent is assumed to be 1 until the master sends a value.
        volume = _volume * 1f;
    }
    public void Start()
    {
        // Start runs after Awake for objects loaded with it, so the master instance is set. Its
        // current level is not read; only later changes arrive.
        Master_Audio_Bus_Bus.instance.OnVolumeAdjustment += AdjustVolumeFromBus;
        Master_Audio_Bus_Bus.instance.OnPitchAdjustment += AdjustPitchFromBus;
    }
    public void AdjustPitchFromBus(float newPitch)
    {
        parentPitch = newPitch;
        pitch = _pitch * newPitch;
        if (OnPitchAdjustment != null)
        {
            OnPitchAdjustment(pitch);
        }
    }
    public void AdjustVolumeFromBus(float newVolume)
    {
        parentVolume = newVolume;
        // For example, a master at 0.5 with an own level of 0.5 sends 0.25 to Music_Bus and
        // UI_Bus.
        volume = _volume * newVolume;
        if (OnVolumeAdjustment != null)
        {
            OnVolumeAdjustment(volume);
        }
    }
    public void SetPitch(float delay, float time, float newPitch)
    {
        // Only a zero delay together with a zero time applies at once. Any other pair goes through
        // the coroutine.
        if (delay == 0 && time == 0)
        {
            _pitch = newPitch;
            pitch = parentPitch *newPitch;
            if (OnPitchAdjustment != null)
            {
                OnPitchAdjustment(pitch);
            }
            return;
        }
        StartCoroutine(AdjustPitchWithDelays(delay, time, newPitch));
    }

    public void SetVolume(float delay, float time, float newVolume)
    {
        // A newer change ends any fade still running.
        volumeFade++;
        if (delay == 0 && time == 0)
        {
            _volume = newVolume;
            volume = parentVolume * newVolume;
            if (OnVolumeAdjustment != null)
            {
                OnVolumeAdjustment(volume);
            }
            return;
        }
        // For example, a ramp tagged 2 stops on its next frame after a later call raises the
        // counter to 3.
        StartCoroutine(AdjustVolumeWithDelays(delay, time, newVolume, volumeFade));
    }
    IEnumerator AdjustPitchWithDelays(float delay, float time, float newPitch)
    {
        yield return new WaitForSeconds(delay);
        float startTime = Time.realtimeSinceStartup;
        float oldPitch = _pitch;
        while (Time.realtimeSinceStartup - startTime < time)
        {
            float t = (Time.realtimeSinceStartup - startTime) / time;
            _pitch = Mathf.Lerp(oldPitch, newPitch, t);
            pitch = parentPitch * _pitch;
            if (OnPitchAdjustment != null)
            {
                OnPitchAdjustment(pitch);
            }
            yield return null;
        }
        _pitch = newPitch;
        pitch = parentPitch * _pitch;
        if (OnPitchAdjustment != null)
        {
            OnPitchAdjustment(pitch);
        }
    }
    IEnumerator AdjustVolumeWithDelays(float delay, float time, float newVolume, int fade)
    {
        // The delay runs on scaled time and the ramp on real time. oldVolume is captured after the
        // wait.
        yield return new WaitForSeconds(delay);
        float startTime = Time.realtimeSinceStartup;
        float oldVolume = _volume;
        while (Time.realtimeSinceStartup - startTime < time)
        {
            if (fade != volumeFade)
            {
                yield break;
            }
            float t = (Time.realtimeSinceStartup - startTime) / time;
            // For example, going from 1 to 0 over 1 s: at 0.25 s, _volume is 0.75.
            _volume = Mathf.Lerp(oldVolume, newVolume, t);
            volume = parentVolume * _volume;
            if (OnVolumeAdjustment != null)
            {
                OnVolumeAdjustment(volume);
            }
            yield return null;
        }
        // A superseded ramp exits without writing its target.
        if (fade != volumeFade)
        {
            yield break;
        }
        _volume = newVolume;
        volume = parentVolume * _volume;
        if (OnVolumeAdjustment != null)
        {
            OnVolumeAdjustment(volume);
        }
    }
}
