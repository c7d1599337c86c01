/*
 * Manages one event sound on an AudioSource that it adds itself. It multiplies the clip's volume
 * and pitch by the bus values received through AdjustVolumeFromBus and AdjustPitchFromBus. Awake
 * sets up everything and calls PlayEvent once init is true. StateUpdated reacts to matching state
 * changes by starting two coroutines: one fades a copy of the old sound out and destroys it, the
 * other restarts the main source on the new clip and fades it in.
 */
using UnityEngine;

public class E2_3_PoundGoldWire : AudioEvent
{
	public static E2_3_PoundGoldWire instance;
	public bool init;
	private AudioSource audioE2_3_PoundGoldWire_Asset;

	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty; 
	private float volume = 1.0f;
	private float busVolume = 1.0f;
	private float pitch = 1.0f;
	private float busPitch = 1.0f;

	public void Awake () 
	{
		// Each Awake overwrites the static instance, so it refers to the most recently awakened
		// object of this type.
		instance = this;
		{
			audioE2_3_PoundGoldWire_Asset = gameObject.AddComponent<AudioSource>();
			audioE2_3_PoundGoldWire_Asset.maxDistance = E2_3_PoundGoldWire_Asset.ReturnAttenuation();
			audioE2_3_PoundGoldWire_Asset.rolloffMode = AudioRolloffMode.Custom;
			audioE2_3_PoundGoldWire_Asset.spread = 20.0f;
			audioE2_3_PoundGoldWire_Asset.playOnAwake = false;

			AudioBus eventBus = E2_3_PoundGoldWire_Asset.ReturnBusInstance();
			eventBus.OnVolumeAdjustment += this.AdjustVolumeFromBus;
			eventBus.OnPitchAdjustment += this.AdjustPitchFromBus;

			stateGroupName = E2_3_PoundGoldWire_Asset.ReturnStateGroupName();
			if (stateGroupName != string.Empty) {
				// When a state group exists, the source is set to loop, but PlayEvent overrides
				// loop with the clip info's value whenever it plays a clip.
				stateGroupName = "E2_3_PoundGoldWire";
				audioE2_3_PoundGoldWire_Asset.loop = true;
				AudioWrapper.OnStateChange += this.StateUpdated;
			}
			
			init = true;
			PlayEvent ();
		}
	}

	public void OnDestroy ()
	{
		AudioBus eventBus = E2_3_PoundGoldWire_Asset.ReturnBusInstance();
		eventBus.OnVolumeAdjustment -= this.AdjustVolumeFromBus;
		eventBus.OnPitchAdjustment -= this.AdjustPitchFromBus;
		// These removals mirror the subscriptions made in Awake, so the bus and state events stop
		// calling into this object once it is destroyed.
		AudioWrapper.OnStateChange -= this.StateUpdated;
	}

	public override void PlayEvent()
	{ 
		if (init) {
			WwiseClipInfo info = E2_3_PoundGoldWire_Asset.ReturnClip();
			if (info.clipName != "NULL") {
				// Only the clip name "NULL" skips playback; every other name is loaded and played
				// with the scaled volume and pitch.
				lastSavedState = info.initialStateName;

				audioE2_3_PoundGoldWire_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
				audioE2_3_PoundGoldWire_Asset.volume = info.volume * busVolume;
				volume = info.volume;
				audioE2_3_PoundGoldWire_Asset.pitch = info.pitch * busPitch;
				pitch = info.pitch;
				audioE2_3_PoundGoldWire_Asset.loop = info.loop;
				audioE2_3_PoundGoldWire_Asset.Play();
			}
		}
	}/*PlayEvent*/

	public void audioE2_3_PoundGoldWire_Asset_Stop () {
		// The null check lets this be called before Awake has created the source.
		if (audioE2_3_PoundGoldWire_Asset != null) {
			audioE2_3_PoundGoldWire_Asset.Stop ();
		}
	}
	
	public System.Collections.IEnumerator _audioE2_3_PoundGoldWire_Asset_Stop (float speed) {
		float startVol = audioE2_3_PoundGoldWire_Asset.volume;
		// The loop exits only when volume is exactly 0, which MoveTowards guarantees because it
		// returns the target once the remaining distance fits within a step.
		while (audioE2_3_PoundGoldWire_Asset.volume != 0) {
			startVol = Mathf.MoveTowards (startVol, 0, Time.deltaTime * (1/speed));
			audioE2_3_PoundGoldWire_Asset.volume = startVol;
			yield return null;
		}
		audioE2_3_PoundGoldWire_Asset.Stop();
	}
	
	public System.Collections.IEnumerator PlaySourceOnDelay (AudioSource s, float delay) {
		yield return new WaitForSeconds (delay);
		s.Play ();
	}
	
	public void AdjustPitchFromBus(float newPitch) {
		if (audioE2_3_PoundGoldWire_Asset != null)
			audioE2_3_PoundGoldWire_Asset.pitch = newPitch*pitch;
		
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume) {
		if (audioE2_3_PoundGoldWire_Asset != null)
			audioE2_3_PoundGoldWire_Asset.volume = newVolume*volume;
		
		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state) {
		if (stateGroupName == group && lastSavedState != state) {
			// The fade-out coroutine must start first so its copy of the clip, position, volume
			// and pitch is taken before the fade-in sets the volume to 0 and replaces the clip.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	private System.Collections.IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {
		// The fade-out reuses the fade-in time, so both halves of the crossfade take the same
		// duration.
		float fadeTime = E2_3_PoundGoldWire_Asset.ReturnFadeInTime();

		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_3_PoundGoldWire_Asset.clip;
		source2.Play();
		source2.time = audioE2_3_PoundGoldWire_Asset.time;
		source2.volume = audioE2_3_PoundGoldWire_Asset.volume;
		// Only clip, playback position, volume and pitch are copied to the temporary source; its
		// other settings keep their defaults.
		source2.pitch = audioE2_3_PoundGoldWire_Asset.pitch;
		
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
		WwiseClipInfo info = E2_3_PoundGoldWire_Asset.ReturnClip();
		if (info.clipName != "NULL") {
			volume = info.volume;
			float fadeTime = E2_3_PoundGoldWire_Asset.ReturnFadeInTime();
			
			// Example: base 0.8 and bus 0.5 give a target of 0.4, reached after fadeTime seconds
			// of real time.
			float targetVolume = volume * busVolume;
			audioE2_3_PoundGoldWire_Asset.volume = 0;
			audioE2_3_PoundGoldWire_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioE2_3_PoundGoldWire_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			while (audioE2_3_PoundGoldWire_Asset.volume < targetVolume) {
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_3_PoundGoldWire_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			audioE2_3_PoundGoldWire_Asset.volume = targetVolume;
		} else {
			// With no clip, the base volume also becomes 0, so the source stays silent even when
			// later bus updates arrive.
			audioE2_3_PoundGoldWire_Asset.volume = 0;
			volume = 0;
		}
	}

}
