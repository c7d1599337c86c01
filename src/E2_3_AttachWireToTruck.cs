/*
 * Drives a single runtime-added AudioSource from the clip info of E2_3_AttachWireToTruck_Asset and
 * starts it as soon as the component wakes. Bus events keep busVolume and busPitch current and
 * rescale the source by the clip's own volume and pitch. When Awake finds a state group name, it
 * subscribes to AudioWrapper.OnStateChange. A new state for this group then runs two coroutines
 * together: one fades a copy of the old clip out on a temporary source, the other fades the new
 * clip in on the main source. OnDestroy removes the handlers Awake added.
 */
using UnityEngine;
using System.Collections;

public class E2_3_AttachWireToTruck : AudioEvent {
	
	/// <summary>
	/// Each Awake overwrites this, so it refers to the most recently awakened instance.
	/// </summary>
	public static E2_3_AttachWireToTruck instance;
	/// <summary>
	/// Set true in Awake once the source and subscriptions exist; PlayEvent does nothing before
	/// then.
	/// </summary>
	public bool init = false;
	
	private AudioSource audioE2_3_AttachWireToTruck_Asset;
	
	public string stateGroupName=string.Empty;
	public string lastSavedState=string.Empty;
	
	private float volume = 1;
	private float busVolume = 1;
	
	private float pitch = 1;
	private float busPitch = 1;
	
