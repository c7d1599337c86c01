/*
 * Plays one ambience sound on a Unity object through an AudioSource it adds, set up from an asset
 * that supplies range, a bus, an optional state group and clip info. Awake builds the source,
 * subscribes to the bus's volume and pitch events and, when a state group exists, to AudioWrapper
 * state changes, then starts playback. Output volume and pitch are always a stored base value
 * times the last bus value, so bus callbacks can rescale at any time. A state change crossfades: a
 * temporary copy of current playback fades out while the main source restarts on freshly fetched
 * clip info and fades in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class E3_Ambience : AudioEvent
    {
	
	/// <summary>
	/// Overwritten by each Awake, so it holds the latest instance.
	/// </summary>
	public static E3_Ambience instance;
    	/// <summary>
    	/// Gate for PlayEvent, raised only once Awake has wired everything.
    	/// </summary>
    	public bool init;
        private AudioSource audioArea3_Ambience_Asset;
	
	    /// <summary>
	    /// Empty means the asset gave no state group, so state changes never match.
	    /// </summary>
	    public string stateGroupName = string.Empty;
	    public string lastSavedState = string.Empty;
	    /// <summary>
	    /// Base values before bus scaling; the bus values start at 1, which leaves the clip values
	    /// unchanged.
	    /// </summary>
	    float volume = 1.0f;
	    float busVolume = 1.0f;
	    float pitch = 1.0f;
	    float busPitch = 1.0f;

        public void Awake()
        {
        instance = this;
        audioArea3_Ambience_Asset = gameObject.AddComponent<AudioSource>();
        audioArea3_Ambience_Asset.maxDistance = Area3_Ambience_Asset.ReturnAttenuation();
        audioArea3_Ambience_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioArea3_Ambience_Asset.spread = 20;
        audioArea3_Ambience_Asset.playOnAwake = false;
            AudioBus bus = Area3_Ambience_Asset.ReturnBusInstance();
            bus.OnVolumeAdjustment += AdjustVolumeFromBus;
            bus.OnPitchAdjustment += AdjustPitchFromBus;

            stateGroupName = Area3_Ambience_Asset.ReturnStateGroupName();
            // A nonempty group is replaced by the literal "E3_Ambience", the name StateUpdated
            // compares against.
            if (stateGroupName != string.Empty)
            {
                stateGroupName = "E3_Ambience";
                // PlayEvent overwrites loop with the clip info's flag when a clip exists.
                audioArea3_Ambience_Asset.loop = true;
                AudioWrapper.OnStateChange += StateUpdated;
            }
            init = true;
            PlayEvent();
        }

        public void OnDestroy()
        {
            AudioBus bus = Area3_Ambience_Asset.ReturnBusInstance();
            bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
            bus.OnPitchAdjustment -= AdjustPitchFromBus;
            AudioWrapper.OnStateChange -= StateUpdated;
        }
        
        public override void PlayEvent()
        {
            if(init)
            {
WwiseClipInfo wwiseClipInfo = Area3_Ambience_Asset.ReturnClip();
            // "NULL" as the clip name means no clip, so no load or play happens.
            if(wwiseClipInfo.clipName != "NULL")
            {
            	// With the initial state stored, a state change to that same state is ignored.
            	lastSavedState = wwiseClipInfo.initialStateName;
	            audioArea3_Ambience_Asset.clip = (Resources.Load("SFX/" + wwiseClipInfo.clipName) as AudioClip);
	            // Clip volume 0.5 with bus volume 0.6 plays at 0.3; the 0.5 is kept so later bus
	            // changes can rescale it.
	            audioArea3_Ambience_Asset.volume = wwiseClipInfo.volume * busVolume;

	            volume = wwiseClipInfo.volume;
	            audioArea3_Ambience_Asset.pitch = wwiseClipInfo.pitch * busPitch;

	            pitch = wwiseClipInfo.pitch;

            	audioArea3_Ambience_Asset.loop = wwiseClipInfo.loop;
	            audioArea3_Ambience_Asset.Play();
            }

            }
        }
		
		public void audioArea3_Ambience_Asset_Stop()
		{
		    if (audioArea3_Ambience_Asset != null)
		    {
		        audioArea3_Ambience_Asset.Stop();
		    }
		}
		
		public IEnumerator _audioArea3_Ambience_Asset_Stop(float speed)
		{
		    // The fade tracks its own value, so other volume changes during it are overwritten on
		    // the next frame.
		    float startVol = audioArea3_Ambience_Asset.volume;
		    while(audioArea3_Ambience_Asset.volume != 0)
		    {
		        // Lowers by deltaTime / speed per frame: from 1.0 with speed 4 the fade lasts 4 s.
		        // MoveTowards reaches exactly 0, ending the loop.
		        startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
		        audioArea3_Ambience_Asset.volume = startVol;
		        yield return null;
		    }
audioArea3_Ambience_Asset.Stop();
		}

        public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
        {
            // Delay counts scaled time, so it pauses when Time.timeScale is 0.
            yield return new WaitForSeconds(delay);
            s.Play();
        }

        public void AdjustPitchFromBus(float newPitch)
        {
            if (audioArea3_Ambience_Asset != null)
            {
                // Bus pitch multiplies the stored base pitch, and busPitch is kept for the next
                // PlayEvent.
                audioArea3_Ambience_Asset.pitch = newPitch * pitch;
            }
            busPitch = newPitch;
        }

        public void AdjustVolumeFromBus(float newVolume)
        {
            if (audioArea3_Ambience_Asset != null)
            {
                audioArea3_Ambience_Asset.volume = newVolume * volume;
            }
            busVolume = newVolume;
        }

        public void StateUpdated(string group, string state)
        {
            // Matches only the group name set in Awake, and ignores the state already playing.
            if(stateGroupName == group && lastSavedState != state)
            {
                // This coroutine captures the current clip, position, volume and pitch before its
                // first yield, so before the next one replaces the clip.
                StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
                StartCoroutine(CreateNewStateAtSource1AndFadeIn());
                lastSavedState = state;
            }
        }

        IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
        {
            // The asset's fade-in time is also used as the fade-out length.
            float fadeTime = Area3_Ambience_Asset.ReturnFadeInTime();
            
            AudioSource source2 = gameObject.AddComponent<AudioSource>();
            
            source2.clip = audioArea3_Ambience_Asset.clip;
            source2.Play();
            // Set after Play so the copy resumes where the main source was.
            source2.time = audioArea3_Ambience_Asset.time;
            source2.volume = audioArea3_Ambience_Asset.volume;
            source2.pitch = audioArea3_Ambience_Asset.pitch;

            float startTime = Time.realtimeSinceStartup;
            float startVolume = source2.volume;
            
            while(source2.volume > 0 )
            {   
                // Uses real time, so Time.timeScale has no effect; Lerp clamps t at 1, so with
                // fadeTime 3 and start 0.9 the volume is 0.6 after 1 s and 0 after 3 s.
                float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                source2.volume = Mathf.Lerp(startVolume, 0, t);
                yield return null;
            }
            // If the copy started at volume 0, the loop is skipped and the source is removed at
            // once.
            Destroy(source2);
        }

        IEnumerator CreateNewStateAtSource1AndFadeIn()
        {
            WwiseClipInfo info = Area3_Ambience_Asset.ReturnClip();

            if(info.clipName != "NULL")
            {
                // Only the base volume is refreshed; pitch stays as last set.
                volume = info.volume;

                float fadeTime = Area3_Ambience_Asset.ReturnFadeInTime();

                // Captured once, so a bus change during the fade-in is overwritten until the loop
                // ends.
                float targetVolume = volume * busVolume;
                audioArea3_Ambience_Asset.volume = 0;
                audioArea3_Ambience_Asset.clip = (Resources.Load("SFX/" + info.clipName) as AudioClip);
                audioArea3_Ambience_Asset.Play();

                float startTime = Time.realtimeSinceStartup;
                
                while(audioArea3_Ambience_Asset.volume < targetVolume)
                {
                    float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                    audioArea3_Ambience_Asset.volume = Mathf.Lerp(0, targetVolume, t);
                    yield return null;
                }
                audioArea3_Ambience_Asset.volume = targetVolume;
            }
            else
            {
                // Silences the source and zeroes the base volume, so every later bus value still
                // gives 0.
                audioArea3_Ambience_Asset.volume = 0;
                volume = 0;
            }
        }
    }
