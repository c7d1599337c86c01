/*
 * Plays one sound effect on an AudioSource that it adds to its own GameObject, loading the clip
 * the asset class names from Resources under "SFX/" and starting it when Awake ends. Clip levels
 * are stored apart from bus levels, and the source always gets their product. When a state group
 * is reported, a matching state change crossfades: a temporary source fades the old clip out while
 * the main source fades the current clip in over the same duration.
 */
using UnityEngine;
using System.Collections;

public class Area1_EvaluatorSwitchOn : AudioEvent {
	
	// Audio declarations
	public static Area1_EvaluatorSwitchOn instance;
	public bool init;
	private AudioSource audioArea1_EvaluatorSwitchOn_Asset;
    public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;
	private float volume = 1;
	private float busVolume = 1;
	private float pitch = 1;
	private float busPitch = 1;
	
    // Unity specific functions
    public void Awake(){
		instance = this;
		
        //*************** initialization for Area1_EvaluatorSwitchOn ***************
        audioArea1_EvaluatorSwitchOn_Asset = gameObject.AddComponent<AudioSource>();
		audioArea1_EvaluatorSwitchOn_Asset.maxDistance = Area1_EvaluatorSwitchOn_Asset.ReturnAttenuation ();
		audioArea1_EvaluatorSwitchOn_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioArea1_EvaluatorSwitchOn_Asset.spread = 20;
		audioArea1_EvaluatorSwitchOn_Asset.playOnAwake = false;
		AudioBus bus;
		bus = Area1_EvaluatorSwitchOn_Asset.ReturnBusInstance();
		// Bus handlers are subscribed here and removed in OnDestroy.
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;
        //Set initial state group name
        stateGroupName = Area1_EvaluatorSwitchOn_Asset.ReturnStateGroupName();
        // A non-empty group name from the asset is replaced by this class's own name, so
        // StateUpdated reacts only to that group string. The loop flag forced on here is
        // overwritten by the clip's own flag in PlayEvent whenever the clip is not "NULL".
        if (stateGroupName != string.Empty) {
            stateGroupName = "Area1_EvaluatorSwitchOn";
            audioArea1_EvaluatorSwitchOn_Asset.loop = true;
            AudioWrapper.OnStateChange += StateUpdated;
        }
        init = true;
        PlayEvent();
    }

    public void OnDestroy(){
        AudioBus bus = Area1_EvaluatorSwitchOn_Asset.ReturnBusInstance();
        bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
        bus.OnPitchAdjustment -= AdjustPitchFromBus;
        AudioWrapper.OnStateChange -= StateUpdated;
    }
	
