/*
 * Drives one event sound through an AudioSource created on this GameObject, scaling the clip's own
 * volume and pitch by values an audio bus sends through its events. Awake must run first: it sets
 * up the source, subscribes the bus and state handlers, sets init and starts playback. OnDestroy
 * removes those same handlers. A state change for the matching group swaps clips with a crossfade
 * made by two coroutines started in the same call.
 */
using UnityEngine;

public class E2_3_PartyPopUpPerson : AudioEvent
{
	public static E2_3_PartyPopUpPerson instance;
	public bool init;
	private AudioSource audioE2_3_PartyPopUpPerson_Asset;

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
			audioE2_3_PartyPopUpPerson_Asset = gameObject.AddComponent<AudioSource>();
			// With Custom rolloff, distance falloff follows the source's custom curve, out to the
			// distance the asset's attenuation value sets.
			audioE2_3_PartyPopUpPerson_Asset.maxDistance = E2_3_PartyPopUpPerson_Asset.ReturnAttenuation();
			audioE2_3_PartyPopUpPerson_Asset.rolloffMode = AudioRolloffMode.Custom;
			audioE2_3_PartyPopUpPerson_Asset.spread = 20.0f;
			audioE2_3_PartyPopUpPerson_Asset.playOnAwake = false;

			AudioBus eventBus = E2_3_PartyPopUpPerson_Asset.ReturnBusInstance();
			eventBus.OnVolumeAdjustment += this.AdjustVolumeFromBus;
			eventBus.OnPitchAdjustment += this.AdjustPitchFromBus;

			stateGroupName = E2_3_PartyPopUpPerson_Asset.ReturnStateGroupName();
			if (stateGroupName != string.Empty) {
				stateGroupName = "E2_3_PartyPopUpPerson";
				audioE2_3_PartyPopUpPerson_Asset.loop = true;
				AudioWrapper.OnStateChange += this.StateUpdated;
			}
			
			init = true;
			PlayEvent ();
		}
	}

	public void OnDestroy ()
	{
		AudioBus eventBus = E2_3_PartyPopUpPerson_Asset.ReturnBusInstance();
		eventBus.OnVolumeAdjustment -= this.AdjustVolumeFromBus;
		eventBus.OnPitchAdjustment -= this.AdjustPitchFromBus;
		// Removing a handler that was never added, as when there is no state group, leaves the
		// event unchanged.
		AudioWrapper.OnStateChange -= this.StateUpdated;
	}

	public override void PlayEvent()
	{ 
		if (init) {
			WwiseClipInfo info = E2_3_PartyPopUpPerson_Asset.ReturnClip();
			if (info.clipName != "NULL") {
				// Recording the initial state means a later change to that same state is ignored
				// by StateUpdated.
				lastSavedState = info.initialStateName;

				audioE2_3_PartyPopUpPerson_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
				audioE2_3_PartyPopUpPerson_Asset.volume = info.volume * busVolume;
				volume = info.volume;
				audioE2_3_PartyPopUpPerson_Asset.pitch = info.pitch * busPitch;
				pitch = info.pitch;
				audioE2_3_PartyPopUpPerson_Asset.loop = info.loop;
				audioE2_3_PartyPopUpPerson_Asset.Play();
			}
		}
	}/*PlayEvent*/

	public void audioE2_3_PartyPopUpPerson_Asset_Stop () {
		if (audioE2_3_PartyPopUpPerson_Asset != null) {
			audioE2_3_PartyPopUpPerson_Asset.Stop ();
		}
	}
	
	public System.Collections.IEnumerator _audioE2_3_PartyPopUpPerson_Asset_Stop (float speed) {
		float startVol = audioE2_3_PartyPopUpPerson_Asset.volume;
		while (audioE2_3_PartyPopUpPerson_Asset.volume != 0) {
			// Example: speed 0.5 and volume 1 fall by 2 × deltaTime per frame, reaching exactly 0
			// after about half a second, and only then is the source stopped.
			startVol = Mathf.MoveTowards (startVol, 0, Time.deltaTime * (1/speed));
			audioE2_3_PartyPopUpPerson_Asset.volume = startVol;
			yield return null;
		}
		audioE2_3_PartyPopUpPerson_Asset.Stop();
	}
	
	public System.Collections.IEnumerator PlaySourceOnDelay (AudioSource s, float delay) {
		yield return new WaitForSeconds (delay);
		s.Play ();
	}
	
	public void AdjustPitchFromBus(float newPitch) {
		if (audioE2_3_PartyPopUpPerson_Asset != null)
			audioE2_3_PartyPopUpPerson_Asset.pitch = newPitch*pitch;
		
		// The bus value is stored even when there is no source, so PlayEvent and the fade-in apply
		// it later.
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume) {
		if (audioE2_3_PartyPopUpPerson_Asset != null)
			audioE2_3_PartyPopUpPerson_Asset.volume = newVolume*volume;
		
		busVolume = newVolume;
	}

	public void StateUpdated(string group, string state) {
		// Only a different state in this object's group triggers a crossfade; lastSavedState is
		// updated so repeats of the same state are ignored.
		if (stateGroupName == group && lastSavedState != state) {
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	private System.Collections.IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {
		float fadeTime = E2_3_PartyPopUpPerson_Asset.ReturnFadeInTime();

		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_3_PartyPopUpPerson_Asset.clip;
		source2.Play();
		// time is set after Play so the copy resumes at the main source's current position rather
		// than from the start.
		source2.time = audioE2_3_PartyPopUpPerson_Asset.time;
		source2.volume = audioE2_3_PartyPopUpPerson_Asset.volume;
		source2.pitch = audioE2_3_PartyPopUpPerson_Asset.pitch;
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while (source2.volume > 0) {
			// Lerp clamps t to 0..1 and uses unscaled real time. Example: fadeTime 2 and start
			// volume 0.6 give 0.3 after 1 second; at 2 seconds the volume is 0, the loop ends and
			// the temporary component is destroyed.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		Destroy (source2);
	}
	
	private System.Collections.IEnumerator CreateNewStateAtSource1AndFadeIn() {
		WwiseClipInfo info = E2_3_PartyPopUpPerson_Asset.ReturnClip();
		if (info.clipName != "NULL") {
			volume = info.volume;
			float fadeTime = E2_3_PartyPopUpPerson_Asset.ReturnFadeInTime();
			
			float targetVolume = volume * busVolume;
			audioE2_3_PartyPopUpPerson_Asset.volume = 0;
			audioE2_3_PartyPopUpPerson_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioE2_3_PartyPopUpPerson_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			while (audioE2_3_PartyPopUpPerson_Asset.volume < targetVolume) {
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_3_PartyPopUpPerson_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			audioE2_3_PartyPopUpPerson_Asset.volume = targetVolume;
		} else {
			audioE2_3_PartyPopUpPerson_Asset.volume = 0;
			volume = 0;
		}
	}

}
