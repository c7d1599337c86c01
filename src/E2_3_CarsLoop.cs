/*
 * Plays two sounds on two AudioSources that Awake adds to this GameObject: a loop clip from
 * E2_3_CarsLoop_Asset and a start clip from E2_3_CarsStart_Asset. PlayEvent starts each one unless
 * its clip name is "NULL". Only the loop asset's bus events and state group are hooked. A bus
 * volume change rescales each source by its own stored clip volume. State changes crossfade only
 * the loop source, and each source has its own stop method and fade-out coroutine.
 */
using UnityEngine;
using System.Collections;

public class E2_3_CarsLoop : AudioEvent {
	
	public static E2_3_CarsLoop instance;
	public bool init = false;
	
	private AudioSource audioE2_3_CarsLoop_Asset;
	/// <summary>
	/// Second source, for the start clip; it takes part in PlayEvent, bus adjustments and its own
	/// stop methods, but not in state crossfades.
	/// </summary>
	private AudioSource audioE2_3_CarsStart_Asset;
	
	public string stateGroupName=string.Empty;
	public string lastSavedState=string.Empty;
	
	private float volume = 1;
	/// <summary>
	/// Clip volume of the start source, kept apart from volume so each source keeps its own level
	/// under bus changes.
	/// </summary>
	private float carsStartVolume = 1;
	private float busVolume = 1;
	
	/// <summary>
	/// Shared by both sources; PlayEvent writes the start clip's pitch second, so when both clips
	/// exist bus pitch changes apply that value to both.
	/// </summary>
	private float pitch = 1;
	private float busPitch = 1;
	
