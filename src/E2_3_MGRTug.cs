/*
 * Plays one event sound on an AudioSource that this component adds to its GameObject. It keeps the
 * source's volume and pitch equal to the clip's own values times the values an audio bus pushes
 * through its events. Awake configures the source, hooks the bus and, when a state group is
 * returned, global state changes, then plays at once. On a state change for its group, the current
 * sound moves to a temporary source that fades out while the main source restarts on the newly
 * returned clip and fades in.
 */
using UnityEngine;

public class E2_3_MGRTug : AudioEvent
{
	public static E2_3_MGRTug instance;
	public bool init;
	private AudioSource audioE2_3_MGRTug_Asset;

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
			audioE2_3_MGRTug_Asset = gameObject.AddComponent<AudioSource>();
			audioE2_3_MGRTug_Asset.maxDistance = E2_3_MGRTug_Asset.ReturnAttenuation();
			audioE2_3_MGRTug_Asset.rolloffMode = AudioRolloffMode.Custom;
			audioE2_3_MGRTug_Asset.spread = 20.0f;
			audioE2_3_MGRTug_Asset.playOnAwake = false;

			AudioBus eventBus = E2_3_MGRTug_Asset.ReturnBusInstance();
			eventBus.OnVolumeAdjustment += this.AdjustVolumeFromBus;
			eventBus.OnPitchAdjustment += this.AdjustPitchFromBus;

			stateGroupName = E2_3_MGRTug_Asset.ReturnStateGroupName();
			// A non-empty group name from the asset is replaced by the class name, so StateUpdated
			// only reacts to changes sent under that name. Loop is forced on here, but PlayEvent
			// then sets it from the clip info whenever a clip plays.
			if (stateGroupName != string.Empty) {
				stateGroupName = "E2_3_MGRTug";
				audioE2_3_MGRTug_Asset.loop = true;
				AudioWrapper.OnStateChange += this.StateUpdated;
			}
			
			// init must be true before PlayEvent, which does nothing while it is false.
			init = true;
			PlayEvent ();
		}
	}

	public void OnDestroy ()
	{
		AudioBus eventBus = E2_3_MGRTug_Asset.ReturnBusInstance();
		eventBus.OnVolumeAdjustment -= this.AdjustVolumeFromBus;
		eventBus.OnPitchAdjustment -= this.AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= this.StateUpdated;
	}

	public override void PlayEvent()
	{ 
		if (init) {
			WwiseClipInfo info = E2_3_MGRTug_Asset.ReturnClip();
			// A clip name of "NULL" means no clip: nothing is loaded or played, and the stored
			// base volume and pitch keep their previous values.
			if (info.clipName != "NULL") {
				lastSavedState = info.initialStateName;

				audioE2_3_MGRTug_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
				// Example: info.volume 0.8 with busVolume 0.5 gives 0.4 on the source; the
				// unscaled 0.8 is stored so bus callbacks can rescale it.
				audioE2_3_MGRTug_Asset.volume = info.volume * busVolume;
				volume = info.volume;
				audioE2_3_MGRTug_Asset.pitch = info.pitch * busPitch;
				pitch = info.pitch;
				audioE2_3_MGRTug_Asset.loop = info.loop;
				audioE2_3_MGRTug_Asset.Play();
			}
		}
	}/*PlayEvent*/

	public void audioE2_3_MGRTug_Asset_Stop () {
		if (audioE2_3_MGRTug_Asset != null) {
			audioE2_3_MGRTug_Asset.Stop ();
		}
	}
	
	public System.Collections.IEnumerator _audioE2_3_MGRTug_Asset_Stop (float speed) {
		float startVol = audioE2_3_MGRTug_Asset.volume;
		// MoveTowards lowers the volume by deltaTime/speed each frame and lands exactly on 0,
		// which ends the loop. So speed is the seconds a fade from full volume takes: speed 2 from
		// volume 0.5 takes about 1 second.
		while (audioE2_3_MGRTug_Asset.volume != 0) {
			startVol = Mathf.MoveTowards (startVol, 0, Time.deltaTime * (1/speed));
			audioE2_3_MGRTug_Asset.volume = startVol;
			yield return null;
		}
		audioE2_3_MGRTug_Asset.Stop();
	}
	
	public System.Collections.IEnumerator PlaySourceOnDelay (AudioSource s, float delay) {
		yield return new WaitForSeconds (delay);
		s.Play ();
	}
	
	public void AdjustPitchFromBus(float newPitch) {
		if (audioE2_3_MGRTug_Asset != null)
			audioE2_3_MGRTug_Asset.pitch = newPitch*pitch;
		
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume) {
		if (audioE2_3_MGRTug_Asset != null)
			audioE2_3_MGRTug_Asset.volume = newVolume*volume;
		
		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state) {
		if (stateGroupName == group && lastSavedState != state) {
			// StartCoroutine runs the fade-out up to its first yield immediately, so its copy of
			// the current clip, position, volume and pitch is taken before the fade-in replaces
			// the clip.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	private System.Collections.IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {
		float fadeTime = E2_3_MGRTug_Asset.ReturnFadeInTime();

		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_3_MGRTug_Asset.clip;
		source2.Play();
		source2.time = audioE2_3_MGRTug_Asset.time;
		source2.volume = audioE2_3_MGRTug_Asset.volume;
		source2.pitch = audioE2_3_MGRTug_Asset.pitch;
		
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
		WwiseClipInfo info = E2_3_MGRTug_Asset.ReturnClip();
		if (info.clipName != "NULL") {
			volume = info.volume;
			float fadeTime = E2_3_MGRTug_Asset.ReturnFadeInTime();
			
			float targetVolume = volume * busVolume;
			audioE2_3_MGRTug_Asset.volume = 0;
			audioE2_3_MGRTug_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioE2_3_MGRTug_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			while (audioE2_3_MGRTug_Asset.volume < targetVolume) {
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_3_MGRTug_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			audioE2_3_MGRTug_Asset.volume = targetVolume;
		} else {
			audioE2_3_MGRTug_Asset.volume = 0;
			volume = 0;
		}
	}

}
