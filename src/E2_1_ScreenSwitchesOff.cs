/*
 * Plays one sound for a scene object on a runtime-created AudioSource, scaled by an audio bus and,
 * when a state group is configured, switched by state changes. Awake reads distance and bus
 * settings from Generic_ScreenSwitchesOff_Asset, hooks the bus and state events, then calls
 * PlayEvent. Clip values and bus multipliers are stored apart, and the source always gets their
 * product. A state change crossfades: a temporary copy of the playing sound fades out while the
 * main source loads the new clip and fades in.
 */
using UnityEngine;
using System.Collections;

public class E2_1_ScreenSwitchesOff : AudioEvent {

    public static E2_1_ScreenSwitchesOff instance;
    public bool init = false;

    private AudioSource audioGeneric_ScreenSwitchesOff_Asset;
    
    public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;
    
    /// <summary>
    /// These clip values and the bus multipliers below are combined by multiplication, for example
    /// clip volume 0.5 under bus volume 0.8 gives a source volume of 0.4.
    /// </summary>
    private float volume = 1.0f;
    private float busVolume = 1.0f;
    private float pitch = 1.0f;
    private float busPitch = 1.0f;
    
    public void Awake(){
        instance = this;
        
        audioGeneric_ScreenSwitchesOff_Asset = gameObject.AddComponent<AudioSource>();
        audioGeneric_ScreenSwitchesOff_Asset.maxDistance = Generic_ScreenSwitchesOff_Asset.ReturnAttenuation();
        audioGeneric_ScreenSwitchesOff_Asset.rolloffMode = AudioRolloffMode.Linear;
        audioGeneric_ScreenSwitchesOff_Asset.spread = 20;
        audioGeneric_ScreenSwitchesOff_Asset.playOnAwake = false;
        
        AudioBus bus = Generic_ScreenSwitchesOff_Asset.ReturnBusInstance();
        bus.OnVolumeAdjustment += AdjustVolumeFromBus;
        bus.OnPitchAdjustment += AdjustPitchFromBus;
        
        stateGroupName = Generic_ScreenSwitchesOff_Asset.ReturnStateGroupName();
        // A non-empty group name from the asset is replaced by this class's own fixed name. Only
        // then is looping turned on and StateUpdated subscribed, so with an empty name state
        // changes are never heard.
        if (stateGroupName != string.Empty){
            stateGroupName = "E2_1_ScreenSwitchesOff";
            audioGeneric_ScreenSwitchesOff_Asset.loop = true;
            AudioWrapper.OnStateChange += StateUpdated; 
        }
        
        init = true;
        this.PlayEvent();
    }

    public void OnDestroy(){
        AudioBus bus = Generic_ScreenSwitchesOff_Asset.ReturnBusInstance();
        bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
        bus.OnPitchAdjustment -= AdjustPitchFromBus;
        AudioWrapper.OnStateChange -= StateUpdated;
    }
    
    public override void PlayEvent()
    {
        // A clip name of "NULL" means nothing is loaded or started, and the source keeps any clip
        // it already had.
        if (init){
            WwiseClipInfo _ClipInfo = Generic_ScreenSwitchesOff_Asset.ReturnClip();
            if (_ClipInfo.clipName != "NULL"){
                lastSavedState = _ClipInfo.initialStateName;
                audioGeneric_ScreenSwitchesOff_Asset.clip = Resources.Load("SFX/"+_ClipInfo.clipName) as AudioClip;
                audioGeneric_ScreenSwitchesOff_Asset.volume = _ClipInfo.volume*busVolume;
                volume = _ClipInfo.volume;
                audioGeneric_ScreenSwitchesOff_Asset.pitch = _ClipInfo.pitch*busPitch;
                pitch = _ClipInfo.pitch;
                // The clip info's loop flag replaces the loop value set in Awake.
                audioGeneric_ScreenSwitchesOff_Asset.loop = _ClipInfo.loop;
                audioGeneric_ScreenSwitchesOff_Asset.Play();
            }
        }
    }
    
