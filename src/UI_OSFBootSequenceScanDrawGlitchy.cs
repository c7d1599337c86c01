/*
 * Plays one sound event on an AudioSource that it adds to its own GameObject, taking clip name,
 * volume, pitch, loop flag, attenuation and fade time from
 * UI_OSFBootSequenceScanDrawGlitchy_Asset. Awake must run first: it creates the source and
 * subscribes to the bus's volume and pitch events. When the asset returns a non-empty state group
 * name, it also subscribes to AudioWrapper state changes. Awake then sets init and starts
 * playback. The private volume and pitch fields keep the clip's own values, so bus changes can be
 * multiplied onto them at any time. A state change crossfades: a temporary second source fades out
 * a copy of the old sound while the main source restarts at zero with the new clip and fades in.
 */
using UnityEngine;

public class UI_OSFBootSequenceScanDrawGlitchy : AudioEvent
{
    /// <summary>
    /// Set by every Awake, so with several instances it refers to the one created last.
    /// </summary>
    public static UI_OSFBootSequenceScanDrawGlitchy instance;
    /// <summary>
    /// Stays false until Awake has finished setup, and PlayEvent does nothing before then.
    /// </summary>
    public bool init;
    
    private UnityEngine.AudioSource audioUI_OSFBootSequenceScanDrawGlitchy_Asset;
    
    //This is only used when the event has more than one state
    public string stateGroupName = string.Empty;
    /// <summary>
    /// State currently sounding; StateUpdated compares against it so that a repeat of the same
    /// state does not start another crossfade.
    /// </summary>
    public string lastSavedState = string.Empty;
    
    /// <summary>
    /// Clip volume without the bus factor; the source volume is this times busVolume, e.g. 0.8 and
    /// 0.5 give 0.4.
    /// </summary>
    private float volume = 1.0f;
    private float busVolume = 1.0f;
    
    private float pitch = 1.0f;
    private float busPitch = 1.0f;	
    
	public void Awake()
    {
        instance = this;
        
        //Just instantiate the asset
        audioUI_OSFBootSequenceScanDrawGlitchy_Asset = gameObject.AddComponent<UnityEngine.AudioSource>();
        audioUI_OSFBootSequenceScanDrawGlitchy_Asset.maxDistance = UI_OSFBootSequenceScanDrawGlitchy_Asset.ReturnAttenuation();
        audioUI_OSFBootSequenceScanDrawGlitchy_Asset.rolloffMode = UnityEngine.AudioRolloffMode.Linear;
        audioUI_OSFBootSequenceScanDrawGlitchy_Asset.spread = 20;
        audioUI_OSFBootSequenceScanDrawGlitchy_Asset.playOnAwake = false;
		
        //Add event listeners for changing pitch and volume from the buses
        AudioBus myBus = UI_OSFBootSequenceScanDrawGlitchy_Asset.ReturnBusInstance();
        myBus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
        myBus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
        
        //check to see if the event we're trying to build is multistate or has any states
        /*
        	If the event has more then one state, the stateGroupName should contain the name of the event
        	If it has only one, the NULL value should be in its place
        */
        stateGroupName = UI_OSFBootSequenceScanDrawGlitchy_Asset.ReturnStateGroupName();
        // A non-empty result is swapped for the event's own name, so StateUpdated reacts only to
        // AudioWrapper notifications whose group equals that name.
        if(stateGroupName !=  string.Empty) //if the stateGroupName is NOT NULL, the event is multistate or has one state
        {
            stateGroupName = "UI_OSFBootSequenceScanDrawGlitchy"; //reassign it to the event name
            audioUI_OSFBootSequenceScanDrawGlitchy_Asset.loop = true; //for multistate events, we always want it to loop as the sequence is handled within the event itself
            
            AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated); //attach a listener sp we are always up to date
        }

