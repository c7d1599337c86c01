/*
 * Singleton bus whose effective volume and pitch are its own local levels times the levels pushed
 * from Environmental_Bus. Changes come from the parent through the two FromBus handlers, or
 * locally through SetVolume and SetPitch, which apply at once or ramp in a coroutine. Every change
 * is passed on to listeners through OnVolumeAdjustment or OnPitchAdjustment.
 */
using UnityEngine;
using System.Collections;

public class Ambience_Bus : AudioBus {
	public static Ambience_Bus instance;

	public float volume = 1f;
	private float _volume = 1f;
	/// <summary>
	/// Generation counter: each SetVolume call bumps it, and a running volume fade stops once its
	/// captured copy no longer matches.
	/// </summary>
	private int volumeFade;
	public float parentVolume = 1f;

	public float pitch = 1f;
	public float _pitch = 1f;
	public float parentPitch = 1f;

	public Ambience_Bus() {
	}

	public void Awake() {
		instance = this;
		volume = _volume * 1f;
	}

	/// <summary>
	/// Relies on Environmental_Bus.instance being set before this runs; subscribing here rather
	/// than in Awake lets other objects' Awake set it first.
	/// </summary>
	public void Start() {
		Environmental_Bus.instance.OnVolumeAdjustment += AdjustVolumeFromBus;
		Environmental_Bus.instance.OnPitchAdjustment += AdjustPitchFromBus;
	}

	public void AdjustPitchFromBus(float newPitch) {
		parentPitch = newPitch;
		pitch = _pitch * newPitch;
		if (OnPitchAdjustment != null) {
			OnPitchAdjustment(pitch);
		}
	}

	public void AdjustVolumeFromBus(float newVolume) {
		parentVolume = newVolume;
		volume = _volume * newVolume;
		if (OnVolumeAdjustment != null) {
			OnVolumeAdjustment(volume);
		}
	}

	public void SetPitch(float delay, float time, float newPitch) {
		if (delay == 0 && time == 0) {
			_pitch = newPitch;
			pitch = parentPitch * newPitch;
			if (OnPitchAdjustment != null) {
				OnPitchAdjustment(pitch);
			}
		} else {
			StartCoroutine(AdjustPitchWithDelays(delay, time, newPitch));
		}
	}

	public void SetVolume(float delay, float time, float newVolume) {
		// A newer change ends any fade still running.
		volumeFade++;
		if (delay == 0 && time == 0) {
			_volume = newVolume;
			volume = parentVolume * newVolume;
			if (OnVolumeAdjustment != null) {
				OnVolumeAdjustment(volume);
			}
		} else {
			StartCoroutine(AdjustVolumeWithDelays(delay, time, newVolume, volumeFade));
		}
	}

	private IEnumerator AdjustPitchWithDelays(float delay, float time, float newPitch) {
		yield return new WaitForSeconds(delay);
		float startTime = Time.realtimeSinceStartup;
		float oldPitch = _pitch;
		while ((Time.realtimeSinceStartup - startTime) < time) {
			float t = (Time.realtimeSinceStartup - startTime) / time;
			_pitch = Mathf.Lerp(oldPitch, newPitch, t);
			pitch = parentPitch * _pitch;
			if (OnPitchAdjustment != null) {
				OnPitchAdjustment(pitch);
			}
			yield return null;
		}
		_pitch = newPitch;
		pitch = parentPitch * _pitch;
		if (OnPitchAdjustment != null) {
			OnPitchAdjustment(pitch);
		}
	}

	/// <summary>
	/// The delay waits in scaled time, but the ramp measures unscaled real time. For example, with
	/// old 1, new 0, time 2 and parentVolume 0.8: at 0.5 s t is 0.25, _volume is 0.75 and volume is
	/// 0.6.
	/// </summary>
	private IEnumerator AdjustVolumeWithDelays(float delay, float time, float newVolume, int fade) {
		yield return new WaitForSeconds(delay);
		float startTime = Time.realtimeSinceStartup;
		float oldVolume = _volume;
		while ((Time.realtimeSinceStartup - startTime) < time) {
			if (fade != volumeFade) {
				yield break;
			}
			float t = (Time.realtimeSinceStartup - startTime) / time;
			_volume = Mathf.Lerp(oldVolume, newVolume, t);
			volume = parentVolume * _volume;
			if (OnVolumeAdjustment != null) {
				OnVolumeAdjustment(volume);
			}
			yield return null;
		}
		// Checked again so that a superseded fade which has left its loop does not snap over the
		// newer value.
		if (fade != volumeFade) {
			yield break;
		}
		_volume = newVolume;
		volume = parentVolume * _volume;
		if (OnVolumeAdjustment != null) {
			OnVolumeAdjustment(volume);
		}
	}
}
