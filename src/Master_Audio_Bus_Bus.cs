/*
 * Forms the root of the bus tree. Environmental_Bus and NonEnvironmental_Bus subscribe to its
 * events in their Start, so its volume and pitch reach every level below. SetVolume and SetPitch
 * change its own level at once or ramp it after a delay, and each volume change bumps a counter so
 * an older ramp stops writing.
 */
using UnityEngine;
using System.Collections;

public class Master_Audio_Bus_Bus : AudioBus
{
    public static Master_Audio_Bus_Bus instance;
    /// <summary>
    /// Its own volume level. volume is this times parentVolume.
    /// </summary>
    private float _volume = 1f;
    /// <summary>
    /// Counts volume changes. A ramp runs only while its tag still equals this counter.
    /// </summary>
    private int volumeFade;
    public float volume = 1f;
    public float parentVolume = 1f;
    public float _pitch = 1f;
    public float pitch = 1f;
    public float parentPitch = 1f;


    public Master_Audio_Bus_Bus()
    {
    }
    public void Awake()
    {
        instance = this;
        // The parent factor is taken as 1 at start.
        volume = _volume * 1f;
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
    /// <summary>
    /// This class subscribes to no other bus, so parentVolume and parentPitch stay 1 unless
    /// something calls these methods directly.
    /// </summary>
    public void AdjustVolumeFromBus(float newVolume)
    {
        parentVolume = newVolume;
        // For example, when the master moves from 1 to 0.5, both child buses receive 0.5 in the
        // same call and rebroadcast their own products.
        volume = _volume * newVolume;
        if (OnVolumeAdjustment != null)
        {
            OnVolumeAdjustment(volume);
        }
    }
    public void SetPitch(float delay, float time, float newPitch)
    {
        // Only a zero delay together with a zero time applies at once. Any other pair starts a
        // coroutine.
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
        // For example, SetVolume(0, 2, 0) tags its ramp 1. A later SetVolume(0, 0, 1) raises the
        // counter to 2, and the ramp quits on its next frame.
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
        // The wait runs on scaled time and the ramp on real time. The start level is taken after
        // the wait.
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
            // For example, going from 0.2 to 1 over 4 s: at 1 s, t is 0.25 and _volume is 0.4.
            _volume = Mathf.Lerp(oldVolume, newVolume, t);
            volume = parentVolume * _volume;
            if (OnVolumeAdjustment != null)
            {
                OnVolumeAdjustment(volume);
            }
            yield return null;
        }
        // A superseded ramp leaves without writing its target.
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
