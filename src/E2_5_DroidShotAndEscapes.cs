/*
 * Plays one sound clip through an AudioSource added in Awake and scales its volume and pitch by an
 * audio bus. Awake configures the source and subscribes to the bus. If the asset names a state
 * group, Awake also subscribes to AudioWrapper state changes. It then calls PlayEvent, which loads
 * the clip from SFX and starts it unless its name is "NULL". A change to a new state starts two
 * coroutines that fade a temporary copy of the old sound out and the reloaded clip in, and
 * OnDestroy removes the subscriptions.
 */
using UnityEngine;
using System.Collections;

public class E2_5_DroidShotAndEscapes : AudioEvent
{
	
	/// <summary>
	/// Overwritten by every Awake, so it refers to the most recent instance.
	/// </summary>
	public static E2_5_DroidShotAndEscapes instance;
	
	/// <summary>
	/// Guards PlayEvent, so calls made before Awake finishes setup play nothing.
	/// </summary>
	public bool init = false;
	private AudioSource audioE2_5_DroidShotAndEscapes_Asset;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState= string.Empty;
	
	/// <summary>
	/// The clip's own volume before bus scaling; the source's volume is volume * busVolume.
	/// </summary>
	private float volume = 1f;
	private float busVolume = 1f;
	private float pitch = 1f;
	/// <summary>
	/// Latest bus factors, stored so PlayEvent and the fade-in apply them to a newly loaded clip.
	/// </summary>
	private float busPitch = 1f;
	
	public void Awake ()
	{
		instance = this;

		audioE2_5_DroidShotAndEscapes_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_5_DroidShotAndEscapes_Asset.maxDistance = E2_5_DroidShotAndEscapes_Asset.ReturnAttenuation();
		audioE2_5_DroidShotAndEscapes_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioE2_5_DroidShotAndEscapes_Asset.spread = 20;
		audioE2_5_DroidShotAndEscapes_Asset.playOnAwake = false;

		AudioBus bus = E2_5_DroidShotAndEscapes_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;

		stateGroupName = E2_5_DroidShotAndEscapes_Asset.ReturnStateGroupName();

		// The group name from the asset is replaced with the class name, which is what
		// StateUpdated matches. When PlayEvent finds a clip, clip.loop overrides this loop
		// setting.
		if(stateGroupName != string.Empty) {
			stateGroupName = "E2_5_DroidShotAndEscapes";
			audioE2_5_DroidShotAndEscapes_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}

		init = true;
		// Placed after init = true so the initial play is not skipped.
		PlayEvent();
	}

	public void OnDestroy ()
	{
		AudioBus bus = E2_5_DroidShotAndEscapes_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		// Unsubscribing without a prior subscription is harmless for C# events.
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	public override void PlayEvent()
	{
		if(init==true) {
			WwiseClipInfo clip = E2_5_DroidShotAndEscapes_Asset.ReturnClip();
			if(clip.clipName != "NULL") {
				// Recorded so that a later state equal to the clip's initial state does not
				// trigger a cross-fade.
				lastSavedState = clip.initialStateName;
				audioE2_5_DroidShotAndEscapes_Asset.clip = Resources.Load("SFX/" + clip.clipName) as AudioClip;
				audioE2_5_DroidShotAndEscapes_Asset.volume = clip.volume * busVolume;
				volume = clip.volume;
				audioE2_5_DroidShotAndEscapes_Asset.pitch = clip.pitch * busPitch;
				pitch = clip.pitch;
				audioE2_5_DroidShotAndEscapes_Asset.loop = clip.loop;
				audioE2_5_DroidShotAndEscapes_Asset.Play();
			}
		}
	}

	public void audioE2_5_DroidShotAndEscapes_Asset_Stop ()
	{
		if(audioE2_5_DroidShotAndEscapes_Asset != null) {
			audioE2_5_DroidShotAndEscapes_Asset.Stop();
		}
	}

	public IEnumerator _audioE2_5_DroidShotAndEscapes_Asset_Stop (float speed)
	{
		float startVol = audioE2_5_DroidShotAndEscapes_Asset.volume;
		// Steps by Time.deltaTime / speed each frame: from volume 1 with speed 0.5 the fade lasts
		// 0.5 s. MoveTowards reaches exactly 0, so the loop ends and the source stops.
		while (audioE2_5_DroidShotAndEscapes_Asset.volume != 0f)
		{
			startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1f / speed));
			audioE2_5_DroidShotAndEscapes_Asset.volume = startVol;
			yield return null;
		}
		audioE2_5_DroidShotAndEscapes_Asset.Stop();
	}

	/// <summary>
	/// The delay runs in scaled time through WaitForSeconds.
	/// </summary>
	public IEnumerator PlaySourceOnDelay (AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}

	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioE2_5_DroidShotAndEscapes_Asset != null) {
			audioE2_5_DroidShotAndEscapes_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}

	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioE2_5_DroidShotAndEscapes_Asset != null) {
			// Rescales from the stored clip volume, not the current source volume, so repeated bus
			// changes do not compound.
			audioE2_5_DroidShotAndEscapes_Asset.volume = newVolume * volume;
		}
		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state)
	{
		if(stateGroupName == group) {
			if(lastSavedState != state) {
				// Shift must start first: each coroutine runs synchronously to its first yield, so
				// the copy takes the old clip, time and volume before the fade-in replaces the
				// clip and sets volume to 0.
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());
				lastSavedState = state;
			}
		}
	}

	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = E2_5_DroidShotAndEscapes_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_5_DroidShotAndEscapes_Asset.clip;
		source2.Play();
		// Setting time after Play keeps the copy in step with the original.
		source2.time = audioE2_5_DroidShotAndEscapes_Asset.time;
		source2.volume = audioE2_5_DroidShotAndEscapes_Asset.volume;
		source2.pitch = audioE2_5_DroidShotAndEscapes_Asset.pitch;

		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		while(source2.volume > 0)
		{
			// Uses unscaled real time, and Lerp clamps t, so volume reaches 0 once fadeTime has
			// passed and the copy is destroyed. With a start volume of 0 the loop is skipped.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		Destroy(source2);
	}

	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = E2_5_DroidShotAndEscapes_Asset.ReturnClip();
		if(info.clipName != "NULL") {
			volume = info.volume;
			float fadeTime = E2_5_DroidShotAndEscapes_Asset.ReturnFadeInTime();
			// The target is captured once, e.g. volume 0.8 with busVolume 0.5 gives 0.4. Bus
			// changes during the fade are overridden until the final assignment.
			float targetVolume = volume * busVolume;
			audioE2_5_DroidShotAndEscapes_Asset.volume = 0;
			audioE2_5_DroidShotAndEscapes_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioE2_5_DroidShotAndEscapes_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			while(audioE2_5_DroidShotAndEscapes_Asset.volume < (targetVolume))
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_5_DroidShotAndEscapes_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			audioE2_5_DroidShotAndEscapes_Asset.volume = targetVolume;
		}
		else {
			// A "NULL" clip leaves the source silent, and zeroing volume keeps later bus updates
			// at 0.
			audioE2_5_DroidShotAndEscapes_Asset.volume = 0;
			volume = 0;
		}
	}
}
