/*
 * Plays one sound on an AudioSource that Awake adds to this GameObject, using the clip name,
 * volume, pitch and loop flag returned by E2_3_AttachWireToTruck_Asset.ReturnClip. Awake
 * configures the source and hooks the asset's bus volume and pitch events. When a state group name
 * comes back, it also hooks AudioWrapper.OnStateChange; it then starts playback through PlayEvent.
 * Clip values and the last bus values are stored apart and multiplied, so a bus change rescales
 * the output. A state change crossfades: a temporary second source carries on the old clip and
 * fades out while the main source loads the new clip and fades in.
 */
using UnityEngine;
using System.Collections;

public class E2_3_AttachWireToMGR : AudioEvent {
	
	public static E2_3_AttachWireToMGR instance;
	public bool init = false;
	
	private AudioSource audioE2_3_AttachWireToTruck_Asset;
	
	public string stateGroupName=string.Empty;
	/// <summary>
	/// PlayEvent sets this to the clip's initial state, so a later notification of that same state
	/// does not start a crossfade.
	/// </summary>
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
        audioE2_3_AttachWireToTruck_Asset.playOnAwake = false;
				AudioBus audioBusE2_3_AttachWireToTruck_Asset = E2_3_AttachWireToTruck_Asset.ReturnBusInstance();
		audioBusE2_3_AttachWireToTruck_Asset.OnVolumeAdjustment += AdjustVolumeFromBus;
		audioBusE2_3_AttachWireToTruck_Asset.OnPitchAdjustment += AdjustPitchFromBus;
				
			stateGroupName = E2_3_AttachWireToTruck_Asset.ReturnStateGroupName();
		// Any non-empty returned group name is replaced by this fixed name, which StateUpdated
		// compares against. The loop flag set here holds only until PlayEvent finds a clip and
		// applies that clip's own loop value.
		if(stateGroupName != string.Empty) {
			stateGroupName = "E2_3_AttachWireToMGR";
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
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent() {
		if(init) {
					WwiseClipInfo b = E2_3_AttachWireToTruck_Asset.ReturnClip();
		// The literal "NULL" marks no clip; nothing is loaded or played and lastSavedState keeps
		// its previous value.
		if(b.clipName != "NULL") {
		lastSavedState = b.initialStateName;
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
			// Each frame moves the volume deltaTime/speed toward 0, so speed is the seconds a fade
			// from volume 1 takes: from 0.6 with speed 2 the volume drops 0.5 per second and
			// reaches 0 after 1.2 s.
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
			audioE2_3_AttachWireToTruck_Asset.volume = startVol;
			yield return null;
		}
			audioE2_3_AttachWireToTruck_Asset.Stop();
	}
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	
	
	    /// <summary>
	    /// The bus pitch is multiplied by the clip's own pitch.
	    /// </summary>
	    public void AdjustPitchFromBus(float newPitch) {
        if (audioE2_3_AttachWireToTruck_Asset != null) {
		audioE2_3_AttachWireToTruck_Asset.pitch = newPitch * pitch;
		}
        busPitch = newPitch;
    }

    public void AdjustVolumeFromBus(float newVolume) {
		if (audioE2_3_AttachWireToTruck_Asset != null) {
        // Scaling the stored clip volume, not the source's current volume, keeps bus changes from
        // compounding: clip 0.5 with bus 0.6 gives 0.3, and bus 1 restores 0.5.
        audioE2_3_AttachWireToTruck_Asset.volume = newVolume * volume;
		}
        busVolume = newVolume;
    }
	
			
	    public void StateUpdated(string group, string state) {
        if (stateGroupName == group && lastSavedState != state) {
            // StartCoroutine runs the fade-out up to its first yield at once, so it copies the old
            // clip, time and volume before the fade-in swaps the clip and zeroes the volume.
            // Swapping these two calls would copy the new state instead.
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
            // realtimeSinceStartup ignores Time.timeScale and Lerp clamps t to 1, so the volume
            // hits 0 once fadeTime has passed: from 0.8 with fadeTime 2 it is 0.4 after one
            // second.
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

            audioE2_3_AttachWireToTruck_Asset.volume = targetVolume;
        }
        else {
            // no audio clip associated with state, mute our audio.
            audioE2_3_AttachWireToTruck_Asset.volume = 0;
            // Keeping 0 here makes later bus volume changes multiply to silence as well.
            volume = 0;
        }
    }
}
