/*
 * Drives a single sound effect through its own AudioSource, with volume and pitch set to the
 * clip's values times multipliers received from an audio bus. Awake configures the source, hooks
 * bus and state events and starts playback through PlayEvent; OnDestroy unhooks them. On a new
 * state for this event's group, StateUpdated launches a crossfade in which a temporary copy of the
 * playing source fades out while the main source fades in the clip ReturnClip then gives.
 */
using UnityEngine;
using System.Collections;

public class Area1_CrossCrash : AudioEvent
{  
    /// <summary>
    /// Holds whichever instance ran Awake last; another instance of this component overwrites it.
    /// </summary>
    public static Area1_CrossCrash instance;
    public bool init = false;
    private AudioSource audioArea1_CrossCrash_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;

	private float volume = 1;
	private float busVolume = 1;
	private float pitch = 1;
	private float busPitch = 1;
    		public void Awake()
			{
			instance = this;
			audioArea1_CrossCrash_Asset = gameObject.AddComponent<AudioSource>();
			audioArea1_CrossCrash_Asset.maxDistance = Area1_CrossCrash_Asset.ReturnAttenuation();
				audioArea1_CrossCrash_Asset.rolloffMode = AudioRolloffMode.Custom;
				audioArea1_CrossCrash_Asset.spread = 20f;
				audioArea1_CrossCrash_Asset.playOnAwake = false;
				AudioBus _bus = Area1_CrossCrash_Asset.ReturnBusInstance();
				_bus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
				_bus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
				stateGroupName = Area1_CrossCrash_Asset.ReturnStateGroupName();
				if(stateGroupName != string.Empty) {
					stateGroupName = "Area1_CrossCrash";
	              	// PlayEvent assigns loop from the clip info right after, so this value only
	              	// lasts when the clip name is "NULL" and nothing plays.
	              	audioArea1_CrossCrash_Asset.loop = true;
					AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);	
				}
				// PlayEvent returns at once unless init is already true, so this must come first.
				init = true;
				PlayEvent();			  
			}

			public void OnDestroy()
			{
				AudioBus _bus = Area1_CrossCrash_Asset.ReturnBusInstance();
				_bus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
				_bus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
				AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
			}

	public override void PlayEvent(){
		if(init == true) {
	        WwiseClipInfo clip = Area1_CrossCrash_Asset.ReturnClip();
			// "NULL" as clip name means nothing to play; source, lastSavedState and stored values
			// stay untouched.
			if(clip.clipName != "NULL") {
				this.lastSavedState = clip.initialStateName;
				audioArea1_CrossCrash_Asset.clip = Resources.Load("SFX/" + clip.clipName) as AudioClip;
					audioArea1_CrossCrash_Asset.volume = clip.volume * this.busVolume;
				this.volume = clip.volume;
					audioArea1_CrossCrash_Asset.pitch = clip.pitch * this.busPitch;
				this.pitch = clip.pitch;
					audioArea1_CrossCrash_Asset.loop = clip.loop;
					audioArea1_CrossCrash_Asset.Play();
			}
		}
	}


	public void audioArea1_CrossCrash_Asset_Stop() 
	{
		if (audioArea1_CrossCrash_Asset != null) 
		{
			audioArea1_CrossCrash_Asset.Stop();
		}
	}


    public IEnumerator _audioArea1_CrossCrash_Asset_Stop(float speed)
    {
        float startVol = audioArea1_CrossCrash_Asset.volume;

        while (audioArea1_CrossCrash_Asset.volume != 0)
        {
            // Step per frame is deltaTime / speed; with speed 0.5 a volume of 1.0 reaches 0 in
            // about half a second.
            startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
            audioArea1_CrossCrash_Asset.volume = startVol;
            yield return null;
        }

        audioArea1_CrossCrash_Asset.Stop();
    }


    public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
    {
        // WaitForSeconds follows Time.timeScale, so the delay stretches or stalls with it.
        yield return new WaitForSeconds(delay);
        s.Play();
    }

	public void AdjustPitchFromBus(float newPitch){
		if (audioArea1_CrossCrash_Asset != null)
		{
			// Pitch is rebuilt from the stored clip pitch, e.g. clip 1.2 under bus 0.5 gives 0.6;
			// the bus value is kept even without a source so PlayEvent can apply it later.
			audioArea1_CrossCrash_Asset.pitch = newPitch * this.pitch;
		}
		this.busPitch = newPitch;
	}
	public void AdjustVolumeFromBus(float newVolume){
		if (audioArea1_CrossCrash_Asset != null)
		{
			audioArea1_CrossCrash_Asset.volume = newVolume * this.volume;
		}
		this.busVolume = newVolume;
	}
	public void StateUpdated(string group, string state){
		if(stateGroupName == group) {
			// A repeated state is ignored; lastSavedState changes immediately, so a duplicate
			// notification during the crossfade starts nothing.
			if(this.lastSavedState != state){
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());	
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());	
				this.lastSavedState = state;
			}
		}
	}

	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = Area1_CrossCrash_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
	        source2.clip = audioArea1_CrossCrash_Asset.clip;
		source2.Play();
		// Setting time after Play keeps the copy at the position the main source had reached.
		source2.time = audioArea1_CrossCrash_Asset.time;
		source2.volume = audioArea1_CrossCrash_Asset.volume;
		source2.pitch = audioArea1_CrossCrash_Asset.pitch;
		
	    		// Real time since startup makes the fade ignore Time.timeScale.
	    		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		while(source2.volume > 0f) {
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume,0f, t);
			yield return null;
		}
		Destroy(source2);
	}

	private IEnumerator CreateNewStateAtSource1AndFadeIn()
	{

		WwiseClipInfo info = Area1_CrossCrash_Asset.ReturnClip();
		if(info.clipName != "NULL") {
			this.volume = info.volume;
			
					float fadeTime = Area1_CrossCrash_Asset.ReturnFadeInTime();
			// Target combines the new clip volume with the current bus level, e.g. 0.6 × 0.5 =
			// 0.3.
			float targetVolume = this.volume * this.busVolume;
			audioArea1_CrossCrash_Asset.volume = 0;
		    		audioArea1_CrossCrash_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
		    		audioArea1_CrossCrash_Asset.Play();
		
		    		float startTime = Time.realtimeSinceStartup;
					// With a target of 0 the loop never runs; otherwise volume climbs linearly
					// until Lerp, clamped at t = 1, reaches the target.
					while(audioArea1_CrossCrash_Asset.volume < targetVolume) {
						float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
						audioArea1_CrossCrash_Asset.volume = Mathf.Lerp(0f,targetVolume, t);
						yield return null;
					}
					audioArea1_CrossCrash_Asset.volume = targetVolume;
		} else {
			audioArea1_CrossCrash_Asset.volume = 0;
			this.volume = 0;	
		}
	}
}
