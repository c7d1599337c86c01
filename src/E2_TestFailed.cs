/*
 * Plays one sound on a Unity object through an AudioSource it adds to itself, set up from a
 * matching asset that supplies attenuation, a bus, an optional state group and clip info. Awake
 * builds the source and subscribes to the bus's volume and pitch events. When a state group exists
 * it also subscribes to AudioWrapper state changes, and it ends by playing at once. Output volume
 * and pitch are the clip's base value times the latest bus value, and the base values are kept in
 * fields so bus callbacks can rescale later. A state change crossfades: a temporary copy of the
 * current playback fades out while the main source restarts on freshly fetched clip info and fades
 * in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class E2_TestFailed : AudioEvent
    {
	
	/// <summary>
	/// Each Awake overwrites this, so it points to the most recently awakened instance.
	/// </summary>
	public static E2_TestFailed instance;
    	/// <summary>
    	/// Set only at the end of Awake, so PlayEvent does nothing before the source and
    	/// subscriptions exist.
    	/// </summary>
    	public bool init;
        private AudioSource audioE2_TestFailed_Asset;
	
	    /// <summary>
	    /// Left empty when the asset has no state group, and then StateUpdated never matches.
	    /// </summary>
	    public string stateGroupName = string.Empty;
	    public string lastSavedState = string.Empty;
	    /// <summary>
	    /// Unscaled clip values; the bus fields below start at 1 so a play before any bus event
	    /// uses the clip values unchanged.
	    /// </summary>
	    float volume = 1.0f;
	    float busVolume = 1.0f;
	    float pitch = 1.0f;
	    float busPitch = 1.0f;

        public void Awake()
        {
        instance = this;
        audioE2_TestFailed_Asset = gameObject.AddComponent<AudioSource>();
        audioE2_TestFailed_Asset.maxDistance = E2_TestFailed_Asset.ReturnAttenuation();
        audioE2_TestFailed_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioE2_TestFailed_Asset.spread = 20;
        audioE2_TestFailed_Asset.playOnAwake = false;
            AudioBus bus = E2_TestFailed_Asset.ReturnBusInstance();
            bus.OnVolumeAdjustment += AdjustVolumeFromBus;
            bus.OnPitchAdjustment += AdjustPitchFromBus;

            stateGroupName = E2_TestFailed_Asset.ReturnStateGroupName();
            // A nonempty group from the asset is replaced by the class name, and StateUpdated
            // compares incoming groups against that name.
            if (stateGroupName != string.Empty)
            {
                stateGroupName = "E2_TestFailed";
                // PlayEvent sets loop from the clip info, so this value lasts only when no clip is
                // played.
                audioE2_TestFailed_Asset.loop = true;
                AudioWrapper.OnStateChange += StateUpdated;
            }
            init = true;
            PlayEvent();
        }

        public void OnDestroy()
        {
            AudioBus bus = E2_TestFailed_Asset.ReturnBusInstance();
            bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
            bus.OnPitchAdjustment -= AdjustPitchFromBus;
            AudioWrapper.OnStateChange -= StateUpdated;
        }
        
        public override void PlayEvent()
        {
            if(init)
            {
WwiseClipInfo wwiseClipInfo = E2_TestFailed_Asset.ReturnClip();
            // A clip name of "NULL" means no clip, and then nothing is loaded, played or stored.
            if(wwiseClipInfo.clipName != "NULL")
            {
            	// Storing the initial state makes a later change to that same state a no-op in
            	// StateUpdated.
            	lastSavedState = wwiseClipInfo.initialStateName;
	            audioE2_TestFailed_Asset.clip = (Resources.Load("SFX/" + wwiseClipInfo.clipName) as AudioClip);
	            // For example, clip volume 0.8 with bus volume 0.5 plays at 0.4, and the unscaled
	            // 0.8 is kept for later bus changes.
	            audioE2_TestFailed_Asset.volume = wwiseClipInfo.volume * busVolume;

	            volume = wwiseClipInfo.volume;
	            audioE2_TestFailed_Asset.pitch = wwiseClipInfo.pitch * busPitch;

	            pitch = wwiseClipInfo.pitch;

            	audioE2_TestFailed_Asset.loop = wwiseClipInfo.loop;
	            audioE2_TestFailed_Asset.Play();
            }

            }
        }
		
		public void audioE2_TestFailed_Asset_Stop()
		{
		    if (audioE2_TestFailed_Asset != null)
		    {
		        audioE2_TestFailed_Asset.Stop();
		    }
		}
		
		public IEnumerator _audioE2_TestFailed_Asset_Stop(float speed)
		{
		    // startVol carries the fade between frames, so any other change to the volume during
		    // the fade is overwritten on the next step.
		    float startVol = audioE2_TestFailed_Asset.volume;
		    while(audioE2_TestFailed_Asset.volume != 0)
		    {
		        // Moves by deltaTime / speed each frame, so speed is the seconds a fade from full
		        // volume takes: from 0.6 with speed 2 it drops 0.5 per second and stops after 1.2
		        // s. MoveTowards lands exactly on 0, which ends the loop.
		        startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
		        audioE2_TestFailed_Asset.volume = startVol;
		        yield return null;
		    }
audioE2_TestFailed_Asset.Stop();
		}

        public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
        {
            // WaitForSeconds counts scaled game time, so the delay stretches when Time.timeScale
            // is below 1.
            yield return new WaitForSeconds(delay);
            s.Play();
        }

        public void AdjustPitchFromBus(float newPitch)
        {
            if (audioE2_TestFailed_Asset != null)
            {
                // Base pitch 1.2 with bus pitch 0.5 gives 0.6; busPitch is kept so the next
                // PlayEvent applies it as well.
                audioE2_TestFailed_Asset.pitch = newPitch * pitch;
            }
            busPitch = newPitch;
        }

        public void AdjustVolumeFromBus(float newVolume)
        {
            if (audioE2_TestFailed_Asset != null)
            {
                audioE2_TestFailed_Asset.volume = newVolume * volume;
            }
            busVolume = newVolume;
        }

        public void StateUpdated(string group, string state)
        {
            if(stateGroupName == group && lastSavedState != state)
            {
                // StartCoroutine runs each coroutine up to its first yield at once, so the copy
                // takes the old clip, position, volume and pitch before the second coroutine swaps
                // the clip.
                StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
                StartCoroutine(CreateNewStateAtSource1AndFadeIn());
                lastSavedState = state;
            }
        }

        IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
        {
            float fadeTime = E2_TestFailed_Asset.ReturnFadeInTime();
            
            AudioSource source2 = gameObject.AddComponent<AudioSource>();
            
            source2.clip = audioE2_TestFailed_Asset.clip;
            source2.Play();
            // Set after Play so the copy continues from the main source's position instead of the
            // clip start.
            source2.time = audioE2_TestFailed_Asset.time;
            source2.volume = audioE2_TestFailed_Asset.volume;
            source2.pitch = audioE2_TestFailed_Asset.pitch;

            float startTime = Time.realtimeSinceStartup;
            float startVolume = source2.volume;
            
            while(source2.volume > 0 )
            {   
                // Real time keeps the fade independent of Time.timeScale. Lerp clamps t to 1, so
                // with fadeTime 2 and start volume 0.8 the volume is 0.6 after 0.5 s and exactly 0
                // after 2 s, ending the loop.
                float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                source2.volume = Mathf.Lerp(startVolume, 0, t);
                yield return null;
            }
            Destroy(source2);
        }

        IEnumerator CreateNewStateAtSource1AndFadeIn()
        {
            // Only the base volume is refreshed from this info; pitch keeps its earlier value.
            WwiseClipInfo info = E2_TestFailed_Asset.ReturnClip();

            if(info.clipName != "NULL")
            {
                volume = info.volume;

                float fadeTime = E2_TestFailed_Asset.ReturnFadeInTime();

                // The target is taken once, so a bus change during the fade is overwritten each
                // frame until the loop ends.
                float targetVolume = volume * busVolume;
                audioE2_TestFailed_Asset.volume = 0;
                audioE2_TestFailed_Asset.clip = (Resources.Load("SFX/" + info.clipName) as AudioClip);
                audioE2_TestFailed_Asset.Play();

                float startTime = Time.realtimeSinceStartup;
                
                while(audioE2_TestFailed_Asset.volume < targetVolume)
                {
                    float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                    audioE2_TestFailed_Asset.volume = Mathf.Lerp(0, targetVolume, t);
                    yield return null;
                }
                audioE2_TestFailed_Asset.volume = targetVolume;
            }
            else
            {
                // Zeroing the base volume keeps the source silent through later bus changes, since
                // any bus value times 0 is 0.
                audioE2_TestFailed_Asset.volume = 0;
                volume = 0;
            }
        }
    }
