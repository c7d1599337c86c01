/*
 * Holds a level under NonEnvironmental_Bus in the bus tree. It multiplies the parent's level by
 * its own and passes the product through the base class events. SetVolume and SetPitch change its
 * own level at once or ramp it after a delay. A counter makes each volume change end any older
 * volume ramp.
 */
using UnityEngine;
using System.Collections;

public class UI_Bus : AudioBus
{
    public static UI_Bus instance;
    /// <summary>
    /// Its own level. volume is this times parentVolume, the parent's last value.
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


    public UI_Bus()
    {
    }
    public void Awake()
    {
        instance = this;
        // The parent is assumed to be 1 until it first sends a value.
        volume = _volume * 1f;
    }
    public void Start()
    {
        // Start runs after Awake for objects loaded with it, so NonEnvironmental_Bus.instance is
        // set. The parent's current level is not read; only later changes arrive.
        NonEnvironmental_Bus.instance.OnVolumeAdjustment += AdjustVolumeFromBus;
        NonEnvironmental_Bus.instance.OnPitchAdjustment += AdjustPitchFromBus;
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
        // For example, a parent at 0.25 with an own level of 0.8 passes on 0.2.
        volume = _volume * newVolume;
        if (OnVolumeAdjustment != null)
        {
            OnVolumeAdjustment(volume);
        }
    }
    public void SetPitch(float delay, float time, float newPitch)
    {
        // Only a zero delay together with a zero time applies at once. Any other pair ramps.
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
        // The ramp keeps the value just raised. Any later SetVolume raises it again, and the ramp
        // quits on its next frame.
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
        // The wait uses scaled time and the ramp uses real time. oldVolume is read after the wait.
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
            // For example, going from 1 to 0.2 over 2 s: at 1 s, t is 0.5 and _volume is 0.6.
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
