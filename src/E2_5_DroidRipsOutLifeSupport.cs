/*
 * Plays two sound clips on one object, each through its own AudioSource, and keeps their volume
 * and pitch tied to a shared audio bus. Awake creates both sources and subscribes to the bus. When
 * the slow-down asset names a state group, Awake also subscribes to AudioWrapper state changes. It
 * then calls PlayEvent, which loads and starts each clip whose name is not "NULL". Bus callbacks
 * rescale each source from its stored clip volume and the shared pitch. A new state cross-fades
 * the first source, fading a temporary copy out while the reloaded clip fades in, and OnDestroy
 * removes the subscriptions.
 */
using UnityEngine;
using System.Collections;

public class E2_5_DroidRipsOutLifeSupport : AudioEvent
{
	
	/// <summary>
	/// Each Awake overwrites this, so it refers to the last instance awakened.
	/// </summary>
	public static E2_5_DroidRipsOutLifeSupport instance;
	
	/// <summary>
	/// PlayEvent does nothing until Awake sets this, so calls made before Awake are ignored.
	/// </summary>
	public bool init = false;
	private AudioSource audioSlowDownTime_Asset;
	private AudioSource audioE2_5_DroidRipsOutLifeSupport_Asset;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState= string.Empty;
	
	/// <summary>
	/// Base volume of the first source before the bus factor; the source's volume is this times
	/// busVolume, e.g. 0.8 * 0.5 = 0.4.
	/// </summary>
	private float volume = 1f;
	/// <summary>
	/// Base volume of the second source, kept apart from volume so each source rescales from its
	/// own clip value.
	/// </summary>
	private float lifeSupportVolume = 1f;
	private float busVolume = 1f;
	/// <summary>
	/// One base pitch for both sources; after PlayEvent it holds the second clip's pitch when both
	/// clips are present.
	/// </summary>
	private float pitch = 1f;
	private float busPitch = 1f;
	
	public void Awake ()
	{
		instance = this;

		// Sources are added with playOnAwake off, so nothing sounds until PlayEvent assigns a
		// clip.
		audioSlowDownTime_Asset = gameObject.AddComponent<AudioSource>();
		audioSlowDownTime_Asset.maxDistance = SlowDownTime_Asset.ReturnAttenuation();
		audioSlowDownTime_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioSlowDownTime_Asset.spread = 20;
		audioSlowDownTime_Asset.playOnAwake = false;

		audioE2_5_DroidRipsOutLifeSupport_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_5_DroidRipsOutLifeSupport_Asset.maxDistance = E2_5_DroidRipsOutLifeSupport_Asset.ReturnAttenuation();
		audioE2_5_DroidRipsOutLifeSupport_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioE2_5_DroidRipsOutLifeSupport_Asset.spread = 20;
		audioE2_5_DroidRipsOutLifeSupport_Asset.playOnAwake = false;

		// The bus and the state group both come from the slow-down asset; the second source
		// follows the same bus.
		AudioBus bus = SlowDownTime_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;

		stateGroupName = SlowDownTime_Asset.ReturnStateGroupName();

		// A non-empty group name from the asset is replaced by this class's name, which
		// StateUpdated compares with incoming groups. PlayEvent replaces the loop flag set here
		// with clip.loop when it finds a clip.
		if(stateGroupName != string.Empty) {
			stateGroupName = "E2_5_DroidRipsOutLifeSupport";
			audioSlowDownTime_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}

		init = true;
		// Must follow init = true, or PlayEvent would return without playing.
		PlayEvent();
	}

