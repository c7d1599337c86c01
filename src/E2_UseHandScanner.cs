/*
 * Plays two sounds on a Unity object, a main one and a second one, each on its own added
 * AudioSource set up from its own asset. Only the main asset's bus and state group are used, so
 * one bus scales both sources while state changes touch only the main source. Awake builds both
 * sources and subscribes to the bus and, when a state group exists, to AudioWrapper state changes,
 * then plays at once. PlayEvent starts each source whose clip info names a clip, storing base
 * volumes so bus callbacks can rescale them. A state change crossfades the main source: a
 * temporary copy fades out while the main source restarts and fades in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class E2_UseHandScanner : AudioEvent
    {
	
	/// <summary>
	/// Each Awake overwrites this, so it refers to the last awakened instance.
	/// </summary>
	public static E2_UseHandScanner instance;
    	/// <summary>
    	/// Becomes true only after both sources and the subscriptions exist, and PlayEvent checks
    	/// it first.
    	/// </summary>
    	public bool init;
        private AudioSource audioE2_UseHandScanner_Asset;
        /// <summary>
        /// Second source; it follows the main asset's bus, and the state crossfade never changes
        /// it.
        /// </summary>
        private AudioSource audioE2_HandScanner_Gore_Asset;
	
	    public string stateGroupName = string.Empty;
	    public string lastSavedState = string.Empty;
	    float volume = 1.0f;
	    /// <summary>
	    /// Base volume of the second clip, kept apart from volume so each source scales from its
	    /// own value.
	    /// </summary>
	    float goreVolume = 1.0f;
	    float busVolume = 1.0f;
	    float pitch = 1.0f;
	    float busPitch = 1.0f;

        public void Awake()
        {
        instance = this;
        audioE2_UseHandScanner_Asset = gameObject.AddComponent<AudioSource>();
        audioE2_UseHandScanner_Asset.maxDistance = E2_UseHandScanner_Asset.ReturnAttenuation();
        audioE2_UseHandScanner_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioE2_UseHandScanner_Asset.spread = 20;
        audioE2_UseHandScanner_Asset.playOnAwake = false;
            audioE2_HandScanner_Gore_Asset = gameObject.AddComponent<AudioSource>();
        // Range comes from the second asset, while the bus below comes from the main asset alone.
        audioE2_HandScanner_Gore_Asset.maxDistance = E2_HandScanner_Gore_Asset.ReturnAttenuation();
        audioE2_HandScanner_Gore_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioE2_HandScanner_Gore_Asset.spread = 20;
        audioE2_HandScanner_Gore_Asset.playOnAwake = false;
            AudioBus bus = E2_UseHandScanner_Asset.ReturnBusInstance();
            bus.OnVolumeAdjustment += AdjustVolumeFromBus;
            bus.OnPitchAdjustment += AdjustPitchFromBus;

            stateGroupName = E2_UseHandScanner_Asset.ReturnStateGroupName();
            // A nonempty group is replaced by the class name, which StateUpdated matches against
            // incoming groups.
            if (stateGroupName != string.Empty)
            {
                stateGroupName = "E2_UseHandScanner";
                // Only the main source is set to loop here, and PlayEvent later replaces this with
                // the clip info's loop flag when a main clip exists.
                audioE2_UseHandScanner_Asset.loop = true;
                AudioWrapper.OnStateChange += StateUpdated;
            }
            init = true;
            PlayEvent();
        }

        public void OnDestroy()
        {
            AudioBus bus = E2_UseHandScanner_Asset.ReturnBusInstance();
            bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
            bus.OnPitchAdjustment -= AdjustPitchFromBus;
            AudioWrapper.OnStateChange -= StateUpdated;
        }
        
        public override void PlayEvent()
        {
            if(init)
            {
WwiseClipInfo wwiseClipInfo = E2_UseHandScanner_Asset.ReturnClip();
            // A "NULL" clip name skips the main source, but the second clip is still checked
            // below.
            if(wwiseClipInfo.clipName != "NULL")
            {
            	lastSavedState = wwiseClipInfo.initialStateName;
	            audioE2_UseHandScanner_Asset.clip = (Resources.Load("SFX/" + wwiseClipInfo.clipName) as AudioClip);
	            // Clip volume times the last bus volume; for example 0.8 with bus 0.5 plays at
	            // 0.4.
	            audioE2_UseHandScanner_Asset.volume = wwiseClipInfo.volume * busVolume;

	            volume = wwiseClipInfo.volume;
	            audioE2_UseHandScanner_Asset.pitch = wwiseClipInfo.pitch * busPitch;

	            pitch = wwiseClipInfo.pitch;

            	audioE2_UseHandScanner_Asset.loop = wwiseClipInfo.loop;
	            audioE2_UseHandScanner_Asset.Play();
            }
// The second clip runs after the first, so when both exist, its state name and pitch overwrite the
// fields set just above.
WwiseClipInfo wwiseClipInfo_Gore = E2_HandScanner_Gore_Asset.ReturnClip();
            if(wwiseClipInfo_Gore.clipName != "NULL")
            {
            	lastSavedState = wwiseClipInfo_Gore.initialStateName;
	            audioE2_HandScanner_Gore_Asset.clip = (Resources.Load("SFX/" + wwiseClipInfo_Gore.clipName) as AudioClip);
	            // Scaled by the same bus volume as the main source.
	            audioE2_HandScanner_Gore_Asset.volume = wwiseClipInfo_Gore.volume * busVolume;

	            goreVolume = wwiseClipInfo_Gore.volume;
	            // Both sources share the one pitch field, which this clip's pitch overwrites, so a
	            // bus pitch change scales both alike.
	            audioE2_HandScanner_Gore_Asset.pitch = wwiseClipInfo_Gore.pitch * busPitch;

	            pitch = wwiseClipInfo_Gore.pitch;

            	audioE2_HandScanner_Gore_Asset.loop = wwiseClipInfo_Gore.loop;
	            audioE2_HandScanner_Gore_Asset.Play();
            }

            }
        }
		
		public void audioE2_UseHandScanner_Asset_Stop()
		{
		    if (audioE2_UseHandScanner_Asset != null)
		    {
		        audioE2_UseHandScanner_Asset.Stop();
		    }
		}
		
		public IEnumerator _audioE2_UseHandScanner_Asset_Stop(float speed)
		{
		    float startVol = audioE2_UseHandScanner_Asset.volume;
		    while(audioE2_UseHandScanner_Asset.volume != 0)
		    {
		        // Each frame lowers the volume by deltaTime / speed, so from 0.5 with speed 1 the
		        // fade takes 0.5 s.
		        startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
		        audioE2_UseHandScanner_Asset.volume = startVol;
		        yield return null;
		    }
// Runs only after MoveTowards has brought the volume exactly to 0.
audioE2_UseHandScanner_Asset.Stop();
		}
		
		/// <summary>
		/// Stops only the second source; the main source keeps playing.
		/// </summary>
		public void audioE2_HandScanner_Gore_Asset_Stop()
		{
		    if (audioE2_HandScanner_Gore_Asset != null)
		    {
		        audioE2_HandScanner_Gore_Asset.Stop();
		    }
		}
		
		public IEnumerator _audioE2_HandScanner_Gore_Asset_Stop(float speed)
		{
		    float startVol = audioE2_HandScanner_Gore_Asset.volume;
		    while(audioE2_HandScanner_Gore_Asset.volume != 0)
		    {
		        // Same stepping as the main fade: deltaTime / speed per frame, ending exactly at
		        // 0.
		        startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
		        audioE2_HandScanner_Gore_Asset.volume = startVol;
		        yield return null;
		    }
audioE2_HandScanner_Gore_Asset.Stop();
		}

        public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
        {
            // The delay is in scaled game time.
            yield return new WaitForSeconds(delay);
            s.Play();
        }

        public void AdjustPitchFromBus(float newPitch)
        {
            if (audioE2_UseHandScanner_Asset != null)
            {
                audioE2_UseHandScanner_Asset.pitch = newPitch * pitch;
            }
            if (audioE2_HandScanner_Gore_Asset != null)
            {
                audioE2_HandScanner_Gore_Asset.pitch = newPitch * pitch;
            }
            busPitch = newPitch;
        }

        public void AdjustVolumeFromBus(float newVolume)
        {
            if (audioE2_UseHandScanner_Asset != null)
            {
                audioE2_UseHandScanner_Asset.volume = newVolume * volume;
            }
            if (audioE2_HandScanner_Gore_Asset != null)
            {
                // Each source scales its own base: main 0.8 and second 0.4 with bus 0.5 give 0.4
                // and 0.2.
                audioE2_HandScanner_Gore_Asset.volume = newVolume * goreVolume;
            }
            busVolume = newVolume;
        }

        public void StateUpdated(string group, string state)
        {
            // Needs the class-name group set in Awake, and a repeat of the current state is
            // ignored.
            if(stateGroupName == group && lastSavedState != state)
            {
                // The first coroutine copies the main source's clip, position, volume and pitch
                // before its first yield, which comes before the second coroutine swaps the clip.
                StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
                StartCoroutine(CreateNewStateAtSource1AndFadeIn());
                lastSavedState = state;
            }
        }

        IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
        {
            float fadeTime = E2_UseHandScanner_Asset.ReturnFadeInTime();
            
            // A temporary source used only for the fade-out, removed when its volume reaches 0.
            AudioSource source2 = gameObject.AddComponent<AudioSource>();
            
            source2.clip = audioE2_UseHandScanner_Asset.clip;
            source2.Play();
            // Setting the time after Play resumes the copy at the main source's position.
            source2.time = audioE2_UseHandScanner_Asset.time;
            source2.volume = audioE2_UseHandScanner_Asset.volume;
            source2.pitch = audioE2_UseHandScanner_Asset.pitch;

            float startTime = Time.realtimeSinceStartup;
            float startVolume = source2.volume;
            
            while(source2.volume > 0 )
            {   
                // Real time since startup ignores Time.timeScale; with fadeTime 1 and start volume
                // 0.6 the volume is 0.3 after 0.5 s, and Lerp's clamp makes it exactly 0 from 1 s
                // on.
                float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                source2.volume = Mathf.Lerp(startVolume, 0, t);
                yield return null;
            }
            Destroy(source2);
        }

        IEnumerator CreateNewStateAtSource1AndFadeIn()
        {
            // Fetches clip info again from the main asset; the second source is left as it is.
            WwiseClipInfo info = E2_UseHandScanner_Asset.ReturnClip();

            if(info.clipName != "NULL")
            {
                volume = info.volume;

                float fadeTime = E2_UseHandScanner_Asset.ReturnFadeInTime();

                // Taken once; a bus change during the fade is overwritten by the next Lerp until
                // the loop ends.
                float targetVolume = volume * busVolume;
                audioE2_UseHandScanner_Asset.volume = 0;
                audioE2_UseHandScanner_Asset.clip = (Resources.Load("SFX/" + info.clipName) as AudioClip);
                audioE2_UseHandScanner_Asset.Play();

                float startTime = Time.realtimeSinceStartup;
                
                while(audioE2_UseHandScanner_Asset.volume < targetVolume)
                {
                    float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                    audioE2_UseHandScanner_Asset.volume = Mathf.Lerp(0, targetVolume, t);
                    yield return null;
                }
                // A target of 0 skips the loop, and the source is still left at that target.
                audioE2_UseHandScanner_Asset.volume = targetVolume;
            }
            else
            {
                // With no main clip the source is silenced and its base volume zeroed, so bus
                // changes keep it at 0; the second source is not affected.
                audioE2_UseHandScanner_Asset.volume = 0;
                volume = 0;
            }
        }
    }
