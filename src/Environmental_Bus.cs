/*
 * Holds one level in a tree of buses. It listens to Master_Audio_Bus_Bus, multiplies the parent's
 * level by its own, and passes the product on through the base class events, which NPC_Bus and
 * Player_Bus subscribe to. SetVolume and SetPitch change its own level either at once or as a ramp
 * after a delay. Each volume change bumps a counter, so an older ramp stops writing.
 */
using UnityEngine;
using System.Collections;

public class Environmental_Bus : AudioBus
{
    public static Environmental_Bus instance;
    /// <summary>
    /// Its own volume level. The public volume field is this times parentVolume, the last value the
    /// parent sent.
    /// </summary>
    private float _volume = 1f;
    /// <summary>
    /// Counts volume changes. Each ramp keeps the value it started with and compares it every
    /// frame.
    /// </summary>
    private int volumeFade;
    public float volume = 1f;
    public float parentVolume = 1f;
    public float _pitch = 1f;
    public float pitch = 1f;
    public float parentPitch = 1f;


    public Environmental_Bus()
    {
    }
    public void Awake()
    {
        instance = this;
        // The parent is treated as 1 until it first sends a value.
        volume = _volume * 1f;
    }
    public void Start()
    {
        // Unity runs Start after Awake for objects loaded with it, so the parent's instance is
        // already set here. The parent's current level is not read now; only later changes arrive.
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
        // Passing the product on lets a master change reach every level in one call. For example,
        // a master level of 0.5 with an own level of 0.8 sends 0.4 down.
        volume = _volume * newVolume;
        if (OnVolumeAdjustment != null)
        {
            OnVolumeAdjustment(volume);
        }
    }
    public void SetPitch(float delay, float time, float newPitch)
    {
        // Only a zero delay together with a zero time sets the pitch at once. Any other pair goes
        // through the coroutine.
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
        // The ramp is tagged with the counter value just raised. For example, a ramp tagged 3
        // stops at its next frame once a later call raises the counter to 4.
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
        // The delay uses scaled game time, while the ramp below uses real time. The start level is
        // read only after the wait.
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
            // For example, going from 1 to 0 over 2 s: at 0.5 s, t is 0.25 and _volume is 0.75.
            _volume = Mathf.Lerp(oldVolume, newVolume, t);
            volume = parentVolume * _volume;
            if (OnVolumeAdjustment != null)
            {
                OnVolumeAdjustment(volume);
            }
            yield return null;
        }
        // A cancelled ramp exits without writing its target, so the newer value stands.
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
