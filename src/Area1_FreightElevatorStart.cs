/*
 * Plays a start sound and a loop sound on two AudioSources added in Awake, with the loop started
 * one scaled second after the start clip through a delay coroutine. Both sources share one set of
 * bus handlers, and each volume is the bus level times its own clip's stored volume. A matching
 * state change crossfades only the start source, with a temporary second source fading the old
 * clip out. Each source has its own immediate and linearly fading stop method for the sequencer.
 */
using UnityEngine;
using System.Collections;

public class Area1_FreightElevatorStart : AudioEvent {
	
	// Audio declarations
	public static Area1_FreightElevatorStart instance;
	public bool init;
	private AudioSource audioArea1_FreightElevatorStart_Asset;
	/// <summary>
	/// Second source, configured like the start source but read from the loop asset. The state
	/// crossfade never touches it.
	/// </summary>
	private AudioSource audioArea1_FreightElevatorLoop_Asset;
    public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;
	private float volume = 1;
	/// <summary>
	/// Stored loop clip volume, kept apart from volume so the bus can rescale each source from its
	/// own clip.
	/// </summary>
	private float loopVolume = 1;
	private float busVolume = 1;
	private float pitch = 1;
	private float busPitch = 1;
	
    // Unity specific functions
    public void Awake(){
		instance = this;
		
        //*************** initialization for Area1_FreightElevatorStart ***************
        audioArea1_FreightElevatorStart_Asset = gameObject.AddComponent<AudioSource>();
		audioArea1_FreightElevatorStart_Asset.maxDistance = Area1_FreightElevatorStart_Asset.ReturnAttenuation ();
		audioArea1_FreightElevatorStart_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioArea1_FreightElevatorStart_Asset.spread = 20;
		audioArea1_FreightElevatorStart_Asset.playOnAwake = false;
		// The loop source gets the same custom rolloff and spread as the start source, but its max
		// distance comes from the loop asset.
		audioArea1_FreightElevatorLoop_Asset = gameObject.AddComponent<AudioSource>();
		audioArea1_FreightElevatorLoop_Asset.maxDistance = Area1_FreightElevatorLoop_Asset.ReturnAttenuation ();
		audioArea1_FreightElevatorLoop_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioArea1_FreightElevatorLoop_Asset.spread = 20;
		audioArea1_FreightElevatorLoop_Asset.playOnAwake = false;
		AudioBus bus;
		bus = Area1_FreightElevatorStart_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;
        //Set initial state group name
        stateGroupName = Area1_FreightElevatorStart_Asset.ReturnStateGroupName();
        // Only the start asset's state group is consulted, and only the start source is forced to
        // loop here.
        if (stateGroupName != string.Empty) {
            stateGroupName = "Area1_FreightElevatorStart";
            audioArea1_FreightElevatorStart_Asset.loop = true;
            AudioWrapper.OnStateChange += StateUpdated;
        }
        init = true;
        PlayEvent();
    }

    public void OnDestroy(){
		AudioBus bus = Area1_FreightElevatorStart_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
    }
	
