/*
 * Plays a single sound described by UI_TypeConsoleCharacter_Asset through an AudioSource that this
 * component adds to its own GameObject, with the clip's volume and pitch multiplied by an audio
 * bus's volume and pitch. Awake configures the source from the asset and subscribes to the bus
 * adjustment events. When the asset reports a state group, Awake also subscribes to AudioWrapper
 * state changes; it then sets init and plays. A changed state starts a crossfade: a temporary
 * second source takes over the old clip and fades out, while the main source loads the asset's
 * clip and fades in. OnDestroy removes the subscriptions.
 */
using UnityEngine;
using System.Collections;

public class UI_TypeConsoleCharacter : AudioEvent {
    /// <summary>
    /// Each Awake overwrites this, so it refers to the most recently awakened instance.
    /// </summary>
    public static UI_TypeConsoleCharacter instance;
    public bool init;
    AudioSource audioUI_TypeConsoleCharacter_Asset;
    /// <summary>
    /// StateUpdated compares stateGroupName with the incoming group; lastSavedState keeps a repeat
    /// of the current state from restarting the crossfade.
    /// </summary>
    public string stateGroupName = string.Empty; public string lastSavedState = string.Empty;
    /// <summary>
    /// Base values from the clip info, which are multiplied by the bus factors below; for example,
    /// a clip volume of 0.8 with a bus volume of 0.5 gives the source 0.4.
    /// </summary>
    float volume = 1f;
    float busVolume = 1f;
    float pitch = 1f;
    float busPitch = 1f;
    public void Awake() {
        instance = this;
        audioUI_TypeConsoleCharacter_Asset = this.gameObject.AddComponent<AudioSource>();
        
        //configure the AudioSource with properties from the asset we just made
        audioUI_TypeConsoleCharacter_Asset.maxDistance = UI_TypeConsoleCharacter_Asset.ReturnAttenuation();
        audioUI_TypeConsoleCharacter_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioUI_TypeConsoleCharacter_Asset.spread = 20;
        audioUI_TypeConsoleCharacter_Asset.playOnAwake = false;
        AudioBus b = UI_TypeConsoleCharacter_Asset.ReturnBusInstance();
        b.OnVolumeAdjustment += AdjustVolumeFromBus;
        b.OnPitchAdjustment += AdjustPitchFromBus;
        //if we have StateGroup that is set, we add this AudioEvent to the OnStateChange Delegate in AudioWrapper so we can update it any time a state changes
        stateGroupName = UI_TypeConsoleCharacter_Asset.ReturnStateGroupName();
        // A non-empty group name from the asset is replaced by the fixed name below, so
        // StateUpdated reacts only to that group. The loop flag set here is later overwritten by
        // info.loop in PlayEvent.
        if (stateGroupName != string.Empty) {
            stateGroupName = "UI_TypeConsoleCharacter";
            audioUI_TypeConsoleCharacter_Asset.loop = true;
            AudioWrapper.OnStateChange += StateUpdated;
        }
        // Must precede PlayEvent, which does nothing while init is false.
        init = true;
        PlayEvent();
    }
    public void OnDestroy() {
        AudioBus b = UI_TypeConsoleCharacter_Asset.ReturnBusInstance();
        b.OnVolumeAdjustment -= AdjustVolumeFromBus;
        b.OnPitchAdjustment -= AdjustPitchFromBus;
        AudioWrapper.OnStateChange -= StateUpdated;
    }
    //this event handles swapping clips on an AudioSource, this is most likely used for Dialogue or Dynamic music
    public override void PlayEvent() {
        if (init) {
            WwiseClipInfo info = UI_TypeConsoleCharacter_Asset.ReturnClip();
            // A clip name of "NULL" means there is nothing to play, and the source is left as it
            // was.
            if (info.clipName != "NULL") {
                lastSavedState = info.initialStateName;
                audioUI_TypeConsoleCharacter_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
                audioUI_TypeConsoleCharacter_Asset.volume = info.volume * busVolume;
                volume = info.volume;
                audioUI_TypeConsoleCharacter_Asset.pitch = info.pitch * busPitch;
                pitch = info.pitch;
                audioUI_TypeConsoleCharacter_Asset.loop = info.loop;
                audioUI_TypeConsoleCharacter_Asset.Play();
            }
        }
    }

