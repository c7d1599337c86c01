/*
 * Drives two sound effects on one GameObject: an explosion that plays immediately and a scared
 * sound that starts two seconds later through PlaySourceOnDelay. Both AudioSources are built in
 * Awake from their own asset settings. Both take the same bus factors, but keep separate stored
 * volumes and share a single stored pitch. PlayEvent also asks any component on the same
 * GameObject to run audioArea1_RatBeginEating_Asset_Stop, which silences the begin-eating source
 * if that component is attached. State changes crossfade only the explosion source; the scared
 * source is never touched by the crossfade coroutines.
 */
using System.Collections;
using UnityEngine;

public class Area1_RatExplode : AudioEvent {
    /// <summary>
    /// Reassigned by each Awake, so it refers to the most recently awoken instance.
    /// </summary>
    public static Area1_RatExplode instance;
    /// <summary>
    /// Guards PlayEvent until Awake has created both sources.
    /// </summary>
    public bool init = false;
    private AudioSource audioArea1_RatExplode_Asset;
    private AudioSource audioArea1_RatScaredOnElevator_Asset;
    
    
    public string stateGroupName = string.Empty;
	/// <summary>
	/// Holds the state of whichever clip PlayEvent set up last. StateUpdated skips any state equal
	/// to it.
	/// </summary>
	public string lastSavedState = string.Empty;
	/// <summary>
	/// Unscaled volume of the explosion clip; scaredVolume holds the scared clip's volume, so each
	/// source keeps its own level under bus changes.
	/// </summary>
	private float volume = 1f;
	private float scaredVolume = 1f;
	private float busVolume = 1f;
	/// <summary>
	/// A single pitch value serves both sources. When the scared clip exists, it holds that clip's
	/// pitch.
	/// </summary>
	private float pitch = 1f;
	private float busPitch = 1f;
    
    public void Awake() {
        // Store instance for static methods, if needed
        instance = this;
        // Rat_Explode - Sample
        audioArea1_RatExplode_Asset = gameObject.AddComponent<AudioSource>();
       
        audioArea1_RatExplode_Asset.maxDistance = Area1_RatExplode_Asset.ReturnAttenuation();
        audioArea1_RatExplode_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioArea1_RatExplode_Asset.spread = 20;
        audioArea1_RatExplode_Asset.playOnAwake = false;
        // Rat_ScaredOnElevator - Sample
        audioArea1_RatScaredOnElevator_Asset = gameObject.AddComponent<AudioSource>();
       
        audioArea1_RatScaredOnElevator_Asset.maxDistance = Area1_RatScaredOnElevator_Asset.ReturnAttenuation();
        audioArea1_RatScaredOnElevator_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioArea1_RatScaredOnElevator_Asset.spread = 20;
        audioArea1_RatScaredOnElevator_Asset.playOnAwake = false;
        
        
        // Link to bus for instant volume and pitch adjustments
        AudioBus busInstance = Area1_RatExplode_Asset.ReturnBusInstance();
        busInstance.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
        busInstance.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);