	// Event player
	public override void PlayEvent(){
			if (init){
		WwiseClipInfo _clip = Area1_EvaluatorSwitchOn_Asset.ReturnClip();
		// "NULL" marks a missing clip. In that case nothing is loaded, no stored level changes and
		// the source is not started.
		if(_clip.clipName != "NULL"){
			lastSavedState = _clip.initialStateName;
			audioArea1_EvaluatorSwitchOn_Asset.clip = Resources.Load("SFX/"+_clip.clipName) as AudioClip;
			// Example: a clip volume of 0.8 with the bus at 0.5 gives a source volume of 0.4. The
			// 0.8 is kept in volume for later bus changes.
			audioArea1_EvaluatorSwitchOn_Asset.volume = _clip.volume * busVolume;
			volume = _clip.volume;
			audioArea1_EvaluatorSwitchOn_Asset.pitch = _clip.pitch * busPitch;
			pitch = _clip.pitch;
			audioArea1_EvaluatorSwitchOn_Asset.loop = _clip.loop;
			audioArea1_EvaluatorSwitchOn_Asset.Play();
		}
		}
	}
	//To be called by sequencer for play/stop.
    public void audioArea1_EvaluatorSwitchOn_Asset_Stop() {
        if (audioArea1_EvaluatorSwitchOn_Asset != null) {
            audioArea1_EvaluatorSwitchOn_Asset.Stop();
        }
    }
	//To be called by sequencer for stop.
	//Linear fade-out, based on speed
    public IEnumerator _audioArea1_EvaluatorSwitchOn_Asset_Stop(float speed) {
        float startVol = audioArea1_EvaluatorSwitchOn_Asset.volume;
        // MoveTowards lowers the volume by deltaTime / speed each frame, so speed is seconds per
        // unit of volume. At speed 0.5, a volume of 0.6 reaches 0 after 0.3 s of scaled time, and
        // Stop runs only at exactly 0.
        while (audioArea1_EvaluatorSwitchOn_Asset.volume != 0) {
            startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
            audioArea1_EvaluatorSwitchOn_Asset.volume = startVol;
            yield return null;
        }
        audioArea1_EvaluatorSwitchOn_Asset.Stop();
    }
	//To be called by sequencer for start with a delay.
    public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		yield return new WaitForSeconds(delay);
		s.Play();
    }
    // Bus functions
    public void AdjustPitchFromBus (float newPitch) {
        if(audioArea1_EvaluatorSwitchOn_Asset != null) audioArea1_EvaluatorSwitchOn_Asset.pitch = newPitch * pitch;
		busPitch = newPitch;
    }
    public void AdjustVolumeFromBus (float newVolume) {
        // The product uses the stored clip volume, not the source's current volume, so bus changes
        // don't compound. On a 0.8 clip, bus 0.5 then 0.25 gives 0.2, not 0.1.
        if (audioArea1_EvaluatorSwitchOn_Asset != null) audioArea1_EvaluatorSwitchOn_Asset.volume = newVolume * volume;
		busVolume = newVolume;
    }
    //State change updates
	public void StateUpdated(string group, string state) {
        if (stateGroupName == group && lastSavedState != state) {
            // The fade-out coroutine must start first. It runs to its first yield at once and
            // copies the old clip, time, volume and pitch before the fade-in replaces the clip and
            // zeroes the volume.
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());
            lastSavedState = state;
        }
    }
    IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {
        float fadeTime = Area1_EvaluatorSwitchOn_Asset.ReturnFadeInTime();
        //build source2 to play out the fade out of last state
        AudioSource source2 = gameObject.AddComponent<AudioSource>();
        source2.clip = audioArea1_EvaluatorSwitchOn_Asset.clip;
        source2.Play();
        source2.time = audioArea1_EvaluatorSwitchOn_Asset.time;
        source2.volume = audioArea1_EvaluatorSwitchOn_Asset.volume;
        source2.pitch = audioArea1_EvaluatorSwitchOn_Asset.pitch;

        float startTime = Time.realtimeSinceStartup;
        float startVolume = source2.volume;
        // Lerp clamps t to 1, so the volume hits exactly 0 after fadeTime real seconds. With
        // fadeTime 2 and a start of 0.8, it is 0.4 after 1 s.
        while (source2.volume > 0) {
            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
            source2.volume = Mathf.Lerp(startVolume, 0, t);
            yield return null;
        }
        //once fade out finished, destroy temp audiosource
        Destroy(source2);
    }
    // fade into the new clip being played at source1.
    IEnumerator CreateNewStateAtSource1AndFadeIn() {
        WwiseClipInfo info = Area1_EvaluatorSwitchOn_Asset.ReturnClip();
        if (info.clipName != "NULL") {
            volume = info.volume;
            float fadeTime = Area1_EvaluatorSwitchOn_Asset.ReturnFadeInTime();
            float targetVolume = volume * busVolume;
            audioArea1_EvaluatorSwitchOn_Asset.volume = 0;
            audioArea1_EvaluatorSwitchOn_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
            audioArea1_EvaluatorSwitchOn_Asset.Play();
            float startTime = Time.realtimeSinceStartup;
            while (audioArea1_EvaluatorSwitchOn_Asset.volume < targetVolume) {
                float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                audioArea1_EvaluatorSwitchOn_Asset.volume = Mathf.Lerp(0, targetVolume, t);
                yield return null;
            }
            audioArea1_EvaluatorSwitchOn_Asset.volume = targetVolume;
        } else {
            // Without a clip the source keeps its old clip but goes silent. Because volume is now
            // 0, later bus volume changes also keep it at 0.
            audioArea1_EvaluatorSwitchOn_Asset.volume = 0;
            volume = 0;
        }
    }
}