    public void audioUI_TypeConsoleCharacter_Asset_Stop() {
        if (audioUI_TypeConsoleCharacter_Asset != null) {
            audioUI_TypeConsoleCharacter_Asset.Stop();
        }
    }
	//used for most wwise events that have a duration property.  an AudioEvent can be played and then killed off after a particular speed
	public IEnumerator _audioUI_TypeConsoleCharacter_Asset_Stop(float speed) {
		float startVol = audioUI_TypeConsoleCharacter_Asset.volume;
		while (audioUI_TypeConsoleCharacter_Asset.volume != 0) {
			// Volume drops by deltaTime/speed each frame, so a fade from 1 takes about speed
			// seconds; from 0.5 with speed 2 it takes about 1 second. MoveTowards lands exactly on
			// 0, which ends the loop.
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1f/speed));
			audioUI_TypeConsoleCharacter_Asset.volume = startVol;
			yield return null;
		}
		audioUI_TypeConsoleCharacter_Asset.Stop();
	}

	//simple helper function to play an AudioSource on a delay
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		yield return new WaitForSeconds(delay);
		s.Play();
	}

    public void AdjustPitchFromBus(float newPitch) {
        if (audioUI_TypeConsoleCharacter_Asset != null) {
            // Keeps the stored clip pitch and applies the new bus factor to it.
            audioUI_TypeConsoleCharacter_Asset.pitch = newPitch * pitch;
        }
        busPitch = newPitch;
    }
    public void AdjustVolumeFromBus(float newVolume) {
        if (audioUI_TypeConsoleCharacter_Asset != null) {
            audioUI_TypeConsoleCharacter_Asset.volume = newVolume * volume;
        }
        busVolume = newVolume;
    }

    public void StateUpdated(string group, string state) {
        if (stateGroupName == group) {
            if (lastSavedState != state) {
                // Each coroutine runs synchronously up to its first yield, so the fade-out source
                // copies the old clip before the next call replaces it.
                StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
                StartCoroutine(CreateNewStateAtSource1AndFadeIn());
                lastSavedState = state;
            }
        }
    }
    IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {
        float fadeTime = UI_TypeConsoleCharacter_Asset.ReturnFadeInTime();
        AudioSource source2 = this.gameObject.AddComponent<AudioSource>();
        source2.clip = audioUI_TypeConsoleCharacter_Asset.clip;
        source2.Play();
        // The time is set after Play so the copy continues from the old source's playback
        // position.
        source2.time = audioUI_TypeConsoleCharacter_Asset.time;
        source2.volume = audioUI_TypeConsoleCharacter_Asset.volume;
        source2.pitch = audioUI_TypeConsoleCharacter_Asset.pitch;

        // Real time is used here, so Time.timeScale does not affect the fade duration.
        float startTime = Time.realtimeSinceStartup;
        float startVolume = source2.volume;
        while(source2.volume > 0) {
            // Lerp clamps t at 1, so the volume reaches 0 once fadeTime has passed; with fadeTime
            // 2, the volume is half after 1 second.
            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
            source2.volume = Mathf.Lerp(startVolume, 0, t);
            yield return null;
        }
        Destroy(source2);
    }
    IEnumerator CreateNewStateAtSource1AndFadeIn() {
        WwiseClipInfo info = UI_TypeConsoleCharacter_Asset.ReturnClip();
        if (info.clipName != "NULL") {
            volume = info.volume;
            float fadeTime = UI_TypeConsoleCharacter_Asset.ReturnFadeInTime();
            // Uses the bus volume current at the moment the fade starts.
            float targetVolume = volume * busVolume;
            audioUI_TypeConsoleCharacter_Asset.volume = 0;
            audioUI_TypeConsoleCharacter_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
            audioUI_TypeConsoleCharacter_Asset.Play();
            float startTime = Time.realtimeSinceStartup;
            while (audioUI_TypeConsoleCharacter_Asset.volume < targetVolume) {
                float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                audioUI_TypeConsoleCharacter_Asset.volume = Mathf.Lerp(0, targetVolume, t);
                yield return null;
            }
            // Sets the exact target once the loop has ended.
            audioUI_TypeConsoleCharacter_Asset.volume = targetVolume;
        } else {
            // With no clip the source goes silent, and a base volume of 0 keeps later bus
            // adjustments silent too.
            audioUI_TypeConsoleCharacter_Asset.volume = 0;
            volume = 0;
        }
    }
}