	// Event player
	public override void PlayEvent(){
			if (init){
		WwiseClipInfo _clip = Area1_FreightElevatorStart_Asset.ReturnClip();
		// A "NULL" start clip skips the start source but not the loop clip that follows.
		if(_clip.clipName != "NULL"){
			lastSavedState = _clip.initialStateName;
			audioArea1_FreightElevatorStart_Asset.clip = Resources.Load("SFX/"+_clip.clipName) as AudioClip;
			audioArea1_FreightElevatorStart_Asset.volume = _clip.volume * busVolume;
			volume = _clip.volume;
			audioArea1_FreightElevatorStart_Asset.pitch = _clip.pitch * busPitch;
			pitch = _clip.pitch;
			audioArea1_FreightElevatorStart_Asset.loop = _clip.loop;
			audioArea1_FreightElevatorStart_Asset.Play();
		}
		// The loop clip is read second, so lastSavedState and pitch end up holding the loop
		// clip's values when it is not "NULL"; its volume is kept apart.
		_clip = Area1_FreightElevatorLoop_Asset.ReturnClip();
		if(_clip.clipName != "NULL"){
			lastSavedState = _clip.initialStateName;
			audioArea1_FreightElevatorLoop_Asset.clip = Resources.Load("SFX/"+_clip.clipName) as AudioClip;
			// Example: a loop clip volume of 0.5 with the bus at 0.8 starts the loop at 0.4.
			audioArea1_FreightElevatorLoop_Asset.volume = _clip.volume * busVolume;
			loopVolume = _clip.volume;
			audioArea1_FreightElevatorLoop_Asset.pitch = _clip.pitch * busPitch;
			pitch = _clip.pitch;
			audioArea1_FreightElevatorLoop_Asset.loop = _clip.loop;
			// The loop begins one second after PlayEvent in scaled time, so a paused time scale
			// delays it too.
			StartCoroutine(PlaySourceOnDelay(audioArea1_FreightElevatorLoop_Asset, 1));
		}
		}
	}
	//To be called by sequencer for play/stop.
    public void audioArea1_FreightElevatorStart_Asset_Stop() {
        if (audioArea1_FreightElevatorStart_Asset != null) {
            audioArea1_FreightElevatorStart_Asset.Stop();
        }
    }
	//To be called by sequencer for stop.
	//Linear fade-out, based on speed
    public IEnumerator _audioArea1_FreightElevatorStart_Asset_Stop(float speed) {
        float startVol = audioArea1_FreightElevatorStart_Asset.volume;
        while (audioArea1_FreightElevatorStart_Asset.volume != 0) {
            // With speed 0.5 the volume falls by 2 per scaled second, so a start volume of 0.9
            // reaches 0 in 0.45 s before Stop is called.
            startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
            audioArea1_FreightElevatorStart_Asset.volume = startVol;
            yield return null;
        }
        audioArea1_FreightElevatorStart_Asset.Stop();
    }
	//To be called by sequencer for play/stop.
    public void audioArea1_FreightElevatorLoop_Asset_Stop() {
        if (audioArea1_FreightElevatorLoop_Asset != null) {
            audioArea1_FreightElevatorLoop_Asset.Stop();
        }
    }
	//To be called by sequencer for stop.
	//Linear fade-out, based on speed
    public IEnumerator _audioArea1_FreightElevatorLoop_Asset_Stop(float speed) {
        // This fade works only on the loop source, so the start source keeps playing unless
        // stopped separately.
        float startVol = audioArea1_FreightElevatorLoop_Asset.volume;
        while (audioArea1_FreightElevatorLoop_Asset.volume != 0) {
            startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
            audioArea1_FreightElevatorLoop_Asset.volume = startVol;
            yield return null;
        }
        audioArea1_FreightElevatorLoop_Asset.Stop();
    }
	//To be called by sequencer for start with a delay.
    public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		yield return new WaitForSeconds(delay);
		s.Play();
    }
    // Bus functions
    public void AdjustPitchFromBus (float newPitch) {
        if(audioArea1_FreightElevatorStart_Asset != null) audioArea1_FreightElevatorStart_Asset.pitch = newPitch * pitch;
        // Both sources are multiplied by the single stored pitch, the last value PlayEvent wrote.
        if(audioArea1_FreightElevatorLoop_Asset != null) audioArea1_FreightElevatorLoop_Asset.pitch = newPitch * pitch;
		busPitch = newPitch;
    }
    public void AdjustVolumeFromBus (float newVolume) {
        if (audioArea1_FreightElevatorStart_Asset != null) audioArea1_FreightElevatorStart_Asset.volume = newVolume * volume;
        // Each source takes its own clip's stored volume.
        if (audioArea1_FreightElevatorLoop_Asset != null) audioArea1_FreightElevatorLoop_Asset.volume = newVolume * loopVolume;
		busVolume = newVolume;
    }
    //State change updates
	public void StateUpdated(string group, string state) {
        if (stateGroupName == group && lastSavedState != state) {
            // The fade-out coroutine starts first so its copy captures the start source's old clip
            // and position before the fade-in swaps the clip.
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());
            lastSavedState = state;
        }
    }
    IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {
        // The fade-out reuses the asset's fade-in time, so the outgoing and incoming clips cross
        // over the same span.
        float fadeTime = Area1_FreightElevatorStart_Asset.ReturnFadeInTime();
        //build source2 to play out the fade out of last state
        AudioSource source2 = gameObject.AddComponent<AudioSource>();
        source2.clip = audioArea1_FreightElevatorStart_Asset.clip;
        source2.Play();
        source2.time = audioArea1_FreightElevatorStart_Asset.time;
        source2.volume = audioArea1_FreightElevatorStart_Asset.volume;
        source2.pitch = audioArea1_FreightElevatorStart_Asset.pitch;

        float startTime = Time.realtimeSinceStartup;
        float startVolume = source2.volume;
        // Lerp clamps t at 1. With fadeTime 2, the copy drops from 0.6 to 0.3 after 1 real second
        // and to 0 after 2.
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
        // The new clip comes from the start asset. The loop source keeps whatever it was playing.
        WwiseClipInfo info = Area1_FreightElevatorStart_Asset.ReturnClip();
        if (info.clipName != "NULL") {
            volume = info.volume;
            float fadeTime = Area1_FreightElevatorStart_Asset.ReturnFadeInTime();
            float targetVolume = volume * busVolume;
            audioArea1_FreightElevatorStart_Asset.volume = 0;
            audioArea1_FreightElevatorStart_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
            audioArea1_FreightElevatorStart_Asset.Play();
            float startTime = Time.realtimeSinceStartup;
            // With a target of 0.4 and fadeTime 1, the volume is 0.2 after 0.5 s of real time, and
            // the line after the loop pins it to 0.4.
            while (audioArea1_FreightElevatorStart_Asset.volume < targetVolume) {
                float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                audioArea1_FreightElevatorStart_Asset.volume = Mathf.Lerp(0, targetVolume, t);
                yield return null;
            }
            audioArea1_FreightElevatorStart_Asset.volume = targetVolume;
        } else {
            // With no clip, the start source is silenced and its stored volume zeroed, so bus
            // changes keep it at 0.
            audioArea1_FreightElevatorStart_Asset.volume = 0;
            volume = 0;
        }
    }
}
