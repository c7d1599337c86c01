/*
 * Plays one door sound on a Unity object through an AudioSource it adds to itself, set up from an
 * asset that supplies attenuation, a bus, an optional state group and clip info. Awake creates the
 * source, hooks the bus's volume and pitch events and, when a state group exists, AudioWrapper
 * state changes, then plays right away. Base volume and pitch from the clip info are stored and
 * multiplied by the latest bus values whenever either changes. A state change crossfades: a
 * temporary copy of current playback fades out while the main source restarts on fresh clip info
 * and fades in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class E3_DeconDoorOpen : AudioEvent
    {
	
	/// <summary>
	/// Each Awake replaces this, so it holds the last instance to wake.
	/// </summary>
	public static E3_DeconDoorOpen instance;
    	/// <summary>
    	/// PlayEvent returns without acting until this is set at the end of Awake.
    	/// </summary>
    	public bool init;
        private AudioSource audioE3_DeconDoorOpen_Asset;
	
	    /// <summary>
	    /// Stays empty when the asset has no state group, so StateUpdated never matches.
	    /// </summary>
	    public string stateGroupName = string.Empty;
	    public string lastSavedState = string.Empty;
	    /// <summary>
	    /// Unscaled clip values; the bus values start at 1 so the first play is unscaled.
	    /// </summary>
	    float volume = 1.0f;
	    float busVolume = 1.0f;
	    float pitch = 1.0f;
	    float busPitch = 1.0f;

        public void Awake()
        {
        instance = this;
        audioE3_DeconDoorOpen_Asset = gameObject.AddComponent<AudioSource>();
        audioE3_DeconDoorOpen_Asset.maxDistance = E3_DeconDoorOpen_Asset.ReturnAttenuation();
        audioE3_DeconDoorOpen_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioE3_DeconDoorOpen_Asset.spread = 20;
        audioE3_DeconDoorOpen_Asset.playOnAwake = false;
            AudioBus bus = E3_DeconDoorOpen_Asset.ReturnBusInstance();
            bus.OnVolumeAdjustment += AdjustVolumeFromBus;
            bus.OnPitchAdjustment += AdjustPitchFromBus;

            stateGroupName = E3_DeconDoorOpen_Asset.ReturnStateGroupName();
            // A nonempty group becomes the literal "E3_DeconDoorOpen", which incoming groups must
            // match.
            if (stateGroupName != string.Empty)
            {
                stateGroupName = "E3_DeconDoorOpen";
                // Replaced by the clip info's loop flag in PlayEvent whenever a clip is played.
                audioE3_DeconDoorOpen_Asset.loop = true;
                AudioWrapper.OnStateChange += StateUpdated;
            }
            init = true;
            PlayEvent();
        }

        public void OnDestroy()
        {
            AudioBus bus = E3_DeconDoorOpen_Asset.ReturnBusInstance();
            bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
            bus.OnPitchAdjustment -= AdjustPitchFromBus;
            // The bus unsubscriptions use the bus the asset returns here.
            AudioWrapper.OnStateChange -= StateUpdated;
        }
        
        public override void PlayEvent()
        {
            if(init)
            {
WwiseClipInfo wwiseClipInfo = E3_DeconDoorOpen_Asset.ReturnClip();
            // A "NULL" clip name means no clip, so nothing is loaded or played and the fields stay
            // unchanged.
            if(wwiseClipInfo.clipName != "NULL")
            {
            	// Storing the initial state stops StateUpdated from reacting to a change into that
            	// same state.
            	lastSavedState = wwiseClipInfo.initialStateName;
	            audioE3_DeconDoorOpen_Asset.clip = (Resources.Load("SFX/" + wwiseClipInfo.clipName) as AudioClip);
	            audioE3_DeconDoorOpen_Asset.volume = wwiseClipInfo.volume * busVolume;

	            volume = wwiseClipInfo.volume;
	            // Clip pitch 1.0 with bus pitch 0.8 plays at 0.8, and the 1.0 is stored for later
	            // bus changes.
	            audioE3_DeconDoorOpen_Asset.pitch = wwiseClipInfo.pitch * busPitch;

	            pitch = wwiseClipInfo.pitch;

            	audioE3_DeconDoorOpen_Asset.loop = wwiseClipInfo.loop;
	            audioE3_DeconDoorOpen_Asset.Play();
            }

            }
        }
		
		public void audioE3_DeconDoorOpen_Asset_Stop()
		{
		    if (audioE3_DeconDoorOpen_Asset != null)
		    {
		        audioE3_DeconDoorOpen_Asset.Stop();
		    }
		}
		
		public IEnumerator _audioE3_DeconDoorOpen_Asset_Stop(float speed)
		{
		    // The fade keeps its own value, so a bus volume change during it is overwritten on the
		    // next step.
		    float startVol = audioE3_DeconDoorOpen_Asset.volume;
		    while(audioE3_DeconDoorOpen_Asset.volume != 0)
		    {
		        // Each frame drops deltaTime / speed, so from 0.3 with speed 1 the fade takes 0.3
		        // s, and MoveTowards stops exactly at 0.
		        startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
		        audioE3_DeconDoorOpen_Asset.volume = startVol;
		        yield return null;
		    }
audioE3_DeconDoorOpen_Asset.Stop();
		}

        public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
        {
            // WaitForSeconds uses scaled time.
            yield return new WaitForSeconds(delay);
            s.Play();
        }

        public void AdjustPitchFromBus(float newPitch)
        {
            if (audioE3_DeconDoorOpen_Asset != null)
            {
                audioE3_DeconDoorOpen_Asset.pitch = newPitch * pitch;
            }
            busPitch = newPitch;
        }

        public void AdjustVolumeFromBus(float newVolume)
        {
            if (audioE3_DeconDoorOpen_Asset != null)
            {
                // Base volume 0.7 with bus 0.5 gives 0.35; busVolume is kept for the next
                // PlayEvent and fade-in.
                audioE3_DeconDoorOpen_Asset.volume = newVolume * volume;
            }
            busVolume = newVolume;
        }

        public void StateUpdated(string group, string state)
        {
            // Only the class-name group set in Awake can match, and repeating the current state
            // does nothing.
            if(stateGroupName == group && lastSavedState != state)
            {
                // Running up to its first yield at once, this coroutine copies the old clip, time,
                // volume and pitch before the next coroutine swaps the clip.
                StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
                StartCoroutine(CreateNewStateAtSource1AndFadeIn());
                lastSavedState = state;
            }
        }

        IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
        {
            // The fade-out reuses the asset's fade-in time.
            float fadeTime = E3_DeconDoorOpen_Asset.ReturnFadeInTime();
            
            AudioSource source2 = gameObject.AddComponent<AudioSource>();
            
            source2.clip = audioE3_DeconDoorOpen_Asset.clip;
            source2.Play();
            // Set after Play so the copy picks up at the main source's position.
            source2.time = audioE3_DeconDoorOpen_Asset.time;
            source2.volume = audioE3_DeconDoorOpen_Asset.volume;
            source2.pitch = audioE3_DeconDoorOpen_Asset.pitch;

            float startTime = Time.realtimeSinceStartup;
            float startVolume = source2.volume;
            
            while(source2.volume > 0 )
            {   
                // Real time makes the fade ignore Time.timeScale; with fadeTime 2 and start 0.4
                // the volume is 0.2 after 1 s, and Lerp's clamp brings it to exactly 0 at 2 s.
                float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                source2.volume = Mathf.Lerp(startVolume, 0, t);
                yield return null;
            }
            Destroy(source2);
        }

        IEnumerator CreateNewStateAtSource1AndFadeIn()
        {
            // Fresh clip info from the asset; only its volume, not its pitch, updates the stored
            // base.
            WwiseClipInfo info = E3_DeconDoorOpen_Asset.ReturnClip();

            if(info.clipName != "NULL")
            {
                volume = info.volume;

                float fadeTime = E3_DeconDoorOpen_Asset.ReturnFadeInTime();

                // Fixed at the start, so a bus change mid-fade is overwritten until the fade ends.
                float targetVolume = volume * busVolume;
                audioE3_DeconDoorOpen_Asset.volume = 0;
                audioE3_DeconDoorOpen_Asset.clip = (Resources.Load("SFX/" + info.clipName) as AudioClip);
                audioE3_DeconDoorOpen_Asset.Play();

                float startTime = Time.realtimeSinceStartup;
                
                while(audioE3_DeconDoorOpen_Asset.volume < targetVolume)
                {
                    float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                    audioE3_DeconDoorOpen_Asset.volume = Mathf.Lerp(0, targetVolume, t);
                    yield return null;
                }
                // When the target is 0 the loop never runs, and the source is still left at the
                // target.
                audioE3_DeconDoorOpen_Asset.volume = targetVolume;
            }
            else
            {
                // Zeroing the base volume keeps the source silent through later bus changes.
                audioE3_DeconDoorOpen_Asset.volume = 0;
                volume = 0;
            }
        }
    }
