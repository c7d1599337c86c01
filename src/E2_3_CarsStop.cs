/*
 * Plays one clip from E2_3_CarsStop_Asset on a source that Awake adds to this GameObject. Each
 * time PlayEvent runs after Awake, it also sends audioE2_3_CarsLoop_Asset_Stop to the GameObject,
 * so a component there with that method, such as E2_3_CarsLoop, stops its loop source. Bus events
 * rescale the source by the stored clip volume and pitch. A state group name from the asset
 * subscribes it to AudioWrapper.OnStateChange, where a new state crossfades from a temporary copy
 * of the old clip to the newly returned clip.
 */
using UnityEngine;
using System.Collections;

public class E2_3_CarsStop : AudioEvent {
	
	public static E2_3_CarsStop instance;
	/// <summary>
	/// Until Awake sets this, PlayEvent neither plays nor sends the stop message.
	/// </summary>
	public bool init = false;
	
	private AudioSource audioE2_3_CarsStop_Asset;
	
	public string stateGroupName=string.Empty;
	public string lastSavedState=string.Empty;
	
	private float volume = 1;
	private float busVolume = 1;
	
	private float pitch = 1;
	private float busPitch = 1;
	
	public void Awake () {
		instance = this;
		
		
		        audioE2_3_CarsStop_Asset = gameObject.AddComponent<AudioSource>();
        audioE2_3_CarsStop_Asset.maxDistance = E2_3_CarsStop_Asset.ReturnAttenuation();
        audioE2_3_CarsStop_Asset.rolloffMode = AudioRolloffMode.Linear;
        audioE2_3_CarsStop_Asset.spread = 20f;
        audioE2_3_CarsStop_Asset.playOnAwake = false;
				AudioBus audioBusE2_3_CarsStop_Asset = E2_3_CarsStop_Asset.ReturnBusInstance();
		audioBusE2_3_CarsStop_Asset.OnVolumeAdjustment += AdjustVolumeFromBus;
		audioBusE2_3_CarsStop_Asset.OnPitchAdjustment += AdjustPitchFromBus;
				
			stateGroupName = E2_3_CarsStop_Asset.ReturnStateGroupName();
		if(stateGroupName != string.Empty) {
			// StateUpdated matches against this fixed name, whatever non-empty name the asset
			// returned.
			stateGroupName = "E2_3_CarsStop";
			audioE2_3_CarsStop_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		init = true;
		PlayEvent();
	}

	public void OnDestroy () {
		AudioBus audioBusE2_3_CarsStop_Asset = E2_3_CarsStop_Asset.ReturnBusInstance();
		audioBusE2_3_CarsStop_Asset.OnVolumeAdjustment -= AdjustVolumeFromBus;
		audioBusE2_3_CarsStop_Asset.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent() {
		if(init) {
					WwiseClipInfo a = E2_3_CarsStop_Asset.ReturnClip();
		if(a.clipName != "NULL") {
		lastSavedState = a.initialStateName;
		audioE2_3_CarsStop_Asset.clip = Resources.Load("SFX/" + a.clipName) as AudioClip;
		audioE2_3_CarsStop_Asset.volume = a.volume * busVolume;
		volume = a.volume;
		audioE2_3_CarsStop_Asset.pitch = a.pitch * busPitch;
		pitch = a.pitch;
		audioE2_3_CarsStop_Asset.loop = a.loop;
			audioE2_3_CarsStop_Asset.Play();
		}
			// Sent even when the stop clip name is "NULL". SendMessage reaches every component on
			// this GameObject with a method of that name, and DontRequireReceiver avoids an error
			// when none has one.
			gameObject.SendMessage("audioE2_3_CarsLoop_Asset_Stop", SendMessageOptions.DontRequireReceiver);
		}
	}
	
		//Stop Function
		public void audioE2_3_CarsStop_Asset_Stop() {
		if (audioE2_3_CarsStop_Asset != null) {
		audioE2_3_CarsStop_Asset.Stop();
		}
	}
	
	public IEnumerator _audioE2_3_CarsStop_Asset_Stop(float speed) {
		float startVol = audioE2_3_CarsStop_Asset.volume;
		while (audioE2_3_CarsStop_Asset.volume != 0 ) {
			// Example: speed 1 lowers the volume by 1 per second, so 0.3 fades out in 0.3 s.
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
			audioE2_3_CarsStop_Asset.volume = startVol;
			yield return null;
		}
			audioE2_3_CarsStop_Asset.Stop();
	}
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		yield return new WaitForSeconds(delay);
		// Plays s, which may be any source, after delay seconds of scaled time.
		s.Play();
	}
	
	
	
	    public void AdjustPitchFromBus(float newPitch) {
        if (audioE2_3_CarsStop_Asset != null) {
		audioE2_3_CarsStop_Asset.pitch = newPitch * pitch;
		}
        busPitch = newPitch;
    }

    public void AdjustVolumeFromBus(float newVolume) {
		if (audioE2_3_CarsStop_Asset != null) {
        // Volume is the stored clip volume times the bus value, so repeated bus changes never
        // compound.
        audioE2_3_CarsStop_Asset.volume = newVolume * volume;
		}
        busVolume = newVolume;
    }
	
			
	    public void StateUpdated(string group, string state) {
        // Duplicate states and other groups fall through; lastSavedState changes only when a
        // crossfade starts.
        if (stateGroupName == group && lastSavedState != state) {
            // Order matters: the fade-out copies the old clip, time and volume before its first
            // yield, and only then does the fade-in swap the clip.
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());

            lastSavedState = state;
        }
    }
    IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {
        // first save our reference to the variables we need to change
        float fadeTime = E2_3_CarsStop_Asset.ReturnFadeInTime();

        // then swap our audio source containing the current audio clip to a newly 
        // created audio source
        AudioSource source2 = gameObject.AddComponent<AudioSource>();
        source2.clip = audioE2_3_CarsStop_Asset.clip;
        source2.Play();
        source2.time = audioE2_3_CarsStop_Asset.time; 
        source2.volume = audioE2_3_CarsStop_Asset.volume;
        source2.pitch = audioE2_3_CarsStop_Asset.pitch;

        // now that the new audio clip is playing at the same position, fade it
        // out over the requested amount of time using Lerp
        float startTime = Time.realtimeSinceStartup; 
        float startVolume = source2.volume;

        while(source2.volume > 0) {
            // Uses real time rather than scaled time, so pausing with Time.timeScale does not halt
            // the fade. t reaches 1 after fadeTime, and Lerp then holds 0.
            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
            source2.volume = Mathf.Lerp(startVolume, 0f, t);

            yield return null;
        }

        // fading is now complete, destroy the temporary audio source we created
        Destroy(source2);
    }

    IEnumerator CreateNewStateAtSource1AndFadeIn() {
        WwiseClipInfo info = E2_3_CarsStop_Asset.ReturnClip();
        if (info.clipName != "NULL") {

            volume = info.volume;
            float fadeTime = E2_3_CarsStop_Asset.ReturnFadeInTime();
            // Example: clip 0.7 with bus 0.5 gives a target of 0.35.
            float targetVolume = volume * busVolume;
            audioE2_3_CarsStop_Asset.volume = 0;

            audioE2_3_CarsStop_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
            audioE2_3_CarsStop_Asset.Play();

            float startTime = Time.realtimeSinceStartup;

            while (audioE2_3_CarsStop_Asset.volume < targetVolume) {
                float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                audioE2_3_CarsStop_Asset.volume = Mathf.Lerp(0, targetVolume, t);
                yield return null;
            }

            audioE2_3_CarsStop_Asset.volume = targetVolume;
        }
        else {
            // no audio clip associated with state, mute our audio.
            audioE2_3_CarsStop_Asset.volume = 0;
            // The source stays muted under later bus changes, since they multiply this stored 0.
            volume = 0;
        }
    }
}
