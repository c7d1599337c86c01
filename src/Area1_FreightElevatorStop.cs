/*
 * Plays the freight elevator stop sound on an AudioSource added in Awake and, on each initialized
 * PlayEvent, sends a message naming the elevator loop's fade-out method to its own GameObject.
 * Volume and pitch are always the stored clip level times the latest bus level, updated by bus
 * event handlers subscribed in Awake and removed in OnDestroy. If a state group is reported, a
 * matching state change crossfades the main source to a newly loaded clip while a temporary source
 * fades the old one out.
 */
using UnityEngine;
using System.Collections;

public class Area1_FreightElevatorStop : AudioEvent {
	
	// Audio declarations
	public static Area1_FreightElevatorStop instance;
	/// <summary>
	/// PlayEvent checks this, so the clip and the message are sent only after Awake has finished
	/// setting up.
	/// </summary>
	public bool init;
	private AudioSource audioArea1_FreightElevatorStop_Asset;
    public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;
	private float volume = 1;
	private float busVolume = 1;
	private float pitch = 1;
	private float busPitch = 1;
	
    // Unity specific functions
    public void Awake(){
		instance = this;
		
        //*************** initialization for Area1_FreightElevatorStop ***************
        audioArea1_FreightElevatorStop_Asset = gameObject.AddComponent<AudioSource>();
		audioArea1_FreightElevatorStop_Asset.maxDistance = Area1_FreightElevatorStop_Asset.ReturnAttenuation ();
		audioArea1_FreightElevatorStop_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioArea1_FreightElevatorStop_Asset.spread = 20;
		audioArea1_FreightElevatorStop_Asset.playOnAwake = false;
		AudioBus bus;
		bus = Area1_FreightElevatorStop_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;
        //Set initial state group name
        stateGroupName = Area1_FreightElevatorStop_Asset.ReturnStateGroupName();
        // The group stays empty when the asset reports none, so StateUpdated is never subscribed
        // and no crossfade can occur.
        if (stateGroupName != string.Empty) {
            stateGroupName = "Area1_FreightElevatorStop";
            audioArea1_FreightElevatorStop_Asset.loop = true;
            AudioWrapper.OnStateChange += StateUpdated;
        }
        init = true;
        PlayEvent();
    }

    public void OnDestroy(){
        AudioBus bus = Area1_FreightElevatorStop_Asset.ReturnBusInstance();
        bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
        bus.OnPitchAdjustment -= AdjustPitchFromBus;
        AudioWrapper.OnStateChange -= StateUpdated;
    }
	