        init = true;
        PlayEvent();
    }

    /// <summary>
    /// The removals use new delegate instances, which C# matches by target and method, so they
    /// detach the handlers added in Awake.
    /// </summary>
    public void OnDestroy()
    {
        AudioBus myBus = UI_OSFBootSequenceScanDrawGlitchy_Asset.ReturnBusInstance();
        myBus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
        myBus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
        AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
    }
    
    public override void PlayEvent()
    {
        if(init)
        {
            //just play the clip
            WwiseClipInfo myClip = UI_OSFBootSequenceScanDrawGlitchy_Asset.ReturnClip();
            
            // A clip name equal to the text NULL means there is nothing to play, and the source is
            // left silent.
            if(myClip.clipName != "NULL")
            {
                //check to see if it contains a state
                lastSavedState = myClip.initialStateName;
                
                audioUI_OSFBootSequenceScanDrawGlitchy_Asset.clip = Resources.Load("SFX/" + myClip.clipName) as AudioClip;
                
                audioUI_OSFBootSequenceScanDrawGlitchy_Asset.volume = myClip.volume * busVolume;
                volume = myClip.volume;
                
                audioUI_OSFBootSequenceScanDrawGlitchy_Asset.pitch = myClip.pitch * busPitch;
                pitch = myClip.pitch;
                
                // Runs after Awake forced loop on, so for state events the clip's own loop flag is
                // what the source ends up with.
                audioUI_OSFBootSequenceScanDrawGlitchy_Asset.loop = myClip.loop;
                
                audioUI_OSFBootSequenceScanDrawGlitchy_Asset.Play();
            }
        }
    
    }
    
    #region UI_OSFBootSequenceScanDrawGlitchy_Asset Functions
    public void audioUI_OSFBootSequenceScanDrawGlitchy_Asset_Stop()
    {
        if(audioUI_OSFBootSequenceScanDrawGlitchy_Asset != null)
        {
            audioUI_OSFBootSequenceScanDrawGlitchy_Asset.Stop();
        }
    }
    /// <summary>
    /// Fades out at 1/speed volume units per second, then stops; with speed 0.5 that is 2 per
    /// second, a 0.04 step in a 0.02 s frame. MoveTowards lands exactly on 0, which ends the loop.
    /// </summary>
    public System.Collections.IEnumerator _audioUI_OSFBootSequenceScanDrawGlitchy_Asset_Stop(float speed)
    {			
        float startVol = audioUI_OSFBootSequenceScanDrawGlitchy_Asset.volume;
        while(audioUI_OSFBootSequenceScanDrawGlitchy_Asset.volume != 0)
        {
            startVol = UnityEngine.Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
            audioUI_OSFBootSequenceScanDrawGlitchy_Asset.volume = startVol;
            yield return null;
        }

        audioUI_OSFBootSequenceScanDrawGlitchy_Asset.Stop();
    }
    #endregion

    /// <summary>
    /// Waits delay seconds of scaled game time before starting the given source.
    /// </summary>
    public System.Collections.IEnumerator PlaySourceOnDelay(UnityEngine.AudioSource s, float delay)
    {
        yield return new UnityEngine.WaitForSeconds(delay);
        s.Play();
    }
    
    public void AdjustPitchFromBus(float newPitch)
    {
        if(audioUI_OSFBootSequenceScanDrawGlitchy_Asset != null)
        {
            // Multiplies the new bus pitch onto the stored clip pitch, not onto the current source
            // pitch, so successive bus changes do not compound.
            audioUI_OSFBootSequenceScanDrawGlitchy_Asset.pitch = newPitch * pitch;
        }

        busPitch = newPitch;
    }
    
    public void AdjustVolumeFromBus(float newVolume)
    {
        if(audioUI_OSFBootSequenceScanDrawGlitchy_Asset != null)
        {
            // E.g. clip volume 0.8 and a new bus value 0.25 give 0.2; busVolume is stored even
            // when there is no source, so the next PlayEvent picks it up.
            audioUI_OSFBootSequenceScanDrawGlitchy_Asset.volume = newVolume * volume;
        }

        busVolume = newVolume;
    }

    public void StateUpdated(string group, string state)
    {
        if(stateGroupName == group && lastSavedState != state)
        {
            // Order matters: each coroutine runs up to its first yield right here, so the fade-out
            // copy takes the old clip, time and volume before the fade-in coroutine resets the
            // main source.
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());
            lastSavedState = state;
        }
    }
    
    System.Collections.IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
    {
        float fadeTime = UI_OSFBootSequenceScanDrawGlitchy_Asset.ReturnFadeInTime();
        //first create to identical AudioSources
        AudioSource source2 = gameObject.AddComponent<UnityEngine.AudioSource>();
        
        source2.clip = audioUI_OSFBootSequenceScanDrawGlitchy_Asset.clip;
        source2.Play();
        // Set after Play so the copy continues from the main source's current playback position.
        source2.time = audioUI_OSFBootSequenceScanDrawGlitchy_Asset.time;
        source2.volume = audioUI_OSFBootSequenceScanDrawGlitchy_Asset.volume;
        source2.pitch = audioUI_OSFBootSequenceScanDrawGlitchy_Asset.pitch;
        
        float startTime = UnityEngine.Time.realtimeSinceStartup;
        
        float startVolume = source2.volume;
        while(source2.volume > 0f)
        {
            // Real time keeps the fade independent of Time.timeScale; with fadeTime 2 and a start
            // of 0.4, after 0.5 s t is 0.25 and the volume 0.3. Lerp clamps t at 1, so the volume
            // reaches 0 and the copy is destroyed.
            float t = (UnityEngine.Time.realtimeSinceStartup - startTime) / fadeTime;
            source2.volume = Mathf.Lerp(startVolume, 0, t);
            yield return null;
        }
        
        Destroy(source2);
    }

    System.Collections.IEnumerator CreateNewStateAtSource1AndFadeIn()
    {
        WwiseClipInfo info = UI_OSFBootSequenceScanDrawGlitchy_Asset.ReturnClip();
        
        if(info.clipName != "NULL")
        {
            // Only volume is refreshed from the new clip; pitch and the loop flag stay as they
            // were.
            volume = info.volume;
            
            float fadeTime = UI_OSFBootSequenceScanDrawGlitchy_Asset.ReturnFadeInTime();
            
            float targetVolume = volume * busVolume;
            
            audioUI_OSFBootSequenceScanDrawGlitchy_Asset.volume = 0;
            audioUI_OSFBootSequenceScanDrawGlitchy_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
            audioUI_OSFBootSequenceScanDrawGlitchy_Asset.Play();
            
            float startTime = UnityEngine.Time.realtimeSinceStartup;
            
            // If targetVolume is 0 the loop is skipped and the source stays at 0.
            while(audioUI_OSFBootSequenceScanDrawGlitchy_Asset.volume < targetVolume)
            {
                float t = (UnityEngine.Time.realtimeSinceStartup - startTime) / fadeTime;
                audioUI_OSFBootSequenceScanDrawGlitchy_Asset.volume = Mathf.Lerp(0, targetVolume, t);
                yield return null;
            }
            
            audioUI_OSFBootSequenceScanDrawGlitchy_Asset.volume = targetVolume; //  it SHOULD end on time, but just to be safe
        }
        else
        {
            // With no clip for the new state the main source goes silent, and the stored volume of
            // 0 keeps it silent through later bus changes.
            audioUI_OSFBootSequenceScanDrawGlitchy_Asset.volume = 0;
            volume = 0;
        }
    }
}