        // Link to state updaters after intial values are set
        stateGroupName = Area1_RatExplode_Asset.ReturnStateGroupName();
        // The state-group check also comes from the explosion asset. When it passes, only the
        // explosion source is set to loop, and StateUpdated matches on the class name.
        if (stateGroupName != string.Empty) {
            stateGroupName = "Area1_RatExplode";
            audioArea1_RatExplode_Asset.loop = true;
            AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);
        } // IF STATEMENT
        
        init = true;
        // Runs PlayEvent after the bus and state links are in place, so the bus factors and the
        // group name are already set.
        PlayEvent();
    }

    public void OnDestroy() {
        AudioBus busInstance = Area1_RatExplode_Asset.ReturnBusInstance();
        busInstance.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
        busInstance.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
        // Removes the three handlers added in Awake. Removing the state handler is a no-op when
        // Awake never added it.
        AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
    }
    
    public override void PlayEvent() {
        if (init) {
            // Rat_Explode
            WwiseClipInfo _rat_Explode_SampleToPlayOnAwake = Area1_RatExplode_Asset.ReturnClip();
            // "NULL" in clipName means the explosion clip is absent, and its source is left
            // unloaded.
            if (_rat_Explode_SampleToPlayOnAwake.clipName != "NULL") {
                // Save off current state for future comparison
                lastSavedState = _rat_Explode_SampleToPlayOnAwake.initialStateName;
                // Set sample from clip load in
                audioArea1_RatExplode_Asset.clip = Resources.Load("SFX/" + _rat_Explode_SampleToPlayOnAwake.clipName) as AudioClip;
                // Set volume
                audioArea1_RatExplode_Asset.volume = _rat_Explode_SampleToPlayOnAwake.volume * busVolume;
                volume = _rat_Explode_SampleToPlayOnAwake.volume;
                // Set pitch
                audioArea1_RatExplode_Asset.pitch = _rat_Explode_SampleToPlayOnAwake.pitch * busPitch;
                pitch = _rat_Explode_SampleToPlayOnAwake.pitch;
                // Set loop
                audioArea1_RatExplode_Asset.loop = _rat_Explode_SampleToPlayOnAwake.loop;
                // Play
                audioArea1_RatExplode_Asset.Play();
            }
            // Rat_ScaredOnElevator
            WwiseClipInfo _rat_ScaredOnElevator_SampleToPlayOnAwake = Area1_RatScaredOnElevator_Asset.ReturnClip();
            // This block runs after the explode block, so when both clips exist its state
            // replaces the one stored above.
            if (_rat_ScaredOnElevator_SampleToPlayOnAwake.clipName != "NULL") {
                // Save off current state for future comparison
                lastSavedState = _rat_ScaredOnElevator_SampleToPlayOnAwake.initialStateName;
                // Set sample from clip load in
                audioArea1_RatScaredOnElevator_Asset.clip = Resources.Load("SFX/" + _rat_ScaredOnElevator_SampleToPlayOnAwake.clipName) as AudioClip;
                // Set volume
                audioArea1_RatScaredOnElevator_Asset.volume = _rat_ScaredOnElevator_SampleToPlayOnAwake.volume * busVolume;
                // Stored separately so AdjustVolumeFromBus rescales the scared source from its own
                // clip volume, not the explosion's.
                scaredVolume = _rat_ScaredOnElevator_SampleToPlayOnAwake.volume;
                // Set pitch
                audioArea1_RatScaredOnElevator_Asset.pitch = _rat_ScaredOnElevator_SampleToPlayOnAwake.pitch * busPitch;
                // Overwrites the explosion pitch stored above, so later bus pitch changes apply
                // the scared clip's pitch to both sources.
                pitch = _rat_ScaredOnElevator_SampleToPlayOnAwake.pitch;
                // Set loop
                audioArea1_RatScaredOnElevator_Asset.loop = _rat_ScaredOnElevator_SampleToPlayOnAwake.loop;
                // Play
				StartCoroutine(PlaySourceOnDelay(audioArea1_RatScaredOnElevator_Asset, 2.000000f));
            }
            // This runs whenever init is set, even if neither clip exists. DontRequireReceiver
            // keeps SendMessage from reporting an error when no component on this GameObject has
            // the method.
            gameObject.SendMessage("audioArea1_RatBeginEating_Asset_Stop", SendMessageOptions.DontRequireReceiver);
        } // IF STATEMENT
    }

    
    public void audioArea1_RatExplode_Asset_Stop() {
        // The check lets a stop request that arrives before Awake pass without error.
        if (audioArea1_RatExplode_Asset != null) {
            audioArea1_RatExplode_Asset.Stop();
        } // IF STATEMENT
    }
    
    /// <summary>
    /// The per-frame step is deltaTime / speed. For example, from 0.4 with speed 1 the fade lasts
    /// 0.4 seconds, after which the source stops.
    /// </summary>
    public IEnumerator _audioArea1_RatExplode_Asset_Stop(float speed) {
        float startVol = audioArea1_RatExplode_Asset.volume;
        while (audioArea1_RatExplode_Asset.volume != 0) {
            startVol = Mathf.MoveTowards(startVol, 0.0f, Time.deltaTime * (1f / speed));
            audioArea1_RatExplode_Asset.volume = startVol;
            yield return null;
        } // WHILE LOOP
        audioArea1_RatExplode_Asset.Stop();
    }
    
    
    public void audioArea1_RatScaredOnElevator_Asset_Stop() {
        // Stops the scared source right away, including while it is still waiting in
        // PlaySourceOnDelay. A stop issued during that wait does not cancel the coroutine, which
        // still calls Play when the delay ends.
        if (audioArea1_RatScaredOnElevator_Asset != null) {
            audioArea1_RatScaredOnElevator_Asset.Stop();
        } // IF STATEMENT
    }
    
    /// <summary>
    /// Works like the explosion fade but on the scared source. MoveTowards ends exactly at 0, which
    /// ends the loop.
    /// </summary>
    public IEnumerator _audioArea1_RatScaredOnElevator_Asset_Stop(float speed) {
        float startVol = audioArea1_RatScaredOnElevator_Asset.volume;
        while (audioArea1_RatScaredOnElevator_Asset.volume != 0) {
            startVol = Mathf.MoveTowards(startVol, 0.0f, Time.deltaTime * (1f / speed));
            audioArea1_RatScaredOnElevator_Asset.volume = startVol;
            yield return null;
        } // WHILE LOOP
        audioArea1_RatScaredOnElevator_Asset.Stop();
    }
	
	/// <summary>
	/// WaitForSeconds is affected by Time.timeScale, so a paused game also holds back the delayed
	/// start.
	/// </summary>
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
        yield return new WaitForSeconds(delay);
        s.Play();
    }
	
	public void AdjustPitchFromBus(float newPitch) {
		// Both sources get newPitch times the shared pitch field. For example, bus 1.1 with a
		// stored pitch of 0.9 gives 0.99 on each.
		if (audioArea1_RatExplode_Asset != null) {audioArea1_RatExplode_Asset.pitch = (newPitch * pitch);}
		if (audioArea1_RatScaredOnElevator_Asset != null) {audioArea1_RatScaredOnElevator_Asset.pitch = (newPitch * pitch);}
		busPitch = newPitch;
	}
	
    public void AdjustVolumeFromBus(float newVolume) {
		// Each source gets its own clip volume times the bus, e.g. bus 0.5 * volume 0.6 = 0.3.
		if (audioArea1_RatExplode_Asset != null) {audioArea1_RatExplode_Asset.volume = (newVolume * volume);}
		if (audioArea1_RatScaredOnElevator_Asset != null) {audioArea1_RatScaredOnElevator_Asset.volume = (newVolume * scaredVolume);}
		busVolume = newVolume;
    }
    
    
	public void StateUpdated(string group, string state) {
		// Acts only for this class's group and a new state. The two coroutines start in this order
		// so the copy reads the explosion source's clip and position before the fade-in resets
		// them.
		if (stateGroupName == group && lastSavedState != state) {
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		} // IF STATEMENT
	}
	
	
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {
		// The fade-in time is reused as the fade-out time for the temporary copy of the explosion
		// source.
		float fadeTime = Area1_RatExplode_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		// Copy all values from 1 to 2
		source2.clip = audioArea1_RatExplode_Asset.clip;
		source2.Play();
		// Setting the time after Play makes the copy continue from the same position in the clip.
		source2.time = audioArea1_RatExplode_Asset.time;
		source2.volume = audioArea1_RatExplode_Asset.volume;
		source2.pitch = audioArea1_RatExplode_Asset.pitch;
		// Fade out source2, then destroy it
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		// Real time drives the fade, so it progresses even when timeScale is 0. For example,
		// starting at 0.8 with fadeTime 4, the volume is 0.4 after 2 seconds. The component is
		// destroyed once the volume reaches 0.
		while (source2.volume > 0) {
			float t = ( Time.realtimeSinceStartup - startTime ) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		Destroy(source2);
	}
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn() {
		WwiseClipInfo info = Area1_RatExplode_Asset.ReturnClip();
		if (info.clipName != "NULL") {
			// Only the explosion volume is refreshed; scaredVolume and the shared pitch stay as
			// PlayEvent left them.
			volume = info.volume;
			float fadeTime = Area1_RatExplode_Asset.ReturnFadeInTime();
			// The current bus factor is applied here; for example, clip volume 0.6 with bus 0.5
			// gives a target of 0.3.
			float targetVolume = volume * busVolume;
			audioArea1_RatExplode_Asset.volume = 0;
			audioArea1_RatExplode_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioArea1_RatExplode_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			// Because Lerp clamps t at 1, the volume reaches the target once fadeTime has passed.
			// A target of 0 skips the loop.
			while (audioArea1_RatExplode_Asset.volume < targetVolume) {
				float t = ( Time.realtimeSinceStartup - startTime ) / fadeTime;
				audioArea1_RatExplode_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			audioArea1_RatExplode_Asset.volume = targetVolume;
		} else {
			// No clip leaves the explosion source silent and its stored volume at 0, so bus
			// changes keep it muted.
			audioArea1_RatExplode_Asset.volume = 0;
			volume = 0;
		}
	}
}
