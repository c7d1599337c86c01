/*
 * Plays one sound asset through an AudioSource that the component adds to its own GameObject, and
 * starts it as soon as Awake has set the source up. The volume and pitch it aims for are the
 * clip's own value times the latest bus value. PlayEvent, the two bus handlers and the fade-in
 * therefore keep the clip factor and the bus factor in separate fields. When the asset reports a
 * state group, a state change cross-fades: a temporary second source carries on the old sound
 * while fading out, and the main source fades in the clip the asset now returns.
 */
using System.Collections;
using UnityEngine;
public class Area1_MotionSensorFireMachinegun : AudioEvent
{
	/// <summary>
	/// Set by each Awake, so it points at the most recently awakened instance.
	/// </summary>
	public static Area1_MotionSensorFireMachinegun instance;
	public bool init;
	private AudioSource audiogun_rifle_big_blast_50_cal_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	/// <summary>
	/// Clip and bus factors are kept apart so either can change while the other is reapplied: with
	/// clip volume 0.8 and bus volume 0.5 the source plays at 0.4.
	/// </summary>
	private float volume = 1f;
	private float busVolume = 1f;
	private float pitch = 1f;
	private float busPitch = 1f;
	public void Awake()
	{
		instance = this;
		audiogun_rifle_big_blast_50_cal_Asset = base.gameObject.AddComponent<AudioSource>();
		audiogun_rifle_big_blast_50_cal_Asset.maxDistance = gun_rifle_big_blast_50_cal_Asset.ReturnAttenuation();
		audiogun_rifle_big_blast_50_cal_Asset.rolloffMode = AudioRolloffMode.Custom;
		audiogun_rifle_big_blast_50_cal_Asset.spread = 20f;
		audiogun_rifle_big_blast_50_cal_Asset.playOnAwake = false;
		AudioBus audioBus = gun_rifle_big_blast_50_cal_Asset.ReturnBusInstance();
		audioBus.OnVolumeAdjustment += AdjustVolumeFromBus;
		audioBus.OnPitchAdjustment += AdjustPitchFromBus;
		stateGroupName = gun_rifle_big_blast_50_cal_Asset.ReturnStateGroupName();
		// A non-empty group name from the asset is replaced by this class's name, and StateUpdated
		// compares incoming groups against that replacement. Looping set here lasts only until
		// PlayEvent finds a clip, because PlayEvent then sets loop from the clip info.
		if (stateGroupName != string.Empty)
		{
			stateGroupName = "Area1_MotionSensorFireMachinegun";
			audiogun_rifle_big_blast_50_cal_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		// Must be set before PlayEvent, which does nothing while init is false.
		init = true;
		PlayEvent();
	}
	public void OnDestroy()
	{
		AudioBus audioBus = gun_rifle_big_blast_50_cal_Asset.ReturnBusInstance();
		audioBus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		audioBus.OnPitchAdjustment -= AdjustPitchFromBus;
		// Removing StateUpdated also works when Awake never added it, since removing a delegate
		// that is not subscribed leaves a C# event unchanged.
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	public override void PlayEvent()
	{
		if (init)
		{
			WwiseClipInfo wwiseClipInfo = gun_rifle_big_blast_50_cal_Asset.ReturnClip();
			if (wwiseClipInfo.clipName != "NULL")
			{
				// Stores the starting state so StateUpdated ignores a change to the state that is
				// already playing.
				lastSavedState = wwiseClipInfo.initialStateName;
				audiogun_rifle_big_blast_50_cal_Asset.clip = Resources.Load("SFX/" + wwiseClipInfo.clipName) as AudioClip;
				audiogun_rifle_big_blast_50_cal_Asset.volume = wwiseClipInfo.volume * busVolume;
				volume = wwiseClipInfo.volume;
				audiogun_rifle_big_blast_50_cal_Asset.pitch = wwiseClipInfo.pitch * busPitch;
				pitch = wwiseClipInfo.pitch;
				audiogun_rifle_big_blast_50_cal_Asset.loop = wwiseClipInfo.loop;
				audiogun_rifle_big_blast_50_cal_Asset.Play();
			}
		}
	}
	public void audiogun_rifle_big_blast_50_cal_Asset_Stop()
	{
		if (audiogun_rifle_big_blast_50_cal_Asset != null)
		{
			audiogun_rifle_big_blast_50_cal_Asset.Stop();
		}
	}
	/// <summary>
	/// Fades the main source to silence and then stops it. speed is the number of seconds a fade
	/// from volume 1 takes: with speed 2 the volume drops 0.5 per second, so 0.8 reaches 0 after
	/// 1.6 seconds. MoveTowards never overshoots 0, so the loop ends.
	/// </summary>
	public IEnumerator _audiogun_rifle_big_blast_50_cal_Asset_Stop(float speed)
	{
		float startVol = audiogun_rifle_big_blast_50_cal_Asset.volume;
		while (audiogun_rifle_big_blast_50_cal_Asset.volume != 0f)
		{
			startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1f / speed));
			audiogun_rifle_big_blast_50_cal_Asset.volume = startVol;
			yield return null;
		}
		audiogun_rifle_big_blast_50_cal_Asset.Stop();
	}
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	public void AdjustPitchFromBus(float newPitch)
	{
		if (audiogun_rifle_big_blast_50_cal_Asset != null)
		{
			audiogun_rifle_big_blast_50_cal_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	public void AdjustVolumeFromBus(float newVolume)
	{
		if (audiogun_rifle_big_blast_50_cal_Asset != null)
		{
			audiogun_rifle_big_blast_50_cal_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}
	/// <summary>
	/// Reacts only to this component's group and only to a new state. Order matters: StartCoroutine
	/// runs a coroutine up to its first yield. The fade-out therefore copies the old clip, time and
	/// volume before the fade-in zeroes the volume and swaps the clip.
	/// </summary>
	public void StateUpdated(string group, string state)
	{
		if (stateGroupName == group && lastSavedState != state)
		{
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = gun_rifle_big_blast_50_cal_Asset.ReturnFadeInTime();
		AudioSource source2 = base.gameObject.AddComponent<AudioSource>();
		source2.clip = audiogun_rifle_big_blast_50_cal_Asset.clip;
		source2.Play();
		source2.time = audiogun_rifle_big_blast_50_cal_Asset.time;
		source2.volume = audiogun_rifle_big_blast_50_cal_Asset.volume;
		source2.pitch = audiogun_rifle_big_blast_50_cal_Asset.pitch;
		// realtimeSinceStartup ignores Time.timeScale, so the fade lasts fadeTime real seconds
		// even while game time is scaled. Lerp clamps t: with fadeTime 2, one second in gives t
		// 0.5 and half of startVolume.
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while (source2.volume > 0f)
		{
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0f, t);
			yield return null;
		}
		Object.Destroy(source2);
	}
	private IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = gun_rifle_big_blast_50_cal_Asset.ReturnClip();
		if (info.clipName != "NULL")
		{
			volume = info.volume;
			float fadeTime = gun_rifle_big_blast_50_cal_Asset.ReturnFadeInTime();
			// The target includes the current bus volume: a clip volume of 0.6 on a bus at 0.5
			// fades in to 0.3.
			float targetVolume = volume * busVolume;
			audiogun_rifle_big_blast_50_cal_Asset.volume = 0f;
			audiogun_rifle_big_blast_50_cal_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audiogun_rifle_big_blast_50_cal_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			while (audiogun_rifle_big_blast_50_cal_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audiogun_rifle_big_blast_50_cal_Asset.volume = Mathf.Lerp(0f, targetVolume, t);
				yield return null;
			}
			audiogun_rifle_big_blast_50_cal_Asset.volume = targetVolume;
		}
		else
		{
			// With no clip for the new state, the stored clip volume is zeroed, so later bus
			// volume changes keep the source silent.
			audiogun_rifle_big_blast_50_cal_Asset.volume = 0f;
			volume = 0f;
		}
	}
}