	public void Awake () {
		instance = this;
		
		
		        audioE2_3_CarsLoop_Asset = gameObject.AddComponent<AudioSource>();
        audioE2_3_CarsLoop_Asset.maxDistance = E2_3_CarsLoop_Asset.ReturnAttenuation();
        audioE2_3_CarsLoop_Asset.rolloffMode = AudioRolloffMode.Linear;
        audioE2_3_CarsLoop_Asset.spread = 20f;
        audioE2_3_CarsLoop_Asset.playOnAwake = false;
				        audioE2_3_CarsStart_Asset = gameObject.AddComponent<AudioSource>();
        audioE2_3_CarsStart_Asset.maxDistance = E2_3_CarsStart_Asset.ReturnAttenuation();
        audioE2_3_CarsStart_Asset.rolloffMode = AudioRolloffMode.Linear;
        audioE2_3_CarsStart_Asset.spread = 20f;
        audioE2_3_CarsStart_Asset.playOnAwake = false;
				AudioBus audioBusE2_3_CarsLoop_Asset = E2_3_CarsLoop_Asset.ReturnBusInstance();
		audioBusE2_3_CarsLoop_Asset.OnVolumeAdjustment += AdjustVolumeFromBus;
		audioBusE2_3_CarsLoop_Asset.OnPitchAdjustment += AdjustPitchFromBus;
				
			stateGroupName = E2_3_CarsLoop_Asset.ReturnStateGroupName();
		if(stateGroupName != string.Empty) {
			// The returned name only decides whether to subscribe; StateUpdated matches against
			// this fixed name.
			stateGroupName = "E2_3_CarsLoop";
			audioE2_3_CarsLoop_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		init = true;
		PlayEvent();
	}
	
	public void OnDestroy() {
		AudioBus audioBusE2_3_CarsLoop_Asset = E2_3_CarsLoop_Asset.ReturnBusInstance();
		audioBusE2_3_CarsLoop_Asset.OnVolumeAdjustment -= AdjustVolumeFromBus;
		audioBusE2_3_CarsLoop_Asset.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent() {
		if(init) {
					WwiseClipInfo a = E2_3_CarsLoop_Asset.ReturnClip();
		// A "NULL" loop clip name skips only this source; the start clip below is still checked.
		if(a.clipName != "NULL") {
		lastSavedState = a.initialStateName;
		audioE2_3_CarsLoop_Asset.clip = Resources.Load("SFX/" + a.clipName) as AudioClip;
		audioE2_3_CarsLoop_Asset.volume = a.volume * busVolume;
		volume = a.volume;
		audioE2_3_CarsLoop_Asset.pitch = a.pitch * busPitch;
		pitch = a.pitch;
		audioE2_3_CarsLoop_Asset.loop = a.loop;
			audioE2_3_CarsLoop_Asset.Play();
		}
				// Runs after the loop clip, so when both clips are set, the start clip's initial
				// state overwrites the loop's stored one.
				WwiseClipInfo b = E2_3_CarsStart_Asset.ReturnClip();
		if(b.clipName != "NULL") {
		lastSavedState = b.initialStateName;
		audioE2_3_CarsStart_Asset.clip = Resources.Load("SFX/" + b.clipName) as AudioClip;
		audioE2_3_CarsStart_Asset.volume = b.volume * busVolume;
		carsStartVolume = b.volume;
		audioE2_3_CarsStart_Asset.pitch = b.pitch * busPitch;
		pitch = b.pitch;
		audioE2_3_CarsStart_Asset.loop = b.loop;
			audioE2_3_CarsStart_Asset.Play();
		}
		}
	}
	
		//Stop Function
		public void audioE2_3_CarsLoop_Asset_Stop() {
		if (audioE2_3_CarsLoop_Asset != null) {
		audioE2_3_CarsLoop_Asset.Stop();
		}
	}
	
	public IEnumerator _audioE2_3_CarsLoop_Asset_Stop(float speed) {
		float startVol = audioE2_3_CarsLoop_Asset.volume;
		while (audioE2_3_CarsLoop_Asset.volume != 0 ) {
			// Example: speed 0.5 lowers the volume by 2 per second, so 1.0 fades out in half a
			// second.
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
			audioE2_3_CarsLoop_Asset.volume = startVol;
			yield return null;
		}
			audioE2_3_CarsLoop_Asset.Stop();
	}
		//Stop Function
		public void audioE2_3_CarsStart_Asset_Stop() {
		if (audioE2_3_CarsStart_Asset != null) {
		audioE2_3_CarsStart_Asset.Stop();
		}
	}
	
	public IEnumerator _audioE2_3_CarsStart_Asset_Stop(float speed) {
		float startVol = audioE2_3_CarsStart_Asset.volume;
		while (audioE2_3_CarsStart_Asset.volume != 0 ) {
			// Scaled deltaTime drives this fade, so it stalls while Time.timeScale is 0, unlike
			// the real-time crossfades below.
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
			audioE2_3_CarsStart_Asset.volume = startVol;
			yield return null;
		}
			audioE2_3_CarsStart_Asset.Stop();
	}
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	
	
	    public void AdjustPitchFromBus(float newPitch) {
        if (audioE2_3_CarsLoop_Asset != null) {
		audioE2_3_CarsLoop_Asset.pitch = newPitch * pitch;
		}
				if (audioE2_3_CarsStart_Asset != null) {
		audioE2_3_CarsStart_Asset.pitch = newPitch * pitch;
		}
        busPitch = newPitch;
    }

    /// <summary>
    /// Each source is set to the product of bus volume and its own stored clip volume.
    /// </summary>
    public void AdjustVolumeFromBus(float newVolume) {
		if (audioE2_3_CarsLoop_Asset != null) {
        audioE2_3_CarsLoop_Asset.volume = newVolume * volume;
		}
				if (audioE2_3_CarsStart_Asset != null) {
        audioE2_3_CarsStart_Asset.volume = newVolume * carsStartVolume;
		}
        busVolume = newVolume;
    }
	
			
	    public void StateUpdated(string group, string state) {
        if (stateGroupName == group && lastSavedState != state) {
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            // The fade-out must start first: it copies the loop source's clip, time and volume
            // before its first yield, and the fade-in then replaces the clip and sets the volume
            // to 0.
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());

            lastSavedState = state;
        }
    }
    IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {
        // first save our reference to the variables we need to change
        float fadeTime = E2_3_CarsLoop_Asset.ReturnFadeInTime();

        // then swap our audio source containing the current audio clip to a newly 
        // created audio source
        AudioSource source2 = gameObject.AddComponent<AudioSource>();
        source2.clip = audioE2_3_CarsLoop_Asset.clip;
        source2.Play();
        // Matching time keeps the copy in step with where the old clip was.
        source2.time = audioE2_3_CarsLoop_Asset.time; 
        source2.volume = audioE2_3_CarsLoop_Asset.volume;
        source2.pitch = audioE2_3_CarsLoop_Asset.pitch;

        // now that the new audio clip is playing at the same position, fade it
        // out over the requested amount of time using Lerp
        float startTime = Time.realtimeSinceStartup; 
        float startVolume = source2.volume;

        while(source2.volume > 0) {
            // Example: from 0.6 with fadeTime 3, one real second gives t of 1/3 and volume 0.4;
            // Lerp clamps t, so the loop ends at 0 after 3 s.
            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
            source2.volume = Mathf.Lerp(startVolume, 0f, t);

            yield return null;
        }

        // fading is now complete, destroy the temporary audio source we created
        Destroy(source2);
    }

    IEnumerator CreateNewStateAtSource1AndFadeIn() {
        WwiseClipInfo info = E2_3_CarsLoop_Asset.ReturnClip();
        if (info.clipName != "NULL") {

            volume = info.volume;
            float fadeTime = E2_3_CarsLoop_Asset.ReturnFadeInTime();
            // Uses the bus volume current when the fade starts: clip 0.5 with bus 0.5 fades up to
            // 0.25.
            float targetVolume = volume * busVolume;
            audioE2_3_CarsLoop_Asset.volume = 0;

            audioE2_3_CarsLoop_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
            audioE2_3_CarsLoop_Asset.Play();

            float startTime = Time.realtimeSinceStartup;

            while (audioE2_3_CarsLoop_Asset.volume < targetVolume) {
                float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                audioE2_3_CarsLoop_Asset.volume = Mathf.Lerp(0, targetVolume, t);
                yield return null;
            }

            // Lands on the exact target; when the target is 0 the loop is skipped and this line
            // alone applies.
            audioE2_3_CarsLoop_Asset.volume = targetVolume;
        }
        else {
            // no audio clip associated with state, mute our audio.
            audioE2_3_CarsLoop_Asset.volume = 0;
            // A stored volume of zero keeps the loop source silent under later bus changes.
            volume = 0;
        }
    }
}
