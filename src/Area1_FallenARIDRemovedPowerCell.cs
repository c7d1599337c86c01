/*
 * Drives one sound effect through an AudioSource created in Awake, which plays the asset's clip
 * immediately and afterwards follows bus volume and pitch events by multiplying them with the
 * clip's stored levels. If the asset reports a state group, state-change events for this class's
 * name swap clips with a real-time crossfade between the main source and a short-lived second
 * source. The sequencer-facing methods stop the source outright, fade it out linearly, or start a
 * given source after a delay.
 */
using UnityEngine;
using System.Collections;

public class Area1_FallenARIDRemovedPowerCell : AudioEvent {
	
	// Audio declarations
	public static Area1_FallenARIDRemovedPowerCell instance;
	/// <summary>
	/// Set only near the end of Awake, so PlayEvent does nothing if it runs before initialization.
	/// </summary>
	public bool init;
	private AudioSource audioArea1_FallenARIDRemovedPowerCell_Asset;
    public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;
	private float volume = 1;
	private float busVolume = 1;
	private float pitch = 1;
	/// <summary>
	/// Bus levels start at 1, so before any bus event the source plays at the clip's own volume and
	/// pitch.
	/// </summary>
	private float busPitch = 1;
	
    // Unity specific functions
    public void Awake(){
		instance = this;
		
        //*************** initialization for Area1_FallenARIDRemovedPowerCell ***************
        audioArea1_FallenARIDRemovedPowerCell_Asset = gameObject.AddComponent<AudioSource>();
		audioArea1_FallenARIDRemovedPowerCell_Asset.maxDistance = Area1_FallenARIDRemovedPowerCell_Asset.ReturnAttenuation ();
		audioArea1_FallenARIDRemovedPowerCell_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioArea1_FallenARIDRemovedPowerCell_Asset.spread = 20;
		audioArea1_FallenARIDRemovedPowerCell_Asset.playOnAwake = false;
		AudioBus bus;
		bus = Area1_FallenARIDRemovedPowerCell_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;
        //Set initial state group name
        stateGroupName = Area1_FallenARIDRemovedPowerCell_Asset.ReturnStateGroupName();
        // Only a non-empty name subscribes to state changes, and the stored name then becomes this
        // class's name rather than the returned one.
        if (stateGroupName != string.Empty) {
            stateGroupName = "Area1_FallenARIDRemovedPowerCell";
            audioArea1_FallenARIDRemovedPowerCell_Asset.loop = true;
            AudioWrapper.OnStateChange += StateUpdated;
        }
        init = true;
        PlayEvent();
    }

    public void OnDestroy(){
        AudioBus bus = Area1_FallenARIDRemovedPowerCell_Asset.ReturnBusInstance();
        bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
        bus.OnPitchAdjustment -= AdjustPitchFromBus;
        AudioWrapper.OnStateChange -= StateUpdated;
    }
	