	public void Awake () {
		instance = this;
		
		
		        audioE2_3_AttachWireToTruck_Asset = gameObject.AddComponent<AudioSource>();
        audioE2_3_AttachWireToTruck_Asset.maxDistance = E2_3_AttachWireToTruck_Asset.ReturnAttenuation();
        audioE2_3_AttachWireToTruck_Asset.rolloffMode = AudioRolloffMode.Linear;
        audioE2_3_AttachWireToTruck_Asset.spread = 20f;
        // Playback starts only through PlayEvent, which Awake calls at its end.
        audioE2_3_AttachWireToTruck_Asset.playOnAwake = false;
				AudioBus audioBusE2_3_AttachWireToTruck_Asset = E2_3_AttachWireToTruck_Asset.ReturnBusInstance();
		audioBusE2_3_AttachWireToTruck_Asset.OnVolumeAdjustment += AdjustVolumeFromBus;
		audioBusE2_3_AttachWireToTruck_Asset.OnPitchAdjustment += AdjustPitchFromBus;
				
			stateGroupName = E2_3_AttachWireToTruck_Asset.ReturnStateGroupName();
		if(stateGroupName != string.Empty) {
			stateGroupName = "E2_3_AttachWireToTruck";
			audioE2_3_AttachWireToTruck_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		init = true;
		PlayEvent();
	}

	public void OnDestroy () {
		AudioBus audioBusE2_3_AttachWireToTruck_Asset = E2_3_AttachWireToTruck_Asset.ReturnBusInstance();
		audioBusE2_3_AttachWireToTruck_Asset.OnVolumeAdjustment -= AdjustVolumeFromBus;
		audioBusE2_3_AttachWireToTruck_Asset.OnPitchAdjustment -= AdjustPitchFromBus;
		// Removing a handler that was never added is a no-op, so this line has no effect when
		// Awake skipped the state subscription.
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent() {
		if(init) {
					WwiseClipInfo b = E2_3_AttachWireToTruck_Asset.ReturnClip();
		if(b.clipName != "NULL") {
		lastSavedState = b.initialStateName;
		// The as cast yields null when nothing is found at that path or the asset is not an
		// AudioClip.
		audioE2_3_AttachWireToTruck_Asset.clip = Resources.Load("SFX/" + b.clipName) as AudioClip;
		audioE2_3_AttachWireToTruck_Asset.volume = b.volume * busVolume;
		volume = b.volume;
		audioE2_3_AttachWireToTruck_Asset.pitch = b.pitch * busPitch;
		pitch = b.pitch;
		audioE2_3_AttachWireToTruck_Asset.loop = b.loop;
			audioE2_3_AttachWireToTruck_Asset.Play();
		}
		}
	}
	
		//Stop Function
		public void audioE2_3_AttachWireToTruck_Asset_Stop() {
		if (audioE2_3_AttachWireToTruck_Asset != null) {
		audioE2_3_AttachWireToTruck_Asset.Stop();
		}
	}
	
	public IEnumerator _audioE2_3_AttachWireToTruck_Asset_Stop(float speed) {
		float startVol = audioE2_3_AttachWireToTruck_Asset.volume;
		while (audioE2_3_AttachWireToTruck_Asset.volume != 0 ) {
			// speed is the seconds a fade from full volume takes: with speed 4 the volume drops
			// 0.25 per second, so 0.5 fades out in 2 s.
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
			audioE2_3_AttachWireToTruck_Asset.volume = startVol;
			yield return null;
		}
			audioE2_3_AttachWireToTruck_Asset.Stop();
	}
	
	/// <summary>
	/// WaitForSeconds counts scaled time, so the delay stretches when Time.timeScale is below 1.
	/// </summary>
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	
	
	    public void AdjustPitchFromBus(float newPitch) {
        if (audioE2_3_AttachWireToTruck_Asset != null) {
		audioE2_3_AttachWireToTruck_Asset.pitch = newPitch * pitch;
		}
        busPitch = newPitch;
    }

    public void AdjustVolumeFromBus(float newVolume) {
		if (audioE2_3_AttachWireToTruck_Asset != null) {
        audioE2_3_AttachWireToTruck_Asset.volume = newVolume * volume;
		}
        busVolume = newVolume;
    }
	
			
	    public void StateUpdated(string group, string state) {
        // Notifications for other groups and repeats of the current state are ignored.
        if (stateGroupName == group && lastSavedState != state) {
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());

            lastSavedState = state;
        }
    }
    IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {
        // first save our reference to the variables we need to change
        float fadeTime = E2_3_AttachWireToTruck_Asset.ReturnFadeInTime();

        // then swap our audio source containing the current audio clip to a newly 
        // created audio source
        AudioSource source2 = gameObject.AddComponent<AudioSource>();
        source2.clip = audioE2_3_AttachWireToTruck_Asset.clip;
        source2.Play();
        source2.time = audioE2_3_AttachWireToTruck_Asset.time; 
        source2.volume = audioE2_3_AttachWireToTruck_Asset.volume;
        source2.pitch = audioE2_3_AttachWireToTruck_Asset.pitch;

        // now that the new audio clip is playing at the same position, fade it
        // out over the requested amount of time using Lerp
        float startTime = Time.realtimeSinceStartup; 
        float startVolume = source2.volume;

        while(source2.volume > 0) {
            // Elapsed real time over fadeTime gives t. Lerp clamps t, so the volume reaches
            // exactly 0 and the loop ends once fadeTime has passed.
            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
            source2.volume = Mathf.Lerp(startVolume, 0f, t);

            yield return null;
        }

        // fading is now complete, destroy the temporary audio source we created
        Destroy(source2);
    }

    IEnumerator CreateNewStateAtSource1AndFadeIn() {
        WwiseClipInfo info = E2_3_AttachWireToTruck_Asset.ReturnClip();
        if (info.clipName != "NULL") {

            volume = info.volume;
            float fadeTime = E2_3_AttachWireToTruck_Asset.ReturnFadeInTime();
            // The target folds in the current bus volume: clip 0.5 with bus 0.8 fades up to 0.4.
            float targetVolume = volume * busVolume;
            audioE2_3_AttachWireToTruck_Asset.volume = 0;

            audioE2_3_AttachWireToTruck_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
            audioE2_3_AttachWireToTruck_Asset.Play();

            float startTime = Time.realtimeSinceStartup;

            while (audioE2_3_AttachWireToTruck_Asset.volume < targetVolume) {
                float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                audioE2_3_AttachWireToTruck_Asset.volume = Mathf.Lerp(0, targetVolume, t);
                yield return null;
            }

            // Pins the exact target after the loop; with a target of 0 the loop never runs and
            // only this line applies.
            audioE2_3_AttachWireToTruck_Asset.volume = targetVolume;
        }
        else {
            // no audio clip associated with state, mute our audio.
            audioE2_3_AttachWireToTruck_Asset.volume = 0;
            // Storing 0 makes later bus volume changes multiply to silence too, until PlayEvent or
            // another state change loads a clip.
            volume = 0;
        }
    }
}