	public void OnDestroy ()
	{
		AudioBus bus = SlowDownTime_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		// Removing a handler that was never added leaves a C# event unchanged, so this also runs
		// when no state group was set.
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	public override void PlayEvent()
	{
		// Both sources share one lastSavedState, so the second clip's value overwrites the first's
		// when both are present.
		if(init==true) {
			WwiseClipInfo clip = SlowDownTime_Asset.ReturnClip();
			if(clip.clipName != "NULL") {
				lastSavedState = clip.initialStateName;
				// Resources.Load with "as AudioClip" gives null when no clip of that type exists
				// at SFX/<name>.
				audioSlowDownTime_Asset.clip = Resources.Load("SFX/" + clip.clipName) as AudioClip;
				audioSlowDownTime_Asset.volume = clip.volume * busVolume;
				volume = clip.volume;
				audioSlowDownTime_Asset.pitch = clip.pitch * busPitch;
				pitch = clip.pitch;
				audioSlowDownTime_Asset.loop = clip.loop;
				audioSlowDownTime_Asset.Play();
			}
			WwiseClipInfo clip_1 = E2_5_DroidRipsOutLifeSupport_Asset.ReturnClip();
			if(clip_1.clipName != "NULL") {
				lastSavedState = clip_1.initialStateName;
				audioE2_5_DroidRipsOutLifeSupport_Asset.clip = Resources.Load("SFX/" + clip_1.clipName) as AudioClip;
				audioE2_5_DroidRipsOutLifeSupport_Asset.volume = clip_1.volume * busVolume;
				lifeSupportVolume = clip_1.volume;
				audioE2_5_DroidRipsOutLifeSupport_Asset.pitch = clip_1.pitch * busPitch;
				pitch = clip_1.pitch;
				audioE2_5_DroidRipsOutLifeSupport_Asset.loop = clip_1.loop;
				audioE2_5_DroidRipsOutLifeSupport_Asset.Play();
			}
		}
	}

	public void audioSlowDownTime_Asset_Stop ()
	{
		if(audioSlowDownTime_Asset != null) {
			audioSlowDownTime_Asset.Stop();
		}
	}

	public IEnumerator _audioSlowDownTime_Asset_Stop (float speed)
	{
		// Each frame steps startVol toward zero by Time.deltaTime / speed, so speed is seconds per
		// unit of volume: from 0.6 with speed 2 the fade takes 1.2 s. MoveTowards lands exactly on
		// 0, which ends the loop before Stop.
		float startVol = audioSlowDownTime_Asset.volume;
		while (audioSlowDownTime_Asset.volume != 0f)
		{
			startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1f / speed));
			audioSlowDownTime_Asset.volume = startVol;
			yield return null;
		}
		audioSlowDownTime_Asset.Stop();
	}

	public void audioE2_5_DroidRipsOutLifeSupport_Asset_Stop ()
	{
		if(audioE2_5_DroidRipsOutLifeSupport_Asset != null) {
			audioE2_5_DroidRipsOutLifeSupport_Asset.Stop();
		}
	}

	public IEnumerator _audioE2_5_DroidRipsOutLifeSupport_Asset_Stop (float speed)
	{
		float startVol = audioE2_5_DroidRipsOutLifeSupport_Asset.volume;
		while (audioE2_5_DroidRipsOutLifeSupport_Asset.volume != 0f)
		{
			startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1f / speed));
			audioE2_5_DroidRipsOutLifeSupport_Asset.volume = startVol;
			yield return null;
		}
		audioE2_5_DroidRipsOutLifeSupport_Asset.Stop();
	}

	/// <summary>
	/// Waits the given seconds of scaled time, then plays whichever source is passed in.
	/// </summary>
	public IEnumerator PlaySourceOnDelay (AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}

	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioSlowDownTime_Asset != null) {
			audioSlowDownTime_Asset.pitch = newPitch * pitch;
		}
		if(audioE2_5_DroidRipsOutLifeSupport_Asset != null) {
			audioE2_5_DroidRipsOutLifeSupport_Asset.pitch = newPitch * pitch;
		}
		// Stored so the next PlayEvent applies the same bus pitch to a newly loaded clip.
		busPitch = newPitch;
	}

	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioSlowDownTime_Asset != null) {
			// Each source scales its own stored base volume; busVolume is kept for PlayEvent and
			// the fade-in target.
			audioSlowDownTime_Asset.volume = newVolume * volume;
		}
		if(audioE2_5_DroidRipsOutLifeSupport_Asset != null) {
			audioE2_5_DroidRipsOutLifeSupport_Asset.volume = newVolume * lifeSupportVolume;
		}
		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state)
	{
		// Only a different state in this class's group starts a cross-fade; repeating the saved
		// state does nothing.
		if(stateGroupName == group) {
			if(lastSavedState != state) {
				// Order matters: StartCoroutine runs each routine up to its first yield at once.
				// The copy therefore captures the old clip, time and volume before the fade-in
				// swaps the clip and zeroes the volume.
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());
				lastSavedState = state;
			}
		}
	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		// The fade-out uses the asset's fade-in time, so both halves of the cross-fade last the
		// same.
		float fadeTime = SlowDownTime_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioSlowDownTime_Asset.clip;
		source2.Play();
		// Time is set after Play so the copy continues from the original's playback position.
		source2.time = audioSlowDownTime_Asset.time;
		source2.volume = audioSlowDownTime_Asset.volume;
		source2.pitch = audioSlowDownTime_Asset.pitch;

		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		while(source2.volume > 0)
		{
			// Real time is used, so the fade ignores Time.timeScale. Lerp clamps t to 0..1: with
			// fadeTime 2 and start volume 0.6, volume is 0.3 after 1 s and 0 after 2 s, which ends
			// the loop and destroys the copy.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		Destroy(source2);
	}

	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		// Clip info is read again from the asset; the source's pitch and loop are left as they
		// were.
		WwiseClipInfo info = SlowDownTime_Asset.ReturnClip();
		if(info.clipName != "NULL") {
			volume = info.volume;
			float fadeTime = SlowDownTime_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			// Zeroing volume before Play starts the new clip silent.
			audioSlowDownTime_Asset.volume = 0;
			audioSlowDownTime_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioSlowDownTime_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			// targetVolume is fixed at the start, so bus changes during the fade are overwritten
			// each frame until it ends; with a target of 0 the loop is skipped.
			while(audioSlowDownTime_Asset.volume < (targetVolume))
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioSlowDownTime_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			audioSlowDownTime_Asset.volume = targetVolume;
		}
		else {
			// With no clip the source is silenced and its base volume zeroed, so later bus
			// adjustments keep it at 0.
			audioSlowDownTime_Asset.volume = 0;
			volume = 0;
		}
	}
}