    public void audioGeneric_ScreenSwitchesOff_Asset_Stop() {
        if(audioGeneric_ScreenSwitchesOff_Asset != null) audioGeneric_ScreenSwitchesOff_Asset.Stop();
    }
    /// <summary>
    /// Each frame lowers the volume by deltaTime/speed, so speed is seconds per full unit of
    /// volume: speed 2 takes a volume of 1.0 to silence in about two seconds of scaled time.
    /// MoveTowards lands exactly on 0, which ends the loop.
    /// </summary>
    public IEnumerator _audioGeneric_ScreenSwitchesOff_Asset_Stop(float speed) {
         float startVol = audioGeneric_ScreenSwitchesOff_Asset.volume;
        
        while (audioGeneric_ScreenSwitchesOff_Asset.volume != 0) {
            startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
            audioGeneric_ScreenSwitchesOff_Asset.volume = startVol;
            yield return null;
        }
        audioGeneric_ScreenSwitchesOff_Asset.Stop();
    }
    public IEnumerator PlaySourceOnDelay(AudioSource s, float delay){
        yield return new WaitForSeconds(delay);
        s.Play();
    }
    public void AdjustPitchFromBus(float newPitch){
        if (audioGeneric_ScreenSwitchesOff_Asset != null) audioGeneric_ScreenSwitchesOff_Asset.pitch = newPitch * pitch;
        busPitch = newPitch;
    }
    public void AdjustVolumeFromBus(float newVolume){
        if (audioGeneric_ScreenSwitchesOff_Asset != null) audioGeneric_ScreenSwitchesOff_Asset.volume = newVolume * volume;
        busVolume = newVolume;
    }
    /// <summary>
    /// StartCoroutine runs each coroutine up to its first yield before returning. This order
    /// therefore lets the fade-out copy take the old clip, time, volume and pitch before the
    /// fade-in swaps the clip and zeroes the volume.
    /// </summary>
    public void StateUpdated(string group, string state){
        if (stateGroupName == group && lastSavedState != state){
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());
            lastSavedState = state;
        }
    }
    
    //If we change the state, source 1 is shifted to source 2 and then faded out linearly wrt. switch transition time //
    private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
    {
        float fadeTime = Generic_ScreenSwitchesOff_Asset.ReturnFadeInTime();
        AudioSource source2 = gameObject.AddComponent<AudioSource>();

        source2.clip = audioGeneric_ScreenSwitchesOff_Asset.clip;
        source2.Play();
        // The time is set after Play so that the copy carries on from where the main source had
        // reached.
        source2.time = audioGeneric_ScreenSwitchesOff_Asset.time;
        source2.volume = audioGeneric_ScreenSwitchesOff_Asset.volume;
        source2.pitch = audioGeneric_ScreenSwitchesOff_Asset.pitch;
        
        float startTime = Time.realtimeSinceStartup;

        float startVolume = source2.volume;
        while (source2.volume > 0){
            // Lerp clamps t to 0..1. With fadeTime 2 and a start volume of 0.8, the copy is at 0.4
            // after one real second and exactly 0 after two, which ends the loop.
            float t = (Time.realtimeSinceStartup - startTime) / fadeTime; 
            source2.volume = Mathf.Lerp(startVolume, 0, t);
            yield return null;
        }
        Destroy(source2);
    }
    private IEnumerator CreateNewStateAtSource1AndFadeIn()
    {
        WwiseClipInfo info = Generic_ScreenSwitchesOff_Asset.ReturnClip();
        if (info.clipName != "NULL"){
            volume = info.volume;
            float fadeTime = Generic_ScreenSwitchesOff_Asset.ReturnFadeInTime(); 
            // A bus change during the fade is overwritten on the next frame by the Lerp value,
            // which still uses the busVolume captured here.
            float targetVolume = volume * busVolume;
            audioGeneric_ScreenSwitchesOff_Asset.volume = 0;
        	audioGeneric_ScreenSwitchesOff_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;
            audioGeneric_ScreenSwitchesOff_Asset.Play();
            
            float startTime = Time.realtimeSinceStartup;
            
            while (audioGeneric_ScreenSwitchesOff_Asset.volume < targetVolume){
                float t = (Time.realtimeSinceStartup - startTime) / fadeTime; 
                audioGeneric_ScreenSwitchesOff_Asset.volume = Mathf.Lerp(0, targetVolume, t);
                yield return null;
            }
            audioGeneric_ScreenSwitchesOff_Asset.volume = targetVolume;
        } else {
            // When there is no clip, the old clip stays loaded but silent. Setting volume to 0
            // keeps later bus changes at silence until PlayEvent stores a new clip volume.
            audioGeneric_ScreenSwitchesOff_Asset.volume = 0;
            volume = 0;
        }
    }
}
