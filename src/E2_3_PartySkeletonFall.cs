/*
 * Controls a single event sound through its own AudioSource. The source's volume and pitch are
 * always the clip's base values times the current bus values, and those base and bus values are
 * kept in fields so either side can change later. Startup in Awake configures the source,
 * subscribes to the bus and optional state events, and plays the first clip. A state change for
 * this object's group triggers a crossfade between the old clip, moved to a throwaway source, and
 * a newly fetched clip on the main source.
 */
using UnityEngine;

public class E2_3_PartySkeletonFall : AudioEvent
{
	public static E2_3_PartySkeletonFall instance;
	public bool init;
	private AudioSource audioE2_3_PartySkeletonFall_Asset;

	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty; 
	private float volume = 1.0f;
	private float busVolume = 1.0f;
	private float pitch = 1.0f;
	private float busPitch = 1.0f;

	public void Awake () 
	{
		instance = this;
		{
			audioE2_3_PartySkeletonFall_Asset = gameObject.AddComponent<AudioSource>();
			audioE2_3_PartySkeletonFall_Asset.maxDistance = E2_3_PartySkeletonFall_Asset.ReturnAttenuation();
			audioE2_3_PartySkeletonFall_Asset.rolloffMode = AudioRolloffMode.Custom;
			audioE2_3_PartySkeletonFall_Asset.spread = 20.0f;
			// With playOnAwake off, nothing sounds until PlayEvent has assigned the clip and
			// levels.
			audioE2_3_PartySkeletonFall_Asset.playOnAwake = false;

			AudioBus eventBus = E2_3_PartySkeletonFall_Asset.ReturnBusInstance();
			eventBus.OnVolumeAdjustment += this.AdjustVolumeFromBus;
			eventBus.OnPitchAdjustment += this.AdjustPitchFromBus;

			// A state group name that comes back empty leaves this object unsubscribed from state
			// changes, so StateUpdated is never called for it.
			stateGroupName = E2_3_PartySkeletonFall_Asset.ReturnStateGroupName();
			if (stateGroupName != string.Empty) {
				stateGroupName = "E2_3_PartySkeletonFall";
				audioE2_3_PartySkeletonFall_Asset.loop = true;
				AudioWrapper.OnStateChange += this.StateUpdated;
			}
			
			init = true;
			PlayEvent ();
		}
	}

	public void OnDestroy ()
	{
		AudioBus eventBus = E2_3_PartySkeletonFall_Asset.ReturnBusInstance();
		eventBus.OnVolumeAdjustment -= this.AdjustVolumeFromBus;
		eventBus.OnPitchAdjustment -= this.AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= this.StateUpdated;
	}

	public override void PlayEvent()
	{ 
		if (init) {
			WwiseClipInfo info = E2_3_PartySkeletonFall_Asset.ReturnClip();
			if (info.clipName != "NULL") {
				lastSavedState = info.initialStateName;

				// Clips are loaded by name from a Resources "SFX" folder; a name with no matching
				// asset leaves the clip null.
				audioE2_3_PartySkeletonFall_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
				audioE2_3_PartySkeletonFall_Asset.volume = info.volume * busVolume;
				volume = info.volume;
				// Pitch follows the same rule as volume: the clip pitch times the last bus pitch,
				// with the unscaled value kept for AdjustPitchFromBus.
				audioE2_3_PartySkeletonFall_Asset.pitch = info.pitch * busPitch;
				pitch = info.pitch;
				audioE2_3_PartySkeletonFall_Asset.loop = info.loop;
				audioE2_3_PartySkeletonFall_Asset.Play();
			}
		}
	}/*PlayEvent*/

	public void audioE2_3_PartySkeletonFall_Asset_Stop () {
		if (audioE2_3_PartySkeletonFall_Asset != null) {
			audioE2_3_PartySkeletonFall_Asset.Stop ();
		}
	}
	
	public System.Collections.IEnumerator _audioE2_3_PartySkeletonFall_Asset_Stop (float speed) {
		float startVol = audioE2_3_PartySkeletonFall_Asset.volume;
		while (audioE2_3_PartySkeletonFall_Asset.volume != 0) {
			startVol = Mathf.MoveTowards (startVol, 0, Time.deltaTime * (1/speed));
			audioE2_3_PartySkeletonFall_Asset.volume = startVol;
			yield return null;
		}
		audioE2_3_PartySkeletonFall_Asset.Stop();
	}
	
	public System.Collections.IEnumerator PlaySourceOnDelay (AudioSource s, float delay) {
		yield return new WaitForSeconds (delay);
		// WaitForSeconds counts scaled game time, so the delay grows when Time.timeScale is below
		// 1.
		s.Play ();
	}
	
	public void AdjustPitchFromBus(float newPitch) {
		if (audioE2_3_PartySkeletonFall_Asset != null)
			audioE2_3_PartySkeletonFall_Asset.pitch = newPitch*pitch;
		
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume) {
		if (audioE2_3_PartySkeletonFall_Asset != null)
			audioE2_3_PartySkeletonFall_Asset.volume = newVolume*volume;
		
		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state) {
		if (stateGroupName == group && lastSavedState != state) {
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	private System.Collections.IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {
		float fadeTime = E2_3_PartySkeletonFall_Asset.ReturnFadeInTime();

		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_3_PartySkeletonFall_Asset.clip;
		source2.Play();
		source2.time = audioE2_3_PartySkeletonFall_Asset.time;
		source2.volume = audioE2_3_PartySkeletonFall_Asset.volume;
		source2.pitch = audioE2_3_PartySkeletonFall_Asset.pitch;
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while (source2.volume > 0) {
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		Destroy (source2);
	}
	
	private System.Collections.IEnumerator CreateNewStateAtSource1AndFadeIn() {
		// The clip info is fetched again here rather than reused, so the fade-in plays whatever
		// ReturnClip gives at the moment of the change.
		WwiseClipInfo info = E2_3_PartySkeletonFall_Asset.ReturnClip();
		if (info.clipName != "NULL") {
			volume = info.volume;
			float fadeTime = E2_3_PartySkeletonFall_Asset.ReturnFadeInTime();
			
			// The target is fixed when the fade starts, so a bus volume change during the fade is
			// overwritten once the fade finishes.
			float targetVolume = volume * busVolume;
			audioE2_3_PartySkeletonFall_Asset.volume = 0;
			audioE2_3_PartySkeletonFall_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioE2_3_PartySkeletonFall_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			while (audioE2_3_PartySkeletonFall_Asset.volume < targetVolume) {
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_3_PartySkeletonFall_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			// The loop can stop at a value that Lerp reaches only approximately, so the exact
			// target is set afterwards; a target of 0 skips the loop entirely.
			audioE2_3_PartySkeletonFall_Asset.volume = targetVolume;
		} else {
			// With no clip, the base volume becomes 0 as well, so later bus volume changes keep
			// the source silent.
			audioE2_3_PartySkeletonFall_Asset.volume = 0;
			volume = 0;
		}
	}

}