	// Event player
	public override void PlayEvent(){
			if (init){
		WwiseClipInfo _clip = Area1_FallenARIDRemovedPowerCell_Asset.ReturnClip();
		if(_clip.clipName != "NULL"){
			lastSavedState = _clip.initialStateName;
			audioArea1_FallenARIDRemovedPowerCell_Asset.clip = Resources.Load("SFX/"+_clip.clipName) as AudioClip;
			// The stored bus volume is applied at play time, so a bus change made before the clip
			// starts still takes effect.
			audioArea1_FallenARIDRemovedPowerCell_Asset.volume = _clip.volume * busVolume;
			volume = _clip.volume;
			audioArea1_FallenARIDRemovedPowerCell_Asset.pitch = _clip.pitch * busPitch;
			pitch = _clip.pitch;
			audioArea1_FallenARIDRemovedPowerCell_Asset.loop = _clip.loop;
			audioArea1_FallenARIDRemovedPowerCell_Asset.Play();
		}
		}
	}
	//To be called by sequencer for play/stop.
    public void audioArea1_FallenARIDRemovedPowerCell_Asset_Stop() {
        if (audioArea1_FallenARIDRemovedPowerCell_Asset != null) {
            audioArea1_FallenARIDRemovedPowerCell_Asset.Stop();
        }
    }
	//To be called by sequencer for stop.
	//Linear fade-out, based on speed
    public IEnumerator _audioArea1_FallenARIDRemovedPowerCell_Asset_Stop(float speed) {
        float startVol = audioArea1_FallenARIDRemovedPowerCell_Asset.volume;
        while (audioArea1_FallenARIDRemovedPowerCell_Asset.volume != 0) {
            // The step is deltaTime / speed per frame. With speed 0.25 and a start volume of 1,
            // the fade takes 0.25 s of scaled time.
            startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
            audioArea1_FallenARIDRemovedPowerCell_Asset.volume = startVol;
            yield return null;
        }
        audioArea1_FallenARIDRemovedPowerCell_Asset.Stop();
    }
	//To be called by sequencer for start with a delay.
    public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		// WaitForSeconds follows the scaled clock, unlike the crossfades below, which use real
		// time.
		yield return new WaitForSeconds(delay);
		s.Play();
    }
    // Bus functions
    public void AdjustPitchFromBus (float newPitch) {
        if(audioArea1_FallenARIDRemovedPowerCell_Asset != null) audioArea1_FallenARIDRemovedPowerCell_Asset.pitch = newPitch * pitch;
		busPitch = newPitch;
    }
    public void AdjustVolumeFromBus (float newVolume) {
        // The volume is always recomputed as bus × stored clip volume, so the bus level can move
        // up or down without drift.
        if (audioArea1_FallenARIDRemovedPowerCell_Asset != null) audioArea1_FallenARIDRemovedPowerCell_Asset.volume = newVolume * volume;
		busVolume = newVolume;
    }
    //State change updates
	public void StateUpdated(string group, string state) {
        if (stateGroupName == group && lastSavedState != state) {
            // Order matters. The fade-out copy reads the main source before the fade-in coroutine
            // reaches its first step and swaps the clip.
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());
            lastSavedState = state;
        }
    }
    IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {
        float fadeTime = Area1_FallenARIDRemovedPowerCell_Asset.ReturnFadeInTime();
        //build source2 to play out the fade out of last state
        AudioSource source2 = gameObject.AddComponent<AudioSource>();
        source2.clip = audioArea1_FallenARIDRemovedPowerCell_Asset.clip;
        source2.Play();
        // The position is copied after Play so the copy continues from the same point in the old
        // clip.
        source2.time = audioArea1_FallenARIDRemovedPowerCell_Asset.time;
        source2.volume = audioArea1_FallenARIDRemovedPowerCell_Asset.volume;
        source2.pitch = audioArea1_FallenARIDRemovedPowerCell_Asset.pitch;

        float startTime = Time.realtimeSinceStartup;
        float startVolume = source2.volume;
        // t = elapsed real seconds / fadeTime, clamped by Lerp. With fadeTime 1.5, the copy is
        // silent and destroyed once 1.5 s have passed.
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
        WwiseClipInfo info = Area1_FallenARIDRemovedPowerCell_Asset.ReturnClip();
        // The new clip comes from the asset class, not from the state argument of StateUpdated.
        if (info.clipName != "NULL") {
            volume = info.volume;
            float fadeTime = Area1_FallenARIDRemovedPowerCell_Asset.ReturnFadeInTime();
            float targetVolume = volume * busVolume;
            audioArea1_FallenARIDRemovedPowerCell_Asset.volume = 0;
            audioArea1_FallenARIDRemovedPowerCell_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
            audioArea1_FallenARIDRemovedPowerCell_Asset.Play();
            float startTime = Time.realtimeSinceStartup;
            // The volume climbs from 0 to bus × clip volume. With a target of 0.6 and fadeTime 2,
            // it is 0.3 after 1 s of real time.
            while (audioArea1_FallenARIDRemovedPowerCell_Asset.volume < targetVolume) {
                float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                audioArea1_FallenARIDRemovedPowerCell_Asset.volume = Mathf.Lerp(0, targetVolume, t);
                yield return null;
            }
            audioArea1_FallenARIDRemovedPowerCell_Asset.volume = targetVolume;
        } else {
            // Both the source and the stored volume are zeroed, so bus events leave it silent
            // until a later state brings a clip.
            audioArea1_FallenARIDRemovedPowerCell_Asset.volume = 0;
            volume = 0;
        }
    }
}