	// Event player
	public override void PlayEvent(){
			if (init){
		WwiseClipInfo _clip = Area1_FreightElevatorStop_Asset.ReturnClip();
		// The "NULL" check gates only the stop clip. The message below is sent either way.
		if(_clip.clipName != "NULL"){
			lastSavedState = _clip.initialStateName;
			audioArea1_FreightElevatorStop_Asset.clip = Resources.Load("SFX/"+_clip.clipName) as AudioClip;
			// Example: a clip volume of 1 with the bus at 0.7 gives 0.7, and 1 is stored for later
			// bus changes.
			audioArea1_FreightElevatorStop_Asset.volume = _clip.volume * busVolume;
			volume = _clip.volume;
			audioArea1_FreightElevatorStop_Asset.pitch = _clip.pitch * busPitch;
			pitch = _clip.pitch;
			audioArea1_FreightElevatorStop_Asset.loop = _clip.loop;
			audioArea1_FreightElevatorStop_Asset.Play();
		}
			// The message reaches components on this same GameObject only, and is ignored if none
			// handles it.
			gameObject.SendMessage("_audioArea1_FreightElevatorLoop_Asset_Stop", 0.25f, SendMessageOptions.DontRequireReceiver); 
		}
	}
	//To be called by sequencer for play/stop.
    public void audioArea1_FreightElevatorStop_Asset_Stop() {
        if (audioArea1_FreightElevatorStop_Asset != null) {
            audioArea1_FreightElevatorStop_Asset.Stop();
        }
    }
	//To be called by sequencer for stop.
	//Linear fade-out, based on speed
    public IEnumerator _audioArea1_FreightElevatorStop_Asset_Stop(float speed) {
        float startVol = audioArea1_FreightElevatorStop_Asset.volume;
        while (audioArea1_FreightElevatorStop_Asset.volume != 0) {
            // Each frame moves the volume down by deltaTime / speed. At speed 0.25 a volume of 0.5
            // reaches 0 in 0.125 s.
            startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1/speed));
            audioArea1_FreightElevatorStop_Asset.volume = startVol;
            yield return null;
        }
        audioArea1_FreightElevatorStop_Asset.Stop();
    }
	//To be called by sequencer for start with a delay.
    public IEnumerator PlaySourceOnDelay(AudioSource s, float delay) {
		// The delay uses scaled time, so it lengthens when the time scale is slowed.
		yield return new WaitForSeconds(delay);
		s.Play();
    }
    // Bus functions
    public void AdjustPitchFromBus (float newPitch) {
        if(audioArea1_FreightElevatorStop_Asset != null) audioArea1_FreightElevatorStop_Asset.pitch = newPitch * pitch;
		busPitch = newPitch;
    }
    public void AdjustVolumeFromBus (float newVolume) {
        // The bus level is always multiplied by the stored clip volume, never by the current
        // source volume, so repeated events don't stack.
        if (audioArea1_FreightElevatorStop_Asset != null) audioArea1_FreightElevatorStop_Asset.volume = newVolume * volume;
		busVolume = newVolume;
    }
    //State change updates
	public void StateUpdated(string group, string state) {
        if (stateGroupName == group && lastSavedState != state) {
            // Starting the fade-out first lets it copy the old clip and position before the
            // fade-in coroutine replaces them.
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());
            lastSavedState = state;
        }
    }
    IEnumerator ShiftAudioSource1ToSource2AndFadeOut() {
        float fadeTime = Area1_FreightElevatorStop_Asset.ReturnFadeInTime();
        //build source2 to play out the fade out of last state
        AudioSource source2 = gameObject.AddComponent<AudioSource>();
        source2.clip = audioArea1_FreightElevatorStop_Asset.clip;
        source2.Play();
        // The copy starts first and then jumps to the main source's position, so the outgoing clip
        // continues seamlessly.
        source2.time = audioArea1_FreightElevatorStop_Asset.time;
        source2.volume = audioArea1_FreightElevatorStop_Asset.volume;
        source2.pitch = audioArea1_FreightElevatorStop_Asset.pitch;

        float startTime = Time.realtimeSinceStartup;
        float startVolume = source2.volume;
        // With fadeTime 0.5 and a start of 0.8, the copy is at 0.4 after 0.25 real seconds and
        // destroyed once it reaches 0.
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
        // The new clip comes from the asset class at the moment of the state change.
        WwiseClipInfo info = Area1_FreightElevatorStop_Asset.ReturnClip();
        if (info.clipName != "NULL") {
            volume = info.volume;
            float fadeTime = Area1_FreightElevatorStop_Asset.ReturnFadeInTime();
            float targetVolume = volume * busVolume;
            audioArea1_FreightElevatorStop_Asset.volume = 0;
            audioArea1_FreightElevatorStop_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
            audioArea1_FreightElevatorStop_Asset.Play();
            float startTime = Time.realtimeSinceStartup;
            // Real time drives the fade-in, so the crossfade runs even when the time scale is
            // zero.
            while (audioArea1_FreightElevatorStop_Asset.volume < targetVolume) {
                float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                audioArea1_FreightElevatorStop_Asset.volume = Mathf.Lerp(0, targetVolume, t);
                yield return null;
            }
            audioArea1_FreightElevatorStop_Asset.volume = targetVolume;
        } else {
            // Zeroing the stored volume as well keeps the source silent through later bus events.
            audioArea1_FreightElevatorStop_Asset.volume = 0;
            volume = 0;
        }
    }
}
